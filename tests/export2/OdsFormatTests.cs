using cytanor.report.renderer.od;
using Xunit;

namespace tests.export2
{
    // The ODS export (ods) writes lengths, colours and font names through OdFormatter.
    public class OdsFormatTests
    {
        // Twips become centimetres (567 twips a centimetre); report colours keep red in the
        // low byte and are written #rrggbb.
        [Fact]
        public void LengthsAndColoursAreWrittenInOdfUnits()
        {
            Assert.Equal("1.0cm", OdFormatter.FormatTwipsAsCentimeters(567f));
            Assert.Equal("0.5cm", OdFormatter.FormatTwipsAsCentimeters(283.5f));
            string red = OdFormatter.FormatHexColor(0x0000FF);
            Assert.Equal("#ff0000", red.ToLowerInvariant());
            Assert.Equal("12pt", OdFormatter.FormatPoints(12f));
            Assert.Equal("12.5pt", OdFormatter.FormatPoints(12.5f));
        }

        // A font family with a space, apostrophe or period is quoted, apostrophes doubled.
        [Fact]
        public void FontFamiliesAreQuotedWhenNeeded()
        {
            Assert.Equal("Arial", OdFormatter.QuoteIfNeeded("Arial"));
            Assert.Equal("'Times New Roman'", OdFormatter.QuoteIfNeeded("Times New Roman"));
            Assert.Equal("'O''Neil'", OdFormatter.QuoteIfNeeded("O'Neil"));
        }

        // -1 is "no colour": blending with it keeps the other colour; an opaque colour covers.
        [Fact]
        public void BackgroundsBlendOverEachOther()
        {
            Assert.Equal(0x123456, OdFormatter.BlendArgbColors(0x123456, -1));
            Assert.Equal(0x654321, OdFormatter.BlendArgbColors(-1, 0x654321));
            Assert.Equal(0x00FF00, OdFormatter.BlendArgbColors(0x0000FF, 0x00FF00));
        }
    }
}
