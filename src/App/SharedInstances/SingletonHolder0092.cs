namespace App.SharedInstances
{
    internal static class SingletonHolder0092
    {
        internal static void Invoke(Impinj.OctaneSdk.ImpinjReader reader)
        {
            reader.Stop();
        }
    }
}
