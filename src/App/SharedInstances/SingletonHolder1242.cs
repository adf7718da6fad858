namespace App.SharedInstances
{
    internal static class SingletonHolder1242
    {
        internal static bool HasEpc(Impinj.OctaneSdk.Tag tag)
        {
            return tag.Epc != null;
        }
    }
}
