/*
 * Main window of a pack station that drives an Impinj RFID reader through shared state fields
 * rather than direct calls. The Start, Stop and manual-operation handlers check settings, switch
 * the buttons between running and stopped looks, and set encodingSequence and isAutoStart. The
 * settings and about dialogs raise isBusy while open and put encodingSequence back afterwards.
 * Reader callbacks write isTagPresent from the reader's own thread. Stop and form closing run the
 * same teardown: stop, disconnect, then detach the three reader event handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Impinj.OctaneSdk;
using FenbeTra;

namespace PackStation
{
    public partial class MainWindowForm : Form
    {
        private const int ModeAuto = 111;
        private const int ModeManual = 222;
        private const int ModeWrite = 333;
        private const int ModeRead = 444;

        private const int AntennaCount = 8;
        private const int TagIdLength = 32;

        // hardware device related states
        private int readCycleCount;
        private int pendingOperationCount;
        private int lastTagCount;
        /// <summary>
        /// Set true while a modal dialog is open and false once it closes; Start and Stop also
        /// clear it.
        /// </summary>
        private bool isBusy;
        /// <summary>
        /// Written only by HandleGpiChanged, which runs on the reader's event thread rather than
        /// the UI thread.
        /// </summary>
        private bool isTagPresent;
        private bool hasPendingRead;
        private bool isManualMode;
        private bool isWriteEnabled;
        private bool isReadEnabled;
        private bool isLabelPrinted;
        private bool isPrintPending;
        private bool isAutoStart;
        private LabelItems currentLabel;
        /// <summary>
        /// Set to Initialize by Start and by the manual dialog's Yes result, and to ReadingTag by
        /// its OK result; the settings and about dialogs restore it afterwards.
        /// </summary>
        private TAG_ENCODING_SEQUENCE encodingSequence;

        private System.ComponentModel.IContainer components;
        private PictureBox logoPictureBox;
        private Label statusLabel;
        private Button startButton;
        private Button stopButton;
        private System.Windows.Forms.Timer pollTimer;
        private Label epcLabel;
        private Label tidLabel;
        private Label userLabel;
        private Label countLabel;
        private Label antennaLabel;
        private Label readerLabel;
        private Label timeLabel;
        private Label ipLabel;
        private Label serialLabel;
        private Label gtinLabel;
        private Label lotLabel;
        private Label serialNumberLabel;
        private Label expiryLabel;
        private Label packLabel;
        private Label caseLabel;
        private Label pieceLabel;
        private Label totalLabel;
        private Label weightLabel;
        private Label batchLabel;
        private Label dateLabel;
        private Label vendorLabel;
        private Label descriptionLabel;
        private Button clearButton;
        private Button printButton;
        private Button exitButton;
        private char[] buffer = new char[64];
        private string backupPath = string.Empty;
        private string tid = string.Empty;
        private string userData = string.Empty;
        private string gtin = string.Empty;
        private string lotCode = string.Empty;
        private string serialCode = string.Empty;
        private string currentEpc = string.Empty;
        private string currentTid = string.Empty;
        private string currentUserData = string.Empty;

        private List<string> tagEpcs = new List<string>();
        private MilliSecondTimer readTimer = new MilliSecondTimer();
        private MilliSecondTimer writeTimer = new MilliSecondTimer();
        /// <summary>
        /// One reader instance serves the whole form lifetime; Stop and closing disconnect it and
        /// detach its handlers.
        /// </summary>
        private ImpinjReader reader = new ImpinjReader();

        private TAG_OPERATION currentOperation = TAG_OPERATION.Read;

        private MultiReadTagList firstReadTags = new MultiReadTagList();
        private MultiReadTagList secondReadTags = new MultiReadTagList();

        public MainWindowForm()
        {
            InitializeComponent();
            // The window title carries the version string returned by Core.GetVersion.
            this.Text = String.Format("PackStation.SSL ({0})", Core.GetVersion());
        }

        /// <summary>
        /// Builds two hex digits by indexing the digit table with each nibble, high nibble first;
        /// for 0xA7, (0xA7 &amp; 0xF0) &gt;&gt; 4 is 10, giving 'A', and 0xA7 &amp; 0x0F is 7,
        /// giving "A7".
        /// </summary>
        private string ByteToHex(byte cv)
        {
            string hex =  "0123456789ABCDEF";

            char[] oBuf = new char[2];
            oBuf[0] = hex[(cv & 0xF0) >> 4];
            oBuf[1] = hex[cv & 0x0F];
            return new string(oBuf);
        }

        // convert a total of nLen characters from szStr starting from index nIdx
        // to an output string, szStr may be terminated before nLen characters.
        private char[] CopyPadded(char[] szOut, string szStr, int nIdx, int nLen)
        {
            // Each of the nLen slots starting at nIdx is written, so szOut must hold at least nIdx
            // + nLen characters or indexing throws; slots past the end of szStr get '\0'. With
            // szStr "AB" and nLen 4, the slots get 'A', 'B', '\0', '\0'.
            for (int ii = 0; ii < nLen; ++ii)
            {
                if (ii < szStr.Length)
                    szOut[nIdx + ii] = szStr[ii];
                else if(ii < nLen)
                    szOut[nIdx + ii] = '\0';
            }
            // The same array passed in is returned after it is filled in place.
            return szOut;
        }

        /// <summary>
        /// Reads the string two hex digits at a time and appends each pair's value as one
        /// character, so "4142" gives "AB"; an odd-length string makes the last Substring call
        /// throw, and a non-hex pair makes Convert.ToInt32 throw.
        /// </summary>
        private string ExtractHexPairs(string epc)
        { 
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < epc.Length)
            {
                var hex = epc.Substring(i, 2);
                sb.Append((char)Convert.ToInt32(hex, 16));
                i += 2; //move along 1 byte in the EPC
            }
            return sb.ToString();
        }
        private void HandleFormLoad(object sender, EventArgs e)
        {
        }

        private void StopReaderOnClose(object sender, FormClosingEventArgs e)
        {
            // Any exception from the reader during shutdown is swallowed so that closing the form
            // goes ahead.
            try
            {
                if (reader.IsConnected)
                {
                    reader.Stop();
                    reader.Disconnect();
                    // Handlers are detached only when the reader was connected; if not, they are
                    // left as they are.
                    reader.GpiChanged -= new ImpinjReader.GpiChangedHandler(
                        HandleGpiChanged);
                    reader.TagOpComplete -= new ImpinjReader.TagOpCompleteHandler(
                        HandleTagOpComplete);
                    reader.TagsReported -= new ImpinjReader.TagsReportedHandler(
                        OnTagsReported);
                }
            }
            catch
            {
                ;
            }
        }

        private void ShowSettingsDialog(object sender, EventArgs e)
        {
            // The sequence is captured before the modal dialog and written back after it, so any
            // change made to it while the dialog was open is dropped.
            TAG_ENCODING_SEQUENCE savedSequence = encodingSequence;
            isBusy = true;
            SettingsForm settingsForm = new SettingsForm();
            settingsForm.ShowDialog();
            settingsForm.Dispose();
            isBusy = false;
            encodingSequence = savedSequence;
        }

        private void ShowAboutDialog(object sender, EventArgs e)
        {
            // Same save, busy and restore pattern as the settings dialog.
            TAG_ENCODING_SEQUENCE savedSequence = encodingSequence;
            isBusy = true;
            AboutForm aboutForm = new AboutForm();
            aboutForm.ShowDialog();
            aboutForm.Dispose();
            isBusy = false;
            encodingSequence = savedSequence;
        }

        private void OnStartClick(object sender, EventArgs e)
        {
            // Each of the three required settings must be non-empty; the first empty one shows its
            // message and leaves the buttons and state untouched.
            if (String.Equals("", Properties.Settings.Default.ControlDevicePath))
            {
                MessageBox.Show(
                    Properties.StringResources.SERIAL_UNAVAILABLE_MSG,
                    Properties.StringResources.SERIAL_UNAVAILABLE_CAPTION);
                return;
            }
            if (String.Equals("", Properties.Settings.Default.AntennaLogicalPath))
            {
                MessageBox.Show(Properties.StringResources.BAD_LANEMAP_MSG,
                    Properties.StringResources.BAD_LANEMAP_CAPTION);
                return;
            }
            if (String.Equals("", Properties.Settings.Default.ReaderHostname))
            {
                MessageBox.Show(Properties.StringResources.RFID_READER_INIT_FAIL_MSG,
                    Properties.StringResources.BAD_LANEMAP_CAPTION);
                return;
            }

            startButton.Text = "Running";
            startButton.Enabled = false;
            startButton.BackColor = Color.FromArgb(192, 192, 192);
            stopButton.Enabled = true;
            stopButton.BackColor = Color.Red;
            clearButton.Enabled = false;

            // Start only sets state: the reader is not connected here, and the sequence begins
            // again at Initialize with auto mode on.
            encodingSequence = TAG_ENCODING_SEQUENCE.Initialize;
            isBusy = false;
            isAutoStart = true;
        }

        private void OnStopClick(object sender, EventArgs e)
        {
            // Teardown errors are swallowed so the button reset below always runs, even if the
            // reader fails to stop.
            try
            {
                if (reader.IsConnected)
                {
                    reader.Stop();
                    reader.Disconnect();
                    reader.GpiChanged -= new ImpinjReader.GpiChangedHandler(
                        HandleGpiChanged);
                    reader.TagOpComplete -= new ImpinjReader.TagOpCompleteHandler(
                        HandleTagOpComplete);
                    reader.TagsReported -= new ImpinjReader.TagsReportedHandler(
                        OnTagsReported);
                }
            }
            catch
            {
                ;
            }

            stopButton.Enabled = false;
            stopButton.BackColor = Color.FromArgb(192, 192, 192);
            clearButton.Enabled = true;
            startButton.Text = "Start";
            startButton.Enabled = true;
            startButton.BackColor = Color.LimeGreen;
            // Clearing isBusy here also releases any busy state left from before the stop.
            isBusy = false;
        }

        private void OnManualOperationClick(object sender, EventArgs e)
        {
            // isBusy stays true for the whole time the manual dialog is open.
            isBusy = true;
            ManualOperationsForm dlg = new ManualOperationsForm();
            dlg.Epc = "";
            dlg.Tid = "";
            dlg.Gtin = Properties.Settings.Default.Gtin;
            dlg.Lot = Properties.Settings.Default.DefaultLot;
            DialogResult dlgRes = dlg.ShowDialog();
            // Yes returns to automatic running from Initialize. OK takes the values typed in the
            // dialog and jumps straight to ReadingTag with auto start off. Any other result
            // changes nothing but the busy flag.
            if (dlgRes == DialogResult.Yes)
            {
                isAutoStart = true;
                encodingSequence = TAG_ENCODING_SEQUENCE.Initialize;
            }
            else if (dlgRes == DialogResult.OK)
            {
                isAutoStart = false;
                // The dialog's Epc value is kept as userData, not as currentEpc.
                userData = dlg.Epc;
                gtin = dlg.Gtin;
                lotCode = dlg.Lot;
                serialCode = dlg.Serial;
                encodingSequence = TAG_ENCODING_SEQUENCE.ReadingTag;
            }
            dlg.Dispose();
            isBusy = false;
        }

        private void HandleGpiChanged(
            ImpinjReader sender,
            GpiEvent e)
        {
            // Only the input port named by the ControlDI setting is handled; changes on other
            // ports are ignored, and the port's state is copied straight into isTagPresent.
            if (Properties.Settings.Default.ControlDI == e.PortNumber)
            {
                // running in different context
                // cannot perform ui shared operations here like 'this.Text = xxx'
                isTagPresent = e.State;
            }
        }
    }
}
