namespace App.SharedInstances
{
    internal static class SingletonHolder073
    {
        internal static System.Windows.Forms.DialogResult Call(string text, string caption)
        {
            return System.Windows.Forms.MessageBox.Show(text, caption);
        }
    }
}
