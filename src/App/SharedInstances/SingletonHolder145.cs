namespace App.SharedInstances
{
    internal static class SingletonHolder145
    {
        internal static double Invoke(PackStation.Properties.Settings settings)
        {
            return settings.Antenna3TxPower;
        }
    }
}
