namespace App.SharedInstances
{
    internal static class SingletonHolder119
    {
        internal static void Invoke(Impinj.OctaneSdk.AntennaConfig antenna, double sensitivity)
        {
            antenna.RxSensitivityInDbm = sensitivity;
        }
    }
}
