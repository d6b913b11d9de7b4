/*
 * Formats numbers as text for java.text NumberFormat callers, configured either from explicit
 * settings or from a DecimalFormat-style pattern plus format symbols. Each format entry point
 * applies the multiplier and splits the magnitude into three buffers: a sign marker, the integer
 * digits and the fraction digits. AppendFormatted then rounds those digit strings by hand, handles
 * zero, localizes the digits, groups them, and wraps them in sign and symbol text. Rounding works
 * on characters rather than numeric types: ClearDigitsFrom zeroes the dropped digits and grades
 * them against half a unit, ApplyRounding decides whether to add one, and IncrementDigits carries.
 * The sign travels as the identity of two shared static buffers, and any exception during
 * formatting is printed and shows up as "(Error)".
 */
namespace cytanor.report.util
{
    [System.Serializable]
    internal class PatternNumberFormat2 : java.text.NumberFormat
    {
        /// <summary>
        /// When true, a value that rounds to zero in both its integer and fraction digits appends
        /// nothing at all, not even the symbol.
        /// </summary>
        private bool hideZero;
        /// <summary>
        /// How AppendFormatted marks a negative: 0 adds no mark, 1 a leading '-', 2 a trailing '-',
        /// 3 parentheses; any other value acts as 1.
        /// </summary>
        private int negativeFormat;
        private bool useGrouping;
        /// <summary>
        /// When false, a zero integer part in front of a nonzero fraction prints as nothing, giving
        /// ".5", unless no fraction digits are allowed.
        /// </summary>
        private bool leadingZero;
        /// <summary>
        /// A negative value keeps that many fraction digits, so -2 rounds to hundredths. Zero or a
        /// positive value drops the whole fraction and clears that many integer digits from the
        /// right, so 2 rounds to hundreds.
        /// </summary>
        private int roundingPosition;
        /// <summary>
        /// Selects the rule in ApplyRounding: 0 up, 1 down, 2 ceiling, 3 floor, 4 half-up, 5
        /// half-down, 6 half-even. The pattern constructor always uses 6.
        /// </summary>
        private int roundingMode;
        /// <summary>
        /// Nonzero shows the symbol. The explicit-settings constructor forces it to 0 when the
        /// symbol is null or empty.
        /// </summary>
        private int symbolEnabled;
        /// <summary>
        /// Places the symbol relative to the sign text: 0 before the prefix, 1 after it, 2 after
        /// the suffix, 3 before the suffix; other values act as 2.
        /// </summary>
        private int symbolPosition;
        private string groupingSeparator;
        private string decimalSeparator;
        private string symbol;
        /// <summary>
        /// Applied to the value before splitting: 100 for percent patterns, otherwise 1.
        /// </summary>
        private int multiplier;
        private string zeroText;
        /// <summary>
        /// Swaps which sign receives the negative mark, so positives are marked and negatives are
        /// not.
        /// </summary>
        private bool reverseSign;
        /// <summary>
        /// Distance from ASCII '0' to the locale's zero character, added to every digit by
        /// LocalizeDigits.
        /// </summary>
        private int digitOffset;
        /// <summary>
        /// Text kept between the symbol and the number, such as the space in "¤ #,##0.00".
        /// </summary>
        private string symbolPadding;
        /// <summary>
        /// Shared sign markers. parts[0] always holds one of these two objects and is tested by
        /// reference, so any sign buffer must come from here. Only Negative's text is ever written
        /// into the output.
        /// </summary>
        private static java.lang.StringBuffer Negative;
        private static java.lang.StringBuffer Positive;

        public static void ClassInit()
        {
        }

        /// <summary>
        /// Returns the index of the first pattern character ('#', '%', '(', ')', ',', '-', '.',
        /// '0') at or after index, or the pattern length when none follows. The pattern constructor
        /// uses it to measure the padding after a leading symbol.
        /// </summary>
        private static int FindNextPatternChar(int index, string pattern)
        {
            while (index < java.lang.String.instancehelper_length(pattern))
            {
                switch (java.lang.String.instancehelper_charAt(pattern, index))
                {
                    case '#':
                    case '%':
                    case '(':
                    case ')':
                    case ',':
                    case '-':
                    case '.':
                    case '0':
                    {
                        return index;
                    }
                }
                index++;
            }
            return java.lang.String.instancehelper_length(pattern);
        }

        /// <summary>
        /// Scans left from index, inclusive, for the same set of characters. It returns -1 when
        /// none precedes, so a caller that adds 1 starts at 0.
        /// </summary>
        private static int FindPreviousPatternChar(int index, string pattern)
        {
            while (index >= 0)
            {
                switch (java.lang.String.instancehelper_charAt(pattern, index))
                {
                    case '#':
                    case '%':
                    case '(':
                    case ')':
                    case ',':
                    case '-':
                    case '.':
                    case '0':
                    {
                        return index;
                    }
                }
                index += -1;
            }
            return -1;
        }

        /// <summary>
        /// Adds one to the digit at index and carries to the left, so "129" at index 2 becomes
        /// "130". If the carry runs past the first digit, every digit scanned is now '0'. With
        /// reportOverflow set it returns true so the caller can carry into another buffer;
        /// otherwise a '1' is put in front, so "99" at index 1 becomes "100". It returns false
        /// whenever the carry was absorbed here.
        /// </summary>
        private static bool IncrementDigits(int index, java.lang.StringBuffer digits, bool reportOverflow)
        {
            while (index >= 0)
            {
                char digit = digits.charAt(index);
                if (digit == '9')
                {
                    digits.setCharAt(index, '0');
                    index += -1;
                    continue;
                }
                digits.setCharAt(index, (char)(digit + 1));
                return false;
            }
            if (reportOverflow)
            {
                return true;
            }
            // When the loop above ran, index is -1 at this point, so this loop adds no zeros and
            // only the '1' is inserted.
            while (true)
            {
                index++;
                if (index >= 0)
                {
                    break;
                }
                digits.insert(0, '0');
            }
            digits.insert(0, '1');
            return false;
        }

        /// <summary>
        /// Returns true when every character is '0'. An empty buffer also counts as zero, which
        /// matters for an empty fraction or integer part.
        /// </summary>
        private bool IsZero(java.lang.StringBuffer digits)
        {
            int i = 0;
            while (i < digits.length())
            {
                if (digits.charAt(i) != '0')
                {
                    return false;
                }
                i++;
            }
            return true;
        }

        /// <summary>
        /// Clears the digits from position onward, grading them with no further digits beyond, then
        /// lets ApplyRounding adjust the kept digits. It returns true only when a carry ran out of
        /// this buffer with reportOverflow set.
        /// </summary>
        private bool RoundAt(java.lang.StringBuffer sign, java.lang.StringBuffer digits, int position, bool reportOverflow)
        {
            int discarded = PatternNumberFormat2.ClearDigitsFrom(digits, position, 0);
            return this.ApplyRounding(sign, digits, position, reportOverflow, discarded);
        }

        /// <summary>
        /// Decides from the mode, the sign marker and the discarded grade (0 nothing, 1 below half,
        /// 2 exactly half, 3 above half) whether the kept digits, ending at position - 1, go up by
        /// one. The digits hold the magnitude, so adding one rounds away from zero; that is why
        /// ceiling increments only positives and floor only negatives. It returns the overflow flag
        /// from IncrementDigits, otherwise false.
        /// </summary>
        private bool ApplyRounding(java.lang.StringBuffer sign, java.lang.StringBuffer digits, int position, bool reportOverflow, int discarded)
        {
            // Nothing nonzero was dropped, so the kept digits are already exact in every mode.
            if (discarded == 0)
            {
                return false;
            }
            int last = position - 1;
            switch (roundingMode)
            {
                case 0:
                {
                    return IncrementDigits(last, digits, reportOverflow);
                }

                case 1:
                {
                    // With position 0 or less every digit was cleared, so the zeros collapse to a
                    // single "0".
                    if (position <= 0 && digits.length() > 1)
                    {
                        digits.setLength(1);
                    }
                    return false;
                }

                case 2:
                {
                    if (sign == Negative)
                    {
                        if (position <= 0 && digits.length() > 1)
                        {
                            digits.setLength(1);
                        }
                        return false;
                    }
                    return IncrementDigits(last, digits, reportOverflow);
                }

                case 3:
                {
                    if (sign == Positive)
                    {
                        if (position <= 0 && digits.length() > 1)
                        {
                            digits.setLength(1);
                        }
                        return false;
                    }
                    return IncrementDigits(last, digits, reportOverflow);
                }

                // The half modes: below half truncates, above half increments, and exactly half
                // depends on the mode.
                default:
                {
                    switch (discarded)
                    {
                        case 1:
                        {
                            if (position <= 0 && digits.length() > 1)
                            {
                                digits.setLength(1);
                            }
                            return false;
                        }

                        case 2:
                        {
                            switch (roundingMode)
                            {
                                case 4:
                                {
                                    return IncrementDigits(last, digits, reportOverflow);
                                }

                                case 5:
                                {
                                    if (position <= 0 && digits.length() > 1)
                                    {
                                        digits.setLength(1);
                                    }
                                    return false;
                                }

                                case 6:
                                {
                                    // No kept digit remains, which counts as an even zero, so the
                                    // half rounds down.
                                    if (last < 0)
                                    {
                                        if (digits.length() > 1)
                                        {
                                            digits.setLength(1);
                                        }
                                        return false;
                                    }
                                    // The character codes of '0' to '9' have the same parity as
                                    // the digits, so this tests the kept digit for evenness: 2.5
                                    // stays 2 and 3.5 becomes 4.
                                    if (digits.charAt(last) % 2 == 0)
                                    {
                                        return false;
                                    }
                                    return IncrementDigits(last, digits, reportOverflow);
                                }

                            }
                            // Any other mode at exactly half leaves the kept digits unchanged.
                            break;
                        }

                        case 3:
                        {
                            return IncrementDigits(last, digits, reportOverflow);
                        }

                    }
                    return false;
                }

            }
        }

        /// <summary>
        /// Turns the rounded [sign, integer, fraction] parts into text appended to result: prefix,
        /// then digits or zeroText, then the separator and fraction, then suffix. Rounding has to
        /// come first because the zero tests and the sign choice depend on the rounded digits.
        /// </summary>
        private java.lang.StringBuffer AppendFormatted(java.lang.StringBuffer result, java.lang.StringBuffer[] parts)
        {
            this.Round(parts);
            bool useZeroText = false;
            bool valueIsZero = false;
            // A value such as -0.004 shown with two fraction digits rounds to all zeros and is
            // treated as zero here.
            if (this.IsZero(parts[1]))
            {
                if (this.IsZero(parts[2]))
                {
                    if (hideZero)
                    {
                        return result;
                    }
                    // Zero never carries a negative mark. The marker is swapped to Positive, and
                    // valueIsZero also blocks a reverseSign mark further down.
                    if (parts[0] == Negative)
                    {
                        parts[0] = Positive;
                    }
                    valueIsZero = true;
                    // When zeroText is set, it stands in for the digits and decimal separator of a
                    // zero, and no sign mark is added to it.
                    if (zeroText != null)
                    {
                        useZeroText = true;
                    }
                }
                else
                {
                    // Integer digits such as "000" left by rounding become a single "0", or
                    // nothing when leadingZero is off, giving ".50".
                    parts[1].setLength(0);
                    parts[1].append(leadingZero || getMaximumFractionDigits() == 0 ? "0" : "");
                }
            }
            java.lang.StringBuffer prefix = new java.lang.StringBuffer();
            java.lang.StringBuffer suffix = new java.lang.StringBuffer();
            if (!useZeroText)
            {
                // Digits are shifted to the locale's characters before grouping, so the separator
                // inserted next is not shifted along with them.
                this.LocalizeDigits(parts[1]);
                this.LocalizeDigits(parts[2]);
                if (useGrouping)
                {
                    InsertGroupingSeparators(parts[1]);
                }
                // Marks the value when it is negative, or when it is positive and reverseSign
                // swaps the roles.
                if (!valueIsZero && (parts[0] == Negative && !reverseSign || parts[0] == Positive && reverseSign))
                {
                    switch (negativeFormat)
                    {
                        case 0:
                        {
                            break;
                        }

                        case 1:
                        {
                            prefix.append(Negative);
                            break;
                        }

                        case 2:
                        {
                            suffix.append(Negative);
                            break;
                        }

                        case 3:
                        {
                            prefix.append('(');
                            suffix.append(')');
                            break;
                        }

                        default:
                        {
                            prefix.append(Negative);
                            break;
                        }

                    }
                }
            }
            // Symbol text is added even when zeroText replaces the number. With symbol "$" and
            // empty padding, a leading minus gives "$-5" at position 0 and "-$5" at 1; a trailing
            // minus gives "5-$" at 2 and "5$-" at 3.
            if (symbolEnabled != 0)
            {
                switch (symbolPosition)
                {
                    case 0:
                    {
                        prefix.insert(0, symbol + symbolPadding);
                        break;
                    }

                    case 1:
                    {
                        prefix.append(symbol + symbolPadding);
                        break;
                    }

                    case 2:
                    {
                        suffix.append(symbolPadding + symbol);
                        break;
                    }

                    case 3:
                    {
                        suffix.insert(0, symbolPadding + symbol);
                        break;
                    }

                    default:
                    {
                        suffix.append(symbolPadding + symbol);
                        break;
                    }

                }
            }
            result.append(prefix);
            if (useZeroText)
            {
                result.append(zeroText);
            }
            else
            {
                result.append(parts[1]);
                // The decimal separator is printed only when fraction digits are left to print.
                if (parts[2].length() > 0)
                {
                    result.append(decimalSeparator);
                    result.append(parts[2]);
                }
            }
            result.append(suffix);
            return result;
        }

        /// <summary>
        /// Builds the parts layout from a BigDecimal: index 0 the sign marker, 1 the integer
        /// digits, 2 the fraction digits. toPlainString avoids exponent notation. The fraction is
        /// padded with '0' up to the maximum fraction digits but not cut, so Round still sees the
        /// extra digits: 12.3456 with two maximum digits gives "12" and "3456", and 7 gives "7" and
        /// "00".
        /// </summary>
        private java.lang.StringBuffer[] SplitDecimal(java.math.BigDecimal value)
        {
            java.lang.StringBuffer sign = value.signum() < 0 ? Negative : Positive;
            java.math.BigDecimal absolute = value.abs();
            java.lang.StringBuffer integer = new java.lang.StringBuffer().append(absolute.toPlainString());
            int dot = integer.indexOf(".");
            java.lang.StringBuffer fraction;
            if (dot == -1)
            {
                // The int argument only reserves capacity; the buffer starts empty and is filled
                // by the loop below.
                fraction = new java.lang.StringBuffer(getMaximumFractionDigits());
            }
            else
            {
                fraction = new java.lang.StringBuffer(integer.substring(dot + 1, integer.length()));
                integer.setLength(dot);
            }
            int count = fraction.length();
            while (count < getMaximumFractionDigits())
            {
                fraction.append('0');
                count++;
            }
            return new java.lang.StringBuffer[]{sign, integer, fraction};
        }

        /// <summary>
        /// Formats a BigDecimal exactly, applying the multiplier in decimal arithmetic so a percent
        /// of 0.125 becomes 12.500 with no binary error. Any exception is printed and "(Error)" is
        /// appended in place of the number.
        /// </summary>
        public java.lang.StringBuffer FormatDecimal(java.math.BigDecimal value, java.lang.StringBuffer result, java.text.FieldPosition position)
        {
            try
            {
                if (multiplier != 1)
                {
                    value = value.multiply(java.math.BigDecimal.valueOf(multiplier));
                }
                return this.AppendFormatted(result, this.SplitDecimal(value));
            }
            catch (System.Exception e)
            {
                BaseUtils.printStackTrace(e);
                return result.append("(Error)");
            }
        }

        /// <summary>
        /// The integer digits are the magnitude's decimal string and the fraction is all zeros, so
        /// only a zero or positive roundingPosition can change the digits.
        /// </summary>
        private java.lang.StringBuffer[] SplitBigInteger(java.math.BigInteger value)
        {
            java.lang.StringBuffer sign = value.signum() < 0 ? Negative : Positive;
            java.math.BigInteger absolute = value.abs();
            java.lang.StringBuffer fraction = new java.lang.StringBuffer(getMaximumFractionDigits());
            int count = 0;
            while (count < getMaximumFractionDigits())
            {
                fraction.append('0');
                count++;
            }
            java.lang.StringBuffer integer = new java.lang.StringBuffer().append(absolute);
            return new java.lang.StringBuffer[]{sign, integer, fraction};
        }

        /// <summary>
        /// Follows the same flow as FormatDecimal, for integers too large for a long.
        /// </summary>
        public java.lang.StringBuffer FormatBigInteger(java.math.BigInteger value, java.lang.StringBuffer result, java.text.FieldPosition position)
        {
            try
            {
                if (multiplier != 1)
                {
                    value = value.multiply(java.math.BigInteger.valueOf(multiplier));
                }
                return this.AppendFormatted(result, this.SplitBigInteger(value));
            }
            catch (System.Exception e)
            {
                BaseUtils.printStackTrace(e);
                return result.append("(Error)");
            }
        }

        /// <summary>
        /// Rounds the parts in place as roundingPosition and roundingMode direct, then trims the
        /// fraction. A negative position rounds inside the fraction and, on a carry out of it, adds
        /// one to the integer. For example, 9.996 at -2 under half-even clears the 6 (above half),
        /// carries through "99" and overflows, so the integer becomes "10" and the fraction "000",
        /// which prints as 10.00.
        /// </summary>
        private void Round(java.lang.StringBuffer[] parts)
        {
            if (roundingPosition < 0)
            {
                if (this.RoundAt(parts[0], parts[2], -roundingPosition, true))
                {
                    IncrementDigits(parts[1].length() - 1, parts[1], false);
                }
            }
            else
            {
                // The whole fraction is cleared and its grade seeds the tail for the integer
                // digits. For 1250.5 at roundingPosition 2, the fraction grades 2, then clearing
                // "50" yields 3 (above half), so "12" rises to "13" and the integer reads "1300".
                int fractionCategory = ClearDigitsFrom(parts[2], 0, 0);
                int position = parts[1].length() - roundingPosition;
                int discarded = ClearDigitsFrom(parts[1], position, fractionCategory);
                // reportOverflow is false, so a carry past the first integer digit prepends a '1':
                // 960 at roundingPosition 2 becomes 1000.
                this.ApplyRounding(parts[0], parts[1], position, false, discarded);
            }
            // The fraction is always cut to exactly the maximum number of fraction digits. After a
            // positive roundingPosition it holds only zeros. Trailing zeros beyond the minimum
            // fraction digits (a pattern's '#'s) are then dropped.
            parts[2].setLength(getMaximumFractionDigits());
            while (parts[2].length() > getMinimumFractionDigits() && parts[2].charAt(parts[2].length() - 1) == '0')
            {
                parts[2].setLength(parts[2].length() - 1);
            }
        }

        /// <summary>
        /// Adds digitOffset to each character, relying on the buffer holding only ASCII digits.
        /// With an offset of 0 the digits are left as they are.
        /// </summary>
        private void LocalizeDigits(java.lang.StringBuffer digits)
        {
            if (digitOffset == 0)
            {
                return;
            }
            int length = digits.length();
            if (length == 0)
            {
                return;
            }
            int i = 0;
            while (i < length)
            {
                digits.setCharAt(i, (char)(digits.charAt(i) + digitOffset));
                i++;
            }
        }

        /// <summary>
        /// Sets the digits from index from to the end to '0' and returns how the cleared part
        /// compares with half a unit at that place: 0 all zero, 1 below half, 2 exactly half, 3
        /// above half. Scanning right to left, category sums up everything less significant, and a
        /// '0' or '5' moves up one when that tail is nonzero. So "50" gives 2, "51" gives 3, "49"
        /// gives 1 and "05" gives 1. The caller's category seeds the tail for digits that lie
        /// beyond this buffer.
        /// </summary>
        private static int ClearDigitsFrom(java.lang.StringBuffer digits, int from, int category)
        {
            // A negative from means implied zeros sit in front of the first digit, so the whole
            // buffer is cleared and any nonzero remainder is below half, reported as 1.
            if (from < 0)
            {
                for (int i = digits.length() - 1; i >= 0; i--)
                {
                    char digit = digits.charAt(i);
                    int current;
                    if (digit < '5')
                    {
                        current = digit == '0' ? 0 : 1;
                    }
                    else
                    {
                        current = digit != '5' ? 3 : 2;
                    }
                    if (current == 0 || current == 2)
                    {
                        if (category > 0)
                        {
                            current++;
                        }
                    }
                    category = current;
                    digits.setCharAt(i, '0');
                }
                if (category != 0)
                {
                    category = 1;
                }
                return category;
            }
            for (int j = digits.length() - 1; j >= from; j--)
            {
                char digit = digits.charAt(j);
                int current;
                if (digit < '5')
                {
                    current = digit == '0' ? 0 : 1;
                }
                else
                {
                    current = digit != '5' ? 3 : 2;
                }
                if (current == 0 || current == 2)
                {
                    if (category > 0)
                    {
                        current++;
                    }
                }
                category = current;
                digits.setCharAt(j, '0');
            }
            return category;
        }

        /// <summary>
        /// Inserts groupingSeparator every three digits counting from the right, so "1234567"
        /// becomes "1,234,567". Three or fewer digits are left alone.
        /// </summary>
        private void InsertGroupingSeparators(java.lang.StringBuffer digits)
        {
            int i = digits.length() - 3;
            while (i > 0)
            {
                digits.insert(i, groupingSeparator);
                i += -3;
            }
        }

        /// <summary>
        /// The multiplier is applied in double arithmetic before splitting, so 0.29 times 100
        /// reaches Round as 28.999999999999996, and the rounding there decides the printed digits.
        /// </summary>
        public override sealed java.lang.StringBuffer format(double number, java.lang.StringBuffer @out, java.text.FieldPosition pos)
        {
            try
            {
                return this.AppendFormatted(@out, this.SplitDouble(number * multiplier));
            }
            catch (System.Exception e)
            {
                BaseUtils.printStackTrace(e);
                return @out.append("(Error)");
            }
        }

        /// <summary>
        /// Integral values take this path. The product is formed in long arithmetic, and the
        /// fraction is all zeros.
        /// </summary>
        public override sealed java.lang.StringBuffer format(long number, java.lang.StringBuffer @out, java.text.FieldPosition pos)
        {
            try
            {
                return this.AppendFormatted(@out, this.SplitLong(number * multiplier));
            }
            catch (System.Exception e)
            {
                BaseUtils.printStackTrace(e);
                return @out.append("(Error)");
            }
        }

        /// <summary>
        /// Uses the same parts layout as SplitBigInteger, built from a long whose magnitude's
        /// decimal digits form the integer part.
        /// </summary>
        private java.lang.StringBuffer[] SplitLong(long value)
        {
            java.lang.StringBuffer sign = value < 0L ? Negative : Positive;
            if (value < 0L)
            {
                value = -value;
            }
            java.lang.StringBuffer fraction = new java.lang.StringBuffer(getMaximumFractionDigits());
            int count = 0;
            while (count < getMaximumFractionDigits())
            {
                fraction.append('0');
                count++;
            }
            java.lang.StringBuffer integer = new java.lang.StringBuffer().append(value);
            return new java.lang.StringBuffer[]{sign, integer, fraction};
        }

        /// <summary>
        /// Appending a double yields Java's Double.toString text, which switches to exponent form
        /// such as "1.0E7" or "1.0E-4" for large and small values. That text is redone as plain
        /// digits before the split at '.'.
        /// </summary>
        private java.lang.StringBuffer[] SplitDouble(double value)
        {
            // -0.0 does not compare as below zero, so it receives the Positive marker.
            java.lang.StringBuffer sign = !(value >= 0.0) ? Negative : Positive;
            if (value < 0.0)
            {
                value = -value;
            }
            java.lang.StringBuffer integer = new java.lang.StringBuffer().append(value);
            int exponent = integer.indexOf("E");
            if (exponent >= 0)
            {
                // Up to sixteen optional fraction digits are kept in the plain text. The separator
                // is forced to '.' so the indexOf below finds it in any locale, and the pattern
                // has no grouping, so no separator lands among the integer digits.
                java.text.DecimalFormat plainFormat = new java.text.DecimalFormat("#.################");
                java.text.DecimalFormatSymbols formatSymbols = plainFormat.getDecimalFormatSymbols();
                formatSymbols.setDecimalSeparator('.');
                plainFormat.setDecimalFormatSymbols(formatSymbols);
                integer.setLength(0);
                integer.append(plainFormat.format(value));
            }
            int dot = integer.indexOf(".");
            java.lang.StringBuffer fraction;
            if (dot == -1)
            {
                fraction = new java.lang.StringBuffer(getMaximumFractionDigits());
            }
            else
            {
                fraction = new java.lang.StringBuffer(integer.substring(dot + 1, integer.length()));
                integer.setLength(dot);
            }
            int count = fraction.length();
            while (count < getMaximumFractionDigits())
            {
                fraction.append('0');
                count++;
            }
            return new java.lang.StringBuffer[]{sign, integer, fraction};
        }

        /// <summary>
        /// Builds the formatter from explicit settings, with a multiplier of 1. A negative
        /// fractionDigits counts as 0. zeroDigit is the character that stands for zero, so passing
        /// '0' keeps ASCII digits.
        /// </summary>
        internal PatternNumberFormat2(bool hideZero, int negativeFormat, bool useGrouping, bool leadingZero, int fractionDigits, int roundingPosition, int roundingMode, int symbolEnabled, int symbolPosition, string groupingSeparator, string decimalSeparator, string symbol, string symbolPadding, string zeroText, bool reverseSign, int zeroDigit)
        {
            this.hideZero = hideZero;
            this.negativeFormat = negativeFormat;
            this.useGrouping = useGrouping;
            this.leadingZero = leadingZero;
            // Every fraction digit of a custom format is printed, trailing zeros too.
            setMaximumFractionDigits(fractionDigits >= 0 ? fractionDigits : 0);
            setMinimumFractionDigits(getMaximumFractionDigits());
            this.roundingPosition = roundingPosition;
            this.roundingMode = roundingMode;
            this.symbolEnabled = symbol != null && java.lang.String.instancehelper_length(symbol) != 0 ? symbolEnabled : 0;
            this.symbolPosition = symbolPosition;
            this.groupingSeparator = groupingSeparator;
            this.decimalSeparator = decimalSeparator;
            this.symbol = symbol;
            multiplier = 1;
            this.zeroText = zeroText;
            this.reverseSign = reverseSign;
            digitOffset = zeroDigit - '0';
            this.symbolPadding = symbolPadding;
        }

        /// <summary>
        /// Reads a DecimalFormat-style pattern. Separators and the zero digit come from
        /// formatSymbols, and the symbol is either '%' or currencySymbol. Symbol placement, padding
        /// and the negative style come from the negative section when the pattern has a ';',
        /// otherwise from its only section, and the fraction digits come from the run after the
        /// first '.'.
        /// </summary>
        internal PatternNumberFormat2(string pattern, java.text.DecimalFormatSymbols formatSymbols, string currencySymbol)
        {
            groupingSeparator = java.lang.String.valueOf(formatSymbols.getGroupingSeparator());
            decimalSeparator = java.lang.String.valueOf(formatSymbols.getDecimalSeparator());
            digitOffset = formatSymbols.getZeroDigit() - '0';
            // A percent pattern multiplies by 100 and has its '%' rewritten as '¤', so the symbol
            // search below works the same way for percent and currency.
            if (java.lang.String.instancehelper_indexOf(pattern, '%') >= 0)
            {
                symbol = "%";
                multiplier = 100;
                pattern = java.lang.String.instancehelper_replace(pattern, '%', '¤');
            }
            else
            {
                symbol = currencySymbol;
                multiplier = 1;
            }
            // Only the first two sections are read, the first as the positive section and the
            // second as the negative one.
            string[] sections = java.lang.String.instancehelper_split(pattern, ";");
            if (sections.Length == 1)
            {
                // With one section the minus always leads. A symbol at the start sits after that
                // minus, padded by the text up to the next pattern character, so "¤ #,##0.00"
                // gives "-$ 5.00". Anywhere else the symbol starts the suffix, padded by the text
                // after the previous pattern character, so "#,##0.00 ¤" gives "-5.00 $" and
                // "#,##0%" gives "12%".
                int symbolIndex = !cytanor.lib.util.StringFunctions.isEmpty(symbol) ? java.lang.String.instancehelper_indexOf(pattern, '¤') : -1;
                negativeFormat = 1;
                switch (symbolIndex)
                {
                    case -1:
                    {
                        symbolEnabled = 0;
                        symbolPosition = 0;
                        symbolPadding = "";
                        break;
                    }

                    case 0:
                    {
                        symbolEnabled = 1;
                        symbolPosition = 1;
                        symbolIndex += 1;
                        symbolPadding = java.lang.String.instancehelper_substring(pattern, symbolIndex, FindNextPatternChar(symbolIndex, pattern));
                        break;
                    }

                    default:
                    {
                        symbolEnabled = 1;
                        symbolPosition = 3;
                        symbolPadding = java.lang.String.instancehelper_substring(pattern, FindPreviousPatternChar(symbolIndex, pattern) + 1, symbolIndex);
                        break;
                    }

                }
            }
            else
            {
                string negativePattern = sections[1];
                int symbolIndex = !cytanor.lib.util.StringFunctions.isEmpty(symbol) ? java.lang.String.instancehelper_indexOf(negativePattern, '¤') : -1;
                int minusIndex = java.lang.String.instancehelper_indexOf(negativePattern, '-');
                // A symbol at index 0 or 1 of the negative section goes into the prefix, before
                // the minus when it precedes the '-' and after it otherwise. So "¤-#,##0.00" gives
                // "$-5.00", while "-¤#,##0.00" and "(¤#,##0.00)" put it after the opening mark.
                // Later positions go to the start of the suffix.
                switch (symbolIndex)
                {
                    case -1:
                    {
                        symbolEnabled = 0;
                        symbolPosition = 0;
                        symbolPadding = "";
                        break;
                    }

                    case 0:
                    case 1:
                    {
                        symbolEnabled = 1;
                        symbolPosition = symbolIndex < minusIndex ? 0 : 1;
                        symbolIndex++;
                        symbolPadding = java.lang.String.instancehelper_substring(negativePattern, symbolIndex, FindNextPatternChar(symbolIndex, negativePattern));
                        break;
                    }

                    default:
                    {
                        symbolEnabled = 1;
                        symbolPosition = 3;
                        symbolPadding = java.lang.String.instancehelper_substring(negativePattern, FindPreviousPatternChar(symbolIndex, negativePattern) + 1, symbolIndex);
                        break;
                    }

                }
                // A '-' as the last character gives a trailing minus. Otherwise, including a
                // section with no '-', a section starting with '(' gets parentheses and any other
                // gets a leading minus: "#,##0.00-" gives 2 and "(#,##0.00)" gives 3.
                if (minusIndex != java.lang.String.instancehelper_length(negativePattern) - 1)
                {
                    if (java.lang.String.instancehelper_indexOf(negativePattern, '(') != 0)
                    {
                        negativeFormat = 1;
                    }
                    else
                    {
                        negativeFormat = 3;
                    }
                }
                else
                {
                    negativeFormat = 2;
                }
            }
            // The pattern does not set these: grouping is on whether or not the pattern has a ',',
            // a zero integer part prints as "0", and no zeroText or sign reversal applies.
            hideZero = false;
            useGrouping = true;
            leadingZero = true;
            int fractionDigits = 0;
            int requiredDigits = 0;
            // The run of '0's and '#'s right after the first '.' gives the fraction digits, as Java
            // reads a pattern: each '0' is always shown, each '#' only when it is not a trailing
            // zero. For example, "#,##0.00" gives 2 and 2, "#,##0.###" up to 3 with none required.
            int index = java.lang.String.instancehelper_indexOf(pattern, '.') + 1;
            if (index > 0)
            {
                while (index < java.lang.String.instancehelper_length(pattern))
                {
                    char digit = java.lang.String.instancehelper_charAt(pattern, index);
                    if (digit != '0' && digit != '#')
                    {
                        break;
                    }
                    fractionDigits++;
                    if (digit == '0')
                    {
                        requiredDigits = fractionDigits;
                    }
                    index++;
                }
            }
            setMaximumFractionDigits(fractionDigits);
            setMinimumFractionDigits(requiredDigits);
            // A negative roundingPosition makes Round keep exactly fractionDigits digits under
            // half-even. With no fraction digits it is 0, which clears the whole fraction and
            // rounds at the units digit.
            roundingPosition = -fractionDigits;
            roundingMode = 6;
            zeroText = null;
            reverseSign = false;
        }

        /// <summary>
        /// Dispatches on the runtime type. Integral boxes, and BigInteger values with bitLength
        /// under 64, which always fit in a long, take the long path; that test has to come before
        /// the general BigInteger branch. BigDecimal keeps its exact digits, other Number types
        /// such as Double or Float go through double, and anything else, null included, throws
        /// IllegalArgumentException.
        /// </summary>
        public override sealed java.lang.StringBuffer format(object number, java.lang.StringBuffer toAppendTo, java.text.FieldPosition pos)
        {
            if (number is java.lang.Long || number is java.lang.Integer || number is java.lang.Short || number is java.lang.Byte || (number is java.math.BigInteger && ((java.math.BigInteger)number).bitLength() < 64))
            {
                return format(((java.lang.Number)number).longValue(), toAppendTo, pos);
            }
            else if (number is java.math.BigDecimal)
            {
                return this.FormatDecimal((java.math.BigDecimal)number, toAppendTo, pos);
            }
            else if (number is java.math.BigInteger)
            {
                return this.FormatBigInteger((java.math.BigInteger)number, toAppendTo, pos);
            }
            else if (number is java.lang.Number)
            {
                return format(((java.lang.Number)number).doubleValue(), toAppendTo, pos);
            }
            else
            {
                throw new java.lang.IllegalArgumentException("Cannot format given Object as a Number");
            }
        }

        /// <summary>
        /// Parsing is not offered; every call throws UnsupportedOperationException.
        /// </summary>
        public override sealed java.lang.Number parse(string source, java.text.ParsePosition parsePosition)
        {
            throw new java.lang.UnsupportedOperationException();
        }

        /// <summary>
        /// Creates the two sign markers once. The rest of the class compares their identity, not
        /// their text.
        /// </summary>
        static PatternNumberFormat2()
        {
            Negative = new java.lang.StringBuffer("-");
            Positive = new java.lang.StringBuffer("+");
        }
    }
}
