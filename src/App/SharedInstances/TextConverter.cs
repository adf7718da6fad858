namespace App.SharedInstances
{
    internal static class TextConverter
    {
        internal static string ToText(Impinj.OctaneSdk.TagData data)
        {
            return data.ToHexWords();
        }
    }
}
