namespace App.SharedInstances
{
    internal static class SingletonHolder118
    {
        internal static Impinj.OctaneSdk.TagData GetTid(Impinj.OctaneSdk.Tag tag)
        {
            return tag.Tid;
        }
    }
}
