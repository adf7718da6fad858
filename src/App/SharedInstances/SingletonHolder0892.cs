namespace App.SharedInstances
{
    internal static class SingletonHolder0892
    {
        internal static void Invoke(bool defaultValue)
        {
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(defaultValue);
        }
    }
}
