using System;
using System.Windows.Forms;
using App.SharedInstances;
using Impinj.OctaneSdk;
namespace PackStation
{
	public partial class MainWindowForm : Form
	{
		/// <summary>
		/// Configures the reader, then queues one write to the tag whose EPC is targetEpc. Any
		/// failure is shown in a message box and then the stop handler runs.
		/// </summary>
		private void WriteTagData(string errorMessage, string tagRead, string targetEpc, bool isWriteReport)
		{
			try
			{
				SingletonHolder011.Invoke(this.reader);
				Settings settings = SingletonHolder1032.Invoke(this.reader);
				SharedInstanceHolder37.Invoke(TagOpSettingsBuilder.Invoke(settings));
				// Unless lastTagCount equals the stored value, only the entry numbered
				// lastTagCount is changed. Otherwise four fixed entries take their values from the
				// settings store.
				if (this.lastTagCount != EmbeddedData.ReadInt32(1692))
				{
					SingletonHolder149.Invoke(SingletonHolder0382.Invoke(TagOpSettingsBuilder.Invoke(settings), (ushort)this.lastTagCount), EmbeddedData.ReadInt32(1696) != 0);
				}
				else
				{
					SingletonHolder149.Invoke(SingletonHolder0382.Invoke(TagOpSettingsBuilder.Invoke(settings), (ushort)EmbeddedData.ReadInt32(1700)), SingletonHolder0532.Invoke(SettingsStore.Call()));
					SingletonHolder149.Invoke(SingletonHolder0382.Invoke(TagOpSettingsBuilder.Invoke(settings), (ushort)EmbeddedData.ReadInt32(1704)), SharedInstanceHolder09.Invoke(SettingsStore.Call()));
					SingletonHolder149.Invoke(SingletonHolder0382.Invoke(TagOpSettingsBuilder.Invoke(settings), (ushort)EmbeddedData.ReadInt32(1708)), SingletonHolder016.Invoke(SettingsStore.Call()));
					SingletonHolder149.Invoke(SingletonHolder0382.Invoke(TagOpSettingsBuilder.Invoke(settings), (ushort)EmbeddedData.ReadInt32(1712)), SingletonHolder0242.Invoke(SettingsStore.Call()));
				}
				SingletonHolder0882.Invoke(SingletonHolder0382.Invoke(TagOpSettingsBuilder.Invoke(settings), (ushort)EmbeddedData.ReadInt32(1716)), SingletonHolder041.Invoke(SettingsStore.Call()));
				SingletonHolder119.Invoke(SingletonHolder0382.Invoke(TagOpSettingsBuilder.Invoke(settings), (ushort)EmbeddedData.ReadInt32(1720)), SingletonHolder0652.Invoke(SettingsStore.Call()));
				SingletonHolder0882.Invoke(SingletonHolder0382.Invoke(TagOpSettingsBuilder.Invoke(settings), (ushort)EmbeddedData.ReadInt32(1724)), SettingsValueReader1.Invoke(SettingsStore.Call()));
				SingletonHolder119.Invoke(SingletonHolder0382.Invoke(TagOpSettingsBuilder.Invoke(settings), (ushort)EmbeddedData.ReadInt32(1728)), SingletonHolder0752.Invoke(SettingsStore.Call()));
				SingletonHolder0882.Invoke(SingletonHolder0382.Invoke(TagOpSettingsBuilder.Invoke(settings), (ushort)EmbeddedData.ReadInt32(1732)), SingletonHolder145.Invoke(SettingsStore.Call()));
				SingletonHolder119.Invoke(SingletonHolder0382.Invoke(TagOpSettingsBuilder.Invoke(settings), (ushort)EmbeddedData.ReadInt32(1736)), SingletonHolder1122.Invoke(SettingsStore.Call()));
				SingletonHolder0882.Invoke(SingletonHolder0382.Invoke(TagOpSettingsBuilder.Invoke(settings), (ushort)EmbeddedData.ReadInt32(1740)), SettingsValueReader2.Invoke(SettingsStore.Call()));
				SingletonHolder119.Invoke(SingletonHolder0382.Invoke(TagOpSettingsBuilder.Invoke(settings), (ushort)EmbeddedData.ReadInt32(1744)), SingletonHolder0952.Invoke(SettingsStore.Call()));
				ReaderModeApplier.Invoke(settings, (ushort)EmbeddedData.ReadInt32(1748));
				SingletonHolder085.Invoke(settings, (Impinj.OctaneSdk.ReaderMode)EmbeddedData.ReadInt32(1752));
				// The settings go to the reader here, after every edit above. Later changes to
				// settings are not passed on by this method.
				SingletonHolder009.Invoke(this.reader, settings);
				TagOpSequence tagOpSequence = SingletonHolder095.Call();
				SingletonHolder112.Invoke(tagOpSequence.TargetTag, (MemoryBank)EmbeddedData.ReadInt32(1756));
				SingletonHolder1272.Invoke(tagOpSequence.TargetTag, (ushort)EmbeddedData.ReadInt32(1760));
				SharedInstanceHolder21.Invoke(tagOpSequence.TargetTag, targetEpc);
				// Messages at or under one length bound, or over another, are rebuilt from a
				// resource prefix and a form taking a width and a fill character. Lengths between
				// the bounds pass through unchanged.
				if (SharedInstanceHolder29.Invoke(errorMessage) <= EmbeddedData.ReadInt32(1764))
				{
					errorMessage = SingletonHolder0172.Call(ResourceStrings.GetString2(3438), SingletonHolder0602.Invoke(errorMessage, EmbeddedData.ReadInt32(1768), (char)EmbeddedData.ReadInt32(1772)));
				}
				else if (SharedInstanceHolder29.Invoke(errorMessage) > EmbeddedData.ReadInt32(1776))
				{
					errorMessage = SingletonHolder0172.Call(ResourceStrings.GetString2(3447), SingletonHolder0602.Invoke(errorMessage, EmbeddedData.ReadInt32(1780), (char)EmbeddedData.ReadInt32(1784)));
				}
				// The two branches build the same kind of write op. The only difference is the
				// data: errorMessage when isWriteReport is set, otherwise tagRead.
				if (isWriteReport)
				{
					TagWriteOp tagWriteOp = SingletonHolder1072.Call();
					tagWriteOp.Id = (ushort)EmbeddedData.ReadInt32(1788);
					tagWriteOp.MemoryBank = (MemoryBank)EmbeddedData.ReadInt32(1792);
					tagWriteOp.Data = SingletonHolder0312.Call(errorMessage);
					tagWriteOp.WordPointer = (ushort)EmbeddedData.ReadInt32(1796);
					SingletonHolder091.Invoke(tagOpSequence.Ops, tagWriteOp);
				}
				else
				{
					TagWriteOp tagWriteOp2 = SingletonHolder1072.Call();
					tagWriteOp2.Id = (ushort)EmbeddedData.ReadInt32(1800);
					tagWriteOp2.MemoryBank = (MemoryBank)EmbeddedData.ReadInt32(1804);
					tagWriteOp2.Data = SingletonHolder0312.Call(tagRead);
					tagWriteOp2.WordPointer = (ushort)EmbeddedData.ReadInt32(1808);
					SingletonHolder091.Invoke(tagOpSequence.Ops, tagWriteOp2);
				}
				// The execution count is set before the sequence is handed to the reader.
				tagOpSequence.ExecutionCount = (ushort)EmbeddedData.ReadInt32(1812);
				ReaderTagOpExecutor.Invoke(this.reader, tagOpSequence);
				SingletonHolder0812.Invoke(this.reader);
			}
			catch (Exception ex)
			{
				DialogResult dialogResult = SingletonHolder073.Call(SingletonHolder0172.Call(ResourceStrings.GetString2(3338), SingletonHolder099.Invoke(ex)), ResourceStrings.GetString2(3389));
				OnStopClick(null, null);
			}
		}
		/// <summary>
		/// Both reader calls share one try, so if the first throws, the second is skipped.
		/// </summary>
		private void StopReader2()
		{
			try
			{
				SingletonHolder0092.Invoke(this.reader);
				SingletonHolder0872.Invoke(this.reader);
			}
			catch (Exception ex)
			{
				SingletonHolder073.Call(SingletonHolder0172.Call(ResourceStrings.GetString2(3338), SingletonHolder099.Invoke(ex)), ResourceStrings.GetString2(3389));
				OnStopClick(null, null);
			}
		}
		private void CheckAndBackupFile()
		{
			SharedInstanceHolder14.Invoke(dateLabel, ResourceStrings.GetString2(3456));
			SingletonHolder0252.Invoke(dateLabel, SingletonHolder0272.Call());
			SharedInstanceHolder02.Invoke(dateLabel);
			try
			{
				// The same reader call runs with one stored flag before the call below and another
				// after it. If the middle call throws, the second one is skipped.
				SingletonHolder046.Invoke(this.reader, (ushort)ReaderAntennaProvider.Invoke(SettingsStore.Call()), EmbeddedData.ReadInt32(1816) != 0);
				SingletonHolder1282.Call(SingletonHolder0742.Invoke(SettingsStore.Call()));
				SingletonHolder046.Invoke(this.reader, (ushort)ReaderAntennaProvider.Invoke(SettingsStore.Call()), EmbeddedData.ReadInt32(1820) != 0);
			}
			catch (Exception ex)
			{
				// A failure here is reported, but the backup step below still runs.
				DialogResult dialogResult = SingletonHolder073.Call(SingletonHolder0172.Call(ResourceStrings.GetString2(3338), SingletonHolder099.Invoke(ex)), ResourceStrings.GetString2(3389));
				OnStopClick(null, null);
			}
			if (!SingletonHolder150.Equals(this.backupPath, string.Empty))
			{
				string text = SingletonHolder1222.Call(SingletonHolder134.Invoke(SettingsStore.Call()), ResourceStrings.GetString2(3463), DirectoryNameProvider.Call(this.backupPath));
				try
				{
					FileCopier.Call(this.backupPath, text);
				}
				catch (Exception ex2)
				{
					// A failed copy is reported with the source, the target and the exception. It
					// does not stop the reader.
					DialogResult dialogResult2 = SingletonHolder073.Call(SingletonHolder057.Call(new string[]
					{
						ResourceStrings.GetString2(3482),
						this.backupPath,
						ResourceStrings.GetString2(3529),
						text,
						ResourceStrings.GetString2(3542),
						SingletonHolder099.Invoke(ex2)
					}), ResourceStrings.GetString2(3547));
				}
				finally
				{
					// The path is cleared whether the copy succeeded or failed, so each stored
					// path is tried only once.
					this.backupPath = string.Empty;
				}
			}
		}
	}
}
