namespace App.SharedInstances
{
    internal static class SingletonHolder0812
    {
        internal static void Invoke(Impinj.OctaneSdk.ImpinjReader reader)
        {
            reader.Start();
        }
    }
}
