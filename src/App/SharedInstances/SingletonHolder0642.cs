namespace App.SharedInstances
{
    internal static class SingletonHolder0642
    {
        internal static object GetCurrent(System.Collections.IEnumerator enumerator)
        {
            return enumerator.Current;
        }
    }
}
