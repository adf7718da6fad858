namespace App.SharedInstances
{
    internal static class SingletonHolder0172
    {
        internal static string Call(string first, string second)
        {
            return string.Concat(first, second);
        }
    }
}
