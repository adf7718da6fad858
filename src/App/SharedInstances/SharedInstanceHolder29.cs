namespace App.SharedInstances
{
    internal static class SharedInstanceHolder29
    {
        internal static int Invoke(string text)
        {
            return text.Length;
        }
    }
}
