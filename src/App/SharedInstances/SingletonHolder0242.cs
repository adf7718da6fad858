namespace App.SharedInstances
{
    internal static class SingletonHolder0242
    {
        internal static bool Invoke(PackStation.Properties.Settings settings)
        {
            return settings.Antenna4Enabled;
        }
    }
}
