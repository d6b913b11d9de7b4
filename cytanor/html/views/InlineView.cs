/*
 * An inline box view that keeps its element and answers layout and coordinate queries with fixed
 * values: no layout rectangle, zero preferred span, position 0 for every model offset, not a
 * block, yet part of the flow. Only getPosition reads data, looking up the element's position
 * style through StyleResolver.
 */
using System.Runtime.CompilerServices;
using cytanor.html.css;
using cytanor.html.finder;
using cytanor.html.parser.converter;
using IKVM.Attributes;
using java.awt;
using javax.swing.text;
namespace cytanor.html.views
{
    public class InlineView : BoxView
    {
        /// <summary>
        /// Holds the element for the position lookup, because the base constructor is given null
        /// rather than elem.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private Element elem2;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static void ensureInitialized()
        {
        }

        [LineNumberTable(new byte[] {159, 135, 98, 106, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InlineView(Element elem) : base(null)
        {
            elem2 = elem;
        }

        [LineNumberTable(38)]
        public override Rectangle performLayout(bool hard)
        {
            return null;
        }

        [LineNumberTable(46)]
        public override void performLayoutVAlign(int baseline)
        {
        }

        [LineNumberTable(53)]
        public override void performLayoutWidth()
        {
        }

        [LineNumberTable(60)]
        public override float getPreferredSpan(int axis)
        {
            return 0.0F;
        }

        [Throws(new string[] {"javax.swing.text.BadLocationException"})]
        [LineNumberTable(68)]
        public override Shape modelToView(int pos, Shape a, javax.swing.text.Position.Bias b)
        {
            return null;
        }

        [LineNumberTable(76)]
        public override int viewToModel(float x, float y, Shape a, javax.swing.text.Position.Bias[] biasReturn)
        {
            return 0;
        }

        [LineNumberTable(84)]
        public override bool isBlock()
        {
            return false;
        }

        [LineNumberTable(92)]
        public override bool isInFlow()
        {
            return true;
        }

        [LineNumberTable(new byte[] {159, 117, 130, 119, 100, 131})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int getPosition()
        {
            // The resolved value is cast to the converter's Position type, so a value of another
            // type throws InvalidCastException.
            cytanor.html.parser.converter.Position position =
                (cytanor.html.parser.converter.Position) StyleResolver.getAttributeValue(elem2, AttributeFinder.POSITION);
            // With no position attribute, 0 is returned.
            if (position == null)
            {
                return 0;
            }

            // The sbyte cast keeps only the low 8 bits, sign-extended: 3 stays 3, but 200 becomes
            // -56.
            return (sbyte) position.getPosition();
        }

        /// <summary>
        /// Runs BoxView's static setup before this class is first used.
        /// </summary>
        [HideFromJava]
        static InlineView()
        {
            BoxView.ensureInitialized();
        }
    }
}
