namespace App.SharedInstances
{
    internal static class SharedInstanceHolder36
    {
        internal static void Invoke(System.Windows.Forms.Form mainForm)
        {
            System.Windows.Forms.Application.Run(mainForm);
        }
    }
}
