namespace App.SharedInstances
{
    internal static class SharedInstanceHolder09
    {
        internal static bool Invoke(PackStation.Properties.Settings settings)
        {
            return settings.Antenna2Enabled;
        }
    }
}
