namespace App.SharedInstances
{
    internal static class SingletonHolder149
    {
        internal static void Invoke(Impinj.OctaneSdk.AntennaConfig antenna, bool enabled)
        {
            antenna.IsEnabled = enabled;
        }
    }
}
