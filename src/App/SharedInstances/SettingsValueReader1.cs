namespace App.SharedInstances
{
    internal static class SettingsValueReader1
    {
        internal static double Invoke(PackStation.Properties.Settings settings)
        {
            return settings.Antenna2TxPower;
        }
    }
}
