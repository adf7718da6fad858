namespace App.SharedInstances
{
    internal static class FileCopier
    {
        internal static void Call(string source, string target)
        {
            System.IO.File.Copy(source, target);
        }
    }
}
