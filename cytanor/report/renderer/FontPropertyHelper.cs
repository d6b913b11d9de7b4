/*
 * Resolves an element's font name, size, color and style, and compares two font definitions. Each
 * value comes from passing a property's formula, its stored value and the element's field to
 * FormulaValueResolver.a. Stored sizes are in twips and are turned into points by integer division
 * by 20. GetFontStyle packs the resolved style with the underline and strikeout flags into one bit
 * set.
 */
namespace cytanor.report.renderer
{

    public class FontPropertyHelper : FormulaValueResolver
    {

        public static string GetFontName(FontProperties fontProperties)
        {
            return FormulaValueResolver.a(fontProperties.getFontNameFormula(), fontProperties.getFontName(), ((Element)fontProperties).getField());
        }


        public static int GetFontSize(FontProperties fontProperties)
        {
            // The stored size converted to points is the default. For example, 230 twips gives 11,
            // since integer division drops the remainder. A resolved result below 1, such as a
            // formula yielding 0, falls back to that same converted stored size.
            int size = FormulaValueResolver.a(fontProperties.getFontSizeFormula(), fontProperties.getFontSizeTwips() / 20, ((Element)fontProperties).getField());
            if (size < 1)
            {
                size = fontProperties.getFontSizeTwips() / 20;
            }
            return size;
        }


        public static int GetFontSizeTwips(FontProperties fontProperties)
        {
            // A default of 0 makes a positive formula result detectable. That result is in points
            // and is multiplied by 20, so 12 becomes 240 twips. Otherwise the stored twips value
            // is returned unchanged.
            int size = FormulaValueResolver.a(fontProperties.getFontSizeFormula(), 0, ((Element)fontProperties).getField());
            return size > 0 ? size * 20 : fontProperties.getFontSizeTwips();
        }


        public static int GetFontColor(FontProperties fontProperties)
        {
            return FormulaValueResolver.a(fontProperties.getFontColorFormula(), fontProperties.getFontColor(), ((Element)fontProperties).getField());
        }


        public static int GetFontStyle(FontProperties fontProperties)
        {
            bool underline = IsUnderline(fontProperties);
            bool strikeout = IsStrikeout(fontProperties);
            // The default style sets bit 1 for bold and bit 2 for italic. The resolved value is
            // masked with 3 so only those two bits survive. Underline then adds 4 and strikeout
            // adds 8, so bold plus italic plus underline gives 7.
            return (FormulaValueResolver.a(fontProperties.getFontStyleFormula(), (fontProperties.isItalic() ? 2 : 0) | (fontProperties.isBold() ? 1 : 0), ((Element)fontProperties).getField()) & 3) | (!underline ? 0 : 4) | (!strikeout ? 0 : 8);
        }


        public static bool IsUnderline(FontProperties fontProperties)
        {
            return FormulaValueResolver.a(fontProperties.getUnderlineFormula(), fontProperties.isUnderline(), ((Element)fontProperties).getField());
        }


        public static bool IsStrikeout(FontProperties fontProperties)
        {
            return FormulaValueResolver.a(fontProperties.getStrikeoutFormula(), fontProperties.isStrikeout(), ((Element)fontProperties).getField());
        }


        public static bool AreFontsEqual(FontProperties fontProperties, FontProperties fontProperties2)
        {
            // Stored values and their formulas are compared separately, with formulas compared
            // through FormulaComparer.a, and the first difference returns false. Font names match
            // when both are null, or when both are non-null and equal under case-sensitive string
            // comparison.
            if (fontProperties.getFontColor() != fontProperties2.getFontColor())
            {
                return false;
            }
            if (!cytanor.report.formula.FormulaComparer.a(fontProperties.getFontColorFormula(), fontProperties2.getFontColorFormula()))
            {
                return false;
            }
            if (fontProperties.getFontName() == null)
            {
                if (fontProperties2.getFontName() != null)
                {
                    return false;
                }
            }
            else if (fontProperties2.getFontName() == null || !fontProperties.getFontName().Equals(fontProperties2.getFontName()))
            {
                return false;
            }
            if (!cytanor.report.formula.FormulaComparer.a(fontProperties.getFontNameFormula(), fontProperties2.getFontNameFormula()))
            {
                return false;
            }
            if (fontProperties.getFontSizeTwips() != fontProperties2.getFontSizeTwips())
            {
                return false;
            }
            if (!cytanor.report.formula.FormulaComparer.a(fontProperties.getFontSizeFormula(), fontProperties2.getFontSizeFormula()))
            {
                return false;
            }
            if (fontProperties.getFontStyle() != fontProperties2.getFontStyle())
            {
                return false;
            }
            if (!cytanor.report.formula.FormulaComparer.a(fontProperties.getFontStyleFormula(), fontProperties2.getFontStyleFormula()))
            {
                return false;
            }
            if (!cytanor.report.formula.FormulaComparer.a(fontProperties.getStrikeoutFormula(), fontProperties2.getStrikeoutFormula()))
            {
                return false;
            }
            if (!cytanor.report.formula.FormulaComparer.a(fontProperties.getUnderlineFormula(), fontProperties2.getUnderlineFormula()))
            {
                return false;
            }
            if (fontProperties.isStrikeout() != fontProperties2.isStrikeout())
            {
                return false;
            }
            if (fontProperties.isUnderline() != fontProperties2.isUnderline())
            {
                return false;
            }
            return true;
        }
    }
}
