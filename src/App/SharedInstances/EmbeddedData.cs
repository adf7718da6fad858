/*
 * Loads one byte array from a manifest resource of the executing assembly and serves typed values
 * out of it by byte offset. The static constructor turns a Base64 literal into the resource name,
 * opens that resource stream and stores what StreamDecoder.Decode returns in data. Each reader
 * indexes into that one shared array, so the first use of any reader runs the load, and callers'
 * offsets must agree with the stored layout.
 */
using System;
using System.Text;
using System.IO;
using System.Reflection;

namespace App.SharedInstances
{
    internal sealed class EmbeddedData
    {
        /// <summary>
        /// Written only by the static constructor and read by every reader; an offset too close to
        /// the end of the array makes BitConverter or the indexer throw.
        /// </summary>
        internal static readonly byte[] data;
        internal readonly Int32 storedSize;
        static EmbeddedData()
        {
            if (data == null)
            {
                // The resource name is kept as Base64 and turned back into UTF-8 text before the
                // lookup.
                String resourceName = "UGFja1N0YXRpb24l";
                Byte[] b = System.Convert.FromBase64String(resourceName);
                resourceName = System.Text.Encoding.UTF8.GetString(b, 0, b.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                data = StreamDecoder.Decode(97L, stream);
            }
        }
        public EmbeddedData()
        {
        }
        internal static Int32 ReadInt32(Int32 offset)
        {
            // BitConverter reads the bytes at offset in the machine's byte order, which is
            // little-endian on common platforms.
            return System.BitConverter.ToInt32(data, offset);
        }
        internal static Int64 ReadInt64(Int32 offset)
        {
            return System.BitConverter.ToInt64(data, offset);
        }
        internal static System.Single ReadSingle(Int32 offset)
        {
            return System.BitConverter.ToSingle(data, offset);
        }
        internal static System.Double ReadDouble(Int32 offset)
        {
            return System.BitConverter.ToDouble(data, offset);
        }
        /// <summary>
        /// Reads a length prefix at offset, then copies that many bytes from just after the prefix
        /// into destination starting at its byte 0. A clear top bit means a one-byte length (0x05
        /// gives 5). Top bits 10 mean a two-byte length with the top bit masked off (0x81 0x02
        /// gives 0x0102 = 258). Top bits 11 mean a four-byte length with both bits masked off. A
        /// length below 1 copies nothing, and destination must hold at least that many bytes.
        /// </summary>
        internal static void CopyPrefixedBlock(System.Array destination, Int32 offset)
        {
            Int32 num = 0;
            if ((data[offset] & 0x80) == 0)
            {
                num = data[offset];
                offset = offset + 1;
            }
            else if ((data[offset] & 0x40) == 0)
            {
                num = (data[offset] & ~0x80) << 8;
                num = num | (data[offset + 1]);
                offset = offset + 2;
            }
            else
            {
                num = (data[offset] & ~0xC0) << 24;
                num = num | (data[offset + 1] << 16);
                num = num | (data[offset + 2] << 8);
                num = num | (data[offset + 3]);
                offset = offset + 4;
            }
            if (num < 1)
            {
                return;
            }
            Buffer.BlockCopy(data, offset, destination, 0, num);
        }
    }
}
