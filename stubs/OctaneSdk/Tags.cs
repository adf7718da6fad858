// Stand-in for the reader SDK's tag reports, tag operations and input events.
using System.Collections.Generic;

namespace Impinj.OctaneSdk
{
    // The program sets these two from its stored numbers, so no member is named here.
    public enum MemoryBank
    {
    }

    public enum SequenceTriggerType
    {
    }

    /// <summary>
    /// The Octane SDK also names failure values in its read and write result enums, but these stubs
    /// name only Success. Since Success is the first member, a result left at its default reads as
    /// Success.
    /// </summary>
    public enum ReadResultStatus
    {
        Success
    }

    public enum WriteResultStatus
    {
        Success
    }

    public class Tag
    {
        public TagData Epc { get; set; }
        public TagData Tid { get; set; }
        public ushort AntennaPortNumber { get; set; }
    }

    public class TagReport
    {
        public List<Tag> Tags { get; } = new List<Tag>();
    }

    public class TagOpResult
    {
        public Tag Tag { get; set; }
        public ushort OpId { get; set; }
    }

    public class TagReadOpResult : TagOpResult
    {
        public ReadResultStatus Result { get; set; }
        public TagData Data { get; set; }
    }

    public class TagWriteOpResult : TagOpResult
    {
        public WriteResultStatus Result { get; set; }
    }

    public class TagOpReport
    {
        public List<TagOpResult> Results { get; } = new List<TagOpResult>();
    }

    public class GpiEvent
    {
        public ushort PortNumber { get; set; }
        public bool State { get; set; }
    }

    public class TargetTag
    {
        public MemoryBank MemoryBank { get; set; }
        public ushort BitPointer { get; set; }
        public string Data { get; set; }
    }

    public class TagOp
    {
        public ushort Id { get; set; }
    }

    public class TagReadOp : TagOp
    {
        public MemoryBank MemoryBank { get; set; }
        public ushort WordCount { get; set; }
        public ushort WordPointer { get; set; }
    }

    public class TagWriteOp : TagOp
    {
        public MemoryBank MemoryBank { get; set; }
        public TagData Data { get; set; }
        public ushort WordPointer { get; set; }
    }

    public class TagOpSequence
    {
        public TargetTag TargetTag { get; } = new TargetTag();
        public List<TagOp> Ops { get; } = new List<TagOp>();
        public SequenceTriggerType SequenceStopTrigger { get; set; }
        public ushort ExecutionCount { get; set; }
    }
}
