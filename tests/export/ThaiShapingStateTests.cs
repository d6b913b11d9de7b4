using cytanor.report.renderer.pdf.font.thai;
using Xunit;

namespace tests.export
{
    // The state machine the pdf writer's Thai shaping (ThaiShaper) places marks with.
    public class ThaiShapingStateTests
    {
        static ShapingState Step(int state, char ch) => ShapingState.a((byte)state, ThaiCharClass.ForChar(ch));

        [Fact]
        public void MarksMoveLeftOnAscendersDropWithoutAVowelAndGetACircleWithoutABase()
        {
            // ป (ascender) + ิ: the vowel is shifted left; a tone after it goes up-left.
            ShapingState vowel = Step(Step(0, '\u0E1B').KY(), '\u0E34');
            Assert.Same(ShapingState.ShapingRuleKind.dzc, vowel.KX());
            Assert.Same(ShapingState.ShapingRuleKind.dzd, Step(vowel.KY(), '\u0E48').KX());
            // ก + ่ with nothing above: the tone is lowered.
            Assert.Same(ShapingState.ShapingRuleKind.dzf, Step(Step(0, '\u0E01').KY(), '\u0E48').KX());
            // ญ + ุ: the descender consonant gives way to the below vowel.
            Assert.Same(ShapingState.ShapingRuleKind.dzg, Step(Step(0, '\u0E0D').KY(), '\u0E38').KX());
            // A tone with no consonant before it, and a lone sara am, get a dotted circle.
            Assert.Same(ShapingState.ShapingRuleKind.dzh, Step(0, '\u0E48').KX());
            Assert.Same(ShapingState.ShapingRuleKind.dzi, Step(0, '\u0E33').KX());
            // Latin text stays without rules.
            Assert.Same(ShapingState.ShapingRuleKind.None, Step(0, 'a').KX());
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
