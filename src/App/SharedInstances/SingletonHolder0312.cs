namespace App.SharedInstances
{
    internal static class SingletonHolder0312
    {
        internal static Impinj.OctaneSdk.TagData Call(string hex)
        {
            return Impinj.OctaneSdk.TagData.FromHexString(hex);
        }
    }
}
