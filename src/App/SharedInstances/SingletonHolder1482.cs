namespace App.SharedInstances
{
    internal static class SingletonHolder1482
    {
        internal static string GetEpc(PackStation.MultiReadTagList list)
        {
            return list.TagEPC;
        }
    }
}
