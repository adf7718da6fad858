namespace App.SharedInstances
{
    internal static class SingletonHolder091
    {
        internal static void Invoke(System.Collections.Generic.List<Impinj.OctaneSdk.TagOp> ops, Impinj.OctaneSdk.TagOp op)
        {
            ops.Add(op);
        }
    }
}
