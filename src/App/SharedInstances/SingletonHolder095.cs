namespace App.SharedInstances
{
    internal static class SingletonHolder095
    {
        internal static Impinj.OctaneSdk.TagOpSequence Call()
        {
            return new Impinj.OctaneSdk.TagOpSequence();
        }
    }
}
