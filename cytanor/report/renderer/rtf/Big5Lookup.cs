/*
 * Maps Unicode characters to Big5 codes for code page 950 in the RTF renderer. Seven interval
 * objects each cover a range of Big5 codes and hold a char array giving the Unicode character for
 * each code in that range. The shared interval list goes to the base class, and on the first
 * Lookup it is inverted into a table indexed by char. After that, Lookup is a single array read,
 * and a char that no interval covers returns 0.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.report.renderer.rtf.intervals950;

namespace cytanor.report.renderer.rtf
{
    using ModifiersAttribute    = IKVM.Attributes.ModifiersAttribute;
    using SourceFileAttribute   = IKVM.Attributes.SourceFileAttribute;

    [SourceFile("SourceFile")]
    internal class Big5Lookup : EncodingBase
    {

        /// <summary>
        /// Inverse table from Unicode char value to Big5 code. It stays null until the first Lookup
        /// builds it.
        /// </summary>
        private int[] codeTable;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static CharMapping[] intervals;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 135, 98, 110
        })]
        public Big5Lookup()
                :
                base(intervals)
        {

        }

        internal override int GetCodePage()
        {
            return 950;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 133, 130, 113, 119, 105, 105, 105,
            107, 104, 104, 236, 61, 233, 60, 234,
            74
        })]
        private void BuildCodeTable()
        {
            // There is one slot for every possible char value, so any char indexes the table
            // directly; slots that no interval fills stay 0.
            this.codeTable = new int[65536];
            CharMapping[] mappings = intervals;
            int count = mappings.Length;
            int index = 0;
            while (index < count)
            {
                CharMapping mapping = mappings[index];
                int minChar = mapping.GetMinChar();
                int maxChar = mapping.GetMaxChar();
                char[] charMap = mapping.GetCharMap();
                for (int code = minChar; code <= maxChar; ++code)
                {
                    // The char map is indexed from the start of the interval: with minChar 0xA140,
                    // code 0xA142 reads charMap[2].
                    int offset = code - minChar;
                    int unicode = charMap[offset];
                    // If a Unicode char appears in more than one interval, the code from the
                    // interval processed last wins.
                    this.codeTable[unicode] = code;
                }
                ++index;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 128, 65, 67, 105, 135
        })]
        public override int Lookup(char c)
        {
            int n = c;
            // The table is built on first use and reused by every later call.
            if (this.codeTable == null)
            {
                this.BuildCodeTable();
            }
            return this.codeTable[n];
        }

        [LineNumberTable(15)]
        static Big5Lookup()
        {
            // This array order decides which code wins when BuildCodeTable meets the same char
            // twice.
            intervals = new CharMapping[] { new Big5Interval1(), new Big5Interval2(), new Big5Interval3(), new Big5Interval4(), new Big5Interval5(), new Big5Interval6(), new Big5Interval7() };
        }
    }

}
