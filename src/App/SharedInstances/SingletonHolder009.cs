namespace App.SharedInstances
{
    internal static class SingletonHolder009
    {
        internal static void Invoke(Impinj.OctaneSdk.ImpinjReader reader, Impinj.OctaneSdk.Settings settings)
        {
            reader.ApplySettings(settings);
        }
    }
}
