// Stand-in for the reader SDK's tag memory value: 16-bit words, written and read as hex digits.
using System;
using System.Text;

namespace Impinj.OctaneSdk
{
    public class TagData
    {
        private readonly ushort[] words;

        private TagData(ushort[] words)
        {
            this.words = words;
        }

        /// <summary>Four hex digits make one word; any other count is not whole words.</summary>
        public static TagData FromHexString(string hex)
        {
            if (hex.Length % 4 != 0)
            {
                throw new FormatException("Tag data must be whole 16-bit words: " + hex);
            }
            ushort[] words = new ushort[hex.Length / 4];
            for (int i = 0; i < words.Length; i++)
            {
                words[i] = Convert.ToUInt16(hex.Substring(i * 4, 4), 16);
            }
            return new TagData(words);
        }

        public string ToHexString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (ushort word in words)
            {
                sb.Append(word.ToString("X4"));
            }
            return sb.ToString();
        }

        public string ToHexWords()
        {
            return ToHexString();
        }
    }
}
