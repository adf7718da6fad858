namespace App.SharedInstances
{
    internal static class ReaderTagOpExecutor
    {
        internal static void Invoke(Impinj.OctaneSdk.ImpinjReader reader, Impinj.OctaneSdk.TagOpSequence sequence)
        {
            reader.AddTagOpSequence(sequence);
        }
    }
}
