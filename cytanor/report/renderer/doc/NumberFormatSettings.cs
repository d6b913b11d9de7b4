/*
 * Holds one set of number display settings in read-only fields fixed by the constructor, which
 * first widens digits and rounding for format type 5 and then builds an English format and parser
 * from the adjusted values. RoundTripNumber runs a number through that format and back through the
 * parser to get a rounded Double. The getters return the stored values as they are, and hashCode
 * and equals give the settings value semantics over the same nineteen fields, leaving out the
 * format and parser objects.
 */
namespace cytanor.report.renderer.doc {

    /// <summary>
    /// Immutable bundle of number display settings; equals and hashCode compare every field except
    /// the built format and parser.
    /// </summary>
    public class NumberFormatSettings : global::java.lang.Object {

        /// <summary>
        /// Type 5 is the only value the constructor treats specially; any other type keeps the
        /// caller's digits and rounding.
        /// </summary>
        private readonly int numberFormatType;

        private readonly bool groupingEnabled;

        private readonly int negativeType;

        private readonly bool negativeInParens;

        private readonly string thousandsSeparatorSymbol;

        private readonly bool decimalPointShown;

        /// <summary>
        /// For type 5 this already holds the caller's count plus two, and equals, hashCode and the
        /// getter all see that value.
        /// </summary>
        private readonly int decimalDigits;

        /// <summary>
        /// Passed to the format factory as its rounding argument; for type 5 the caller's value is
        /// replaced by the negated adjusted digit count.
        /// </summary>
        private readonly int rounding;

        private readonly int roundingMode;

        private readonly int currencySymbolType;

        private readonly bool currencyFlag;

        private readonly int currencyPosition;

        private readonly string decimalSeparatorSymbol;

        private readonly string currencySymbol;

        private readonly bool allowFieldClipping;

        private readonly bool reverseSignForDisplay;

        private readonly string zeroValueString;

        private readonly int numeralLanguage;

        private readonly string currencySeparator;

        /// <summary>
        /// Built once from decimalDigits, rounding and roundingMode only, all of which equals
        /// compares, so equal settings build their formats from the same inputs.
        /// </summary>
        private readonly global::java.text.Format format;

        /// <summary>
        /// English number parser, independent of every setting, used only to read back text the
        /// format wrote.
        /// </summary>
        private readonly global::java.text.NumberFormat parser;

        /// <summary>
        /// Only digits, rounding and rounding mode vary; locale, separator "." and the other
        /// arguments are fixed, so the built format ignores the symbol and grouping settings held
        /// here.
        /// </summary>
        private global::java.text.Format CreateFormat(int digits, int roundingValue, int roundingModeValue)
        {
            // The arguments are positional, with digits, roundingValue and roundingModeValue in
            // the eighth to tenth slots, so the three values must stay in that order to reach the
            // right factory parameters.
            return global::cytanor.report.util.FormatFactory.createNumberFormat(global::java.util.Locale.ENGLISH, null, 2, false, 1, false, false, digits, roundingValue, roundingModeValue, 0, false, 0, null, ".", null, null, 0, null, false, 0);
        }

        /// <summary>
        /// The parameter order differs from the field order, for example thousandsSeparatorSymbol
        /// comes after currencyPosition among the strings, and several neighbours share a type, so
        /// swapped arguments compile without error.
        /// </summary>
        public NumberFormatSettings(int numberFormatType, bool groupingEnabled, int negativeType, bool negativeInParens, bool decimalPointShown, int decimalDigits, int rounding, int roundingMode, int currencySymbolType, bool currencyFlag, int currencyPosition, string thousandsSeparatorSymbol, string decimalSeparatorSymbol, string currencySymbol, bool allowFieldClipping, bool reverseSignForDisplay, string zeroValueString, int numeralLanguage, string currencySeparator)
        {
            // Type 5 gets two extra digits and a rounding that keeps all of them, e.g. 2 digits
            // become 4 and rounding -4; stored fields, equality and the built format all see the
            // adjusted values.
            if (numberFormatType == 5)
            {
                decimalDigits += 2;
                // decimalDigits has already been incremented, so rounding takes the new count;
                // whatever rounding the caller passed is discarded for type 5.
                rounding = -decimalDigits;
            }
            this.numberFormatType = numberFormatType;
            this.groupingEnabled = groupingEnabled;
            this.negativeType = negativeType;
            this.negativeInParens = negativeInParens;
            this.decimalPointShown = decimalPointShown;
            this.decimalDigits = decimalDigits;
            this.rounding = rounding;
            this.roundingMode = roundingMode;
            this.currencySymbolType = currencySymbolType;
            this.currencyFlag = currencyFlag;
            this.currencyPosition = currencyPosition;
            this.thousandsSeparatorSymbol = thousandsSeparatorSymbol;
            this.decimalSeparatorSymbol = decimalSeparatorSymbol;
            this.currencySymbol = currencySymbol;
            this.allowFieldClipping = allowFieldClipping;
            this.reverseSignForDisplay = reverseSignForDisplay;
            this.zeroValueString = zeroValueString;
            this.numeralLanguage = numeralLanguage;
            this.currencySeparator = currencySeparator;
            // Built after the type 5 adjustment, so it uses the adjusted digit count and rounding.
            this.format = CreateFormat(decimalDigits, rounding, roundingMode);
            // Parses with English rules, matching the "." separator the format writes, so
            // formatted text reads back as the same value.
            this.parser = global::java.text.NumberFormat.getInstance(global::java.util.Locale.ENGLISH);
        }

        /// <summary>
        /// Rounds a number by formatting it with this format and parsing the text back, always
        /// returning a Double.
        /// </summary>
        public virtual global::java.lang.Number RoundTripNumber(global::java.lang.Number number)
        {
            global::java.lang.StringBuffer buffer = new global::java.lang.StringBuffer();
            // Format.format appends to the buffer it is given and returns that buffer, so
            // formatted holds only this number's text.
            global::java.lang.StringBuffer formatted = this.format.format(number, buffer, null);
            global::java.lang.Number parsed = null;
            try
            {
                // If parsing fails the exception is only printed and parsed stays null, so the
                // doubleValue call below throws.
                parsed = this.parser.parse(formatted.toString());
            }
            catch (global::java.text.ParseException ex)
            {
                global::cytanor.report.BaseUtils.printStackTrace(ex);
            }
            // The parser may return another Number subtype, such as a Long for text with no
            // fraction, so "3" parses as a Long 3 and comes back as the Double 3.0.
            return new global::java.lang.Double(parsed.doubleValue());
        }

        public virtual int getNumberFormatType()
        {
            return this.numberFormatType;
        }

        public virtual bool IsGroupingEnabled()
        {
            return this.groupingEnabled;
        }

        public virtual int getNegativeType()
        {
            return this.negativeType;
        }

        public virtual bool IsNegativeInParens()
        {
            return this.negativeInParens;
        }

        public virtual string getThousandsSeparatorSymbol()
        {
            return this.thousandsSeparatorSymbol;
        }

        public virtual bool IsDecimalPointShown()
        {
            return this.decimalPointShown;
        }

        /// <summary>
        /// For type 5 the result includes the two added digits, so 2 requested digits read back as
        /// 4.
        /// </summary>
        public virtual int GetDecimalDigits()
        {
            return this.decimalDigits;
        }

        public virtual int getCurrencySymbolType()
        {
            return this.currencySymbolType;
        }

        public virtual int getCurrencyPosition()
        {
            return this.currencyPosition;
        }

        public virtual string getDecimalSeparatorSymbol()
        {
            return this.decimalSeparatorSymbol;
        }

        public virtual string getCurrencySymbol()
        {
            return this.currencySymbol;
        }

        public virtual bool isReverseSignForDisplay()
        {
            return this.reverseSignForDisplay;
        }

        public virtual string getZeroValueString()
        {
            return this.zeroValueString;
        }

        public virtual int getNumeralLanguage()
        {
            return this.numeralLanguage;
        }

        public virtual string getCurrencySeparator()
        {
            return this.currencySeparator;
        }

        /// <summary>
        /// Uses the same fields as equals, with 1231 and 1237 for true and false as
        /// Boolean.hashCode does, so equal settings hash alike.
        /// </summary>
        public override int hashCode()
        {
            // Each step multiplies the running total by 31 and adds one field, so field order
            // matters; with allowFieldClipping true the first step gives 31 * 1 + 1231 = 1262. Int
            // overflow wraps in the default unchecked context and changes nothing about
            // consistency.
            int prime = 31;
            int result = 1;
            result = prime * result + (!this.allowFieldClipping ? 1237 : 1231);
            result = prime * result + this.currencyPosition;
            // A null string adds 0, and equals treats two nulls as equal, so equal settings with
            // null strings still hash alike.
            result = prime * result + ((object) this.currencySeparator != null ? global::java.lang.String.instancehelper_hashCode(this.currencySeparator) : 0);
            result = prime * result + ((object) this.currencySymbol != null ? global::java.lang.String.instancehelper_hashCode(this.currencySymbol) : 0);
            result = prime * result + this.currencySymbolType;
            result = prime * result + ((object) this.decimalSeparatorSymbol != null ? global::java.lang.String.instancehelper_hashCode(this.decimalSeparatorSymbol) : 0);
            result = prime * result + this.decimalDigits;
            result = prime * result + this.negativeType;
            result = prime * result + this.numberFormatType;
            result = prime * result + this.numeralLanguage;
            result = prime * result + (!this.reverseSignForDisplay ? 1237 : 1231);
            result = prime * result + this.rounding;
            result = prime * result + this.roundingMode;
            result = prime * result + (!this.groupingEnabled ? 1237 : 1231);
            result = prime * result + ((object) this.thousandsSeparatorSymbol != null ? global::java.lang.String.instancehelper_hashCode(this.thousandsSeparatorSymbol) : 0);
            result = prime * result + (!this.decimalPointShown ? 1237 : 1231);
            result = prime * result + (!this.currencyFlag ? 1237 : 1231);
            result = prime * result + (!this.negativeInParens ? 1237 : 1231);
            return prime * result + ((object) this.zeroValueString != null ? global::java.lang.String.instancehelper_hashCode(this.zeroValueString) : 0);
        }

        public override bool equals(object obj)
        {
            // Identity short cut; the field checks below would reach the same answer more slowly.
            if (this == obj)
            {
                return true;
            }
            if (obj == null)
            {
                return false;
            }
            // Exact type match, so a subclass instance never equals a base instance even with the
            // same fields.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }
            // The cast cannot fail, because the exact type check above has already passed.
            NumberFormatSettings other = (NumberFormatSettings) obj;
            // Fields are checked in the same order hashCode folds them, and the first difference
            // returns false without looking further.
            if (this.allowFieldClipping != other.allowFieldClipping)
            {
                return false;
            }
            if (this.currencyPosition != other.currencyPosition)
            {
                return false;
            }
            // Two null strings count as equal; null and non-null never do.
            if ((object) this.currencySeparator == null)
            {
                if ((object) other.currencySeparator != null)
                {
                    return false;
                }
            }
            else if (!global::java.lang.String.instancehelper_equals(this.currencySeparator, other.currencySeparator))
            {
                return false;
            }
            if ((object) this.currencySymbol == null)
            {
                if ((object) other.currencySymbol != null)
                {
                    return false;
                }
            }
            else if (!global::java.lang.String.instancehelper_equals(this.currencySymbol, other.currencySymbol))
            {
                return false;
            }
            if (this.currencySymbolType != other.currencySymbolType)
            {
                return false;
            }
            if ((object) this.decimalSeparatorSymbol == null)
            {
                if ((object) other.decimalSeparatorSymbol != null)
                {
                    return false;
                }
            }
            else if (!global::java.lang.String.instancehelper_equals(this.decimalSeparatorSymbol, other.decimalSeparatorSymbol))
            {
                return false;
            }
            if (this.decimalDigits != other.decimalDigits)
            {
                return false;
            }
            if (this.negativeType != other.negativeType)
            {
                return false;
            }
            if (this.numberFormatType != other.numberFormatType)
            {
                return false;
            }
            if (this.numeralLanguage != other.numeralLanguage)
            {
                return false;
            }
            if (this.reverseSignForDisplay != other.reverseSignForDisplay)
            {
                return false;
            }
            if (this.rounding != other.rounding)
            {
                return false;
            }
            if (this.roundingMode != other.roundingMode)
            {
                return false;
            }
            if (this.groupingEnabled != other.groupingEnabled)
            {
                return false;
            }
            if ((object) this.thousandsSeparatorSymbol == null)
            {
                if ((object) other.thousandsSeparatorSymbol != null)
                {
                    return false;
                }
            }
            else if (!global::java.lang.String.instancehelper_equals(this.thousandsSeparatorSymbol, other.thousandsSeparatorSymbol))
            {
                return false;
            }
            if (this.decimalPointShown != other.decimalPointShown)
            {
                return false;
            }
            if (this.currencyFlag != other.currencyFlag)
            {
                return false;
            }
            if (this.negativeInParens != other.negativeInParens)
            {
                return false;
            }
            if ((object) this.zeroValueString == null)
            {
                if ((object) other.zeroValueString != null)
                {
                    return false;
                }
            }
            else if (!global::java.lang.String.instancehelper_equals(this.zeroValueString, other.zeroValueString))
            {
                return false;
            }
            // All nineteen settings fields matched; the format and parser are not compared,
            // because the format is built only from compared fields and the parser is the same for
            // every instance.
            return true;
        }

    }

}
