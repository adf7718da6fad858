namespace App.SharedInstances
{
    internal static class SingletonHolder0272
    {
        internal static System.Drawing.Color Call()
        {
            return System.Drawing.Color.Red;
        }
    }
}
