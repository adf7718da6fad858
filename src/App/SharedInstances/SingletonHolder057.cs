namespace App.SharedInstances
{
    internal static class SingletonHolder057
    {
        internal static string Call(string[] parts)
        {
            return string.Concat(parts);
        }
    }
}
