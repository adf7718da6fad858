namespace App.SharedInstances
{
    internal static class SingletonHolder0872
    {
        internal static void Invoke(Impinj.OctaneSdk.ImpinjReader reader)
        {
            reader.Disconnect();
        }
    }
}
