/*
 * Two enumerations with explicit integer values name the kinds of tag operation and the stages of
 * a tag encoding sequence.
 */
namespace PackStation
{
    public enum TAG_OPERATION //Four types of tag operations are performed by the PackStation
    {
        Read = 0,
        WriteEPC = 1,
        WriteUserMem = 2,
        Verify = 3,
        Undefined = 4
    }

    /// <summary>
    /// Stage numbers run from 0 to 14 with no gaps, so casting any integer in that range gives a
    /// named stage.
    /// </summary>
    public enum TAG_ENCODING_SEQUENCE
    {
        Idle = 0,
        Initialize = 1,
        PingRFIDReader = 2,
        ConnectToRFIDReader = 3,
        SetRFIDReaderOptions = 4,
        ClearTheScreen = 5,
        DeleteSAPFiles = 6,
        WaitingForTrigger = 7,
        WaitingForSAPFile = 8,
        ReadingTag = 9,
        PreparingNewTagData = 10,
        WritingTag = 11,
        ValidatingTag = 12,
        WaitingForPackToClearStation = 13,
        Undefined = 14
    }
}
