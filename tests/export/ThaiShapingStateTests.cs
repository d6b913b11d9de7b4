using cytanor.report.renderer.pdf.font.thai;
using Xunit;

namespace tests.export
{
    // The state machine the pdf writer's Thai shaping (ThaiShaper) places marks with.
    public class ThaiShapingStateTests
    {
        static ShapingState Step(int state, char ch) => ShapingState.Get((byte)state, ThaiCharClass.ForChar(ch));

        [Fact]
        public void MarksMoveLeftOnAscendersDropWithoutAVowelAndGetACircleWithoutABase()
        {
            // ป (ascender) + ิ: the vowel is shifted left; a tone after it goes up-left.
            ShapingState vowel = Step(Step(0, '\u0E1B').GetNextState(), '\u0E34');
            Assert.Same(ShapingState.ShapingRuleKind.dzc, vowel.GetRule());
            Assert.Same(ShapingState.ShapingRuleKind.dzd, Step(vowel.GetNextState(), '\u0E48').GetRule());
            // ก + ่ with nothing above: the tone is lowered.
            Assert.Same(ShapingState.ShapingRuleKind.dzf, Step(Step(0, '\u0E01').GetNextState(), '\u0E48').GetRule());
            // ญ + ุ: the descender consonant gives way to the below vowel.
            Assert.Same(ShapingState.ShapingRuleKind.dzg, Step(Step(0, '\u0E0D').GetNextState(), '\u0E38').GetRule());
            // A tone with no consonant before it, and a lone sara am, get a dotted circle.
            Assert.Same(ShapingState.ShapingRuleKind.dzh, Step(0, '\u0E48').GetRule());
            Assert.Same(ShapingState.ShapingRuleKind.dzi, Step(0, '\u0E33').GetRule());
            // Latin text stays without rules.
            Assert.Same(ShapingState.ShapingRuleKind.None, Step(0, 'a').GetRule());
        }

        // Shaped for a font's private-use glyphs: ญ + ุ keeps one vowel under the short ญ (variant 1), and sara uee
        // after ป takes its left-shifted glyph (variant 2).
        [Fact]
        public void ShapingKeepsEachMarkOnceAndShiftsSaraUee()
        {
            Assert.Equal("\uF70F\u0E38", ThaiShaper.ShapeText("\u0E0D\u0E38", 1));
            Assert.Equal("\u0E1B\uF888", ThaiShaper.ShapeText("\u0E1B\u0E37", 2));
        }
    }
}
