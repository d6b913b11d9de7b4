/*
 * Formats chart numbers as plain numbers, percentages or currency by building a DecimalFormat
 * pattern from the decimal places, the thousands-separator flag, the negative-sign style and the
 * locale held in FormatingProperties. The DecimalFormat is built lazily on the first format call
 * and cached, and every setter that changes one of these inputs clears the cache so the next call
 * rebuilds it. In number mode a non-none Abbreviation divides the value and adds its symbol in
 * place of the plain pattern output. saveProperties writes the settings as child elements of a
 * Format element, leaving out values equal to the defaults, and readProperties reads them back,
 * also accepting alternative element names.
 */
using java.lang;
using java.text;
using org.w3c.dom;

namespace cytanor.report.chart.format
{
    using Element = org.w3c.dom.Element;
    /// <summary>
    /// Holds the format of a chart number
    /// </summary>
    [System.Serializable]
    public class FixedNumberFormat : NumberFormat, ChartFormat
    {
        /// <summary>
        /// Default values that saveProperties compares against when deciding what to write; the
        /// constructor sets the same values as literals.
        /// </summary>
        public const int DEFAULT_NUMBER_OF_DECIMAL_PLACES = 2;

        public const bool DEFAULT_USE_THOUSANDS_SEPARATOR = true;

        /// <summary>
        /// Set to none in the static constructor and exposed through DEFAULT_ABBREVIATION.
        /// </summary>
        internal static Abbreviation DefaultAbbreviation;

        /// <summary>
        /// Negative-sign styles stored in negativeType and used by addNegativePattern: 0 puts the
        /// minus before the number, 1 after it, and 2 wraps the number in brackets; 4, the default,
        /// adds no negative subpattern and leaves minus handling to the locale.
        /// </summary>
        public const int MINUS_SIGN_BEFORE = 0;

        public const int MINUS_SIGN_AFTER = 1;

        public const int MINUS_SIGN_BRACKETS = 2;

        public const int MINUS_SIGN_SYSTEM_DEFAULT = 4;

        /// <summary>
        /// Values accepted for type; the constructor rejects anything outside 0 to 2.
        /// </summary>
        public const int FORMAT_NUMBER = 0;

        public const int FORMAT_PERCENT = 1;

        public const int FORMAT_CURRENCY = 2;

        private FormatingProperties formatProperties;

        private int decimalPlaces;

        private bool thousandSeparator;

        private int negativeType;

        private Abbreviation currentAbbreviation;

        /// <summary>
        /// Cached formatter built by formatNumber; null means it must be rebuilt from the current
        /// settings.
        /// </summary>
        private DecimalFormat decimalFormat;

        private int type;

        public static Abbreviation DEFAULT_ABBREVIATION
        {
            get { return DefaultAbbreviation; }
        }

        public virtual Abbreviation getAbbreviation()
        {
            return currentAbbreviation;
        }

        public virtual int getNumberOfDecimalPlaces()
        {
            return decimalPlaces;
        }

        public virtual int getType()
        {
            return type;
        }

        public FixedNumberFormat(int type)
        {
            formatProperties = new FormatingProperties();
            decimalPlaces = 2;
            thousandSeparator = true;
            negativeType = 4;
            currentAbbreviation = Abbreviation.ABBREVIATION_NONE;
            
            
            // Only number, percent and currency are valid; decimalFormat stays null until the
            // first format call.
            if (type < 0 || type > 2)
            {
                var text = "The parameter 'type' is illegal.";
                throw new IllegalArgumentException(text);
            }

            this.type = type;
        }

        public virtual void setAbbreviation(Abbreviation abbreviation)
        {
            // Null is rejected so formatNumber can call equals on the current abbreviation without
            // a check; the cache is not cleared because the abbreviation is applied after the
            // formatter runs.
            if (abbreviation == null) throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("abbreviation");
            currentAbbreviation = abbreviation;
        }

        public virtual void setNumberOfDecimalPlaces(int numberOfDecimalPlaces)
        {
            // Zero is allowed and yields a pattern with no decimal point; clearing decimalFormat
            // forces a rebuild with the new digit count.
            if (numberOfDecimalPlaces < 0)
            {
                var text = "The parameter 'numberOfDecimalPlaces' is less than zero.";
                throw new IllegalArgumentException(text);
            }

            decimalPlaces = numberOfDecimalPlaces;
            decimalFormat = null;
        }

        private StringBuffer formatNumber(double d,
                                          StringBuffer sb,
                                          FieldPosition fp)
        {
            // Builds the formatter only when the cache is empty, starting from the base pattern,
            // which with the defaults of two places and a separator is #,##0.00.
            if (decimalFormat == null)
            {
                var basePattern = createBasePattern(this);
                switch (type)
                {
                    case 0:
                    {
                        // For minus style 0 this yields #,##0.00;-#,##0.00, applied to a locale
                        // instance so the separator characters follow the locale.
                        var pattern = addNegativePattern(basePattern, this);
                        decimalFormat = (DecimalFormat) NumberFormat.getInstance(formatProperties.getLocale());
                        decimalFormat.applyPattern(pattern);
                        break;
                    }
                    case 1:
                    {
                        decimalFormat = (DecimalFormat) NumberFormat.getPercentInstance(formatProperties.getLocale());
                        // The percent sign in a DecimalFormat pattern multiplies by 100, so 0.125
                        // becomes 12.50% with two places; the negative subpattern is built around
                        // the whole percent pattern.
                        var percentPattern = basePattern + '%';
                        var pattern = addNegativePattern(percentPattern, this);
                        decimalFormat.applyPattern(pattern);
                        break;
                    }
                    case 2:
                    {
                        decimalFormat = (DecimalFormat) NumberFormat.getCurrencyInstance(formatProperties.getLocale());
                        var currencyFormat = (DecimalFormat) NumberFormat.getCurrencyInstance(formatProperties.getLocale());
                        // With the system-default style the locale's currency prefixes and
                        // suffixes are copied over whole, so both the symbol position and the
                        // negative form follow the locale.
                        if (getMinusSymbol() == 4)
                        {
                            decimalFormat.applyPattern(basePattern);
                            decimalFormat.setPositivePrefix(currencyFormat.getPositivePrefix());
                            decimalFormat.setPositiveSuffix(currencyFormat.getPositiveSuffix());
                            decimalFormat.setNegativePrefix(currencyFormat.getNegativePrefix());
                            decimalFormat.setNegativeSuffix(currencyFormat.getNegativeSuffix());
                        }
                        else
                        {
                            var currencySymbol = currencyFormat.getDecimalFormatSymbols().getCurrencySymbol();
                            string currencyPattern;
                            // Otherwise the symbol goes before the digits when the locale puts it
                            // in the positive prefix and after them if not, and the chosen minus
                            // style is then added around the result.
                            if (currencyFormat.getPositivePrefix().IndexOf(currencySymbol, System.StringComparison.Ordinal) != -1)
                                currencyPattern = currencySymbol + basePattern;
                            else
                                currencyPattern = basePattern + currencySymbol;
                            var pattern = addNegativePattern(currencyPattern, this);
                            decimalFormat.applyPattern(pattern);
                        }

                        break;
                    }
                }
            }

            // Abbreviations apply only to plain numbers; percent and currency ignore them. The
            // abbreviated text is appended directly, so the FieldPosition is not updated on that
            // path.
            if (type == 0 && !currentAbbreviation.equals(Abbreviation.ABBREVIATION_NONE))
                return sb.append(currentAbbreviation.FormatValue(d, decimalFormat));
            return decimalFormat.format(d, sb, fp);
        }

        private static string createBasePattern(FixedNumberFormat fnf)
        {
            StringBuilder stringBuilder;
            // #,##0 groups digits by thousands; ###0 keeps the same minimum of one integer digit
            // without grouping.
            if (fnf.isUseThousandSeparator())
                stringBuilder = new StringBuilder("#,##0");
            else
                stringBuilder = new StringBuilder("###0");

            var numberOfDecimalPlaces = fnf.getNumberOfDecimalPlaces();
            if (numberOfDecimalPlaces > 0)
            {
                stringBuilder.append('.');
                for (var i = 0; i < numberOfDecimalPlaces; i++) stringBuilder.append('0');
            }

            return stringBuilder.toString();
        }

        public virtual int getMinusSymbol()
        {
            return negativeType;
        }

        protected internal virtual string getName()
        {
            return "FixedNumberFormat";
        }

        public virtual bool isUseThousandSeparator()
        {
            return thousandSeparator;
        }

        private static string addNegativePattern(string str, FixedNumberFormat fnf)
        {
            var stringBuilder = new StringBuilder();
            // Builds a second subpattern after a semicolon for negatives; for base #,##0, style 1
            // gives #,##0;#,##0- and style 2 gives #,##0;(#,##0). Styles 3 and 4 and any other
            // value return the pattern unchanged.
            switch (fnf.getMinusSymbol())
            {
                case 0:
                    stringBuilder.append(';');
                    stringBuilder.append('-');
                    stringBuilder.append(str);
                    break;
                case 1:
                    stringBuilder.append(';');
                    stringBuilder.append(str);
                    stringBuilder.append('-');
                    break;
                case 2:
                    stringBuilder.append(';');
                    stringBuilder.append('(');
                    stringBuilder.append(str);
                    stringBuilder.append(')');
                    break;
                case 3:
                case 4:
                    break;
            }

            return str + stringBuilder.toString();
        }

        public virtual FixedNumberFormat clone()
        {
            // The copy starts with no cached formatter and rebuilds one from the copied settings;
            // formatProperties is cloned rather than shared by reference.
            var fixedNumberFormat = new FixedNumberFormat(type);
            fixedNumberFormat.currentAbbreviation = currentAbbreviation;
            fixedNumberFormat.negativeType = negativeType;
            fixedNumberFormat.decimalPlaces = decimalPlaces;
            fixedNumberFormat.thousandSeparator = thousandSeparator;
            fixedNumberFormat.formatProperties = (FormatingProperties) formatProperties.clone();
            return fixedNumberFormat;
        }

        public virtual void setMinusSymbol(int minusSymbol)
        {
            // Values other than 0, 1 and 2 add no negative subpattern, and only 4 takes the
            // locale-driven currency path.
            negativeType = minusSymbol;
            decimalFormat = null;
        }

        public virtual void setUseThousandSeparator(bool useThousandSeparator)
        {
            thousandSeparator = useThousandSeparator;
            decimalFormat = null;
        }

        public FixedNumberFormat() : this(0)
        {
        }

        public virtual void setFormatingProperties(FormatingProperties properties)
        {
            // Null is rejected because formatNumber reads the locale from these properties;
            // clearing the cache applies the new locale on the next format.
            if (properties == null)
            {
                var text = "Parameter 'properties' is null.";
                throw new IllegalArgumentException(text);
            }

            formatProperties = properties;
            decimalFormat = null;
        }

        public override StringBuffer format(double number,
                                            StringBuffer toAppendTo,
                                            FieldPosition pos)
        {
            return formatNumber(number, toAppendTo, pos);
        }

        public override StringBuffer format(long number,
                                            StringBuffer toAppendTo,
                                            FieldPosition pos)
        {
            // The long is widened to double, so magnitudes beyond 2^53 can lose precision.
            return formatNumber(number, toAppendTo, pos);
        }

        public override Number parse(string source, ParsePosition parsePosition)
        {
            // Parsing is not supported; every call throws.
            var text = "Method not implemented.";
            throw new RuntimeException(text);
        }

        public virtual void saveProperties(StringBuilder buffer, int depth)
        {
            var flag = true;
            ChartXmlWriter.WriteStartTag(buffer, depth, "Format", "type", getName());
            ChartXmlWriter.WriteValueElement(buffer, depth + 1, "Type", String.valueOf(type));
            // Type is always written, while the other settings are written only when they differ
            // from the defaults, so readProperties leaves absent settings at the constructor's
            // values.
            if (getNumberOfDecimalPlaces() != 2) ChartXmlWriter.WriteValueElement(buffer, depth + 1, "NumberOfDecimalPlaces", String.valueOf(getNumberOfDecimalPlaces()));
            if (isUseThousandSeparator() != flag) ChartXmlWriter.WriteValueElement(buffer, depth + 1, "UseThousandsSeparator", String.valueOf(isUseThousandSeparator()));
            if (getMinusSymbol() != 4) ChartXmlWriter.WriteValueElement(buffer, depth + 1, "NegativeType", String.valueOf(getMinusSymbol()));
            // A none abbreviation writes nothing here.
            if (getAbbreviation() != null) getAbbreviation().WriteProperties(buffer, depth + 1);
            ChartXmlWriter.WriteElementTag(buffer, depth, "Format", null, true);
        }

        public virtual void readProperties(Element element)
        {
            var childNodes = element.getChildNodes();
            // Only element children are read and other nodes are skipped; an element with an empty
            // value attribute leaves the current setting in place.
            for (var i = 0; i < childNodes.getLength(); i++)
            {
                var item = childNodes.item(i);
                if (item is Element)
                {
                    var element2 = (Element) item;
                    if ("type".Equals(element2.getNodeName()) || "Type".Equals(element2.getNodeName()))
                    {
                        if (element2.getAttribute("value").Length > 0)
                        {
                            // Integer.parseInt throws NumberFormatException on non-numeric text.
                            var intValue = Integer.parseInt(element2.getAttribute("value"));
                            type = intValue;
                        }
                    }
                    else if ("NumberOfDecimalPlaces".Equals(element2.getNodeName()))
                    {
                        if (element2.getAttribute("value").Length > 0)
                        {
                            var intValue2 = Integer.parseInt(element2.getAttribute("value"));
                            setNumberOfDecimalPlaces(intValue2);
                        }
                    }
                    else if ("UseThousandSeperators".Equals(element2.getNodeName()) ||
                             "UseThousandsSeparator".Equals(element2.getNodeName()))
                    {
                        var text = element2.getAttribute("value");
                        if (text.Length > 0)
                            setUseThousandSeparator(Boolean.valueOf(text).booleanValue());
                    }
                    else if ("NegativeType".Equals(element2.getNodeName()))
                    {
                        if (element2.getAttribute("value").Length > 0)
                        {
                            var intValue3 = Integer.parseInt(element2.getAttribute("value"));
                            setMinusSymbol(intValue3);
                        }
                    }
                    else if ("Abbreviation".Equals(element2.getNodeName()))
                    {
                        // An unknown symbol yields the none abbreviation, which replaces any
                        // current one.
                        var abbreviation = Abbreviation.getAbbreviation(element2);
                        if (abbreviation != null) setAbbreviation(abbreviation);
                    }
                }
            }
        }

        /// <summary>
        /// Explicit ChartFormat implementation that forwards to the typed clone.
        /// </summary>
        ChartFormat ChartFormat.clone()
        {
            return clone();
        }

        static FixedNumberFormat()
        {
            // Reading Abbreviation's property runs its static constructor first, so the none
            // instance exists here.
            DefaultAbbreviation = Abbreviation.ABBREVIATION_NONE;
        }

        /// <summary>
        /// Passes the serialization data to the NumberFormat base constructor.
        /// </summary>
        protected FixedNumberFormat(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
