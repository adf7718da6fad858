namespace App.SharedInstances
{
    internal static class SingletonHolder099
    {
        internal static string Invoke(System.Exception ex)
        {
            return ex.Message;
        }
    }
}
