/*
 * Runs a tag-encoding cycle as a state machine. Each call to OnMainWindowLoad runs one step,
 * chosen by encodingSequence. A step either leaves the state as it is, so the same step runs again
 * on the next call, or moves it to a value read from EmbeddedData. The early steps load the EPC
 * list and the XML label layout, check and connect the reader, clear the display and delete old
 * data files. The later steps wait for a tag, take GTIN, lot and serial from a data file, read the
 * tag, build and write its user memory, read it back to verify, and finish by driving GPO outputs.
 * Many steps treat a label whose background is still white as their first pass: that pass starts
 * the work and arms readTimer, and later passes poll for a result or a timeout. Fields such as
 * firstReadTags, gtin, lotCode, serialCode and isAutoStart carry data from one call to the next.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Xml;
using Impinj.OctaneSdk;
using System.Threading;
using System.CodeDom.Compiler;
using App.SharedInstances;

namespace PackStation
{
    public partial class MainWindowForm : Form
    {
        #region User Functions
        /// <summary>
        /// Runs exactly one step per call and then does two checks that apply to every step: the
        /// GPO reset on writeTimer expiry and the isBusy override. Every constant this method uses
        /// is read from EmbeddedData by offset rather than written inline. That includes next
        /// states, retry limits, sleep lengths, array sizes and flag values. Changing the order of
        /// the steps therefore means changing those stored values as well as the switch.
        /// </summary>
        private void OnMainWindowLoad(object sender, EventArgs e)
        {
            // pollTimer.Enabled is set from EmbeddedData here and set again from another entry at
            // the very end, after the step and the shared checks have run.
            pollTimer.Enabled = EmbeddedData.ReadInt32(1852) != 0;
            Properties.Settings settings = Properties.Settings.Default;

            // The step index is the enum value minus a base read from EmbeddedData. No case 3
            // exists, so an index of 3, or one outside 0 to 12, runs no step; only the GPO and
            // isBusy checks below still run.
            switch ((int)encodingSequence - EmbeddedData.ReadInt32(1856))
            {
                case 0:
                {
                    // The next state is set before either file is read. It therefore stands even
                    // when a load fails and OnStopClick runs.
                    encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(1860);
                    // Clearing first makes a reload replace the list instead of appending to it.
                    // Each line is added exactly as read, so blank lines and repeated EPCs become
                    // entries too.
                    tagEpcs.Clear();
                    try
                    {
                        using (StreamReader epcReader = new StreamReader(settings.EpcListFile))
                        {
                            string epcLine;
                            while ((epcLine = epcReader.ReadLine()) != null)
                            {
                                tagEpcs.Add(epcLine);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A missing or unreadable list file shows the exception text and calls
                        // OnStopClick. This catch does not leave the step, so the layout file
                        // below is still loaded.
                        MessageBox.Show(ex.Message, ResourceStrings.GetString2(3580), (MessageBoxButtons)EmbeddedData.ReadInt32(1864), (MessageBoxIcon)EmbeddedData.ReadInt32(1868));
                        OnStopClick(null, null);
                    }

                    XmlDocument layoutDocument = new XmlDocument();
                    // With no resolver, the document is parsed without fetching any external
                    // resources it refers to.
                    layoutDocument.XmlResolver = null;
                    // The layout file name comes from a resource string and is joined straight
                    // onto the application base directory, with no separator added between them.
                    string layoutPath = string.Concat(AppDomain.CurrentDomain.BaseDirectory, ResourceStrings.GetString2(3623));
                    try
                    {
                        layoutDocument.Load(layoutPath);
                        // Each node this query selects describes one label field. A node whose
                        // name matches none of the known fields is passed over.
                        XmlNodeList fieldNodes = layoutDocument.DocumentElement.SelectNodes(ResourceStrings.GetString2(3662));
                        // A fresh layout is built on each load. Fields that no node names keep
                        // LabelItems' defaults.
                        currentLabel = new LabelItems();
                        foreach (XmlNode fieldNode in fieldNodes)
                        {
                            XmlAttributeCollection attributes = fieldNode.Attributes;
                            // An attribute missing from a node comes back as null. Reading .Value
                            // from a missing name, caption, x or y attribute then throws. The
                            // catch below reports that as a layout load failure, and the remaining
                            // nodes are skipped.
                            XmlAttribute nameAttribute = attributes[ResourceStrings.GetString2(3717)];
                            XmlAttribute captionAttribute = attributes[ResourceStrings.GetString2(3726)];
                            XmlAttribute offsetAttribute = attributes[ResourceStrings.GetString2(3755)];
                            XmlAttribute lengthAttribute = attributes[ResourceStrings.GetString2(3784)];
                            XmlAttribute xAttribute = attributes[ResourceStrings.GetString2(3809)];
                            XmlAttribute yAttribute = attributes[ResourceStrings.GetString2(3820)];

                            // field stays null unless the name matches one of the known fields.
                            // hasDataRange starts true and is cleared only for the two text-only
                            // fields.
                            ElementAttributes field = null;
                            bool hasDataRange = true;
                            // Names are compared as exact, case-sensitive strings, in this order.
                            // The first match wins.
                            if (ResourceStrings.GetString2(3831) == nameAttribute.Value)
                            {
                                field = currentLabel.BoxNumber;
                            }
                            else if (ResourceStrings.GetString2(3850) == nameAttribute.Value)
                            {
                                field = currentLabel.WarehouseNumber;
                            }
                            else if (ResourceStrings.GetString2(3881) == nameAttribute.Value)
                            {
                                field = currentLabel.HandlingUnit;
                            }
                            else if (ResourceStrings.GetString2(3906) == nameAttribute.Value)
                            {
                                field = currentLabel.EquipmentNumber;
                            }
                            else if (ResourceStrings.GetString2(3937) == nameAttribute.Value)
                            {
                                field = currentLabel.Finish;
                            }
                            else if (ResourceStrings.GetString2(3950) == nameAttribute.Value)
                            {
                                field = currentLabel.MaterialNumber;
                            }
                            else if (ResourceStrings.GetString2(3979) == nameAttribute.Value)
                            {
                                field = currentLabel.FinishDate;
                                hasDataRange = false;
                            }
                            else if (ResourceStrings.GetString2(4000) == nameAttribute.Value)
                            {
                                field = currentLabel.SalesOrderLine;
                            }
                            else if (ResourceStrings.GetString2(4021) == nameAttribute.Value)
                            {
                                field = currentLabel.ProductionOrder;
                                hasDataRange = false;
                            }

                            if (field != null)
                            {
                                // The caption attribute is what gets stored in memoryLocation.
                                field.memoryLocation = captionAttribute.Value;
                                // FinishDate and ProductionOrder only carry text, so their offset and length
                                // attributes are neither read nor required.
                                if (hasDataRange)
                                {
                                    // Convert.ToInt32 throws on text that is not a number, which
                                    // abandons the rest of the layout. These values are later
                                    // passed to CopyPadded as the position and length of each
                                    // field written into buffer.
                                    field.memoryPosition = Convert.ToInt32(offsetAttribute.Value);
                                    field.memoryLength = Convert.ToInt32(lengthAttribute.Value);
                                }
                                // The embed and print flags are read as "True" or "False".
                                field.embed = Convert.ToBoolean(xAttribute.Value);
                                field.print = Convert.ToBoolean(yAttribute.Value);
                                // The node's inner text becomes the field's value.
                                field.value = fieldNode.InnerText;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Fields already filled before the failure stay in currentLabel. Fields
                        // not reached keep the LabelItems defaults.
                        MessageBox.Show(ex.Message, ResourceStrings.GetString2(3580), (MessageBoxButtons)EmbeddedData.ReadInt32(1872), (MessageBoxIcon)EmbeddedData.ReadInt32(1876));
                        OnStopClick(null, null);
                    }
                    break;
                }
                case 1:
                {
                    // Refresh repaints the label at once. The ping below blocks this thread, so
                    // the status would not otherwise appear until it finished.
                    tidLabel.Text = ResourceStrings.GetString2(4052);
                    tidLabel.BackColor = Color.Orange;
                    tidLabel.Refresh();
                    // The Ping is disposed in the finally block, whatever the outcome.
                    Ping ping = new Ping();
                    try
                    {
                        // The timeout argument of Ping.Send is in milliseconds. Only
                        // IPStatus.Success moves the state on. Any other status, such as a
                        // timeout, leaves encodingSequence unchanged, turns the label red and
                        // calls OnStopClick.
                        if (ping.Send(settings.ReaderHostname, EmbeddedData.ReadInt32(1880)).Status == IPStatus.Success)
                        {
                            encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(1884);
                        }
                        else
                        {
                            tidLabel.Text = ResourceStrings.GetString2(4085);
                            tidLabel.BackColor = Color.Red;
                            tidLabel.Refresh();
                            OnStopClick(null, null);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Send throws rather than returning a status in some cases, for example a
                        // host name that cannot be resolved. That path also turns the label red
                        // and stops.
                        tidLabel.Text = ResourceStrings.GetString2(4116);
                        tidLabel.BackColor = Color.Red;
                        tidLabel.Refresh();
                        MessageBox.Show(string.Concat(ResourceStrings.GetString2(4139), ex.Message), ResourceStrings.GetString2(4160));
                        OnStopClick(null, null);
                    }
                    finally
                    {
                        ping.Dispose();
                    }
                    break;
                }
                case 2:
                {
                    tidLabel.Text = ResourceStrings.GetString2(4207);
                    tidLabel.Refresh();
                    // As in the first step, the next state is set before the connection attempt,
                    // so it holds whether or not the connection succeeds.
                    encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(1888);
                    // A refused connection throws. It is handled below as not connected.
                    try
                    {
                        reader.Connect(settings.ReaderHostname);
                    }
                    catch
                    {
                    }
                    // Connection success is judged only from reader.IsConnected after the attempt,
                    // never from the exception.
                    if (!reader.IsConnected)
                    {
                        MessageBox.Show(ResourceStrings.GetString2(4238), ResourceStrings.GetString2(4313));
                        OnStopClick(null, null);
                    }
                    else
                    {
                        // The three handlers are added with +=. Each pass through this branch
                        // therefore adds one more subscription for each event.
                        reader.GpiChanged += new ImpinjReader.GpiChangedHandler(HandleGpiChanged);
                        reader.TagOpComplete += new ImpinjReader.TagOpCompleteHandler(HandleTagOpComplete);
                        reader.TagsReported += new ImpinjReader.TagsReportedHandler(OnTagsReported);
                        // Both GPO ports named in the settings are driven to states taken from
                        // EmbeddedData before the reader is configured.
                        reader.SetGpo((ushort)settings.GpoPort1, EmbeddedData.ReadInt32(1892) != 0);
                        reader.SetGpo((ushort)settings.GpoPort2, EmbeddedData.ReadInt32(1896) != 0);
                        // The reader is configured and then left running for a sleep taken from
                        // EmbeddedData, and then stopped. The UI thread is blocked for the whole
                        // sleep.
                        ConfigureReader(EmbeddedData.ReadInt32(1900) != 0);
                        Thread.Sleep(EmbeddedData.ReadInt32(1904));
                        StopReader();
                    }
                    break;
                }
                case 4:
                {
                    // This next state is kept only when isAutoStart is false; the auto-start
                    // branch below replaces it.
                    encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(1908);
                    // Every status label is reset to empty text on a white background. Later steps
                    // test for white to recognise their own first pass, so this reset is what lets
                    // each of them start fresh.
                    tidLabel.Text = "";
                    tidLabel.BackColor = Color.White;
                    userLabel.Text = "";
                    userLabel.BackColor = Color.White;
                    tidLabel.Text = "";
                    tidLabel.BackColor = Color.White;
                    userLabel.Text = "";
                    userLabel.BackColor = Color.White;
                    timeLabel.Text = "";
                    timeLabel.BackColor = Color.White;
                    antennaLabel.Text = "";
                    antennaLabel.BackColor = Color.White;
                    serialNumberLabel.Text = "";
                    serialNumberLabel.BackColor = Color.White;
                    gtinLabel.Text = "";
                    gtinLabel.BackColor = Color.White;
                    totalLabel.Text = "";
                    totalLabel.BackColor = Color.White;
                    caseLabel.Text = "";
                    caseLabel.BackColor = Color.White;
                    dateLabel.Text = "";
                    dateLabel.BackColor = Color.White;
                    // In auto-start, userData, gtin and lotCode set by an earlier manual dialog
                    // are kept for this cycle. Otherwise they are cleared. serialCode is not
                    // cleared on either path.
                    if (isAutoStart)
                    {
                        encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(1912);
                    }
                    else
                    {
                        userData = string.Empty;
                        gtin = string.Empty;
                        lotCode = string.Empty;
                    }
                    // isTagPresent is reset here, and the tag-wait step does not move on until it
                    // is true.
                    isTagPresent = EmbeddedData.ReadInt32(1916) != 0;
                    break;
                }
                case 5:
                {
                    encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(1920);
                    // backupPath is cleared so that the finishing step archives only a data file
                    // found during this cycle.
                    backupPath = string.Empty;
                    // The tid field holds a file search pattern in this step: a resource prefix
                    // followed by DataFileExtension. The data-file step searches with the same
                    // pattern.
                    tid = string.Concat(ResourceStrings.GetString2(4378), settings.DataFileExtension);
                    try
                    {
                        // Every file in DataFolder that matches the pattern is deleted, using a
                        // search option, start index and step all read from EmbeddedData. A file
                        // that cannot be deleted is skipped. A folder error ends the loop with no
                        // message.
                        string[] oldFiles = Directory.GetFiles(settings.DataFolder, tid, (SearchOption)EmbeddedData.ReadInt32(1924));
                        for (int fileIndex = EmbeddedData.ReadInt32(1928); fileIndex < oldFiles.Length; fileIndex += EmbeddedData.ReadInt32(1932))
                        {
                            string oldFile = oldFiles[fileIndex];
                            try
                            {
                                File.Delete(oldFile);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                    break;
                }
                case 6:
                {
                    // The first pass shows a waiting text in yellow and sets clearButton.Enabled.
                    // Later passes move on only once isTagPresent is true; until then the step
                    // repeats on each call.
                    if (tidLabel.BackColor == Color.White)
                    {
                        tidLabel.Text = ResourceStrings.GetString2(4383);
                        tidLabel.BackColor = Color.Yellow;
                        clearButton.Enabled = EmbeddedData.ReadInt32(1936) != 0;
                    }
                    else if (tidLabel.BackColor != Color.White && isTagPresent)
                    {
                        tidLabel.Text = ResourceStrings.GetString2(4398);
                        tidLabel.BackColor = Color.LimeGreen;
                        encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(1940);
                    }
                    break;
                }
                case 7:
                {
                    if (userLabel.BackColor == Color.White)
                    {
                        userLabel.Text = ResourceStrings.GetString2(4383);
                        userLabel.BackColor = Color.Yellow;
                        // The timeout is UserFileTimeout multiplied by a factor from EmbeddedData,
                        // converted to ulong for TimeOutMS.
                        readTimer.TimeOutMS = (ulong)(EmbeddedData.ReadInt32(1944) * settings.UserFileTimeout);
                    }
                    else if (userLabel.BackColor != Color.White && !readTimer.Expired)
                    {
                        try
                        {
                            // While readTimer has not expired, each call searches again. Once
                            // files are present, it opens the file at an index from EmbeddedData
                            // and remembers its path in backupPath, even if the file turns out
                            // unusable.
                            string[] dataFiles = Directory.GetFiles(settings.DataFolder, tid, (SearchOption)EmbeddedData.ReadInt32(1948));
                            if (dataFiles.Length != 0)
                            {
                                backupPath = dataFiles[EmbeddedData.ReadInt32(1952)];
                                using (StreamReader dataReader = new StreamReader(backupPath))
                                {
                                    // An empty file makes ReadLine return null and Split throw.
                                    // The empty catch swallows this, so the step tries again on
                                    // the next call.
                                    string firstLine = dataReader.ReadLine();
                                    // The separator array has a size read from EmbeddedData, with
                                    // one entry set to a character also read from EmbeddedData.
                                    // Any unset entries stay '\0' and also act as separators.
                                    char[] separators = new char[EmbeddedData.ReadInt32(1956)];
                                    separators[EmbeddedData.ReadInt32(1960)] = (char)EmbeddedData.ReadInt32(1964);
                                    string[] values = firstLine.Split(separators);
                                    int expectedCount = EmbeddedData.ReadInt32(1968);
                                    if (settings.WithoutSerialNumber)
                                    {
                                        expectedCount = EmbeddedData.ReadInt32(1972);
                                    }
                                    // A line is used only when its field count equals
                                    // expectedCount, which has a separate value when
                                    // WithoutSerialNumber is set. The serial is taken only when
                                    // the count also equals a further stored value. A line of any
                                    // other length leaves gtin as it was.
                                    if (values.Length == expectedCount)
                                    {
                                        gtin = values[EmbeddedData.ReadInt32(1976)];
                                        lotCode = values[EmbeddedData.ReadInt32(1980)];
                                        if (values.Length == EmbeddedData.ReadInt32(1984))
                                        {
                                            serialCode = values[EmbeddedData.ReadInt32(1988)];
                                        }
                                    }
                                }
                                // The step moves on only once gtin is non-empty. A file that
                                // yields no GTIN is read again on each call until readTimer
                                // expires.
                                if (gtin != string.Empty)
                                {
                                    userLabel.Text = ResourceStrings.GetString2(4417);
                                    userLabel.BackColor = Color.LimeGreen;
                                    encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(1992);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (userLabel.BackColor != Color.White && readTimer.Expired)
                    {
                        // On timeout, CheckAndBackupFile runs first. The dialog then opens with an
                        // empty EPC and GTIN and with lot and serial defaults from the settings.
                        // Only one of the two handled results copies the dialog's values back into
                        // the fields.
                        CheckAndBackupFile();
                        ManualOperationsForm manualForm = new ManualOperationsForm();
                        manualForm.Epc = "";
                        manualForm.Gtin = "";
                        manualForm.Lot = settings.DefaultLot;
                        manualForm.Serial = settings.DefaultSerial;
                        DialogResult result = manualForm.ShowDialog();
                        if ((int)result == EmbeddedData.ReadInt32(1996))
                        {
                            isAutoStart = EmbeddedData.ReadInt32(2000) != 0;
                            encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2004);
                        }
                        else if ((int)result == EmbeddedData.ReadInt32(2008))
                        {
                            isAutoStart = EmbeddedData.ReadInt32(2012) != 0;
                            userData = manualForm.Epc;
                            gtin = manualForm.Gtin;
                            lotCode = manualForm.Lot;
                            serialCode = manualForm.Serial;
                            encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2016);
                        }
                        // The dialog is disposed only after any values have been copied out of it.
                        manualForm.Dispose();
                    }
                    break;
                }
                case 8:
                {
                    if (timeLabel.BackColor == Color.White)
                    {
                        if (isAutoStart)
                        {
                            // In auto-start, the tid and user labels are also painted green, since
                            // this path reaches the read without setting them.
                            tidLabel.Text = ResourceStrings.GetString2(4436);
                            tidLabel.BackColor = Color.LimeGreen;
                            userLabel.Text = ResourceStrings.GetString2(4436);
                            userLabel.BackColor = Color.LimeGreen;
                            timeLabel.Text = ResourceStrings.GetString2(4449);
                            timeLabel.BackColor = Color.Yellow;
                            antennaLabel.Text = ResourceStrings.GetString2(4449);
                            antennaLabel.BackColor = Color.Yellow;
                        }
                        else
                        {
                            timeLabel.Text = ResourceStrings.GetString2(4449);
                            timeLabel.BackColor = Color.Yellow;
                            antennaLabel.Text = ResourceStrings.GetString2(4449);
                            antennaLabel.BackColor = Color.Yellow;
                        }
                        // A new read attempt: the retry counter is reset, firstReadTags is
                        // emptied, the operation is set, and hasPendingRead is reset. A later pass
                        // treats hasPendingRead as the sign that a read has arrived.
                        readCycleCount = EmbeddedData.ReadInt32(2020);
                        firstReadTags.Clear();
                        currentOperation = (TAG_OPERATION)EmbeddedData.ReadInt32(2024);
                        hasPendingRead = EmbeddedData.ReadInt32(2028) != 0;
                        ConfigureReader(EmbeddedData.ReadInt32(2032) != 0);
                        // ReadTimeout bounds each read attempt. Retries below re-arm it with the
                        // same value.
                        readTimer.TimeOutMS = (ulong)settings.ReadTimeout;
                    }
                    else if (timeLabel.BackColor != Color.White)
                    {
                        // A pending read wins over a timeout. The reader is stopped and the TID is
                        // shown, cut from a start index in EmbeddedData whenever it is longer than
                        // a length also in EmbeddedData.
                        if (hasPendingRead)
                        {
                            StopReader();
                            timeLabel.BackColor = Color.LimeGreen;
                            if (firstReadTags.TagID.Length > EmbeddedData.ReadInt32(2036))
                            {
                                timeLabel.Text = firstReadTags.TagID.Substring(EmbeddedData.ReadInt32(2040));
                            }
                            else
                            {
                                timeLabel.Text = firstReadTags.TagID;
                            }
                            antennaLabel.BackColor = Color.LimeGreen;
                            // In auto-start the EPC shown is userData, because the next step uses
                            // userData in place of the tag's EPC.
                            if (isAutoStart)
                            {
                                antennaLabel.Text = userData;
                            }
                            else
                            {
                                antennaLabel.Text = firstReadTags.TagEPC;
                            }
                            encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2044);
                        }
                        else if (readTimer.Expired && readCycleCount < EmbeddedData.ReadInt32(2048))
                        {
                            StopReader();
                            Thread.Sleep(EmbeddedData.ReadInt32(2052));
                            readCycleCount += EmbeddedData.ReadInt32(2056);
                            firstReadTags.Clear();
                            currentOperation = (TAG_OPERATION)EmbeddedData.ReadInt32(2060);
                            hasPendingRead = EmbeddedData.ReadInt32(2064) != 0;
                            ConfigureReader(EmbeddedData.ReadInt32(2068) != 0);
                            readTimer.TimeOutMS = (ulong)settings.ReadTimeout;
                        }
                        else if (readTimer.Expired && readCycleCount >= EmbeddedData.ReadInt32(2072))
                        {
                            // Out of retries: the data file is backed up and both labels turn red.
                            // The text depends on whether any tags were reported without a pending
                            // read being flagged, or none were seen at all.
                            StopReader();
                            CheckAndBackupFile();
                            if (firstReadTags.Count() > 0)
                            {
                                timeLabel.Text = ResourceStrings.GetString2(4464);
                                timeLabel.BackColor = Color.Red;
                                timeLabel.Refresh();
                                antennaLabel.Text = ResourceStrings.GetString2(4464);
                                antennaLabel.BackColor = Color.Red;
                                antennaLabel.Refresh();
                            }
                            else
                            {
                                timeLabel.Text = ResourceStrings.GetString2(4491);
                                timeLabel.BackColor = Color.Red;
                                timeLabel.Refresh();
                                antennaLabel.Text = ResourceStrings.GetString2(4491);
                                antennaLabel.BackColor = Color.Red;
                                antennaLabel.Refresh();
                            }
                            // This dialog is prefilled with the current GTIN, lot and serial so
                            // that the operator can continue with them.
                            ManualOperationsForm manualForm = new ManualOperationsForm();
                            manualForm.Epc = "";
                            manualForm.Gtin = gtin;
                            manualForm.Lot = lotCode;
                            manualForm.Serial = serialCode;
                            DialogResult result = manualForm.ShowDialog();
                            if ((int)result == EmbeddedData.ReadInt32(2076))
                            {
                                isAutoStart = EmbeddedData.ReadInt32(2080) != 0;
                                encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2084);
                            }
                            else if ((int)result == EmbeddedData.ReadInt32(2088))
                            {
                                isAutoStart = EmbeddedData.ReadInt32(2092) != 0;
                                userData = manualForm.Epc;
                                gtin = manualForm.Gtin;
                                lotCode = manualForm.Lot;
                                serialCode = manualForm.Serial;
                                encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2096);
                            }
                            manualForm.Dispose();
                        }
                    }
                    break;
                }
                case 9:
                {
                    // lastTagCount is saved before the auto-start branch clears firstReadTags.
                    lastTagCount = firstReadTags.Count();
                    int charIndex = EmbeddedData.ReadInt32(2104);
                    // TID, EPC and user memory are copied to locals first, because firstReadTags
                    // may be cleared and refilled below.
                    string tagTid = firstReadTags.TagID;
                    string tagEpc = firstReadTags.TagEPC;
                    string tagUserMemory = firstReadTags.TagUserMemory;
                    if (isAutoStart)
                    {
                        tagEpc = userData;
                        firstReadTags.Clear();
                    }
                    string hexByte, hexData;
                    // The EPC must appear in the list loaded at start-up. An entry with stray
                    // spaces in the file will not match. A manual dialog closed with neither
                    // handled result keeps this step, as the other dialogs do, so it shows again.
                    if (!tagEpcs.Contains(tagEpc))
                    {
                        CheckAndBackupFile();
                        ManualOperationsForm manualForm = new ManualOperationsForm();
                        manualForm.Epc = "";
                        manualForm.Gtin = gtin;
                        manualForm.Lot = lotCode;
                        manualForm.Serial = serialCode;
                        DialogResult result = manualForm.ShowDialog();
                        if ((int)result == EmbeddedData.ReadInt32(2108))
                        {
                            isAutoStart = EmbeddedData.ReadInt32(2112) != 0;
                            encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2116);
                        }
                        else if ((int)result == EmbeddedData.ReadInt32(2120))
                        {
                            isAutoStart = EmbeddedData.ReadInt32(2124) != 0;
                            userData = manualForm.Epc;
                            gtin = manualForm.Gtin;
                            lotCode = manualForm.Lot;
                            serialCode = manualForm.Serial;
                            encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2128);
                        }
                        manualForm.Dispose();
                    }
                    else
                    {
                        // The next state is set before buffer is built and firstReadTags is
                        // refilled, so it holds whatever that work produces.
                        encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2100);
                        // buffer keeps its existing length. Each position takes the same character
                        // of the tag's current user memory, and positions past its end take a
                        // padding character from EmbeddedData. For example, user memory "AB" in a
                        // four-character buffer gives 'A', 'B', pad, pad.
                        for (charIndex = EmbeddedData.ReadInt32(2132); charIndex < buffer.Length; charIndex += EmbeddedData.ReadInt32(2140))
                        {
                            if (charIndex < tagUserMemory.Length)
                            {
                                buffer[charIndex] = tagUserMemory[charIndex];
                            }
                            else
                            {
                                buffer[charIndex] = (char)EmbeddedData.ReadInt32(2136);
                            }
                        }
                        // GTIN, lot and, unless WithoutSerialNumber is set, serial are written
                        // over buffer at the positions and lengths loaded from the layout's
                        // WarehouseNumber, HandlingUnit and SalesOrderLine fields. The array
                        // CopyPadded returns replaces buffer.
                        buffer = CopyPadded(buffer, gtin, currentLabel.WarehouseNumber.memoryPosition, currentLabel.WarehouseNumber.memoryLength);
                        buffer = CopyPadded(buffer, lotCode, currentLabel.HandlingUnit.memoryPosition, currentLabel.HandlingUnit.memoryLength);
                        if (!settings.WithoutSerialNumber)
                        {
                            buffer = CopyPadded(buffer, serialCode, currentLabel.SalesOrderLine.memoryPosition, currentLabel.SalesOrderLine.memoryLength);
                        }
                        hexByte = string.Empty;
                        hexData = string.Empty;
                        for (charIndex = EmbeddedData.ReadInt32(2144); charIndex < buffer.Length; charIndex += EmbeddedData.ReadInt32(2148))
                        {
                            // Each character is cast to byte before encoding, so only its low
                            // eight bits are kept. A hex result equal to one resource string is
                            // swapped for another.
                            hexByte = ByteToHex((byte)buffer[charIndex]);
                            if (ResourceStrings.GetString2(2031) == hexByte)
                            {
                                hexByte = ResourceStrings.GetString2(4506);
                            }
                            hexData = string.Concat(hexData, hexByte);
                        }
                        // When the tag reports a particular user-memory word size, the hex text is
                        // cut to that word size times a factor, starting at an offset, all from
                        // EmbeddedData.
                        if (EmbeddedData.ReadInt32(2152) == firstReadTags.TagUserMemoryWordSize)
                        {
                            hexData = hexData.Substring(EmbeddedData.ReadInt32(2156), firstReadTags.TagUserMemoryWordSize * EmbeddedData.ReadInt32(2160));
                        }
                        if (isAutoStart)
                        {
                            // The same TID, EPC and hex pairs are added three times, each with a
                            // different final argument from EmbeddedData. The manual path clears
                            // firstReadTags first; the auto-start path cleared it earlier.
                            firstReadTags.Add(tagTid, userData, ExtractHexPairs(hexData), EmbeddedData.ReadInt32(2164));
                            firstReadTags.Add(tagTid, userData, ExtractHexPairs(hexData), EmbeddedData.ReadInt32(2168));
                            firstReadTags.Add(tagTid, userData, ExtractHexPairs(hexData), EmbeddedData.ReadInt32(2172));
                        }
                        else
                        {
                            firstReadTags.Clear();
                            firstReadTags.Add(tagTid, tagEpc, ExtractHexPairs(hexData), EmbeddedData.ReadInt32(2176));
                            firstReadTags.Add(tagTid, tagEpc, ExtractHexPairs(hexData), EmbeddedData.ReadInt32(2180));
                            firstReadTags.Add(tagTid, tagEpc, ExtractHexPairs(hexData), EmbeddedData.ReadInt32(2184));
                        }
                        // TagUserMemoryHexMap is what the write step sends. It gets the same
                        // word-size cut as hexData above.
                        firstReadTags.TagUserMemoryHexMap = hexData;
                        if (EmbeddedData.ReadInt32(2188) == firstReadTags.TagUserMemoryWordSize)
                        {
                            firstReadTags.TagUserMemoryHexMap = firstReadTags.TagUserMemoryHexMap.Substring(EmbeddedData.ReadInt32(2192), firstReadTags.TagUserMemoryWordSize * EmbeddedData.ReadInt32(2196));
                        }
                    }
                    break;
                }
                case 10:
                {
                    if (serialNumberLabel.BackColor == Color.White)
                    {
                        // First pass of the write: the counter, the operation and four flags are
                        // reset from EmbeddedData. WriteTagData then starts with the EPC hex, the
                        // user-memory map and the TID, and WriteTimeout bounds the attempt.
                        serialNumberLabel.Text = ResourceStrings.GetString2(4511);
                        serialNumberLabel.BackColor = Color.Yellow;
                        gtinLabel.Text = ResourceStrings.GetString2(4511);
                        gtinLabel.BackColor = Color.Yellow;
                        pendingOperationCount = EmbeddedData.ReadInt32(2200);
                        currentOperation = (TAG_OPERATION)EmbeddedData.ReadInt32(2204);
                        isLabelPrinted = EmbeddedData.ReadInt32(2208) != 0;
                        isPrintPending = EmbeddedData.ReadInt32(2212) != 0;
                        isManualMode = EmbeddedData.ReadInt32(2216) != 0;
                        isWriteEnabled = EmbeddedData.ReadInt32(2220) != 0;
                        WriteTagData(firstReadTags.TagEPCHexString, firstReadTags.TagUserMemoryHexMap, firstReadTags.TagID, EmbeddedData.ReadInt32(2224) != 0);
                        readTimer.TimeOutMS = (ulong)settings.WriteTimeout;
                    }
                    else if (serialNumberLabel.BackColor != Color.White)
                    {
                        // isWriteEnabled turning true counts as a completed write. The second
                        // reader is stopped, and GTIN and lot are shown in green.
                        if (isWriteEnabled)
                        {
                            StopReader2();
                            serialNumberLabel.Text = gtin;
                            serialNumberLabel.BackColor = Color.LimeGreen;
                            gtinLabel.Text = lotCode;
                            gtinLabel.BackColor = Color.LimeGreen;
                            encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2228);
                        }
                        else if (readTimer.Expired && pendingOperationCount < EmbeddedData.ReadInt32(2232))
                        {
                            StopReader2();
                            Thread.Sleep(EmbeddedData.ReadInt32(2236));
                            pendingOperationCount += EmbeddedData.ReadInt32(2240);
                            if (isManualMode)
                            {
                                WriteTagData(firstReadTags.TagEPCHexString, firstReadTags.TagUserMemoryHexMap, firstReadTags.TagID, EmbeddedData.ReadInt32(2244) != 0);
                            }
                            else
                            {
                                WriteTagData(firstReadTags.TagEPCHexString, firstReadTags.TagUserMemoryHexMap, firstReadTags.TagID, EmbeddedData.ReadInt32(2248) != 0);
                            }
                            readTimer.TimeOutMS = (ulong)settings.WriteTimeout;
                        }
                        else if (readTimer.Expired && pendingOperationCount >= EmbeddedData.ReadInt32(2252))
                        {
                            // Out of write retries: the data file is backed up, both labels turn
                            // red, and the dialog opens prefilled with the tag's EPC as well as
                            // GTIN, lot and serial.
                            StopReader2();
                            CheckAndBackupFile();
                            serialNumberLabel.Text = ResourceStrings.GetString2(4491);
                            serialNumberLabel.BackColor = Color.Red;
                            serialNumberLabel.Refresh();
                            gtinLabel.Text = ResourceStrings.GetString2(4491);
                            gtinLabel.BackColor = Color.Red;
                            gtinLabel.Refresh();
                            ManualOperationsForm manualForm = new ManualOperationsForm();
                            manualForm.Epc = firstReadTags.TagEPC;
                            manualForm.Gtin = gtin;
                            manualForm.Lot = lotCode;
                            manualForm.Serial = serialCode;
                            DialogResult result = manualForm.ShowDialog();
                            if ((int)result == EmbeddedData.ReadInt32(2256))
                            {
                                isAutoStart = EmbeddedData.ReadInt32(2260) != 0;
                                encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2264);
                            }
                            else if ((int)result == EmbeddedData.ReadInt32(2268))
                            {
                                isAutoStart = EmbeddedData.ReadInt32(2272) != 0;
                                userData = manualForm.Epc;
                                gtin = manualForm.Gtin;
                                lotCode = manualForm.Lot;
                                serialCode = manualForm.Serial;
                                encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2276);
                            }
                            manualForm.Dispose();
                        }
                    }
                    break;
                }
                case 11:
                {
                    if (totalLabel.BackColor == Color.White)
                    {
                        // Verification reads the tag again into secondReadTags. The counter, the
                        // operation and isReadEnabled are reset, and VerifyTimeout bounds each
                        // attempt.
                        totalLabel.Text = ResourceStrings.GetString2(4526);
                        totalLabel.BackColor = Color.Yellow;
                        caseLabel.Text = ResourceStrings.GetString2(4526);
                        caseLabel.BackColor = Color.Yellow;
                        readCycleCount = EmbeddedData.ReadInt32(2280);
                        secondReadTags.Clear();
                        currentOperation = (TAG_OPERATION)EmbeddedData.ReadInt32(2284);
                        isReadEnabled = EmbeddedData.ReadInt32(2288) != 0;
                        ConfigureReader(EmbeddedData.ReadInt32(2292) != 0);
                        readTimer.TimeOutMS = (ulong)settings.VerifyTimeout;
                    }
                    else if (totalLabel.BackColor != Color.White)
                    {
                        // A finished read counts as verified only if TID, EPC and user memory all
                        // equal what firstReadTags holds. On a match, the break leaves the switch
                        // at once, skipping the retry code below.
                        if (isReadEnabled)
                        {
                            StopReader();
                            if (firstReadTags.TagID == secondReadTags.TagID
                                && firstReadTags.TagEPC == secondReadTags.TagEPC
                                && firstReadTags.TagUserMemory == secondReadTags.TagUserMemory)
                            {
                                totalLabel.Text = gtin;
                                totalLabel.BackColor = Color.LimeGreen;
                                caseLabel.Text = lotCode;
                                caseLabel.BackColor = Color.LimeGreen;
                                encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2296);
                                break;
                            }
                            // A read that came back but did not match is retried in the same way
                            // as a timeout, using the same readCycleCount.
                            if (readCycleCount < EmbeddedData.ReadInt32(2300))
                            {
                                StopReader();
                                Thread.Sleep(EmbeddedData.ReadInt32(2304));
                                readCycleCount += EmbeddedData.ReadInt32(2308);
                                secondReadTags.Clear();
                                currentOperation = (TAG_OPERATION)EmbeddedData.ReadInt32(2312);
                                isReadEnabled = EmbeddedData.ReadInt32(2316) != 0;
                                ConfigureReader(EmbeddedData.ReadInt32(2320) != 0);
                                readTimer.TimeOutMS = (ulong)settings.VerifyTimeout;
                            }
                            else if (readCycleCount >= EmbeddedData.ReadInt32(2324))
                            {
                                // A mismatch that remains after the last retry shows a different
                                // red text from a plain timeout, then offers the same dialog.
                                CheckAndBackupFile();
                                totalLabel.Text = ResourceStrings.GetString2(4545);
                                totalLabel.BackColor = Color.Red;
                                totalLabel.Refresh();
                                caseLabel.Text = ResourceStrings.GetString2(4545);
                                caseLabel.BackColor = Color.Red;
                                caseLabel.Refresh();
                                ManualOperationsForm manualForm = new ManualOperationsForm();
                                manualForm.Epc = firstReadTags.TagEPC;
                                manualForm.Gtin = gtin;
                                manualForm.Lot = lotCode;
                                manualForm.Serial = serialCode;
                                DialogResult result = manualForm.ShowDialog();
                                if ((int)result == EmbeddedData.ReadInt32(2328))
                                {
                                    isAutoStart = EmbeddedData.ReadInt32(2332) != 0;
                                    encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2336);
                                }
                                else if ((int)result == EmbeddedData.ReadInt32(2340))
                                {
                                    isAutoStart = EmbeddedData.ReadInt32(2344) != 0;
                                    userData = manualForm.Epc;
                                    gtin = manualForm.Gtin;
                                    lotCode = manualForm.Lot;
                                    serialCode = manualForm.Serial;
                                    encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2348);
                                }
                                manualForm.Dispose();
                            }
                        }
                        else if (readTimer.Expired && readCycleCount < EmbeddedData.ReadInt32(2352))
                        {
                            StopReader();
                            Thread.Sleep(EmbeddedData.ReadInt32(2356));
                            readCycleCount += EmbeddedData.ReadInt32(2360);
                            secondReadTags.Clear();
                            currentOperation = (TAG_OPERATION)EmbeddedData.ReadInt32(2364);
                            isReadEnabled = EmbeddedData.ReadInt32(2368) != 0;
                            ConfigureReader(EmbeddedData.ReadInt32(2372) != 0);
                            readTimer.TimeOutMS = (ulong)settings.VerifyTimeout;
                        }
                        else if (readTimer.Expired && readCycleCount >= EmbeddedData.ReadInt32(2376))
                        {
                            // A timeout after the last retry backs up the data file and opens the
                            // dialog prefilled with the tag's EPC.
                            StopReader();
                            CheckAndBackupFile();
                            totalLabel.Text = ResourceStrings.GetString2(4491);
                            totalLabel.BackColor = Color.Red;
                            totalLabel.Refresh();
                            caseLabel.Text = ResourceStrings.GetString2(4491);
                            caseLabel.BackColor = Color.Red;
                            caseLabel.Refresh();
                            ManualOperationsForm manualForm = new ManualOperationsForm();
                            manualForm.Epc = firstReadTags.TagEPC;
                            manualForm.Gtin = gtin;
                            manualForm.Lot = lotCode;
                            manualForm.Serial = serialCode;
                            DialogResult result = manualForm.ShowDialog();
                            if ((int)result == EmbeddedData.ReadInt32(2380))
                            {
                                isAutoStart = EmbeddedData.ReadInt32(2384) != 0;
                                encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2388);
                            }
                            else if ((int)result == EmbeddedData.ReadInt32(2392))
                            {
                                isAutoStart = EmbeddedData.ReadInt32(2396) != 0;
                                userData = manualForm.Epc;
                                gtin = manualForm.Gtin;
                                lotCode = manualForm.Lot;
                                serialCode = manualForm.Serial;
                                encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2400);
                            }
                            manualForm.Dispose();
                        }
                    }
                    break;
                }
                case 12:
                {
                    // isAutoStart is reset on every pass of this step, so auto-start never carries
                    // over into the next cycle.
                    isAutoStart = EmbeddedData.ReadInt32(2404) != 0;
                    if (dateLabel.BackColor == Color.White)
                    {
                        // The finish delay is FinishDelay multiplied by a factor from
                        // EmbeddedData. The state moves on only after readTimer expires.
                        readTimer.TimeOutMS = (ulong)(settings.FinishDelay * EmbeddedData.ReadInt32(2408));
                        dateLabel.Text = ResourceStrings.GetString2(4572);
                        dateLabel.BackColor = Color.LimeGreen;
                        try
                        {
                            // A GPO failure shows the error and calls OnStopClick, but the archive
                            // copy below still runs.
                            reader.SetGpo((ushort)settings.GpoPort1, EmbeddedData.ReadInt32(2412) != 0);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(string.Concat(ResourceStrings.GetString2(3338), ex.Message), ResourceStrings.GetString2(3389));
                            OnStopClick(null, null);
                        }
                        if (backupPath != string.Empty)
                        {
                            // The data file is archived under its own name in a subfolder of
                            // DataFolder whose name comes from a resource string.
                            string archivePath = Path.Combine(settings.DataFolder, ResourceStrings.GetString2(4581), Path.GetFileName(backupPath));
                            try
                            {
                                // File.Copy with no overwrite flag throws if a file of that name
                                // already exists in the archive. The catch below reports it with
                                // both paths.
                                File.Copy(backupPath, archivePath);
                            }
                            catch (Exception ex)
                            {
                                string[] messageParts = new string[EmbeddedData.ReadInt32(2416)];
                                messageParts[EmbeddedData.ReadInt32(2420)] = ResourceStrings.GetString2(3482);
                                messageParts[EmbeddedData.ReadInt32(2424)] = backupPath;
                                messageParts[EmbeddedData.ReadInt32(2428)] = ResourceStrings.GetString2(3529);
                                messageParts[EmbeddedData.ReadInt32(2432)] = archivePath;
                                messageParts[EmbeddedData.ReadInt32(2436)] = ResourceStrings.GetString2(3542);
                                messageParts[EmbeddedData.ReadInt32(2440)] = ex.Message;
                                MessageBox.Show(string.Concat(messageParts), ResourceStrings.GetString2(3547));
                            }
                            finally
                            {
                                // backupPath is cleared in the finally block, so the copy is tried
                                // at most once per cycle, whether it succeeds or fails.
                                backupPath = string.Empty;
                            }
                        }
                        // writeTimer is armed for SignalDuration. The check after the switch
                        // resets both GPO ports once it expires.
                        writeTimer.TimeOutMS = (ulong)settings.SignalDuration;
                    }
                    else if (dateLabel.BackColor != Color.White)
                    {
                        if (readTimer.Expired)
                        {
                            try
                            {
                                // After the delay, both GPO ports are set and the state moves on.
                                // An error is shown and OnStopClick is called, but the state still
                                // advances.
                                reader.SetGpo((ushort)settings.GpoPort1, EmbeddedData.ReadInt32(2444) != 0);
                                reader.SetGpo((ushort)settings.GpoPort2, EmbeddedData.ReadInt32(2448) != 0);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(string.Concat(ResourceStrings.GetString2(3338), ex.Message), ResourceStrings.GetString2(3389));
                                OnStopClick(null, null);
                            }
                            encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2452);
                        }
                    }
                    break;
                }
            }

            // This check runs after every step. Testing for null before IsConnected avoids calling
            // IsConnected when reader is null.
            if (writeTimer.Expired && reader != null)
            {
                if (reader.IsConnected)
                {
                    try
                    {
                        reader.SetGpo((ushort)settings.GpoPort1, EmbeddedData.ReadInt32(2456) != 0);
                        reader.SetGpo((ushort)settings.GpoPort2, EmbeddedData.ReadInt32(2460) != 0);
                        // After resetting the ports, writeTimer is given a stored timeout from
                        // EmbeddedData.
                        writeTimer.TimeOutMS = (ulong)EmbeddedData.ReadInt32(2464);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Concat(ResourceStrings.GetString2(3338), ex.Message), ResourceStrings.GetString2(3389));
                        OnStopClick(null, null);
                    }
                }
            }

            // When isBusy is false, encodingSequence is forced to a stored value, overriding
            // whatever state the step just chose.
            if (!isBusy)
            {
                encodingSequence = (TAG_ENCODING_SEQUENCE)EmbeddedData.ReadInt32(2468);
            }
            // pollTimer.Enabled is set from EmbeddedData again, after all step work is finished.
            pollTimer.Enabled = EmbeddedData.ReadInt32(2472) != 0;
        }

        #endregion
    }
}
