namespace App.SharedInstances
{
    internal static class SingletonHolder016
    {
        internal static bool Invoke(PackStation.Properties.Settings settings)
        {
            return settings.Antenna3Enabled;
        }
    }
}
