namespace App.SharedInstances
{
    internal static class SingletonHolder0742
    {
        internal static int Invoke(PackStation.Properties.Settings settings)
        {
            return settings.SignalDuration;
        }
    }
}
