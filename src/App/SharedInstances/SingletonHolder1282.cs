namespace App.SharedInstances
{
    internal static class SingletonHolder1282
    {
        internal static void Call(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
        }
    }
}
