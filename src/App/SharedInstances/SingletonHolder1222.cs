namespace App.SharedInstances
{
    internal static class SingletonHolder1222
    {
        internal static string Call(string first, string second, string third)
        {
            return System.IO.Path.Combine(first, second, third);
        }
    }
}
