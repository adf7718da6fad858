namespace App.SharedInstances
{
    internal static class SingletonHolder150
    {
        internal static bool Equals(string first, string second)
        {
            return string.Equals(first, second);
        }
    }
}
