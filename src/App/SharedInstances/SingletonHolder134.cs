namespace App.SharedInstances
{
    internal static class SingletonHolder134
    {
        internal static string Invoke(PackStation.Properties.Settings settings)
        {
            return settings.DataFolder;
        }
    }
}
