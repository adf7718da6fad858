namespace App.SharedInstances
{
    internal static class SingletonHolder011
    {
        internal static void Invoke(Impinj.OctaneSdk.ImpinjReader reader)
        {
            reader.SetFactoryDefault();
        }
    }
}
