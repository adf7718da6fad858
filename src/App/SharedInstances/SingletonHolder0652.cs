namespace App.SharedInstances
{
    internal static class SingletonHolder0652
    {
        internal static double Invoke(PackStation.Properties.Settings settings)
        {
            return settings.Antenna1RxSensitivity;
        }
    }
}
