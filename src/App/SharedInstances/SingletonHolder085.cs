namespace App.SharedInstances
{
    internal static class SingletonHolder085
    {
        internal static void Invoke(Impinj.OctaneSdk.Settings settings, Impinj.OctaneSdk.ReaderMode mode)
        {
            settings.ReaderMode = mode;
        }
    }
}
