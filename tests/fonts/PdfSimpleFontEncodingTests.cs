/*
 * Checks how characters map to one-byte codes in a non-embedded PDF font. ASCII keeps its own
 * code, other characters take free codes in order of first use, and the encoding reports the code
 * range, the width per code and the glyph-name differences for the codes it assigned. A fresh
 * encoding is made for each test, because assigned codes stay with the instance.
 */
using cytanor.font.layout;
using Xunit;

namespace tests.fonts
{
    // The one-byte encoding a non-embedded PDF font is written with (PdfFont's /FirstChar,
    // /LastChar, /Widths and /Differences come from it), measured with the Courier standard
    // layout the font cache makes for monospaced fonts.
    public class PdfSimpleFontEncodingTests
    {
        [System.Serializable]
        sealed class TwelvePoint : FontMetrics
        {
            /// <summary>
            /// The ascent of 180 plus the descent of 60 adds up to the 240 given to the base
            /// constructor.
            /// </summary>
            public TwelvePoint() : base("Courier", 0, 240) { }
            public override int getAscent() => 180;
            public override int getDescent() => 60;
            public override int getLeading() => 0;
        }

        static SimpleFontEncoding Courier() => new SimpleFontEncoding(new SecondaryLayout(new TwelvePoint()));

        [Fact]
        public void AsciiKeepsItsCodesOthersGetFreeCodesWithWidthsAndDifferences()
        {
            SimpleFontEncoding encoding = Courier();
            // The second A reuses 65. é takes 128 and € takes 129, the next free codes in order of
            // first use.
            Assert.Equal(new byte[] { 65, 128, 129, 65 }, encoding.Encode("A\u00e9\u20acA"));
            Assert.Equal(65, encoding.FirstCode());
            Assert.Equal(129, encoding.LastCode());
            string widths = System.Text.Encoding.ASCII.GetString(encoding.Widths().toByteArray());
            string[] each = widths.Split(' ');
            // Expected: one width for every code from 65 through 129, which is 65 entries. A and €
            // are 600, and unused codes in between are 0.
            Assert.Equal(129 - 65 + 1, each.Length);
            Assert.Equal("600", each[0]);
            Assert.Equal("0", each[1]);
            Assert.Equal("600", each[129 - 65]);
            // The differences give the first assigned code and then a uni name for each following
            // code.
            Assert.Equal(" 128 /uni00E9 /uni20AC", System.Text.Encoding.ASCII.GetString(encoding.OpenStream().toByteArray()));
        }

        [Fact]
        public void TextNeedingMoreCodesThanAreFreeIsRefused()
        {
            SimpleFontEncoding encoding = Courier();
            // Before anything is encoded, the range is the single code 32.
            Assert.Equal(32, encoding.FirstCode());
            Assert.Equal(32, encoding.LastCode());
            var many = new System.Text.StringBuilder();
            for (char ch = '\u0400'; ch < '\u0400' + 200; ch++)
            {
                many.Append(ch);
            }
            Assert.True(encoding.CanEncode("plain text \u00e9"));
            // Two hundred distinct Cyrillic characters need more free codes than exist, so the
            // text is refused. The é text still fits.
            Assert.False(encoding.CanEncode(many.ToString()));
        }
    }
}
