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
            /// Ascent 180 plus descent 60 makes the 240 given to the base.
            /// </summary>
            public TwelvePoint() : base("Courier", 0, 240) { }
            public override int getAscent() => 180;
            public override int getDescent() => 60;
            public override int getLeading() => 0;
        }

        static n Courier() => new n(new SecondaryLayout(new TwelvePoint()));

        [Fact]
        public void AsciiKeepsItsCodesOthersGetFreeCodesWithWidthsAndDifferences()
        {
            n encoding = Courier();
            // 'A' keeps code 65 both times; é and € take codes 128 and 129, and the repeated A
            // needs no new code.
            Assert.Equal(new byte[] { 65, 128, 129, 65 }, encoding.j("A\u00e9\u20acA"));
            Assert.Equal(65, encoding.av());
            Assert.Equal(129, encoding.aw());
            string widths = System.Text.Encoding.ASCII.GetString(encoding.au().toByteArray());
            string[] each = widths.Split(' ');
            // One width for each code from 65 to 129: 129 - 65 + 1 = 65 entries.
            Assert.Equal(129 - 65 + 1, each.Length);
            Assert.Equal("600", each[0]);
            // Code 66 is not in the text, so its width is 0; the used codes get Courier's 600.
            Assert.Equal("0", each[1]);
            Assert.Equal("600", each[129 - 65]);
            Assert.Equal(" 128 /uni00E9 /uni20AC", System.Text.Encoding.ASCII.GetString(encoding.OpenStream().toByteArray()));
        }

        [Fact]
        public void TextNeedingMoreCodesThanAreFreeIsRefused()
        {
            n encoding = Courier();
            Assert.Equal(32, encoding.av());
            Assert.Equal(32, encoding.aw());
            var many = new System.Text.StringBuilder();
            for (char ch = '\u0400'; ch < '\u0400' + 200; ch++)
            {
                many.Append(ch);
            }
            Assert.True(encoding.i("plain text \u00e9"));
            // 200 characters from U+0400 on need more new codes than are free.
            Assert.False(encoding.i(many.ToString()));
        }
    }
}
