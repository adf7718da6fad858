namespace App.SharedInstances
{
    internal static class SharedInstanceHolder37
    {
        internal static void Invoke(Impinj.OctaneSdk.AntennaConfigGroup antennas)
        {
            antennas.DisableAll();
        }
    }
}
