namespace App.SharedInstances
{
    internal static class SingletonHolder040
    {
        internal static string GetTid(PackStation.MultiReadTagList list)
        {
            return list.TagID;
        }
    }
}
