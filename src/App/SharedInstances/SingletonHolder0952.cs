namespace App.SharedInstances
{
    internal static class SingletonHolder0952
    {
        internal static double Invoke(PackStation.Properties.Settings settings)
        {
            return settings.Antenna4RxSensitivity;
        }
    }
}
