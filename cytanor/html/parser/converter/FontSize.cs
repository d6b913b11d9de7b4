/*
 * Holds a font size in one of three forms: an absolute point size, a relative step of plus or
 * minus one, or a LengthUnit. getValue resolves each form against the parent's font size. Keyword
 * and relative sizes go through the seven-step HTML size table, using convertPointSizeToTableSize
 * and convertTableSizeToPointSize. The CSS parser and the HTML font-size parser both create fresh
 * instances. The numeric constructors always use the LengthUnit form and build its text through
 * the shared FORMAT, so the stored string and the parsed unit always match.
 */
namespace cytanor.html.parser.converter
{
    using cytanor.html.css;
    using cytanor.html.utils;
    using cytanor.html.views;
    using java.lang;
    using java.text;
    using java.util;
    using javax.swing.text;
    using BoxView = cytanor.html.views.BoxView;

    public class FontSize : HtmlAttribute
    {
        /// <summary>
        /// Codes stored in type. The switches below test the literal numbers 0, 1 and 2 rather than
        /// these names.
        /// </summary>
        private const int ABSOLUTE = 0;
        private const int RELATIVE_NUMBER = 1;
        private const int UNIT = 2;
        private int type;
        private float size;
        private LengthUnit lengthUnit;
        /// <summary>
        /// Uses US symbols so the decimal separator is always '.', which LengthUnit can parse. The
        /// limit of 3 fraction digits replaces the single digit in the pattern: 12f gives "12" and
        /// 10.125f gives "10.125".
        /// </summary>
        private static NumberFormat FORMAT;

        static FontSize()
        {
            FORMAT = new DecimalFormat("0.#", new DecimalFormatSymbols(Locale.US));
            FORMAT.setGroupingUsed(false);
            FORMAT.setMaximumFractionDigits(3);
            FORMAT.setMinimumFractionDigits(0);
        }

        /// <summary>
        /// Uses 16 as the parent size when the view has no parent or the parent is not a BoxView.
        /// </summary>
        public virtual float getValue(BoxView view)
        {
            View parent = view.getParent();
            float parentFontSize = 16f;
            if ((parent != null) && (parent is BoxView))
            {
                parentFontSize = ((BoxView) parent).getFontSize();
            }
            return this.getValue((float) parentFontSize);
        }

        public FontSize(int pt)
        {
            this.type = 2;
            this.lengthUnit = new LengthUnit(pt + "pt");
            this.size = this.lengthUnit.getValue();
            this.setString(pt + "pt");
        }

        public FontSize(int pt, bool isPT)
        {
            int num = isPT ? 1 : 0;
            this.type = 2;
            if (num != 0)
            {
                this.lengthUnit = new LengthUnit(pt + "pt");
                this.size = this.lengthUnit.getValue();
                this.setString(pt + "pt");
            }
            else
            {
                this.lengthUnit = new LengthUnit(pt + "px");
                this.size = this.lengthUnit.getValue();
                this.setString(pt + "px");
            }
        }

        /// <summary>
        /// Type 0 returns the stored size. Type 1 moves one step along the size table, so with a
        /// 12pt parent, "larger" goes from step 3 to step 4 and gives 14. Type 2 returns an
        /// absolute unit's value as it is, and multiplies any other unit by the parent size: a
        /// value of 1.5 with a 12pt parent gives 18.
        /// </summary>
        public virtual float getValue(float parentFontSize)
        {
            switch (this.type)
            {
                case 0:
                    return this.size;

                case 1:
                {
                    // The result is not limited above: a step past 7 falls through to 36, and a
                    // step below 1 is raised to 1 by convertTableSizeToPointSize.
                    int num2 = convertPointSizeToTableSize((float) parentFontSize) + (int) this.size;
                    return (float) convertTableSizeToPointSize(num2);
                }
                case 2:
                    if (this.lengthUnit.getType() == LengthUnit.ABSOLUTE)
                    {
                        return this.lengthUnit.getValue();
                    }
                    return (float) (parentFontSize * this.lengthUnit.getValue());
            }
            return this.size;
        }

        /// <summary>
        /// Steps are half-open ranges: below 9 is 1, 9 to under 11 is 2, and so on up to 30 and
        /// above, which is 7. For example, 14 falls in step 4.
        /// </summary>
        private static int convertPointSizeToTableSize(float size)
        {
            if (size < 9f)
            {
                return 1;
            }
            if (size < 11f)
            {
                return 2;
            }
            if (size < 13f)
            {
                return 3;
            }
            if (size < 16f)
            {
                return 4;
            }
            if (size < 21f)
            {
                return 5;
            }
            if (size < 30f)
            {
                return 6;
            }
            return 7;
        }

        /// <summary>
        /// Maps steps 1 to 6 to 8, 10, 12, 14, 18 and 24 points. Any step of 7 or more gives 36,
        /// and a step below 1 is treated as 1.
        /// </summary>
        private static int convertTableSizeToPointSize(int size)
        {
            if (size < 1)
            {
                size = 1;
            }
            switch (size)
            {
                case 1:
                    return 8;

                case 2:
                    return 10;

                case 3:
                    return 12;

                case 4:
                    return 14;

                case 5:
                    return 0x12;

                case 6:
                    return 0x18;
            }
            return 0x24;
        }

        public FontSize()
        {
        }

        public FontSize(float pt)
        {
            this.type = 2;
            this.lengthUnit = new LengthUnit(FORMAT.format((double) pt) + "pt");
            this.size = this.lengthUnit.getValue();
            this.setString(FORMAT.format((double) pt) + "pt");
        }

        public FontSize(float pt, bool isPT)
        {
            int num = isPT ? 1 : 0;
            this.type = 2;
            string str = FORMAT.format((double) pt);
            if (num != 0)
            {
                this.lengthUnit = new LengthUnit(str + "pt");
                this.size = this.lengthUnit.getValue();
                this.setString(str + "pt");
            }
            else
            {
                this.lengthUnit = new LengthUnit(str + "px");
                this.size = this.lengthUnit.getValue();
                this.setString(str + "px");
            }
        }

        /// <summary>
        /// Absolute keywords from xx-small to xx-large map to steps 1 to 7, so "medium" gives step
        /// 4 and 14pt. "larger" and "smaller" store a step of +1 or -1 for getValue. Any other text
        /// goes to the LengthUnit parser, and a null result means the value is rejected. The
        /// lower-cased text is stored as the string.
        /// </summary>
        protected internal override AttributeValue parseCssValue(string value, bool important)
        {
            int num = important ? 1 : 0;
            FontSize size = new FontSize();
            value = value.ToLower();
            if ("inherit".Equals(value))
            {
                return AttributeValue.INHERIT;
            }
            if (value.Equals("xx-small"))
            {
                size.size = convertTableSizeToPointSize(1);
                size.type = 0;
            }
            else if (value.Equals("x-small"))
            {
                size.size = convertTableSizeToPointSize(2);
                size.type = 0;
            }
            else if (value.Equals("small"))
            {
                size.size = convertTableSizeToPointSize(3);
                size.type = 0;
            }
            else if (value.Equals("medium"))
            {
                size.size = convertTableSizeToPointSize(4);
                size.type = 0;
            }
            else if (value.Equals("large"))
            {
                size.size = convertTableSizeToPointSize(5);
                size.type = 0;
            }
            else if (value.Equals("x-large"))
            {
                size.size = convertTableSizeToPointSize(6);
                size.type = 0;
            }
            else if (value.Equals("xx-large"))
            {
                size.size = convertTableSizeToPointSize(7);
                size.type = 0;
            }
            else if (value.Equals("larger"))
            {
                size.size = 1f;
                size.type = 1;
            }
            else if (value.Equals("smaller"))
            {
                size.size = -1f;
                size.type = 1;
            }
            else
            {
                AttributeValue value2 = LengthUnit.PARSER.parseCssValue(value, num != 0);
                if (value2 == null)
                {
                    return null;
                }
                size.lengthUnit = (LengthUnit) value2;
                size.type = 2;
                size.size = size.lengthUnit.getValue();
            }
            size.setString(value);
            return size;
        }

        /// <summary>
        /// Reads an HTML font size attribute. A leading '+' or '-' marks a step relative to 3, kept
        /// between 1 and 7: "+2" gives 5 and so 18pt, and "-1" gives 2 and so 10pt. Otherwise the
        /// number is read as a length, truncated to an int, or else as a plain integer, then used
        /// directly as a table step: "5" gives 18pt. Any exception is logged and yields null, for
        /// example from empty text on value[0] or from text that is not numeric.
        /// </summary>
        internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, string value)
        {
            FontSize e;
            int num;
            try
            {
                e = new FontSize();
                int num2 = value[0];
                e.setString(value);
                if ((num2 != 0x2b) && (num2 != 0x2d))
                {
                    LengthUnit unit = (LengthUnit) LengthUnit.PARSER.parseCssValue(value, false);
                    e.type = 2;
                    if (unit != null)
                    {
                        num = (int) unit.getValue();
                    }
                    else
                    {
                        num = Integer.parseInt(value);
                    }
                    e.lengthUnit = new LengthUnit(convertTableSizeToPointSize(num) + "pt");
                }
                else
                {
                    // For '-', the sign is left in the text so parseInt returns a negative number.
                    // Only '+' is stripped.
                    num = 3 + Integer.parseInt((num2 != 0x2b) ? value : value.Substring(1));
                    num = Math.max(1, Math.min(7, num));
                    e.lengthUnit = new LengthUnit(convertTableSizeToPointSize(num) + "pt");
                    e.type = 2;
                }
            }
            catch (global::System.Exception exception)
            {
                Logger.error(exception);
                return null;
            }
            return e;
        }

        /// <summary>
        /// The other object must have a length unit equal to this one. So an object without a unit,
        /// such as one made from a keyword or by larger or smaller, never equals another FontSize,
        /// even itself.
        /// </summary>
        public override bool equals(object obj)
        {
            if (obj is FontSize)
            {
                FontSize size = (FontSize) obj;
                if ((size.lengthUnit == null) || !size.lengthUnit.equals(this.lengthUnit))
                {
                    return false;
                }
                if (size.size != this.size)
                {
                    return false;
                }
                if (size.type != this.type)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
