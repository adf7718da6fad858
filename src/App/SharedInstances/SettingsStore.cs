namespace App.SharedInstances
{
    internal static class SettingsStore
    {
        internal static PackStation.Properties.Settings Call()
        {
            return PackStation.Properties.Settings.Default;
        }
    }
}
