/*
 * Drives MainWindowForm through reflection. Private methods run through Call, private fields are
 * read with Field and written with FieldInfo.SetValue, and buttons are pressed through
 * Control.OnClick. xUnit builds a new test object, and so a new form, for every test.
 * Properties.Settings.Default, however, is one shared instance that these tests change without
 * saving, so their values carry from test to test within a run.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Impinj.OctaneSdk;
using PackStation;
using Xunit;

// The form's tests share one UI thread's worth of Windows Forms state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PackStation.Tests
{
    public class MainWindowFormTests : IDisposable
    {
        private readonly MainWindowForm form = new MainWindowForm();

        public void Dispose()
        {
            form.Dispose();
        }

        private object Call(string method, params object[] args)
        {
            // A name that matches no private instance method gives null here, and then a
            // NullReferenceException on the next line.
            MethodInfo info = typeof(MainWindowForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
            try
            {
                return info.Invoke(form, args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrowing the inner exception lets Assert.Throws see the method's own exception
                // type, as in the odd-length ExtractHexPairs case.
                throw ex.InnerException;
            }
        }

        private T Field<T>(string name)
        {
            return (T)typeof(MainWindowForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        // Clicks the way a user's click does: through the control's Click event.
        private void Click(string button)
        {
            // OnClick is protected on Control, so reflection is the way in. Invoke dispatches
            // virtually, so Button's own override runs as well.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Field<Button>(button), new object[] { EventArgs.Empty });
        }

        private void ClickStartWithTheSettingsFilled()
        {
            // Start refuses to run while any of these three is empty, so every test that needs
            // Start fills them first.
            Properties.Settings.Default.ControlDevicePath = "COM1";
            Properties.Settings.Default.AntennaLogicalPath = "1";
            Properties.Settings.Default.ReaderHostname = "localhost";
            Click("startButton");
        }

        [Fact]
        public void StartRunsWithTheSettingsFilledAndStopBringsTheButtonsBack()
        {
            ClickStartWithTheSettingsFilled();
            Assert.Equal("Running", Field<Button>("startButton").Text);
            Assert.False(Field<Button>("startButton").Enabled);
            Assert.True(Field<Button>("stopButton").Enabled);
            Assert.False(Field<Button>("clearButton").Enabled);
            Assert.Equal(TAG_ENCODING_SEQUENCE.Initialize, Field<TAG_ENCODING_SEQUENCE>("encodingSequence"));

            Click("stopButton");
            Assert.Equal("Start", Field<Button>("startButton").Text);
            Assert.True(Field<Button>("startButton").Enabled);
            Assert.False(Field<Button>("stopButton").Enabled);
            Assert.True(Field<Button>("clearButton").Enabled);
        }

        // Closes the next modal dialog with the given result, as the user's click does.
        private static void Answer(DialogResult result)
        {
            // A Windows Forms timer ticks on this thread's message loop, which the modal dialog
            // keeps pumping while ShowDialog blocks. Answer must therefore be called before the
            // call that opens the dialog.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Modal)
                    {
                        // Disposing first stops further ticks, so one call answers one dialog.
                        // Setting DialogResult on a modal form closes it.
                        timer.Dispose();
                        open.DialogResult = result;
                        return;
                    }
                }
            };
            timer.Start();
        }

        [Fact]
        public void ARefusedConnectionIsShownAndStopsTheStation()
        {
            ClickStartWithTheSettingsFilled();
            Properties.Settings.Default.ReaderHostname = "";
            // The target step is the int returned by EmbeddedData's ReadInt32 plus 2, cast to
            // TAG_ENCODING_SEQUENCE. The host was emptied just before this, after Start had
            // already accepted it.
            int connectStep = (int)typeof(MainWindowForm).Assembly.GetType("App.SharedInstances.EmbeddedData")
                .GetMethod("ReadInt32", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { 1856 }) + 2;
            typeof(MainWindowForm).GetField("encodingSequence", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(form, (TAG_ENCODING_SEQUENCE)connectStep);

            Answer(DialogResult.OK);
            Call("OnMainWindowLoad", null, EventArgs.Empty);
            Assert.Equal("Start", Field<Button>("startButton").Text);
            Assert.False(Field<ImpinjReader>("reader").IsConnected);
        }

        [Fact]
        public void OnlyTheControlInputSetsThePackPresent()
        {
            ushort control = Properties.Settings.Default.ControlDI;
            Call("HandleGpiChanged", new ImpinjReader(), new GpiEvent { PortNumber = (ushort)(control + 1), State = true });
            Assert.False(Field<bool>("isTagPresent"));
            Call("HandleGpiChanged", new ImpinjReader(), new GpiEvent { PortNumber = control, State = true });
            Assert.True(Field<bool>("isTagPresent"));
        }

        [Fact]
        public void ReportsAreTakenOnlyWhileNoOtherTagOperationRuns()
        {
            FieldInfo operation = typeof(MainWindowForm).GetField("currentOperation", BindingFlags.Instance | BindingFlags.NonPublic);
            TagReport report = new TagReport();
            // FromHexString("4142") gives a TID whose expected text is "AB": each hex pair is
            // taken as one character code, as ExtractHexPairs does.
            report.Tags.Add(new Tag { Tid = TagData.FromHexString("4142"), Epc = TagData.FromHexString("") });

            // While WriteEPC runs, the report is ignored and currentTid keeps its empty starting
            // value.
            operation.SetValue(form, TAG_OPERATION.WriteEPC);
            Call("OnTagsReported", new ImpinjReader(), report);
            Assert.Equal(string.Empty, Field<string>("currentTid"));

            operation.SetValue(form, TAG_OPERATION.Undefined);
            Call("OnTagsReported", new ImpinjReader(), report);
            Assert.Equal("AB", Field<string>("currentTid"));
        }

        [Fact]
        public void AFailedStepArchivesTheDataFileOnce()
        {
            string source = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string archive = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            File.WriteAllText(source, "gtin;lot");
            Properties.Settings.Default.DataFolder = archive;
            Properties.Settings.Default.SignalDuration = 0;
            typeof(MainWindowForm).GetField("backupPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, source);

            Call("CheckAndBackupFile");
            Assert.Equal("gtin;lot", File.ReadAllText(Path.Combine(archive, Path.GetFileName(source))));
            // The copy keeps the source's file name. The emptied backupPath is this test's check
            // that the file is archived only once.
            Assert.Equal(string.Empty, Field<string>("backupPath"));
        }

        [Fact]
        public void ByteToHexGivesTheHighNibbleFirst()
        {
            Assert.Equal("A7", Call("ByteToHex", (byte)0xA7));
            Assert.Equal("05", Call("ByteToHex", (byte)0x05));
        }

        [Fact]
        public void CopyPaddedFillsItsRangeAndNothingElse()
        {
            char[] buffer = "xxxxxxx".ToCharArray();
            // Writing "AB" at 1 for 4 fills positions 1 to 4 with A, B and two '\0'. The second
            // call cuts "CDEFG" to 3 characters at positions 0 to 2, and positions 3 and 4 keep
            // the '\0' left by the first call.
            Call("CopyPadded", buffer, "AB", 1, 4);
            Assert.Equal("xAB\0\0xx", new string(buffer));
            Call("CopyPadded", buffer, "CDEFG", 0, 3);
            Assert.Equal("CDE\0\0xx", new string(buffer));
        }

        [Fact]
        public void ExtractHexPairsTurnsEachPairIntoItsCharacter()
        {
            Assert.Equal("AB\u0013z", Call("ExtractHexPairs", "4142137A"));
            Assert.Equal("", Call("ExtractHexPairs", ""));
            Assert.Throws<ArgumentOutOfRangeException>(() => Call("ExtractHexPairs", "414"));
        }
    }
}
