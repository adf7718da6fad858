namespace App.SharedInstances
{
    internal static class SingletonHolder0602
    {
        internal static string Invoke(string text, int width, char fill)
        {
            return text.PadRight(width, fill);
        }
    }
}
