/*
 * Sets up an Impinj reader through the Octane SDK, starts tag reading, and later stops it.
 * ConfigureReader first resets the shared reader field to factory defaults. It then overlays
 * antenna flags, transmit power and receive sensitivity from the saved application settings, along
 * with report, session and mode values read from EmbeddedData. It applies these settings, can
 * queue two tag-op sequences, and starts reading. StopReader stops the reader and then disconnects
 * it. Both methods show any exception in a message box and then call OnStopClick.
 */
using System;
using System.Windows.Forms;

using App.SharedInstances;
using Impinj.OctaneSdk;

namespace PackStation
{
    public partial class MainWindowForm : Form
    {
        #region Reader Control

        /// <summary>
        /// When useTagOpSequence is false, only the settings are applied before Start. When it is
        /// true, two sequences with one read op each are also added to the reader.
        /// </summary>
        private void ConfigureReader(bool useTagOpSequence)
        {
            // Order matters here: the reset comes first so QueryDefaultSettings returns a known
            // baseline, and ApplySettings must come before Start.
            try
            {
                // Use factory default reader settings as guaranteed 
                // starting point for configuration.
                reader.SetFactoryDefault();

                // Get the settings structure from the reader
                Settings settings = reader.QueryDefaultSettings();

                // Configure the antennas from the application settings
                settings.Antennas.DisableAll();
                // DisableAll runs first, so only antennas whose saved flag is true end up enabled.
                // Each port number is an EmbeddedData integer cast to ushort.
                settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1576)).IsEnabled = Properties.Settings.Default.Antenna1Enabled;
                settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1580)).IsEnabled = Properties.Settings.Default.Antenna2Enabled;
                settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1584)).IsEnabled = Properties.Settings.Default.Antenna3Enabled;
                settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1588)).IsEnabled = Properties.Settings.Default.Antenna4Enabled;
                // Power and sensitivity are set on every antenna, whether or not its enabled flag
                // is true.
                settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1592)).TxPowerInDbm = Properties.Settings.Default.Antenna1TxPower;
                settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1596)).RxSensitivityInDbm = Properties.Settings.Default.Antenna1RxSensitivity;
                settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1600)).TxPowerInDbm = Properties.Settings.Default.Antenna2TxPower;
                settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1604)).RxSensitivityInDbm = Properties.Settings.Default.Antenna2RxSensitivity;
                settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1608)).TxPowerInDbm = Properties.Settings.Default.Antenna3TxPower;
                settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1612)).RxSensitivityInDbm = Properties.Settings.Default.Antenna3RxSensitivity;
                settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1616)).TxPowerInDbm = Properties.Settings.Default.Antenna4TxPower;
                settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1620)).RxSensitivityInDbm = Properties.Settings.Default.Antenna4RxSensitivity;

                // Setup desired settings
                // Tell the reader to include additional data for each reported tag
                settings.Report.IncludeAntennaPortNumber = EmbeddedData.ReadInt32(1628) != 0;
                settings.Report.IncludePeakRssi = EmbeddedData.ReadInt32(1632) != 0;

                // Enum.ToObject does not check that the integer is a defined ReportMode member. An
                // unexpected value is only caught if a later SDK call throws into the catch block.
                settings.Report.Mode = (ReportMode)Enum.ToObject(typeof(ReportMode), EmbeddedData.ReadInt32(1624));

                // The unchecked ushort cast truncates out-of-range values; for example, 65536
                // becomes 0.
                settings.Session = (ushort)EmbeddedData.ReadInt32(1636);

                settings.ReaderMode = (ReaderMode)Enum.ToObject(typeof(ReaderMode), EmbeddedData.ReadInt32(1640));
                reader.ApplySettings(settings);

                if (useTagOpSequence)
                {
                    // seq1 gets a target filter made of a memory bank, a bit pointer and the data
                    // string.
                    TagOpSequence seq1 = new TagOpSequence();
                    seq1.TargetTag.MemoryBank = (MemoryBank)Enum.ToObject(typeof(MemoryBank), EmbeddedData.ReadInt32(1644));
                    seq1.TargetTag.BitPointer = (ushort)EmbeddedData.ReadInt32(1648);
                    seq1.TargetTag.Data = ResourceStrings.GetString2(3321);

                    // seq2 sets no target tag.
                    TagOpSequence seq2 = new TagOpSequence();

                    TagReadOp tagRead = new TagReadOp();
                    // The Id lets reported op results be matched back to this read.
                    tagRead.Id = (ushort)EmbeddedData.ReadInt32(1652);
                    tagRead.MemoryBank = (MemoryBank)Enum.ToObject(typeof(MemoryBank), EmbeddedData.ReadInt32(1656));
                    tagRead.WordCount = (ushort)EmbeddedData.ReadInt32(1660);
                    tagRead.WordPointer = (ushort)EmbeddedData.ReadInt32(1664);
                    // tagRead belongs to seq1 and tagRead2 to seq2, so each sequence holds exactly
                    // one read.
                    seq1.Ops.Add(tagRead);

                    TagReadOp tagRead2 = new TagReadOp();
                    tagRead2.Id = (ushort)EmbeddedData.ReadInt32(1668);
                    tagRead2.MemoryBank = (MemoryBank)Enum.ToObject(typeof(MemoryBank), EmbeddedData.ReadInt32(1672));
                    tagRead2.WordCount = (ushort)EmbeddedData.ReadInt32(1676);
                    tagRead2.WordPointer = (ushort)EmbeddedData.ReadInt32(1680);
                    seq2.Ops.Add(tagRead2);

                    // The sequence stop trigger tells the reader
                    // the conditions for ending a tag op sequence
                    // on a tag and moving on to the next one.
                    seq1.SequenceStopTrigger = (SequenceTriggerType)Enum.ToObject(typeof(SequenceTriggerType), EmbeddedData.ReadInt32(1684));
                    // Each sequence gets its own stop trigger value from EmbeddedData.
                    seq2.SequenceStopTrigger = (SequenceTriggerType)Enum.ToObject(typeof(SequenceTriggerType), EmbeddedData.ReadInt32(1688));

                    // Both sequences are added after ApplySettings and before Start.
                    reader.AddTagOpSequence(seq1);
                    reader.AddTagOpSequence(seq2);

                }

                // Begin reading
                reader.Start();
            }
            catch (Exception ex)
            {
                // Any failure during reset, configuration or Start lands here. OnStopClick then
                // gets null for both sender and event args, so that handler must not depend on
                // them.
                MessageBox.Show("Generic .NET exception: " + ex.Message, "Error", MessageBoxButtons.OK);
                OnStopClick(null, null);
            }

        }

        /// <summary>
        /// Stop is called before Disconnect, so reading has ended before the connection closes.
        /// </summary>
        private void StopReader()
        {
            try
            {
                // Stop reading
                reader.Stop();

                // Disconnect from the reader
                reader.Disconnect();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Generic .NET exception: " + ex.Message, "Error", MessageBoxButtons.OK);
                // If Stop throws, Disconnect is skipped, and cleanup is left to OnStopClick.
                OnStopClick(null, null);
            }
        }

        #endregion
    }
}
