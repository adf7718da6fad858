namespace App.SharedInstances
{
    internal static class SingletonHolder041
    {
        internal static double Invoke(PackStation.Properties.Settings settings)
        {
            return settings.Antenna1TxPower;
        }
    }
}
