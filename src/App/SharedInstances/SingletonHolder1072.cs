namespace App.SharedInstances
{
    internal static class SingletonHolder1072
    {
        internal static Impinj.OctaneSdk.TagWriteOp Call()
        {
            return new Impinj.OctaneSdk.TagWriteOp();
        }
    }
}
