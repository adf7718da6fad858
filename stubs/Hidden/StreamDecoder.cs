// Stand-in for the hidden runtime's decoder of the program's embedded constants. It decodes
// nothing: it gives a zero-filled block large enough for every offset that the program reads
// (the highest is 4664), a blank placeholder like missing art.
using System.IO;

namespace App.SharedInstances
{
    internal static class StreamDecoder
    {
        internal static byte[] Decode(long key, Stream stream)
        {
            return new byte[4668];
        }
    }
}
