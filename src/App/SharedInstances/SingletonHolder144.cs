namespace App.SharedInstances
{
    internal static class SingletonHolder144
    {
        internal static void WriteLine(string value)
        {
            System.Console.WriteLine(value);
        }
    }
}
