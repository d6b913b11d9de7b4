using cytanor.shared.bidi;
using Xunit;

namespace tests.core
{
    // Right-to-left text for the renderers that draw glyphs one by one (PDF, PostScript): runs are
    // reordered for display, brackets mirrored, and Arabic letters shaped into their contextual
    // forms.
    public class BidiTests
    {
        [Fact]
        public void LeftToRightTextIsKept()
        {
            Assert.Equal("plain (text)", BidiString.getOrderedString("plain (text)", null, true));
        }

        [Fact]
        public void ArabicIsShapedAndReordered()
        {
            // BEH BEH (joined: initial, final), then LAM ALEF (ligature).
            string shaped = BidiString.getOrderedString("\u0628\u0628 \u0644\u0627", null, true);
            Assert.Equal("\uFEFB \uFE90\uFE91", shaped);
        }

        [Fact]
        public void BracketsInRightToLeftRunsAreMirrored()
        {
            Assert.Equal(')', UnicodeMirroredCharsTable.getMirroredChar('('));
            Assert.Equal('x', UnicodeMirroredCharsTable.getMirroredChar('x'));
        }
    }
}
