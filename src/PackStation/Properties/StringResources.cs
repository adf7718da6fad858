/*
 * Holds the message and caption texts that name the three settings Start needs. As const fields,
 * they are copied at build time into each assembly that uses them, so changing a text means
 * rebuilding that assembly.
 */
namespace PackStation.Properties
{
    /// <summary>The messages that Start shows when a setting it needs is empty.</summary>
    internal static class StringResources
    {
        internal const string SERIAL_UNAVAILABLE_MSG =
            "No control device is set. Enter ControlDevicePath in the settings.";
        internal const string SERIAL_UNAVAILABLE_CAPTION = "Control device unavailable";
        internal const string BAD_LANEMAP_MSG =
            "No antenna lane is set. Enter AntennaLogicalPath in the settings.";
        internal const string BAD_LANEMAP_CAPTION = "Station settings incomplete";
        internal const string RFID_READER_INIT_FAIL_MSG =
            "No RFID reader is set. Enter ReaderHostname in the settings.";
    }
}
