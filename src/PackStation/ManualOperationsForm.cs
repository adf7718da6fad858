/*
 * Collects EPC, TID, GTIN, lot and serial for one pack in five text boxes, and returns the user's
 * choice as the result of the button that closes the dialog. A caller fills the properties before
 * ShowDialog and reads them back after it. Each property goes straight to its box's Text, so
 * nothing is trimmed or checked here.
 */
using System.Windows.Forms;

namespace PackStation
{
    /// <summary>
    /// Manual entry for one pack. Yes goes back to automatic encoding, OK encodes the typed
    /// values, Cancel leaves everything as it was.
    /// </summary>
    public class ManualOperationsForm : Form
    {
        private TextBox epcBox;
        private TextBox tidBox;
        private TextBox gtinBox;
        private TextBox lotBox;
        private TextBox serialBox;

        public ManualOperationsForm()
        {
            epcBox = AddField("EPC", 0);
            tidBox = AddField("TID", 1);
            gtinBox = AddField("GTIN", 2);
            lotBox = AddField("Lot", 3);
            serialBox = AddField("Serial", 4);
            AddButton("Automatic", DialogResult.Yes, 12);
            Button okButton = AddButton("Encode", DialogResult.OK, 138);
            Button cancelButton = AddButton("Cancel", DialogResult.Cancel, 264);

            DialogStyle.Apply(this, "Manual operation", new System.Drawing.Size(390, 230), okButton, cancelButton);
        }

        public string Epc
        {
            get { return epcBox.Text; }
            set { epcBox.Text = value; }
        }

        public string Tid
        {
            get { return tidBox.Text; }
            set { tidBox.Text = value; }
        }

        public string Gtin
        {
            get { return gtinBox.Text; }
            set { gtinBox.Text = value; }
        }

        public string Lot
        {
            get { return lotBox.Text; }
            set { lotBox.Text = value; }
        }

        public string Serial
        {
            get { return serialBox.Text; }
            set { serialBox.Text = value; }
        }

        /// <summary>
        /// Each row sits 34 pixels below the one before it, and its caption sits 3 pixels lower
        /// than its box so that their text lines up. Row 4 puts its box at 148 to 172, above the
        /// buttons at 186.
        /// </summary>
        private TextBox AddField(string caption, int row)
        {
            Label label = new Label();
            label.Text = caption;
            label.SetBounds(12, 15 + row * 34, 70, 20);
            TextBox box = new TextBox();
            box.SetBounds(88, 12 + row * 34, 290, 24);
            Controls.Add(label);
            Controls.Add(box);
            return box;
        }

        /// <summary>
        /// Buttons are 114 wide at lefts 12, 138 and 264, so the last one ends at 378, the right
        /// edge of the boxes (88 + 290). Clicking a button closes the modal form with that button's
        /// DialogResult.
        /// </summary>
        private Button AddButton(string text, DialogResult result, int left)
        {
            Button button = new Button();
            button.Text = text;
            button.DialogResult = result;
            button.SetBounds(left, 186, 114, 30);
            Controls.Add(button);
            return button;
        }
    }
}
