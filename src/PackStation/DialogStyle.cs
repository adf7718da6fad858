using System.Drawing;
using System.Windows.Forms;

namespace PackStation
{
    internal static class DialogStyle
    {
        /// <summary>Makes a fixed dialog, centred on its owner, that Enter and Escape close.</summary>
        internal static void Apply(Form dialog, string text, Size size, Button accept, Button cancel)
        {
            dialog.Text = text;
            dialog.ClientSize = size;
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialog.MaximizeBox = false;
            dialog.MinimizeBox = false;
            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.AcceptButton = accept;
            dialog.CancelButton = cancel;
        }
    }
}
