namespace App.SharedInstances
{
    internal static class SingletonHolder1122
    {
        internal static double Invoke(PackStation.Properties.Settings settings)
        {
            return settings.Antenna3RxSensitivity;
        }
    }
}
