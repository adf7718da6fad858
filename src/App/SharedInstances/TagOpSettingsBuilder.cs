namespace App.SharedInstances
{
    internal static class TagOpSettingsBuilder
    {
        internal static Impinj.OctaneSdk.AntennaConfigGroup Invoke(Impinj.OctaneSdk.Settings settings)
        {
            return settings.Antennas;
        }
    }
}
