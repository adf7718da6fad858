/*
 * Keeps the station's per-user settings through ApplicationSettingsBase. Each property reads and
 * writes the base indexer under its own name. When nothing is stored, its DefaultSettingValue text
 * is converted to the property's type. One shared instance, Default, serves the whole program:
 * SettingsForm edits it live, Save writes it, and Reload brings back the stored values.
 */
namespace PackStation.Properties
{
    /// <summary>
    /// The station's settings, saved per user. Files and folders are relative, so they lie in the
    /// program's folder when it is started from there.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Created once, when the class is first used. Synchronized turns on locking for the
        /// indexer and returns the object it was given, which is why the cast to Settings holds.
        /// </summary>
        private static Settings defaultInstance =
            (Settings)System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Mono writes a setting that still holds its default as an empty value; setting each
        /// value again makes every one be written as it is.
        /// </summary>
        public override void Save()
        {
            // Reading PropertyValue loads the stored or default value. Assigning it back, even
            // unchanged, marks the entry as changed and as no longer using its default, so
            // base.Save hands every entry to the provider.
            foreach (System.Configuration.SettingsPropertyValue setting in PropertyValues)
            {
                setting.PropertyValue = setting.PropertyValue;
            }
            base.Save();
        }

        /// <summary>
        /// ControlDevicePath, AntennaLogicalPath and ReaderHostname are the three settings that
        /// Start reports with the StringResources messages when they are empty. The tests fill them
        /// with these same defaults before clicking Start.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("COM1")]
        public string ControlDevicePath
        {
            // The key must match the property name exactly, because the indexer throws
            // SettingsPropertyNotFoundException for an unknown name. The cast expects the provider
            // to hold a value of the declared type.
            get { return (string)this["ControlDevicePath"]; }
            set { this["ControlDevicePath"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("1")]
        public string AntennaLogicalPath
        {
            get { return (string)this["AntennaLogicalPath"]; }
            set { this["AntennaLogicalPath"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("localhost")]
        public string ReaderHostname
        {
            get { return (string)this["ReaderHostname"]; }
            set { this["ReaderHostname"] = value; }
        }

        /// <summary>
        /// ControlDI is the input port number compared with each GPI event's PortNumber. The tests
        /// show that a high event on ControlDI sets the pack present, while one on ControlDI + 1
        /// does not.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("1")]
        public ushort ControlDI
        {
            // Unboxing needs the exact type: the stored object must be a ushort, not an int, or
            // this cast throws InvalidCastException.
            get { return (ushort)this["ControlDI"]; }
            set { this["ControlDI"] = value; }
        }

        /// <summary>
        /// GpoPort1 and GpoPort2 default to port numbers 1 and 2. As ushort, they can hold 0
        /// through 65535.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("1")]
        public ushort GpoPort1
        {
            get { return (ushort)this["GpoPort1"]; }
            set { this["GpoPort1"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("2")]
        public ushort GpoPort2
        {
            get { return (ushort)this["GpoPort2"]; }
            set { this["GpoPort2"] = value; }
        }

        /// <summary>
        /// All four antenna switches default to True, so a fresh station has every antenna enabled.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool Antenna1Enabled
        {
            get { return (bool)this["Antenna1Enabled"]; }
            set { this["Antenna1Enabled"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool Antenna2Enabled
        {
            get { return (bool)this["Antenna2Enabled"]; }
            set { this["Antenna2Enabled"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool Antenna3Enabled
        {
            get { return (bool)this["Antenna3Enabled"]; }
            set { this["Antenna3Enabled"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool Antenna4Enabled
        {
            get { return (bool)this["Antenna4Enabled"]; }
            set { this["Antenna4Enabled"] = value; }
        }

        /// <summary>
        /// Each antenna number has a matching TxPower and RxSensitivity pair. All four powers start
        /// at 30 and all four sensitivities at -70.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("30")]
        public double Antenna1TxPower
        {
            get { return (double)this["Antenna1TxPower"]; }
            set { this["Antenna1TxPower"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("30")]
        public double Antenna2TxPower
        {
            get { return (double)this["Antenna2TxPower"]; }
            set { this["Antenna2TxPower"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("30")]
        public double Antenna3TxPower
        {
            get { return (double)this["Antenna3TxPower"]; }
            set { this["Antenna3TxPower"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("30")]
        public double Antenna4TxPower
        {
            get { return (double)this["Antenna4TxPower"]; }
            set { this["Antenna4TxPower"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("-70")]
        public double Antenna1RxSensitivity
        {
            get { return (double)this["Antenna1RxSensitivity"]; }
            set { this["Antenna1RxSensitivity"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("-70")]
        public double Antenna2RxSensitivity
        {
            get { return (double)this["Antenna2RxSensitivity"]; }
            set { this["Antenna2RxSensitivity"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("-70")]
        public double Antenna3RxSensitivity
        {
            get { return (double)this["Antenna3RxSensitivity"]; }
            set { this["Antenna3RxSensitivity"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("-70")]
        public double Antenna4RxSensitivity
        {
            get { return (double)this["Antenna4RxSensitivity"]; }
            set { this["Antenna4RxSensitivity"] = value; }
        }

        /// <summary>
        /// EpcListFile and DataFolder are relative, so they resolve against the process's current
        /// directory. The archive test points DataFolder at an absolute temp folder instead, and
        /// CheckAndBackupFile copies the data file there under its own name.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("EpcList.txt")]
        public string EpcListFile
        {
            get { return (string)this["EpcListFile"]; }
            set { this["EpcListFile"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("Data")]
        public string DataFolder
        {
            get { return (string)this["DataFolder"]; }
            set { this["DataFolder"] = value; }
        }

        /// <summary>
        /// The default extension ".csv" includes its leading dot.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue(".csv")]
        public string DataFileExtension
        {
            get { return (string)this["DataFileExtension"]; }
            set { this["DataFileExtension"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool WithoutSerialNumber
        {
            get { return (bool)this["WithoutSerialNumber"]; }
            set { this["WithoutSerialNumber"] = value; }
        }

        /// <summary>
        /// Gtin, DefaultLot and DefaultSerial start as empty strings, not null, so a fresh install
        /// holds no product values until they are entered.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string Gtin
        {
            get { return (string)this["Gtin"]; }
            set { this["Gtin"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string DefaultLot
        {
            get { return (string)this["DefaultLot"]; }
            set { this["DefaultLot"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string DefaultSerial
        {
            get { return (string)this["DefaultSerial"]; }
            set { this["DefaultSerial"] = value; }
        }

        /// <summary>
        /// UserFileTimeout (30), the three step timeouts (2000 each), FinishDelay (2) and
        /// SignalDuration (1000) are plain ints, and no unit is given here.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("30")]
        public int UserFileTimeout
        {
            get { return (int)this["UserFileTimeout"]; }
            set { this["UserFileTimeout"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("2000")]
        public int ReadTimeout
        {
            // Every getter reads the indexer anew, so a value changed in the settings grid is seen
            // on the next read without a restart.
            get { return (int)this["ReadTimeout"]; }
            set { this["ReadTimeout"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("2000")]
        public int WriteTimeout
        {
            get { return (int)this["WriteTimeout"]; }
            set { this["WriteTimeout"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("2000")]
        public int VerifyTimeout
        {
            get { return (int)this["VerifyTimeout"]; }
            set { this["VerifyTimeout"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("2")]
        public int FinishDelay
        {
            get { return (int)this["FinishDelay"]; }
            set { this["FinishDelay"] = value; }
        }

        /// <summary>
        /// The archive test sets SignalDuration to 0 before it calls CheckAndBackupFile.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("1000")]
        public int SignalDuration
        {
            get { return (int)this["SignalDuration"]; }
            set { this["SignalDuration"] = value; }
        }
    }
}
