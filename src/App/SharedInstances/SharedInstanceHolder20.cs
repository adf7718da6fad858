namespace App.SharedInstances
{
    internal static class SharedInstanceHolder20
    {
        internal static string ToHexString(Impinj.OctaneSdk.TagData data)
        {
            return data.ToHexString();
        }
    }
}
