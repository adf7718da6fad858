namespace App.SharedInstances
{
    internal static class DirectoryNameProvider
    {
        internal static string Call(string path)
        {
            return System.IO.Path.GetFileName(path);
        }
    }
}
