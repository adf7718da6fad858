namespace App.SharedInstances
{
    internal static class SharedInstanceHolder38
    {
        internal static Impinj.OctaneSdk.TagData GetEpc(Impinj.OctaneSdk.Tag tag)
        {
            return tag.Epc;
        }
    }
}
