namespace App.SharedInstances
{
    internal static class SingletonHolder1032
    {
        internal static Impinj.OctaneSdk.Settings Invoke(Impinj.OctaneSdk.ImpinjReader reader)
        {
            return reader.QueryDefaultSettings();
        }
    }
}
