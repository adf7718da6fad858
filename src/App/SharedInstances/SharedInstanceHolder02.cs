namespace App.SharedInstances
{
    internal static class SharedInstanceHolder02
    {
        internal static void Invoke(System.Windows.Forms.Control control)
        {
            control.Refresh();
        }
    }
}
