namespace App.SharedInstances
{
    internal static class SingletonHolder1272
    {
        internal static void Invoke(Impinj.OctaneSdk.TargetTag target, ushort bitPointer)
        {
            target.BitPointer = bitPointer;
        }
    }
}
