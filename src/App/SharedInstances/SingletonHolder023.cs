namespace App.SharedInstances
{
    internal static class SingletonHolder023
    {
        internal static System.Windows.Forms.Form Invoke()
        {
            return new PackStation.MainWindowForm();
        }
    }
}
