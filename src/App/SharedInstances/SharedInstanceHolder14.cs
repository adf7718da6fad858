namespace App.SharedInstances
{
    internal static class SharedInstanceHolder14
    {
        internal static void Invoke(System.Windows.Forms.Control control, string text)
        {
            control.Text = text;
        }
    }
}
