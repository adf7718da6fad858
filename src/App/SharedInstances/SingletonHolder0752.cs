namespace App.SharedInstances
{
    internal static class SingletonHolder0752
    {
        internal static double Invoke(PackStation.Properties.Settings settings)
        {
            return settings.Antenna2RxSensitivity;
        }
    }
}
