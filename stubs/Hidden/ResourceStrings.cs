// Stand-in for the hidden runtime's string table: every id gives an empty string.
namespace App.SharedInstances
{
    internal static class ResourceStrings
    {
        internal static string GetString2(int id)
        {
            return string.Empty;
        }
    }
}
