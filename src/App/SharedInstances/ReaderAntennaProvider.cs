namespace App.SharedInstances
{
    internal static class ReaderAntennaProvider
    {
        internal static ushort Invoke(PackStation.Properties.Settings settings)
        {
            return settings.GpoPort1;
        }
    }
}
