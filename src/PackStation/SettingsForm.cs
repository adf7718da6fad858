/*
 * Shows the shared Settings.Default in a PropertyGrid, so each edit changes the live settings at
 * once. OK makes the edits lasting by saving them; any other way of closing reloads the stored
 * values over them.
 */
using System;
using System.Windows.Forms;

namespace PackStation
{
    /// <summary>Edits the station's settings; OK saves them, Cancel drops the changes.</summary>
    public class SettingsForm : Form
    {
        private PropertyGrid settingsGrid;
        private Button okButton;
        private Button cancelButton;

        public SettingsForm()
        {
            settingsGrid = new PropertyGrid();
            settingsGrid.SetBounds(12, 12, 460, 400);
            settingsGrid.SelectedObject = Properties.Settings.Default;

            okButton = new Button();
            okButton.Text = "OK";
            okButton.SetBounds(316, 424, 75, 28);
            okButton.DialogResult = DialogResult.OK;
            okButton.Click += new EventHandler(SaveSettings);

            cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.SetBounds(397, 424, 75, 28);
            cancelButton.DialogResult = DialogResult.Cancel;

            DialogStyle.Apply(this, "Settings", new System.Drawing.Size(484, 464), okButton, cancelButton);
            Controls.AddRange(new Control[] { settingsGrid, okButton, cancelButton });
            FormClosed += new FormClosedEventHandler(DropUnsavedSettings);
        }

        /// <summary>
        /// This runs from OK's Click, before the modal dialog closes, so the values are already
        /// saved when FormClosed checks DialogResult.
        /// </summary>
        private void SaveSettings(object sender, EventArgs e)
        {
            Properties.Settings.Default.Save();
        }

        private void DropUnsavedSettings(object sender, FormClosedEventArgs e)
        {
            // Cancel or the title-bar close leaves DialogResult other than OK. Reload then also
            // drops unsaved changes made to Settings.Default outside this grid.
            if (DialogResult != DialogResult.OK)
            {
                Properties.Settings.Default.Reload();
            }
        }
    }
}
