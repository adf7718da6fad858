using System;
using System.Windows.Forms;

using Impinj.OctaneSdk;

namespace PackStation
{
    public partial class MainWindowForm : Form
    {
        private void OnTagsReported(ImpinjReader sender, TagReport report)
        {
            // Reports that arrive while another tag operation runs are dropped, not queued, so
            // those reads never reach the list.
            if (currentOperation == TAG_OPERATION.NONE)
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

                    if (currentEpc.Equals(""))
                    {
                        if (currentTid.Equals(""))
                        {
                            // Once the list is complete, further reads are not added, but the
                            // pending flag is still refreshed.
                            if (!TagIsMissionComplete(firstReadTags))
                            {
                                // Add tag/antenna to the mission list
                                MissionTagList.AddTagAntennaTuple(firstReadTags, currentEpc, currentTid, currentUserData, tag.AntennaPortNumber);

                                // Classification uses the ToHexString form of the EPC, not the
                                // ToHexWords form stored in currentEpc.
                                if (MissionTagList.IsProductTag(tag.Epc.ToHexString()))
                                {
                                    // Product is checked first, so a code that matches both tests
                                    // is marked as a product tag.
                                    MissionTagList.SetTagType(firstReadTags, PRODUCT_TAG);
                                    Console.WriteLine("{0} {1} {2}", currentTid, currentEpc, currentUserData);
                                }

                                else if (MissionTagList.IsShippingTag(tag.Epc.ToHexString()))
                                {
                                    MissionTagList.SetTagType(firstReadTags, SHIPPING_TAG);
                                    Console.WriteLine("{0} {1} {2}", currentTid, currentEpc, currentUserData);
                                }

                                // Prepare for the next tag
                                currentEpc = "";
                                // Cleared so the next tag in this report starts with blank IDs.
                                currentTid = "";
                                currentUserData = "";
                            }

                            hasPendingRead = MissionTagList.HasPendingReads(firstReadTags);
                        }
                    }
                }
            }
        }
    }
}
