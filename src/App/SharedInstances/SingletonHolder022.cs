namespace App.SharedInstances
{
    internal static class SingletonHolder022
    {
        internal static void WriteLine(string format, object arg0, object arg1, object arg2)
        {
            System.Console.WriteLine(format, arg0, arg1, arg2);
        }
    }
}
