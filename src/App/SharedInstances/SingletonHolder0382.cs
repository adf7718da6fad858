namespace App.SharedInstances
{
    internal static class SingletonHolder0382
    {
        internal static Impinj.OctaneSdk.AntennaConfig Invoke(Impinj.OctaneSdk.AntennaConfigGroup antennas, ushort port)
        {
            return antennas.GetAntenna(port);
        }
    }
}
