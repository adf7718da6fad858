namespace App.SharedInstances
{
    internal static class SingletonHolder0252
    {
        internal static void Invoke(System.Windows.Forms.Control control, System.Drawing.Color color)
        {
            control.BackColor = color;
        }
    }
}
