/*
 * Holds the settings of one label element: a memory location name, a position and a length in that
 * memory, flags for embedding and printing, and a string value. Each is a plain read/write
 * property over its own field. Until set, the strings are null, the integers 0 and the flags
 * false.
 */
namespace PackStation
{
    public class ElementAttributes
    {
        // Fields
        private string _memoryLocation;
        private int _memoryPosition;
        private int  _memoryLength;
        private bool _embed;
        private bool _print;
        private string _value;

        // construtor
        public ElementAttributes()
        {

        }
        // Properties
        public string memoryLocation {
            get { return _memoryLocation; }
            set { _memoryLocation = value; }
        }
        /// <summary>
        /// No check ties position and length together, so any int is stored as given, including a
        /// negative one or a range that runs past the memory's end.
        /// </summary>
        public int memoryPosition
        {
            get { return _memoryPosition; }
            set { _memoryPosition = value; }
        }
        public int memoryLength
        {
            get { return _memoryLength; }
            set { _memoryLength = value; }
        }
        public bool embed
        {
            get { return _embed; }
            set { _embed = value; }
        }
        public bool print
        {
            get { return _print; }
            set { _print = value; }
        }
        public string value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
