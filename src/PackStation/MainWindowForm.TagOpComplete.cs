/*
 * Handles a completed tag-operation report from the reader and updates the form's tag state,
 * choosing one of four branches by comparing currentOperation with TAG_OPERATION.Read and three
 * operation codes read from EmbeddedData. The read branches copy TID, EPC and user-memory hex from
 * each read result into the scratch fields currentTid, currentEpc and currentUserData, then move
 * them into firstReadTags or secondReadTags. The write branches check each write result by its
 * OpId and set the label and print flags. One of them then calls WriteTagData with the data held
 * in firstReadTags, so that branch relies on an earlier read having filled firstReadTags.
 */
using App.SharedInstances;
using Impinj.OctaneSdk;
using System;
using System.Collections;
using System.Windows.Forms;

namespace PackStation
{
    public partial class MainWindowForm : Form
    {
        /// <summary>
        /// Branches are tested in order and each ends with a return, so at most one runs per
        /// report; if currentOperation matches none of them, the report is ignored. Every branch
        /// walks report.Results with an explicit enumerator and a finally block that disposes it
        /// when it implements IDisposable, so disposal happens even when handling a result throws.
        /// </summary>
        private void HandleTagOpComplete(ImpinjReader reader, TagOpReport report)
        {
            if (this.currentOperation == TAG_OPERATION.Read)
            {
                // Resets the three scratch fields to the shared placeholder string before the
                // loop, so values from an earlier report cannot leak into this one.
                this.currentEpc = ResourceStrings.GetString2(2587);
                this.currentTid = ResourceStrings.GetString2(2587);
                this.currentUserData = ResourceStrings.GetString2(2587);
                IEnumerator enumerator = report.Results.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        TagOpResult tagOpResult = (TagOpResult)enumerator.Current;
                        // Only read results are handled here; any other result type in the same
                        // report is skipped.
                        if (tagOpResult is TagReadOpResult)
                        {
                            TagReadOpResult tagReadOpResult = tagOpResult as TagReadOpResult;
                            // The TID is always taken, passed through ExtractHexPairs. The EPC is
                            // copied only when present, so a missing EPC leaves currentEpc at the
                            // placeholder.
                            this.currentTid = this.ExtractHexPairs(tagReadOpResult.Tag.Tid.ToHexWords());
                            if (tagReadOpResult.Tag.Epc != null)
                            {
                                this.currentEpc = tagReadOpResult.Tag.Epc.ToHexWords();
                            }
                            Console.WriteLine(ResourceStrings.GetString2(2821), tagReadOpResult.Tag.Tid.ToHexWords(), tagReadOpResult.Tag.Epc.ToHexWords());
                            // User memory is copied only for a successful read whose OpId matches
                            // the one expected for the tag's kind. A product tag is paired with
                            // the operation id at 1468, and a shipping tag with the one at 1472.
                            // Any other case leaves currentUserData at the placeholder.
                            if (tagReadOpResult.Result == ReadResultStatus.Success)
                            {
                                if (MissionTagList.IsProductTag(tagReadOpResult.Tag.Epc.ToHexString()) && tagReadOpResult.OpId == EmbeddedData.ReadInt32(1468))
                                {
                                    this.currentUserData = this.ExtractHexPairs(tagReadOpResult.Data.ToHexWords());
                                }
                                else if (MissionTagList.IsShippingTag(tagReadOpResult.Tag.Epc.ToHexString()) && tagReadOpResult.OpId == EmbeddedData.ReadInt32(1472))
                                {
                                    this.currentUserData = this.ExtractHexPairs(tagReadOpResult.Data.ToHexWords());
                                }
                            }
                            // The current values are stored only when both currentEpc and
                            // currentTid still equal the placeholder string.
                            if (string.Equals(this.currentEpc, ResourceStrings.GetString2(2587)) && string.Equals(this.currentTid, ResourceStrings.GetString2(2587)))
                            {
                                // Once firstReadTags reports Full, further results are not added,
                                // but hasPendingRead below is still recomputed.
                                if (!this.firstReadTags.Full())
                                {
                                    // The tag's own antenna port is stored with each entry, unlike
                                    // the second-read branch, which stores a constant.
                                    this.firstReadTags.Add(this.currentTid, this.currentEpc, this.currentUserData, tagReadOpResult.Tag.AntennaPortNumber);
                                    if (MissionTagList.IsProductTag(tagReadOpResult.Tag.Epc.ToHexString()))
                                    {
                                        // The word size is set on the whole collection, so the
                                        // kind of the most recently added tag decides it.
                                        this.firstReadTags.TagUserMemoryWordSize = EmbeddedData.ReadInt32(1476);
                                        Console.WriteLine(ResourceStrings.GetString2(2635), this.currentTid, this.currentEpc, this.currentUserData);
                                    }
                                    else if (MissionTagList.IsShippingTag(tagReadOpResult.Tag.Epc.ToHexString()))
                                    {
                                        this.firstReadTags.TagUserMemoryWordSize = EmbeddedData.ReadInt32(1480);
                                        Console.WriteLine(ResourceStrings.GetString2(2728), this.currentTid, this.currentEpc, this.currentUserData);
                                    }
                                    // Clears the scratch fields after storing, so the next result
                                    // in this report starts from the placeholder.
                                    this.currentEpc = ResourceStrings.GetString2(2587);
                                    this.currentTid = ResourceStrings.GetString2(2587);
                                    this.currentUserData = ResourceStrings.GetString2(2587);
                                }
                                // Recomputed after each stored result, so hasPendingRead reflects
                                // whether all tags collected so far match.
                                this.hasPendingRead = this.firstReadTags.AllTagsMatch();
                            }
                        }
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
                return;
            }
            // The enum is cast to int so it can be compared with the stored operation code.
            if (EmbeddedData.ReadInt32(1484) == (int)this.currentOperation)
            {
                IEnumerator enumerator = report.Results.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        TagOpResult tagOpResult = (TagOpResult)enumerator.Current;
                        if (tagOpResult is TagWriteOpResult)
                        {
                            TagWriteOpResult tagWriteOpResult = tagOpResult as TagWriteOpResult;
                            // The OpId tells which of the two write operations this result belongs
                            // to. A result with any other OpId changes no flag but still reaches
                            // the isLabelPrinted check below.
                            if (tagWriteOpResult.OpId == EmbeddedData.ReadInt32(1488))
                            {
                                if (tagWriteOpResult.Result == WriteResultStatus.Success)
                                {
                                    // A failed write leaves isLabelPrinted unchanged and only
                                    // logs.
                                    this.isLabelPrinted = (EmbeddedData.ReadInt32(1492) != 0);
                                    Console.WriteLine(ResourceStrings.GetString2(2858));
                                }
                                else
                                {
                                    Console.WriteLine(ResourceStrings.GetString2(2905));
                                }
                            }
                            else if (tagWriteOpResult.OpId == EmbeddedData.ReadInt32(1496))
                            {
                                if (tagWriteOpResult.Result == WriteResultStatus.Success)
                                {
                                    // As with the first write, only success changes
                                    // isPrintPending.
                                    this.isPrintPending = (EmbeddedData.ReadInt32(1500) != 0);
                                    Console.WriteLine(ResourceStrings.GetString2(2944));
                                }
                                else
                                {
                                    Console.WriteLine(ResourceStrings.GetString2(3007));
                                }
                            }
                            // This check runs after every write result in the report, not once per
                            // report. While isLabelPrinted holds, each later result in the same
                            // report reaches WriteTagData again.
                            if (this.isLabelPrinted)
                            {
                                this.isManualMode = (EmbeddedData.ReadInt32(1504) != 0);
                                // Changing currentOperation here does not move the rest of this
                                // report to another branch, because the branch was chosen before
                                // the loop. The new value takes effect on the next report.
                                this.currentOperation = (TAG_OPERATION)EmbeddedData.ReadInt32(1508);
                                this.isPrintPending = (EmbeddedData.ReadInt32(1512) != 0);
                                this.isWriteEnabled = (EmbeddedData.ReadInt32(1516) != 0);
                                // Writes back the EPC, TID and user memory captured in
                                // firstReadTags, so the first-read branch must have filled it
                                // first.
                                this.WriteTagData(this.firstReadTags.TagEPC, this.firstReadTags.TagID, this.firstReadTags.TagUserMemory, EmbeddedData.ReadInt32(1520) != 0);
                            }
                        }
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
                return;
            }
            // Same write-result handling as the branch above, with its own OpIds and flag values
            // read from EmbeddedData. Here the flags only gate isWriteEnabled, and no further
            // write is issued.
            if (EmbeddedData.ReadInt32(1524) == (int)this.currentOperation)
            {
                IEnumerator enumerator = report.Results.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        TagOpResult tagOpResult = (TagOpResult)enumerator.Current;
                        if (tagOpResult is TagWriteOpResult)
                        {
                            TagWriteOpResult tagWriteOpResult = tagOpResult as TagWriteOpResult;
                            if (tagWriteOpResult.OpId == EmbeddedData.ReadInt32(1528))
                            {
                                if (tagWriteOpResult.Result == WriteResultStatus.Success)
                                {
                                    this.isLabelPrinted = (EmbeddedData.ReadInt32(1532) != 0);
                                    Console.WriteLine(ResourceStrings.GetString2(2858));
                                }
                                else
                                {
                                    Console.WriteLine(ResourceStrings.GetString2(2905));
                                }
                            }
                            else if (tagWriteOpResult.OpId == EmbeddedData.ReadInt32(1536))
                            {
                                if (tagWriteOpResult.Result == WriteResultStatus.Success)
                                {
                                    this.isPrintPending = (EmbeddedData.ReadInt32(1540) != 0);
                                    Console.WriteLine(ResourceStrings.GetString2(2944));
                                }
                                else
                                {
                                    Console.WriteLine(ResourceStrings.GetString2(3007));
                                }
                            }
                            // Both flags must hold; a success on only one of the two writes leaves
                            // isWriteEnabled as it was.
                            if (this.isLabelPrinted && this.isPrintPending)
                            {
                                this.isWriteEnabled = (EmbeddedData.ReadInt32(1544) != 0);
                            }
                        }
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
                return;
            }
            // A second read pass that fills secondReadTags. Its scratch fields are reset at the
            // start, as in the first read branch.
            if (EmbeddedData.ReadInt32(1548) == (int)this.currentOperation)
            {
                this.currentEpc = ResourceStrings.GetString2(2587);
                this.currentTid = ResourceStrings.GetString2(2587);
                this.currentUserData = ResourceStrings.GetString2(2587);
                IEnumerator enumerator = report.Results.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        TagOpResult tagOpResult = (TagOpResult)enumerator.Current;
                        if (tagOpResult is TagReadOpResult)
                        {
                            TagReadOpResult tagReadOpResult = tagOpResult as TagReadOpResult;
                            // The EPC is copied only when present; the TID is set after the log
                            // line, unconditionally.
                            if (tagReadOpResult.Tag.Epc != null)
                            {
                                this.currentEpc = tagReadOpResult.Tag.Epc.ToHexWords();
                            }
                            // Unlike the first read branch, this log line also includes the read
                            // status text.
                            Console.WriteLine(ResourceStrings.GetString2(3062), tagReadOpResult.Tag.Tid.ToHexWords(), tagReadOpResult.Tag.Epc.ToHexWords(), tagReadOpResult.Result.ToString());
                            this.currentTid = this.ExtractHexPairs(tagReadOpResult.Tag.Tid.ToHexWords());
                            if (tagReadOpResult.Result == ReadResultStatus.Success)
                            {
                                // As in the first read branch, user memory is taken only on
                                // success with the OpId matching the tag kind. Here the ids come
                                // from 1552 for product tags and 1556 for shipping tags.
                                if (MissionTagList.IsProductTag(tagReadOpResult.Tag.Epc.ToHexString()) && tagReadOpResult.OpId == EmbeddedData.ReadInt32(1552))
                                {
                                    this.currentUserData = this.ExtractHexPairs(tagReadOpResult.Data.ToHexWords());
                                }
                                else if (MissionTagList.IsShippingTag(tagReadOpResult.Tag.Epc.ToHexString()) && tagReadOpResult.OpId == EmbeddedData.ReadInt32(1556))
                                {
                                    this.currentUserData = this.ExtractHexPairs(tagReadOpResult.Data.ToHexWords());
                                }
                            }
                            // All three scratch values must equal the placeholder string before
                            // anything is added to secondReadTags.
                            if (string.Equals(this.currentEpc, ResourceStrings.GetString2(2587)))
                            {
                                if (string.Equals(this.currentTid, ResourceStrings.GetString2(2587)))
                                {
                                    if (string.Equals(this.currentUserData, ResourceStrings.GetString2(2587)))
                                    {
                                        if (!this.secondReadTags.Full())
                                        {
                                            // The antenna value stored here is a constant from
                                            // EmbeddedData, not the tag's reported port.
                                            this.secondReadTags.Add(this.currentTid, this.currentEpc, this.currentUserData, EmbeddedData.ReadInt32(1560));
                                            if (MissionTagList.IsProductTag(tagReadOpResult.Tag.Epc.ToHexString()))
                                            {
                                                // The word size is written to firstReadTags, not
                                                // secondReadTags, by tag kind as in the first read
                                                // branch.
                                                this.firstReadTags.TagUserMemoryWordSize = EmbeddedData.ReadInt32(1564);
                                                Console.WriteLine(ResourceStrings.GetString2(3127), this.currentTid, this.currentEpc, this.currentUserData);
                                            }
                                            else if (MissionTagList.IsShippingTag(tagReadOpResult.Tag.Epc.ToHexString()))
                                            {
                                                this.firstReadTags.TagUserMemoryWordSize = EmbeddedData.ReadInt32(1568);
                                                Console.WriteLine(ResourceStrings.GetString2(3224), this.currentTid, this.currentEpc, this.currentUserData);
                                            }
                                            // isReadEnabled is set only after an entry is added.
                                            // The scratch fields are then cleared for the next
                                            // result.
                                            this.isReadEnabled = (EmbeddedData.ReadInt32(1572) != 0);
                                            this.currentEpc = ResourceStrings.GetString2(2587);
                                            this.currentTid = ResourceStrings.GetString2(2587);
                                            this.currentUserData = ResourceStrings.GetString2(2587);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }
    }
}
