namespace App.SharedInstances
{
    internal static class SingletonHolder0452
    {
        internal static void WriteLine(string format, object arg0, object arg1)
        {
            System.Console.WriteLine(format, arg0, arg1);
        }
    }
}
