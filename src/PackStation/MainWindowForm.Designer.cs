using System;
using System.Drawing;
using System.Windows.Forms;

namespace PackStation
{
    public partial class MainWindowForm
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.logoPictureBox = new PictureBox();
            this.startButton = new Button();
            this.stopButton = new Button();
            this.clearButton = new Button();
            this.printButton = new Button();
            this.exitButton = new Button();
            this.pollTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();

            // The logo's art is not shipped; the box stays blank.
            this.logoPictureBox.SetBounds(12, 12, 160, 56);

            this.startButton.SetBounds(190, 12, 200, 56);
            this.startButton.Text = "Start";
            this.startButton.BackColor = Color.LimeGreen;
            this.startButton.Click += new EventHandler(this.OnStartClick);

            this.stopButton.SetBounds(400, 12, 200, 56);
            this.stopButton.Text = "Stop";
            this.stopButton.BackColor = Color.FromArgb(192, 192, 192);
            this.stopButton.Enabled = false;
            this.stopButton.Click += new EventHandler(this.OnStopClick);

            this.clearButton.SetBounds(12, 80, 190, 32);
            this.clearButton.Text = "Manual entry...";
            this.clearButton.Click += new EventHandler(this.OnManualOperationClick);

            this.printButton.SetBounds(212, 80, 190, 32);
            this.printButton.Text = "Settings...";
            this.printButton.Click += new EventHandler(this.ShowSettingsDialog);

            this.exitButton.SetBounds(412, 80, 188, 32);
            this.exitButton.Text = "About...";
            this.exitButton.Click += new EventHandler(this.ShowAboutDialog);

            this.packLabel = AddCaption("Pack / data file", 130);
            this.tidLabel = AddStatusBox("Pack", 170, 130, 210);
            this.userLabel = AddStatusBox("Data file", 390, 130, 210);
            this.readerLabel = AddCaption("Tag read (TID / EPC)", 180);
            this.timeLabel = AddStatusBox("TID", 170, 180, 210);
            this.antennaLabel = AddStatusBox("EPC", 390, 180, 210);
            this.serialLabel = AddCaption("Write (GTIN / lot)", 230);
            this.serialNumberLabel = AddStatusBox("Written GTIN", 170, 230, 210);
            this.gtinLabel = AddStatusBox("Written lot", 390, 230, 210);
            this.countLabel = AddCaption("Verify (GTIN / lot)", 280);
            this.totalLabel = AddStatusBox("Verified GTIN", 170, 280, 210);
            this.caseLabel = AddStatusBox("Verified lot", 390, 280, 210);
            this.statusLabel = AddCaption("Finish", 330);
            this.dateLabel = AddStatusBox("Pack done", 170, 330, 430);

            // The poll timer drives the packing cycle, one step per tick.
            this.pollTimer.Interval = 100;
            this.pollTimer.Enabled = true;
            this.pollTimer.Tick += new EventHandler(this.OnMainWindowLoad);

            this.ClientSize = new Size(612, 384);
            this.Controls.AddRange(new Control[] {
                this.logoPictureBox, this.startButton, this.stopButton,
                this.clearButton, this.printButton, this.exitButton });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.HandleFormLoad);
            this.FormClosing += new FormClosingEventHandler(this.StopReaderOnClose);
            this.ResumeLayout(false);
        }

        private Label AddCaption(string text, int top)
        {
            Label label = new Label();
            label.SetBounds(12, top, 150, 40);
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleLeft;
            this.Controls.Add(label);
            return label;
        }

        // The cycle treats a White box as a step not yet started.
        private Label AddStatusBox(string text, int left, int top, int width)
        {
            Label label = AddCaption(text, top);
            label.SetBounds(left, top, width, 40);
            label.BackColor = Color.White;
            label.BorderStyle = BorderStyle.FixedSingle;
            label.TextAlign = ContentAlignment.MiddleCenter;
            return label;
        }
    }
}
