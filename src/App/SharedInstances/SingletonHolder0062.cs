namespace App.SharedInstances
{
    internal static class SingletonHolder0062
    {
        internal static void Dispose(System.IDisposable disposable)
        {
            disposable.Dispose();
        }
    }
}
