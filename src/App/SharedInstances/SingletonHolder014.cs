namespace App.SharedInstances
{
    internal static class SingletonHolder014
    {
        internal static string GetUser(PackStation.MultiReadTagList list)
        {
            return list.TagUserMemory;
        }
    }
}
