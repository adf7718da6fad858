namespace App.SharedInstances
{
    internal static class SingletonHolder019
    {
        internal static bool MoveNext(System.Collections.IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }
    }
}
