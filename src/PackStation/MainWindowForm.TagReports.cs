using System;
using System.Windows.Forms;

using App.SharedInstances;
using Impinj.OctaneSdk;

namespace PackStation
{
    public partial class MainWindowForm : Form
    {
        // The word sizes that the tag-op twin of this handler stores for each kind of tag.
        private static readonly int PRODUCT_TAG = EmbeddedData.ReadInt32(1476);
        private static readonly int SHIPPING_TAG = EmbeddedData.ReadInt32(1480);

        private void OnTagsReported(ImpinjReader sender, TagReport report)
        {
            // Reports that arrive while another tag operation runs are dropped, not queued, so
            // those reads never reach the list.
            if (currentOperation == TAG_OPERATION.Undefined)
            {
                currentEpc = "";
                currentTid = "";
                currentUserData = "";

                // This loop gets executed when a tag report is available.
                // Loop through each tag in the report 
                foreach (Tag tag in report.Tags)
                {
                    currentTid = ExtractHexPairs(tag.Tid.ToHexWords());

                    // Build the epc string (hex string)
                    currentEpc = tag.Epc.ToHexWords();

                    Console.WriteLine("{0} {1}", tag.Tid.ToHexWords(), tag.Epc.ToHexWords());

                    if (!currentEpc.Equals(""))
                    {
                        if (!currentTid.Equals(""))
                        {
                            // Once the list is complete, further reads are not added, but the
                            // pending flag is still refreshed.
                            if (!firstReadTags.Full())
                            {
                                // Add tag/antenna to the mission list
                                firstReadTags.Add(currentTid, currentEpc, currentUserData, tag.AntennaPortNumber);

                                // Classification uses the ToHexString form of the EPC, not the
                                // ToHexWords form stored in currentEpc.
                                if (MissionTagList.IsProductTag(tag.Epc.ToHexString()))
                                {
                                    // Product is checked first, so a code that matches both tests
                                    // is marked as a product tag.
                                    firstReadTags.TagUserMemoryWordSize = PRODUCT_TAG;
                                    Console.WriteLine("{0} {1} {2}", currentTid, currentEpc, currentUserData);
                                }

                                else if (MissionTagList.IsShippingTag(tag.Epc.ToHexString()))
                                {
                                    firstReadTags.TagUserMemoryWordSize = SHIPPING_TAG;
                                    Console.WriteLine("{0} {1} {2}", currentTid, currentEpc, currentUserData);
                                }

                                // Prepare for the next tag
                                currentEpc = "";
                                // Cleared so the next tag in this report starts with blank IDs.
                                currentTid = "";
                                currentUserData = "";
                            }

                            hasPendingRead = firstReadTags.AllTagsMatch();
                        }
                    }
                }
            }
        }
    }
}
