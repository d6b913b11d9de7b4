/*
 * Resolves an element's border styles, drop shadow and colors. Each property's formula, its stored
 * value and the element's field are handed to FormulaValueResolver.a. The resolved line styles are
 * then mapped to numeric border codes. Each getter casts its argument to Element to reach the
 * field, so a BorderProperties object that is not also an Element makes the cast throw.
 */
namespace cytanor.report.renderer
{

    public class BorderPropertyHelper : FormulaValueResolver
    {

        public static int GetLeftBorderStyle(BorderProperties borderProperties)
        {
            return FormulaValueResolver.a(borderProperties.getLeftLineStyleFormula(), borderProperties.getLeftLineStyle(), ((Element)borderProperties).getField());
        }


        public static int GetRightBorderStyle(BorderProperties borderProperties)
        {
            return FormulaValueResolver.a(borderProperties.getRightLineStyleFormula(), borderProperties.getRightLineStyle(), ((Element)borderProperties).getField());
        }


        public static int GetTopBorderStyle(BorderProperties borderProperties)
        {
            return FormulaValueResolver.a(borderProperties.getTopLineStyleFormula(), borderProperties.getTopLineStyle(), ((Element)borderProperties).getField());
        }


        public static int GetBottomBorderStyle(BorderProperties borderProperties)
        {
            return FormulaValueResolver.a(borderProperties.getBottomLineStyleFormula(), borderProperties.getBottomLineStyle(), ((Element)borderProperties).getField());
        }


        public static bool HasDropShadow(BorderProperties borderProperties)
        {
            return FormulaValueResolver.a(borderProperties.getDropShadowFormula(), borderProperties.isDropShadow(), ((Element)borderProperties).getField());
        }


        public static int GetBackColor(BorderProperties borderProperties)
        {
            return FormulaValueResolver.a(borderProperties.getBackColorFormula(), borderProperties.getBackColor(), ((Element)borderProperties).getField());
        }


        public static int GetForeColor(BorderProperties borderProperties)
        {
            return FormulaValueResolver.a(borderProperties.getForeColorFormula(), borderProperties.getForeColor(), ((Element)borderProperties).getField());
        }


        public static bool HasNoBorder(BorderProperties borderProperties)
        {
            // True only when the four resolved styles are all 0, the resolved back color is -1 and
            // there is no drop shadow. For example, styles 0,0,0,0 with back color -1 and no
            // shadow give true. The same element with any back color other than -1 gives false.
            return (!((GetLeftBorderStyle(borderProperties) | GetRightBorderStyle(borderProperties) | GetTopBorderStyle(borderProperties) | GetBottomBorderStyle(borderProperties)) != 0 || GetBackColor(borderProperties) != -1 || HasDropShadow(borderProperties)) ? true : false);
        }


        public static int GetShadowBorderCode(BorderProperties borderProperties)
        {
            // When DesignerSupport.oy() is false, the code is 0 and no property is resolved.
            // Otherwise the resolved bottom style and drop-shadow flag are combined by
            // ReportCalculator.a.
            if (!DesignerSupport.oy())
            {
                return 0;
            }
            int bottomStyle = GetBottomBorderStyle(borderProperties);
            bool dropShadow = HasDropShadow(borderProperties);
            return ReportCalculator.a(bottomStyle, dropShadow);
        }


        public static int GetTopBorderCode(BorderProperties borderProperties)
        {
            int topStyle = GetTopBorderStyle(borderProperties);
            return MapBorderStyle(topStyle);
        }


        public static int GetLineWidth(BorderProperties borderProperties)
        {
            // Elements that are not AbstractLineElement instances get a fixed width of 20 instead
            // of a stored line width.
            if (!(borderProperties is AbstractLineElement))
            {
                return 20;
            }
            return ((AbstractLineElement)borderProperties).getLineWidth();
        }


        public static int GetLeftBorderCode(BorderProperties borderProperties)
        {
            int leftStyle = GetLeftBorderStyle(borderProperties);
            return MapBorderStyle(leftStyle);
        }


        public static int MapBorderStyle(int i)
        {
            // Maps style 0 to 0, 1 to 35 and 2 to 75. Every other value, negative ones included,
            // falls to 35, so style 5 yields 35.
            switch (i)
            {
                case 0:
                    return 0;
                case 1:
                    return 35;
                case 2:
                    return 75;
                default:
                    return 35;
            }
        }
    }
}
