using cytanor.font.layout;
using Xunit;

namespace tests.fonts
{
    // Text measured when no font file is found: the font cache's fallback layout measures the
    // AWT font and scales it to the layout size in twips (RtfParser's error text, the pdf form
    // painters and the built-in pdf fonts' /Widths use it).
    public class FallbackLayoutTests
    {
        [Fact]
        public void AwtMeasuresScaleToTwipsAndGiveTheWidthsOfTheOneByteCodes()
        {
            var awt = new java.awt.Font("Arial", java.awt.Font.PLAIN, 12);
            var layout = new FallbackLayout(awt, "Arial", 240);
            var twice = new FallbackLayout(awt, "Arial", 480);

            int m = layout.GetCharWidth('M');
            Assert.True(m > 0);
            Assert.InRange(twice.GetCharWidth('M'), 2 * m - 1, 2 * m + 1);
            Assert.InRange(layout.stringWidth("MM"), 2 * m - 1, 2 * m + 1);
            Assert.Equal(0, layout.GetCharWidth('\n'));
            Assert.True(layout.getAscent() > 0 && layout.getAscent() < 240);

            string[] widths = System.Text.Encoding.ASCII.GetString(layout.Widths().toByteArray()).Split(' ');
            Assert.Equal(256 - 32, widths.Length);
            Assert.Equal((m * 1000 + 120) / 240, int.Parse(widths['M' - 32]));
        }
    }
}
