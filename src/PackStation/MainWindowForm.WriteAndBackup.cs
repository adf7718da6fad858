/*
 * Drives an Impinj Octane reader to write one tag and to finish a pack cycle. WriteTagData resets
 * the reader, builds its settings from embedded constants and user settings, queues one write
 * sequence aimed at a matching tag, and starts the reader. StopReader2 stops and disconnects the
 * reader. CheckAndBackupFile marks the date label, pulses a GPO output, then copies the pending
 * backupPath file into an archive folder and clears backupPath. A reader error in any of the three
 * methods is shown in a message box, and then OnStopClick runs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using App.SharedInstances;
using Impinj.OctaneSdk;
namespace PackStation
{
	public partial class MainWindowForm : Form
	{
		/// <summary>
		/// Configures the reader, then queues one write to the tag whose TID is targetTid. Any
		/// failure is shown in a message box and then the stop handler runs.
		/// </summary>
		private void WriteTagData(string epcData, string userMemoryData, string targetTid, bool writeEpc)
		{
			try
			{
				// The factory reset comes before QueryDefaultSettings, so nothing from an earlier
				// run carries into these settings. ApplySettings must then come before
				// AddTagOpSequence and Start.
				this.reader.SetFactoryDefault();
				Settings settings = this.reader.QueryDefaultSettings();
				settings.Antennas.DisableAll();
				// If lastTagCount differs from the embedded value, only the antenna numbered
				// lastTagCount is touched, and an embedded flag decides whether it is enabled.
				// Otherwise each of the four antennas takes its enable flag from user settings.
				// The unchecked ushort cast wraps a negative count, so -1 becomes 65535.
				if (this.lastTagCount != EmbeddedData.ReadInt32(1692))
				{
					settings.Antennas.GetAntenna((ushort)this.lastTagCount).IsEnabled = EmbeddedData.ReadInt32(1696) != 0;
				}
				else
				{
					settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1700)).IsEnabled = Properties.Settings.Default.Antenna1Enabled;
					settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1704)).IsEnabled = Properties.Settings.Default.Antenna2Enabled;
					settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1708)).IsEnabled = Properties.Settings.Default.Antenna3Enabled;
					settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1712)).IsEnabled = Properties.Settings.Default.Antenna4Enabled;
				}
				// Power and sensitivity are set on all four antennas, whether or not each one is
				// enabled.
				settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1716)).TxPowerInDbm = Properties.Settings.Default.Antenna1TxPower;
				settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1720)).RxSensitivityInDbm = Properties.Settings.Default.Antenna1RxSensitivity;
				settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1724)).TxPowerInDbm = Properties.Settings.Default.Antenna2TxPower;
				settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1728)).RxSensitivityInDbm = Properties.Settings.Default.Antenna2RxSensitivity;
				settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1732)).TxPowerInDbm = Properties.Settings.Default.Antenna3TxPower;
				settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1736)).RxSensitivityInDbm = Properties.Settings.Default.Antenna3RxSensitivity;
				settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1740)).TxPowerInDbm = Properties.Settings.Default.Antenna4TxPower;
				settings.Antennas.GetAntenna((ushort)EmbeddedData.ReadInt32(1744)).RxSensitivityInDbm = Properties.Settings.Default.Antenna4RxSensitivity;
				settings.Session = (ushort)EmbeddedData.ReadInt32(1748);
				settings.ReaderMode = (ReaderMode)EmbeddedData.ReadInt32(1752);
				this.reader.ApplySettings(settings);
				TagOpSequence tagOpSequence = new TagOpSequence();
				// The sequence acts only on a tag whose memory at this bank and bit pointer
				// matches targetTid.
				tagOpSequence.TargetTag.MemoryBank = (MemoryBank)EmbeddedData.ReadInt32(1756);
				tagOpSequence.TargetTag.BitPointer = (ushort)EmbeddedData.ReadInt32(1760);
				tagOpSequence.TargetTag.Data = targetTid;
				// EPC data at or under one length bound, or over another, is rebuilt from a
				// resource prefix and the data padded to a width with a fill character. Lengths
				// between the bounds pass through unchanged.
				if (epcData.Length <= EmbeddedData.ReadInt32(1764))
				{
					epcData = string.Concat(ResourceStrings.GetString2(3438), epcData.PadRight(EmbeddedData.ReadInt32(1768), (char)EmbeddedData.ReadInt32(1772)));
				}
				else if (epcData.Length > EmbeddedData.ReadInt32(1776))
				{
					epcData = string.Concat(ResourceStrings.GetString2(3447), epcData.PadRight(EmbeddedData.ReadInt32(1780), (char)EmbeddedData.ReadInt32(1784)));
				}
				// The two branches build the same kind of write op. The only difference is the
				// data: epcData when writeEpc is set, otherwise userMemoryData.
				if (writeEpc)
				{
					TagWriteOp tagWriteOp = new TagWriteOp();
					tagWriteOp.Id = (ushort)EmbeddedData.ReadInt32(1788);
					tagWriteOp.MemoryBank = (MemoryBank)EmbeddedData.ReadInt32(1792);
					// An exception from converting non-hex data lands in the catch below, before
					// any op is queued.
					tagWriteOp.Data = TagData.FromHexString(epcData);
					tagWriteOp.WordPointer = (ushort)EmbeddedData.ReadInt32(1796);
					tagOpSequence.Ops.Add(tagWriteOp);
				}
				else
				{
					TagWriteOp tagWriteOp = new TagWriteOp();
					tagWriteOp.Id = (ushort)EmbeddedData.ReadInt32(1800);
					tagWriteOp.MemoryBank = (MemoryBank)EmbeddedData.ReadInt32(1804);
					tagWriteOp.Data = TagData.FromHexString(userMemoryData);
					tagWriteOp.WordPointer = (ushort)EmbeddedData.ReadInt32(1808);
					tagOpSequence.Ops.Add(tagWriteOp);
				}
				// Start returns once the reader is running. The write itself happens later, when
				// the reader sees the target tag, and this method does not wait for it.
				tagOpSequence.ExecutionCount = (ushort)EmbeddedData.ReadInt32(1812);
				this.reader.AddTagOpSequence(tagOpSequence);
				this.reader.Start();
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Concat(ResourceStrings.GetString2(3338), ex.Message), ResourceStrings.GetString2(3389));
				// OnStopClick gets null for both sender and args, so it must not rely on either.
				OnStopClick(null, null);
			}
		}
		private void StopReader2()
		{
			try
			{
				// If Stop throws, Disconnect is skipped and the error goes to the same
				// message-and-stop path.
				this.reader.Stop();
				this.reader.Disconnect();
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Concat(ResourceStrings.GetString2(3338), ex.Message), ResourceStrings.GetString2(3389));
				OnStopClick(null, null);
			}
		}
		private void CheckAndBackupFile()
		{
			dateLabel.Text = ResourceStrings.GetString2(3456);
			dateLabel.BackColor = Color.Red;
			// Refresh repaints the label right away, because the Thread.Sleep below blocks this
			// thread before a normal paint could run.
			dateLabel.Refresh();
			try
			{
				// The output is set to one embedded level, held for SignalDuration milliseconds,
				// then set to a second embedded level.
				this.reader.SetGpo((ushort)Properties.Settings.Default.GpoPort1, EmbeddedData.ReadInt32(1816) != 0);
				Thread.Sleep(Properties.Settings.Default.SignalDuration);
				this.reader.SetGpo((ushort)Properties.Settings.Default.GpoPort1, EmbeddedData.ReadInt32(1820) != 0);
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Concat(ResourceStrings.GetString2(3338), ex.Message), ResourceStrings.GetString2(3389));
				OnStopClick(null, null);
			}
			// This runs even when the GPO pulse failed. An empty backupPath means no file is
			// waiting to be copied.
			if (!string.Equals(this.backupPath, string.Empty))
			{
				// The copy keeps the source file name inside a resource-named subfolder of
				// DataFolder.
				string archivePath = Path.Combine(Properties.Settings.Default.DataFolder, ResourceStrings.GetString2(3463), Path.GetFileName(this.backupPath));
				try
				{
					// This File.Copy overload does not overwrite, so an existing archive file with
					// the same name throws and is reported below.
					File.Copy(this.backupPath, archivePath);
				}
				catch (Exception ex)
				{
					MessageBox.Show(string.Concat(new string[]
					{
						ResourceStrings.GetString2(3482),
						this.backupPath,
						ResourceStrings.GetString2(3529),
						archivePath,
						ResourceStrings.GetString2(3542),
						ex.Message
					}), ResourceStrings.GetString2(3547));
				}
				finally
				{
					// backupPath is cleared whether the copy worked or not, so a failed copy is
					// not tried again on the next call.
					this.backupPath = string.Empty;
				}
			}
		}
	}
}
