namespace cytanor.report.renderer.@base
{
    using System;
    using System.Runtime.CompilerServices;
    using cytanor.font.layout;
    using IKVM.Attributes;

    /// <summary>
    /// Base class of the element renderers. To clear data once it is no longer needed override {link#reset} and
    /// clear the required fields.
    /// </summary>
    [Signature("<T:Lcom/solrivik/report/Element;>Ljava/lang/Object;")]
    [SourceFile("SourceFile")]
    public class ElementRenderer : global::java.lang.Object
    {
        /// <summary>
        /// The associated section renderer.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private SectionRenderer reportRenderer;

        /// <summary>
        /// The associated element.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("TT;")]
        private Element element;

        /// <summary>
        /// Is null unless SetFontLayout found no font formula, so a cached layout applies only to
        /// fixed fonts.
        /// </summary>
        private FontLayout fontLayout;

        /// <returns> the element </returns>
        [Signature("()TT;")]
        [LineNumberTable(58)]
        public virtual Element GetElement()
        {
            return element;
        }

        /// <summary>
        /// Sets the font layout, but only if none of the font properties of the element has a formula.
        /// </summary>
        /// <param name="fontLayout"> layout to set </param>
        [LineNumberTable(new byte[] { 159, 114, 98, 127, 9, 121, 121, 121, 121, 109, 136 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetFontLayout(FontLayout fontLayout)
        {
            AbstractFontElement fontElement = (AbstractFontElement)element;
            // HasFormula returns true for a missing or empty formula, so the layout is cached only
            // when all six font formulas are missing or empty.
            if (HasFormula(fontElement.getFontColorFormula()) && HasFormula(fontElement.getFontNameFormula())
                && HasFormula(fontElement.getFontSizeFormula()) && HasFormula(fontElement.getFontStyleFormula())
                && HasFormula(fontElement.getUnderlineFormula()) && HasFormula(fontElement.getStrikeoutFormula()))
            {
                this.fontLayout = fontLayout;
            }
        }

        /// <returns> the font layout, can be null </returns>
        [LineNumberTable(105)]
        public virtual FontLayout GetFontLayout()
        {
            return fontLayout;
        }

        /// <summary> Returns the value stored for the current {@link #GetElement() element}.
        /// </summary>
        [LineNumberTable(74)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object GetElementValue()
        {
            return ElementUtil.GetValue(element);
        }

        /// <summary> Clears the value stored for the current {@link #GetElement() element}.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 122, 98, 110 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ClearElementValue()
        {
            // Despite its name, this method calls CopyValue.
            ElementUtil.CopyValue(element);
        }

        /// <summary> Stores a value for the current {@link #GetElement() element}.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 126, 130, 111 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetElementValue(object value)
        {
            ElementUtil.SetValue(element, value);
        }

        /// <param name="ff"> the formula field, can be null </param>
        /// <returns> true if the formula is null or empty </returns>
        [LineNumberTable(97)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual bool HasFormula(FormulaField ff)
        {
            // True when the formula is null or empty, the reverse of what the name suggests.
            return !(ff != null && !ff.isEmpty());
        }

        /// <summary>
        /// The element is expected to match T from the signature; SetFontLayout casts it to
        /// AbstractFontElement.
        /// </summary>
        [Signature("(Lcom/solrivik/report/renderer/base/SectionRenderer;TT;)V")]
        [LineNumberTable(new byte[] { 159, 133, 130, 105, 104, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ElementRenderer(SectionRenderer y, Element e)
        {
            this.reportRenderer = y;
            this.element = e;
        }

        /// <summary>
        /// This method allows the renderer to clear any references to data objects.
        /// </summary>
        [LineNumberTable(89)]
        public virtual void reset() { return; }
    }
}
