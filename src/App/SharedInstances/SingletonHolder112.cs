namespace App.SharedInstances
{
    internal static class SingletonHolder112
    {
        internal static void Invoke(Impinj.OctaneSdk.TargetTag target, Impinj.OctaneSdk.MemoryBank bank)
        {
            target.MemoryBank = bank;
        }
    }
}
