/*
 * Builds a fixed-size About dialog: a label with the version text from Core.GetVersion, and a
 * Close button that ends the dialog with OK.
 */
using System.Windows.Forms;

namespace PackStation
{
    /// <summary>Shows the program's name and version.</summary>
    public class AboutForm : Form
    {
        private Label nameLabel;
        private Button closeButton;

        public AboutForm()
        {
            nameLabel = new Label();
            // The version fills {0}, and each \n starts a new line inside the label.
            nameLabel.Text = string.Format("PackStation.SSL\nVersion {0}\n\nEncodes RFID tags on packs.", Core.GetVersion());
            nameLabel.SetBounds(12, 12, 296, 80);

            closeButton = new Button();
            closeButton.Text = "Close";
            closeButton.SetBounds(233, 100, 75, 28);
            closeButton.DialogResult = DialogResult.OK;

            DialogStyle.Apply(this, "About PackStation", new System.Drawing.Size(320, 140), closeButton, closeButton);
            Controls.AddRange(new Control[] { nameLabel, closeButton });
        }
    }
}
