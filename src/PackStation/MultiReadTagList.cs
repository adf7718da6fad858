/*
 * Collects tag reads, each an ID, EPC, user-memory string and antenna number, in four parallel
 * lists, and answers questions about one chosen read or about the whole set. Every threshold,
 * index, loop bound, step and result flag comes from EmbeddedData.ReadInt32 at a fixed offset, so
 * the behaviour depends on the values stored at those offsets. Full, AllTagsMatch and
 * MultipleTagsDetected compare entries only once Add has filled the list to the stored count.
 */
using Impinj.OctaneSdk;
using System.Collections.Generic;
using App.SharedInstances;

namespace PackStation
{
    public class MultiReadTagList
    {
        /// <summary>
        /// Used only as the loop cursor in TagUserMemoryChars, which overwrites it on every call.
        /// </summary>
        int arrayLength = 0;
        int wordSize;
        /// <summary>
        /// Sized once from offset 4660 when the instance is built; TagUserMemoryChars refills and
        /// returns this same array, so every caller holds the same buffer and sees it change on the
        /// next call.
        /// </summary>
        char[] tagUserMemory = new char[EmbeddedData.ReadInt32(4660)];
        /// <summary>
        /// Entry i of each of the four lists belongs to the same read; this holds because only Add
        /// and Clear write to them, and both touch all four lists.
        /// </summary>
        List<string> tagIDList = new List<string>();
        List<string> tagEpcList = new List<string>();
        List<string> tagUserMemoryList = new List<string>();
        List<int> tagAntenna = new List<int>();
        /// <summary>
        /// Changed only through TagUserMemoryHexMap; the Low and High getters slice it, so it must
        /// be long enough for their offsets before either is read.
        /// </summary>
        string tagUserMemoryHexMap = string.Empty;

        public MultiReadTagList()
        {
            //Does Nothing
        }

        public string TagID
        {
            //Returns the TagID of the first tag.
            get
            {
                // Returns the ID at the index stored at 4328 when the list holds at least the
                // count stored at 4324, and an empty string otherwise; the index must fall below
                // that count or the indexer throws.
                if (tagIDList.Count >= EmbeddedData.ReadInt32(4324)) return tagIDList[EmbeddedData.ReadInt32(4328)];
                else return string.Empty;
            }
        }
        public string TagEPC
        {
            //Returns the EPC of the first tag.
            get
            {
                // Same guard as TagID, with its own stored count and index.
                if (tagEpcList.Count >= EmbeddedData.ReadInt32(4332)) return tagEpcList[EmbeddedData.ReadInt32(4336)];
                else return string.Empty;
            }
        }
        public string TagEPCHexString
        {
            //Returns the EPC as a Hex string of the first tag.
            get
            {
                // Walks character positions from a stored start to a stored end by a stored step.
                // A position inside the EPC adds Convert's text for that char's low byte (a char
                // 0x141 casts to byte 0x41). A position past the EPC's end adds
                // ResourceStrings.GetString2(2031), so every position in the range adds text even
                // when the EPC is short.
                string epchs = string.Empty;
                if (tagEpcList.Count >= EmbeddedData.ReadInt32(4340))
                {
                    for (int index = EmbeddedData.ReadInt32(4344); index < EmbeddedData.ReadInt32(4360); index = index + EmbeddedData.ReadInt32(4356))
                    {
                        // The length check reads the entry at 4348 and the char comes from the
                        // entry at 4352, so both offsets must name the same read for the padding
                        // to line up.
                        if (index < tagEpcList[EmbeddedData.ReadInt32(4348)].Length)
                            epchs = string.Concat(epchs, Convert((byte)(tagEpcList[EmbeddedData.ReadInt32(4352)][index])));
                        else
                            epchs = string.Concat(epchs, ResourceStrings.GetString2(2031));
                    }
                }
                return epchs;
            }
        }
        public string TagUserMemory
        {
            //Returns user memory data of the first tag.
            get
            {
                if (tagUserMemoryList.Count >= EmbeddedData.ReadInt32(4364)) return tagUserMemoryList[EmbeddedData.ReadInt32(4368)];
                else return string.Empty;
            }
        }
        public int TagAntenna
        {
            //Returns the antenna id of the first tag.
            get
            {
                if (tagAntenna.Count >= EmbeddedData.ReadInt32(4372)) return tagAntenna[EmbeddedData.ReadInt32(4376)];
                // Returned in place of an antenna number when the guard fails.
                return EmbeddedData.ReadInt32(4380);
            }
        }
        public int TagUserMemoryWordSize
        {
            //Sets the value of the Word Size in Tag Memory.
            get
            {
                return wordSize;
            }
            set 
            {
                wordSize = value;
            }
        }
        public char[] TagUserMemoryChars
        {
            //Returns the raw char array of all of the tag memory. 
            get
            {
                // First writes the char stored at 4388 across the whole buffer, stepping by the
                // value at 4392, so text from an earlier call is overwritten. It then copies the
                // chosen user-memory string over the front of the buffer. The copy runs to that
                // string's length, so a string longer than the buffer makes the indexer throw.
                arrayLength = EmbeddedData.ReadInt32(4384);
                while (arrayLength < tagUserMemory.Length)
                {
                    tagUserMemory[arrayLength] = (char)EmbeddedData.ReadInt32(4388);
                    arrayLength = arrayLength + EmbeddedData.ReadInt32(4392);
                }
                if (tagUserMemoryList.Count >= EmbeddedData.ReadInt32(4396))
                {
                    arrayLength = EmbeddedData.ReadInt32(4400);
                    while (arrayLength < tagUserMemoryList[EmbeddedData.ReadInt32(4412)].Length)
                    {
                        tagUserMemory[arrayLength] = tagUserMemoryList[EmbeddedData.ReadInt32(4404)][arrayLength];
                        arrayLength = arrayLength + EmbeddedData.ReadInt32(4408);
                    }
                    return tagUserMemory;
                }
                return tagUserMemory;
            }
        }
        public string TagUserMemoryHexMap
        {
            //Returns the hexadecimal representation of the tag memory as a string.
            get { return tagUserMemoryHexMap; }
            set { tagUserMemoryHexMap = value; }
        }

        public string TagUserMemoryHexMapLow
        {
            //This will return the low 32 bits of a 64 bit hex map.
            get
            {
                // Start and length come from stored values; Substring throws
                // ArgumentOutOfRangeException when start plus length exceeds the hex map's length.
                return TagUserMemoryHexMap.Substring(EmbeddedData.ReadInt32(4416), EmbeddedData.ReadInt32(4420));
            }
        }
        public string TagUserMemoryHexMapHigh
        {
            //This will return the high 32 bits of a 64 bit hex map.
            get
            {
                return TagUserMemoryHexMap.Substring(EmbeddedData.ReadInt32(4424), EmbeddedData.ReadInt32(4428));
            }
        }


        public void Add(string id, string epc, string user, int antenna)
        {
            //Adds all of the tag data to a list. Aligning the information with an index
            //Does nothing if the array is at its max.
            if (tagIDList.Count < EmbeddedData.ReadInt32(4432))
            {
                tagIDList.Add(id);
                tagEpcList.Add(epc);
                tagUserMemoryList.Add(user);
                tagAntenna.Add(antenna);
            }
        }
        public int Count()
        {
            //Returns the number of tags read 
            return tagIDList.Count;
        }
        public bool Full()
        {
            //Determines if the list of reads has filled all available spots.
            if (tagIDList.Count == EmbeddedData.ReadInt32(4436))
                return true;
            return false;
        }
        /// <summary>
        /// Compares three pairs of IDs, three pairs of EPCs and three pairs of user-memory strings,
        /// only when the list is full, using string value equality; each pair's indices come from
        /// stored values. If all nine pairs match, it returns the flag at 4512. A mismatch, or a
        /// list that is not full, falls through to the flag at 4516.
        /// </summary>
        public bool AllTagsMatch()
        {
            //Checks to see if all of the IDs, EPCs and user memory read on all of the antennas are the same.
            if (this.Full())
                if(tagIDList[EmbeddedData.ReadInt32(4440)] == tagIDList[EmbeddedData.ReadInt32(4444)])
                    if(tagIDList[EmbeddedData.ReadInt32(4448)] == tagIDList[EmbeddedData.ReadInt32(4452)])
                        if(tagIDList[EmbeddedData.ReadInt32(4456)] == tagIDList[EmbeddedData.ReadInt32(4460)])
                            if (tagEpcList[EmbeddedData.ReadInt32(4464)] == tagEpcList[EmbeddedData.ReadInt32(4468)])
                                if(tagEpcList[EmbeddedData.ReadInt32(4472)] == tagEpcList[EmbeddedData.ReadInt32(4476)])
                                    if(tagEpcList[EmbeddedData.ReadInt32(4480)] == tagEpcList[EmbeddedData.ReadInt32(4484)])
                                        if(tagUserMemoryList[EmbeddedData.ReadInt32(4488)] == tagUserMemoryList[EmbeddedData.ReadInt32(4492)])
                                            if(tagUserMemoryList[EmbeddedData.ReadInt32(4496)] == tagUserMemoryList[EmbeddedData.ReadInt32(4500)])
                                                if (tagUserMemoryList[EmbeddedData.ReadInt32(4504)] == tagUserMemoryList[EmbeddedData.ReadInt32(4508)])
                                                    return EmbeddedData.ReadInt32(4512) != 0;
            return EmbeddedData.ReadInt32(4516) != 0;
        }
        /// <summary>
        /// Same structure with the three ID pairs only: all equal on a full list gives the flag at
        /// 4544, and anything else gives the flag at 4548.
        /// </summary>
        public bool MultipleTagsDetected()
        {
            //After multiple reads, checks to see if multiple tags were detected.
            if (this.Full())
                if (tagIDList[EmbeddedData.ReadInt32(4520)] == tagIDList[EmbeddedData.ReadInt32(4524)])
                    if (tagIDList[EmbeddedData.ReadInt32(4528)] == tagIDList[EmbeddedData.ReadInt32(4532)])
                        if (tagIDList[EmbeddedData.ReadInt32(4536)] == tagIDList[EmbeddedData.ReadInt32(4540)])
                            return EmbeddedData.ReadInt32(4544) != 0;
            return EmbeddedData.ReadInt32(4548) != 0;
        }
        public int BestReadAntenna()
        {
            //Determines which antenna had the most reads.
            int antenna0ReadCount = EmbeddedData.ReadInt32(4552);
            int antenna1ReadCount = EmbeddedData.ReadInt32(4556);
            int antenna2ReadCount = EmbeddedData.ReadInt32(4560);
            int antenna3ReadCount = EmbeddedData.ReadInt32(4564);

            // Counts entries per antenna by comparing each stored antenna number with four stored
            // reference values and adding a stored increment to the counter that matches. Numbers
            // that match none of the four are ignored.
            for (int index = EmbeddedData.ReadInt32(4568); index < tagAntenna.Count; index = index + EmbeddedData.ReadInt32(4604))
            {
                if (EmbeddedData.ReadInt32(4572) == tagAntenna[index])
                    antenna0ReadCount = antenna0ReadCount + EmbeddedData.ReadInt32(4576);
                else if (EmbeddedData.ReadInt32(4580) == tagAntenna[index])
                    antenna1ReadCount = antenna1ReadCount + EmbeddedData.ReadInt32(4584);
                else if (EmbeddedData.ReadInt32(4588) == tagAntenna[index])
                    antenna2ReadCount = antenna2ReadCount + EmbeddedData.ReadInt32(4592);
                else if (EmbeddedData.ReadInt32(4596) == tagAntenna[index])
                    antenna3ReadCount = antenna3ReadCount + EmbeddedData.ReadInt32(4600);
            }

            // A counter wins only if it is strictly greater than all three others. On a tie for
            // the top, such as counts 3, 3, 1, 0, no branch fires and the method falls through to
            // the fallback below.
            if (antenna0ReadCount > antenna1ReadCount && antenna0ReadCount > antenna2ReadCount && antenna0ReadCount > antenna3ReadCount)
                return EmbeddedData.ReadInt32(4608);
            else if (antenna1ReadCount > antenna0ReadCount && antenna1ReadCount > antenna2ReadCount && antenna1ReadCount > antenna3ReadCount)
                return EmbeddedData.ReadInt32(4612);
            else if (antenna2ReadCount > antenna0ReadCount && antenna2ReadCount > antenna1ReadCount && antenna2ReadCount > antenna3ReadCount)
                return EmbeddedData.ReadInt32(4616);
            else if (antenna3ReadCount > antenna0ReadCount && antenna3ReadCount > antenna1ReadCount && antenna3ReadCount > antenna2ReadCount)
                return EmbeddedData.ReadInt32(4620);
            // Fallback: the antenna of the entry at the index stored at 4628 when at least the
            // count stored at 4624 exists, otherwise the value stored at 4632.
            if (tagAntenna.Count >= EmbeddedData.ReadInt32(4624))
                return tagAntenna[EmbeddedData.ReadInt32(4628)];
            return EmbeddedData.ReadInt32(4632);
        }
        public void Clear()
        {
            //Clears all of the tag data.
            tagIDList.Clear();
            tagEpcList.Clear();
            tagUserMemoryList.Clear();
            tagAntenna.Clear();
        }

        /// <summary>
        /// Builds a char array of the length stored at 4636 and fills two slots from the string
        /// returned by ResourceStrings.GetString2(1998). One slot's index into that string comes
        /// from masking value and shifting it right, the other's from masking value alone. Any slot
        /// left unwritten stays '\0' in the returned string.
        /// </summary>
        private string Convert(byte value)
        {
            //Converts a byte into a string representation of hex.
            string hexChars = ResourceStrings.GetString2(1998);
            char[] hexString = new char[EmbeddedData.ReadInt32(4636)];
            hexString[EmbeddedData.ReadInt32(4640)] = hexChars[(value & EmbeddedData.ReadInt32(4644)) >> EmbeddedData.ReadInt32(4648)];
            hexString[EmbeddedData.ReadInt32(4652)] = hexChars[value & EmbeddedData.ReadInt32(4656)];
            return new string(hexString);
        }
    }
}
