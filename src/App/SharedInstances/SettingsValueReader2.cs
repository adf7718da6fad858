namespace App.SharedInstances
{
    internal static class SettingsValueReader2
    {
        internal static double Invoke(PackStation.Properties.Settings settings)
        {
            return settings.Antenna4TxPower;
        }
    }
}
