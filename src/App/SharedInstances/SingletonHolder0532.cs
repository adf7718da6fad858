namespace App.SharedInstances
{
    internal static class SingletonHolder0532
    {
        internal static bool Invoke(PackStation.Properties.Settings settings)
        {
            return settings.Antenna1Enabled;
        }
    }
}
