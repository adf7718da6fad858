namespace App.SharedInstances
{
    internal static class SingletonHolder0882
    {
        internal static void Invoke(Impinj.OctaneSdk.AntennaConfig antenna, double power)
        {
            antenna.TxPowerInDbm = power;
        }
    }
}
