namespace App.SharedInstances
{
    internal static class ComponentInitializer
    {
        internal static void Invoke()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
        }
    }
}
