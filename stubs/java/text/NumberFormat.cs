// Stand-in for java.text.NumberFormat, DecimalFormat (Java patterns, HALF_EVEN rounding) and DecimalFormatSymbols, over System.Globalization.
using CI = global::System.Globalization.CultureInfo;

namespace java.text
{
    public partial class DecimalFormatSymbols : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private char zeroDigit = '0', groupingSeparator = ',', decimalSeparator = '.', perMill = '\u2030', percent = '%', digit = '#', patternSeparator = ';', minusSign = '-', monetarySeparator = '.';
        private string infinity = "\u221E", NaN = "\uFFFD", currencySymbol = "\u00A4", intlCurrencySymbol = "XXX", exponentSeparator = "E";
        private readonly java.util.Locale locale;
        public DecimalFormatSymbols() : this(java.util.Locale.getDefault()) { }
        public DecimalFormatSymbols(java.util.Locale locale)
        {
            this.locale = locale;
            var c = JText.culture(locale);
            if (c.Equals(CI.InvariantCulture)) return;
            var n = c.NumberFormat;
            if (n.NumberDecimalSeparator.Length == 1) decimalSeparator = n.NumberDecimalSeparator[0];
            if (n.NumberGroupSeparator.Length == 1) groupingSeparator = n.NumberGroupSeparator[0] == '\u202F' ? '\u00A0' : n.NumberGroupSeparator[0];
            if (n.CurrencyDecimalSeparator.Length == 1) monetarySeparator = n.CurrencyDecimalSeparator[0];
            if (n.NegativeSign.Length == 1) minusSign = n.NegativeSign[0] == '\u2212' ? '-' : n.NegativeSign[0];
            if (n.PercentSymbol.Length == 1) percent = n.PercentSymbol[0];
            if (n.PerMilleSymbol.Length == 1) perMill = n.PerMilleSymbol[0];
            currencySymbol = n.CurrencySymbol;
            try { if (!string.IsNullOrEmpty(locale.getCountry())) intlCurrencySymbol = new global::System.Globalization.RegionInfo(c.Name).ISOCurrencySymbol; } catch (global::System.ArgumentException) { }
        }
        public static DecimalFormatSymbols getInstance() => new DecimalFormatSymbols();
        public static DecimalFormatSymbols getInstance(java.util.Locale locale) => new DecimalFormatSymbols(locale);
        public virtual char getZeroDigit() => zeroDigit; public virtual void setZeroDigit(char c) => zeroDigit = c;
        public virtual char getGroupingSeparator() => groupingSeparator; public virtual void setGroupingSeparator(char c) => groupingSeparator = c;
        public virtual char getDecimalSeparator() => decimalSeparator; public virtual void setDecimalSeparator(char c) => decimalSeparator = c;
        public virtual char getMonetaryDecimalSeparator() => monetarySeparator; public virtual void setMonetaryDecimalSeparator(char c) => monetarySeparator = c;
        public virtual char getPerMill() => perMill; public virtual void setPerMill(char c) => perMill = c;
        public virtual char getPercent() => percent; public virtual void setPercent(char c) => percent = c;
        public virtual char getDigit() => digit; public virtual void setDigit(char c) => digit = c;
        public virtual char getPatternSeparator() => patternSeparator; public virtual void setPatternSeparator(char c) => patternSeparator = c;
        public virtual char getMinusSign() => minusSign; public virtual void setMinusSign(char c) => minusSign = c;
        public virtual string getInfinity() => infinity; public virtual void setInfinity(string s) => infinity = s;
        public virtual string getNaN() => NaN; public virtual void setNaN(string s) => NaN = s;
        public virtual string getCurrencySymbol() => currencySymbol; public virtual void setCurrencySymbol(string s) => currencySymbol = s;
        public virtual string getInternationalCurrencySymbol() => intlCurrencySymbol; public virtual void setInternationalCurrencySymbol(string s) => intlCurrencySymbol = s;
        public virtual string getExponentSeparator() => exponentSeparator; public virtual void setExponentSeparator(string s) => exponentSeparator = s;
        public java.util.Locale getLocale() => locale;
        public override object clone() => MemberwiseClone();
        /// <summary>
        /// Only the zero digit, grouping and decimal separators, minus sign, percent, currency
        /// symbol, NaN and infinity are compared. Java's equals also compares per-mille, digit,
        /// pattern separator, monetary separator, international currency symbol, exponent separator
        /// and locale, so two symbol sets that differ only in those are equal here but not in Java.
        /// </summary>
        public override bool equals(object o) => o is DecimalFormatSymbols d && d.zeroDigit == zeroDigit && d.groupingSeparator == groupingSeparator && d.decimalSeparator == decimalSeparator
            && d.minusSign == minusSign && d.percent == percent && d.currencySymbol == currencySymbol && d.NaN == NaN && d.infinity == infinity;
        public override int hashCode() => zeroDigit * 37 + groupingSeparator * 37 + decimalSeparator;
    }

    public abstract partial class NumberFormat : Format
    {
        public const int INTEGER_FIELD = 0, FRACTION_FIELD = 1;
        private bool groupingUsed = true, parseIntegerOnly;
        private int maxIntDigits = int.MaxValue, minIntDigits = 1, maxFracDigits = 3, minFracDigits;

        protected NumberFormat() { }
        protected NumberFormat(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public static NumberFormat getInstance() => getNumberInstance(java.util.Locale.getDefault());
        public static NumberFormat getInstance(java.util.Locale l) => getNumberInstance(l);
        public static NumberFormat getNumberInstance() => getNumberInstance(java.util.Locale.getDefault());
        /// <summary>
        /// The pattern is fixed at "#,##0.###" for every locale, and only the symbols follow the
        /// locale. Java takes the number pattern from the locale's data, so locales with another
        /// grouping layout format differently here.
        /// </summary>
        public static NumberFormat getNumberInstance(java.util.Locale l) => new DecimalFormat("#,##0.###", new DecimalFormatSymbols(l));
        public static NumberFormat getIntegerInstance() => getIntegerInstance(java.util.Locale.getDefault());
        public static NumberFormat getIntegerInstance(java.util.Locale l) { var f = new DecimalFormat("#,##0", new DecimalFormatSymbols(l)); f.setParseIntegerOnly(true); return f; }
        public static NumberFormat getPercentInstance() => getPercentInstance(java.util.Locale.getDefault());
        public static NumberFormat getPercentInstance(java.util.Locale l) => new DecimalFormat("#,##0%", new DecimalFormatSymbols(l));
        public static NumberFormat getCurrencyInstance() => getCurrencyInstance(java.util.Locale.getDefault());
        public static NumberFormat getCurrencyInstance(java.util.Locale l)
        {
            var c = JText.culture(l);
            int digits = c.Equals(CI.InvariantCulture) ? 2 : c.NumberFormat.CurrencyDecimalDigits;
            string num = "#,##0" + (digits > 0 ? "." + new string('0', digits) : "");
            bool after = !c.Equals(CI.InvariantCulture) && (c.NumberFormat.CurrencyPositivePattern == 1 || c.NumberFormat.CurrencyPositivePattern == 3);
            bool space = !c.Equals(CI.InvariantCulture) && (c.NumberFormat.CurrencyPositivePattern == 2 || c.NumberFormat.CurrencyPositivePattern == 3);
            string pat = after ? num + (space ? "\u00A0" : "") + "\u00A4" : "\u00A4" + (space ? "\u00A0" : "") + num;
            var f = new DecimalFormat(pat, new DecimalFormatSymbols(l));
            f.__currency = true;
            return f;
        }
        /// <summary>
        /// Returns a fixed list of four locales, whereas Java returns every locale its installed
        /// providers support.
        /// </summary>
        public static java.util.Locale[] getAvailableLocales() => new[] { java.util.Locale.US, java.util.Locale.UK, java.util.Locale.GERMANY, java.util.Locale.FRANCE };

        public override java.lang.StringBuffer format(object number, java.lang.StringBuffer toAppendTo, FieldPosition pos)
        {
            switch (number)
            {
                case long or int or short or byte or sbyte or ushort or uint or java.lang.Long or java.lang.Integer or java.lang.Short or java.lang.Byte:
                    return format(number is java.lang.Number jn ? jn.longValue() : global::System.Convert.ToInt64(number), toAppendTo, pos);
                case java.lang.Number n when n.GetType().Name == "BigDecimal" || n.GetType().Name == "BigInteger":
                    return __formatDecimal(n.toString(), toAppendTo, pos);
                case java.lang.Number n: return format(n.doubleValue(), toAppendTo, pos);
                case double or float or decimal: return format(global::System.Convert.ToDouble(number), toAppendTo, pos);
            }
            throw new java.lang.IllegalArgumentException("Cannot format given Object as a Number");
        }
        private protected virtual java.lang.StringBuffer __formatDecimal(string s, java.lang.StringBuffer b, FieldPosition pos) => format(double.Parse(s, CI.InvariantCulture), b, pos);
        public string format(double number) => format(number, new java.lang.StringBuffer(), new FieldPosition(0)).toString();
        public string format(long number) => format(number, new java.lang.StringBuffer(), new FieldPosition(0)).toString();
        public abstract java.lang.StringBuffer format(double number, java.lang.StringBuffer toAppendTo, FieldPosition pos);
        public abstract java.lang.StringBuffer format(long number, java.lang.StringBuffer toAppendTo, FieldPosition pos);
        public abstract java.lang.Number parse(string source, ParsePosition pos);
        public virtual java.lang.Number parse(string source)
        {
            var pos = new ParsePosition(0);
            var r = parse(source, pos);
            if (pos.getIndex() == 0) throw new ParseException("Unparseable number: \"" + source + "\"", pos.getErrorIndex());
            return r;
        }
        public sealed override object parseObject(string source, ParsePosition pos) => parse(source, pos);
        public virtual java.util.Currency getCurrency() => throw new java.lang.UnsupportedOperationException();
        public virtual void setCurrency(java.util.Currency currency) => throw new java.lang.UnsupportedOperationException();
        public virtual bool isGroupingUsed() => groupingUsed;
        public virtual void setGroupingUsed(bool v) => groupingUsed = v;
        public virtual bool isParseIntegerOnly() => parseIntegerOnly;
        public virtual void setParseIntegerOnly(bool v) => parseIntegerOnly = v;
        public virtual int getMaximumIntegerDigits() => maxIntDigits;
        public virtual void setMaximumIntegerDigits(int v) { maxIntDigits = global::System.Math.Max(0, v); if (minIntDigits > maxIntDigits) minIntDigits = maxIntDigits; }
        public virtual int getMinimumIntegerDigits() => minIntDigits;
        public virtual void setMinimumIntegerDigits(int v) { minIntDigits = global::System.Math.Max(0, v); if (minIntDigits > maxIntDigits) maxIntDigits = minIntDigits; }
        public virtual int getMaximumFractionDigits() => maxFracDigits;
        public virtual void setMaximumFractionDigits(int v) { maxFracDigits = global::System.Math.Max(0, v); if (maxFracDigits < minFracDigits) minFracDigits = maxFracDigits; }
        public virtual int getMinimumFractionDigits() => minFracDigits;
        public virtual void setMinimumFractionDigits(int v) { minFracDigits = global::System.Math.Max(0, v); if (maxFracDigits < minFracDigits) maxFracDigits = minFracDigits; }
        public override bool equals(object o) => o is NumberFormat n && n.GetType() == GetType() && n.maxIntDigits == maxIntDigits && n.minIntDigits == minIntDigits
            && n.maxFracDigits == maxFracDigits && n.minFracDigits == minFracDigits && n.groupingUsed == groupingUsed && n.parseIntegerOnly == parseIntegerOnly;
        public override int hashCode() => maxIntDigits * 37 + maxFracDigits;

        public new partial class Field : Format.Field
        {
            protected Field(string name) : base(name) { }
            public static readonly Field INTEGER = new Field("integer"), FRACTION = new Field("fraction"), EXPONENT = new Field("exponent"),
                DECIMAL_SEPARATOR = new Field("decimal separator"), SIGN = new Field("sign"), GROUPING_SEPARATOR = new Field("grouping separator"),
                EXPONENT_SYMBOL = new Field("exponent symbol"), PERCENT = new Field("percent"), PERMILLE = new Field("per mille"),
                CURRENCY = new Field("currency"), EXPONENT_SIGN = new Field("exponent sign");
        }
    }

    public partial class DecimalFormat : NumberFormat
    {
        private DecimalFormatSymbols symbols;
        private string posPrefix = "", posSuffix = "", negPrefix = "-", negSuffix = "";
        private string posPrefixPattern = "", posSuffixPattern = "", negPrefixPattern, negSuffixPattern;
        private int multiplier = 1, groupingSize = 3, minExponentDigits;
        private bool useExponential, decimalSeparatorAlwaysShown, parseBigDecimal;
        internal bool __currency;
        private global::System.MidpointRounding rounding = global::System.MidpointRounding.ToEven;

        protected DecimalFormat(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { symbols = new DecimalFormatSymbols(); }
        public DecimalFormat() : this("#,##0.###", new DecimalFormatSymbols()) { }
        public DecimalFormat(string pattern) : this(pattern, new DecimalFormatSymbols()) { }
        public DecimalFormat(string pattern, DecimalFormatSymbols symbols)
        {
            this.symbols = (DecimalFormatSymbols)symbols.clone();
            applyPattern(pattern);
        }

        public virtual DecimalFormatSymbols getDecimalFormatSymbols() => (DecimalFormatSymbols)symbols.clone();
        public virtual void setDecimalFormatSymbols(DecimalFormatSymbols s) { symbols = (DecimalFormatSymbols)s.clone(); expandAffixes(); }
        public virtual string getPositivePrefix() => posPrefix; public virtual void setPositivePrefix(string s) { posPrefix = s; posPrefixPattern = null; }
        public virtual string getNegativePrefix() => negPrefix; public virtual void setNegativePrefix(string s) { negPrefix = s; negPrefixPattern = null; }
        public virtual string getPositiveSuffix() => posSuffix; public virtual void setPositiveSuffix(string s) { posSuffix = s; posSuffixPattern = null; }
        public virtual string getNegativeSuffix() => negSuffix; public virtual void setNegativeSuffix(string s) { negSuffix = s; negSuffixPattern = null; }
        public override java.util.Currency getCurrency()
        {
            try { return java.util.Currency.getInstance(symbols.getInternationalCurrencySymbol()); } catch (java.lang.IllegalArgumentException) { return null; }
        }
        public override void setCurrency(java.util.Currency currency)
        {
            if (currency == null) throw new java.lang.NullPointerException();
            symbols.setInternationalCurrencySymbol(currency.getCurrencyCode());
            symbols.setCurrencySymbol(currency.getSymbol(symbols.getLocale() ?? java.util.Locale.getDefault()));
            if (__currency) { int d = currency.getDefaultFractionDigits(); if (d >= 0) { setMinimumFractionDigits(d); setMaximumFractionDigits(d); } }
            expandAffixes();
        }
        public virtual int getMultiplier() => multiplier; public virtual void setMultiplier(int m) => multiplier = m;
        public virtual int getGroupingSize() => groupingSize; public virtual void setGroupingSize(int s) => groupingSize = s;
        public virtual bool isDecimalSeparatorAlwaysShown() => decimalSeparatorAlwaysShown; public virtual void setDecimalSeparatorAlwaysShown(bool v) => decimalSeparatorAlwaysShown = v;
        /// <summary>
        /// The parse shown never reads this flag and returns Long or Double, whereas Java's
        /// DecimalFormat returns a BigDecimal from parse when the flag is set.
        /// </summary>
        public virtual bool isParseBigDecimal() => parseBigDecimal; public virtual void setParseBigDecimal(bool v) => parseBigDecimal = v;
        public override void setMaximumIntegerDigits(int v) => base.setMaximumIntegerDigits(global::System.Math.Min(v, useExponential ? 340 : int.MaxValue));

        /// <summary>
        /// Only the grouping and decimal separators are mapped back to pattern characters. Java's
        /// applyLocalizedPattern also maps the localized zero digit, digit, percent, per-mille,
        /// minus sign, pattern separator and exponent symbols, which are not translated here.
        /// </summary>
        public virtual void applyLocalizedPattern(string pattern) => applyPattern(pattern
            .Replace(symbols.getGroupingSeparator(), '\u0001').Replace(symbols.getDecimalSeparator(), '.').Replace('\u0001', ','));

        public virtual void applyPattern(string pattern)
        {
            if (pattern == null) throw new java.lang.NullPointerException();
            string[] parts = splitTop(pattern);
            parseSub(parts[0], out posPrefixPattern, out posSuffixPattern, true);
            if (parts.Length > 1) parseSub(parts[1], out negPrefixPattern, out negSuffixPattern, false);
            else { negPrefixPattern = "-" + posPrefixPattern; negSuffixPattern = posSuffixPattern; }
            expandAffixes();
        }

        private static string[] splitTop(string p)
        {
            bool q = false;
            for (int i = 0; i < p.Length; i++)
            {
                if (p[i] == '\'') q = !q;
                else if (p[i] == ';' && !q) return new[] { p.Substring(0, i), p.Substring(i + 1) };
            }
            return new[] { p };
        }

        private void parseSub(string p, out string prefix, out string suffix, bool setNumber)
        {
            int phase = 0;
            var pre = new global::System.Text.StringBuilder(); var suf = new global::System.Text.StringBuilder(); var num = new global::System.Text.StringBuilder();
            bool q = false;
            for (int i = 0; i < p.Length; i++)
            {
                char c = p[i];
                if (phase == 1)
                {
                    if ("#0,.".IndexOf(c) >= 0 || (c == 'E' && num.Length > 0) || (c >= '0' && c <= '9')) { num.Append(c); continue; }
                    phase = 2;
                }
                if (c == '\'')
                {
                    if (i + 1 < p.Length && p[i + 1] == '\'') { (phase == 0 ? pre : suf).Append("''"); i++; continue; }
                    q = !q; (phase == 0 ? pre : suf).Append(c); continue;
                }
                if (!q && phase == 0 && "#0,.".IndexOf(c) >= 0) { phase = 1; num.Append(c); continue; }
                (phase == 0 ? pre : suf).Append(c);
            }
            prefix = pre.ToString(); suffix = suf.ToString();
            if (!setNumber) return;
            string n = num.ToString();
            if (n.Length == 0) n = "#";
            int e = n.IndexOf('E');
            useExponential = e >= 0;
            minExponentDigits = e >= 0 ? n.Length - e - 1 : 0;
            if (e >= 0) n = n.Substring(0, e);
            int dot = n.IndexOf('.');
            string ip = dot >= 0 ? n.Substring(0, dot) : n, fp = dot >= 0 ? n.Substring(dot + 1) : "";
            int lastComma = ip.LastIndexOf(',');
            groupingSize = lastComma >= 0 ? ip.Length - lastComma - 1 : 0;
            base.setGroupingUsed(lastComma >= 0 && groupingSize > 0);
            int zeros = 0; foreach (char c in ip) if (c == '0') zeros++;
            int fracMin = 0, fracMax = 0; foreach (char c in fp) { if (c == '0') fracMin++; if (c == '0' || c == '#') fracMax++; }
            decimalSeparatorAlwaysShown = dot >= 0 && fp.Length == 0;
            base.setMaximumIntegerDigits(useExponential ? ip.Replace(",", "").Length : int.MaxValue);
            base.setMinimumIntegerDigits(zeros);
            base.setMaximumFractionDigits(fracMax);
            base.setMinimumFractionDigits(fracMin);
            multiplier = 1;
            string all = prefix + suffix;
            bool qq = false;
            foreach (char c in all) { if (c == '\'') qq = !qq; else if (!qq && c == '%') multiplier = 100; else if (!qq && c == '\u2030') multiplier = 1000; }
        }

        private string expand(string pat)
        {
            if (pat == null) return null;
            var sb = new global::System.Text.StringBuilder();
            bool q = false;
            for (int i = 0; i < pat.Length; i++)
            {
                char c = pat[i];
                if (c == '\'')
                {
                    if (i + 1 < pat.Length && pat[i + 1] == '\'') { sb.Append('\''); i++; }
                    else q = !q;
                    continue;
                }
                if (q) { sb.Append(c); continue; }
                switch (c)
                {
                    case '%': sb.Append(symbols.getPercent()); break;
                    case '\u2030': sb.Append(symbols.getPerMill()); break;
                    case '-': sb.Append(symbols.getMinusSign()); break;
                    case '\u00A4':
                        if (i + 1 < pat.Length && pat[i + 1] == '\u00A4') { sb.Append(symbols.getInternationalCurrencySymbol()); i++; }
                        else sb.Append(symbols.getCurrencySymbol());
                        break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }
        private void expandAffixes()
        {
            if (posPrefixPattern != null) posPrefix = expand(posPrefixPattern);
            if (posSuffixPattern != null) posSuffix = expand(posSuffixPattern);
            if (negPrefixPattern != null) negPrefix = expand(negPrefixPattern);
            if (negSuffixPattern != null) negSuffix = expand(negSuffixPattern);
        }

        public virtual string toPattern()
        {
            var sb = new global::System.Text.StringBuilder(posPrefixPattern ?? quoteAffix(posPrefix));
            int minInt = getMinimumIntegerDigits();
            int width = global::System.Math.Max(isGroupingUsed() ? groupingSize + 1 : 1, minInt);
            var ip = new global::System.Text.StringBuilder();
            for (int i = width; i > 0; i--)
            {
                ip.Append(i <= minInt ? '0' : '#');
                if (isGroupingUsed() && groupingSize > 0 && i > 1 && (i - 1) % groupingSize == 0) ip.Append(',');
            }
            sb.Append(ip);
            if (getMaximumFractionDigits() > 0 || decimalSeparatorAlwaysShown) sb.Append('.');
            for (int i = 0; i < getMaximumFractionDigits(); i++) sb.Append(i < getMinimumFractionDigits() ? '0' : '#');
            if (useExponential) sb.Append('E').Append(new string('0', minExponentDigits));
            sb.Append(posSuffixPattern ?? quoteAffix(posSuffix));
            return sb.ToString();
        }
        private static string quoteAffix(string s) => s.IndexOfAny("#0,.;%'\u2030\u00A4".ToCharArray()) >= 0 ? "'" + s.Replace("'", "''") + "'" : s;
        /// <summary>
        /// Returns the same pattern as toPattern. Java's toLocalizedPattern writes it with this
        /// format's localized symbols, for example ',' as the decimal separator for a German
        /// format.
        /// </summary>
        public virtual string toLocalizedPattern() => toPattern();

        public override java.lang.StringBuffer format(double number, java.lang.StringBuffer result, FieldPosition pos)
        {
            if (double.IsNaN(number)) return result.append(symbols.getNaN());
            bool neg = number < 0 || (number == 0 && double.IsNegative(number));
            if (double.IsInfinity(number)) return result.append(neg ? negPrefix : posPrefix).append(symbols.getInfinity()).append(neg ? negSuffix : posSuffix);
            double v = global::System.Math.Abs(number) * multiplier;
            if (double.IsInfinity(v)) return result.append(neg ? negPrefix : posPrefix).append(symbols.getInfinity()).append(neg ? negSuffix : posSuffix);
            string digits = v.ToString("R", CI.InvariantCulture);
            // Java rounds the double's exact binary value: where the shortest digits would need rounding, use the exact expansion.
            var sh = decompose(digits);
            int keep = useExponential ? global::System.Math.Max(getMinimumIntegerDigits(), 1) + getMaximumFractionDigits() : sh.exp + getMaximumFractionDigits();
            if (sh.digits.Length > keep) digits = exact(v);
            return formatDigits(digits, neg, result, pos);
        }
        public override java.lang.StringBuffer format(long number, java.lang.StringBuffer result, FieldPosition pos)
        {
            bool neg = number < 0;
            var v = global::System.Numerics.BigInteger.Abs(new global::System.Numerics.BigInteger(number)) * multiplier;
            return formatDigits(v.ToString(CI.InvariantCulture), neg, result, pos);
        }
        private protected override java.lang.StringBuffer __formatDecimal(string s, java.lang.StringBuffer b, FieldPosition pos)
        {
            bool neg = s.StartsWith("-");
            if (neg) s = s.Substring(1);
            // Java scales the exact BigDecimal, but here the scaling goes through decimal, which
            // keeps at most 28 or 29 significant digits. When the value is beyond decimal's range,
            // TryParse fails and the digits are formatted without the multiplier.
            if (multiplier != 1 && decimal.TryParse(s, global::System.Globalization.NumberStyles.Float, CI.InvariantCulture, out decimal d)) s = (d * multiplier).ToString(CI.InvariantCulture);
            return formatDigits(s, neg, b, pos);
        }

        private static string exact(double v)
        {
            long bits = global::System.BitConverter.DoubleToInt64Bits(v);
            int e = (int)((bits >> 52) & 0x7FF);
            long m = bits & 0xFFFFFFFFFFFFFL;
            if (e == 0) e = 1; else m |= 1L << 52;
            e -= 1075;
            if (e >= 0) return (new global::System.Numerics.BigInteger(m) << e).ToString(CI.InvariantCulture);
            string s = (new global::System.Numerics.BigInteger(m) * global::System.Numerics.BigInteger.Pow(5, -e)).ToString(CI.InvariantCulture);
            if (s.Length <= -e) s = new string('0', -e - s.Length + 1) + s;
            return s.Substring(0, s.Length + e) + "." + s.Substring(s.Length + e);
        }

        // Splits a plain or E-notation decimal string into its digits and decimal exponent (value = 0.d1d2... * 10^exp).
        private static (string digits, int exp) decompose(string s)
        {
            int e = s.IndexOfAny(new[] { 'E', 'e' });
            int exp10 = 0;
            if (e >= 0) { exp10 = int.Parse(s.Substring(e + 1), CI.InvariantCulture); s = s.Substring(0, e); }
            int dot = s.IndexOf('.');
            string ip = dot >= 0 ? s.Substring(0, dot) : s, fp = dot >= 0 ? s.Substring(dot + 1) : "";
            string all = (ip + fp).TrimStart('0');
            int lead = (ip + fp).Length - all.Length;
            int exp = ip.Length - lead + exp10;
            all = all.TrimEnd('0');
            if (all.Length == 0) return ("", 0);
            return (all, exp);
        }

        // Rounds digits (0.d1d2.. * 10^exp) to keep 'keep' digits after the decimal point (or significant digits) with the rounding mode.
        private (string digits, int exp) round((string digits, int exp) v, int keepCount)
        {
            var (d, exp) = v;
            if (keepCount < 0) return ("", exp);
            if (d.Length <= keepCount) return (d, exp);
            char first = d[keepCount];
            bool up;
            string rest = d.Substring(keepCount + 1);
            if (rounding == global::System.MidpointRounding.ToZero) up = false;
            else if (first > '5' || (first == '5' && rest.TrimEnd('0').Length > 0)) up = true;
            else if (first < '5') up = false;
            else up = rounding == global::System.MidpointRounding.AwayFromZero || (keepCount > 0 && (d[keepCount - 1] - '0') % 2 == 1);
            char[] a = d.Substring(0, keepCount).ToCharArray();
            if (up)
            {
                int i = a.Length - 1;
                while (i >= 0) { if (a[i] == '9') { a[i] = '0'; i--; } else { a[i]++; break; } }
                if (i < 0) return (("1" + new string(a)).TrimEnd('0'), exp + 1);
            }
            return (new string(a).TrimEnd('0'), exp);
        }

        private java.lang.StringBuffer formatDigits(string plain, bool neg, java.lang.StringBuffer result, FieldPosition pos)
        {
            var v = decompose(plain);
            int maxFrac = getMaximumFractionDigits(), minFrac = getMinimumFractionDigits(), minInt = getMinimumIntegerDigits(), maxInt = getMaximumIntegerDigits();
            string intPart, fracPart, expPart = null;
            char zero = symbols.getZeroDigit();
            if (useExponential)
            {
                int intDigits = global::System.Math.Max(minInt, 1);
                int sig = intDigits + maxFrac;
                int exponent = v.digits.Length == 0 ? 0 : v.exp - intDigits;
                if (maxInt > minInt && maxInt > 1 && v.digits.Length > 0)
                {
                    exponent = (int)global::System.Math.Floor((v.exp - 1) / (double)maxInt) * maxInt;
                    intDigits = v.exp - exponent;
                    sig = global::System.Math.Max(minInt + maxFrac, intDigits);
                }
                var r = round(v, sig);
                if (r.exp != v.exp && r.digits.Length > 0) { exponent += r.exp - v.exp; if (maxInt > minInt && maxInt > 1) { exponent = (int)global::System.Math.Floor((r.exp - 1) / (double)maxInt) * maxInt; intDigits = r.exp - exponent; } }
                string d = r.digits.PadRight(intDigits, '0');
                intPart = d.Substring(0, intDigits);
                fracPart = d.Substring(intDigits);
                if (fracPart.Length < minFrac) fracPart = fracPart.PadRight(minFrac, '0');
                if (v.digits.Length == 0) { intPart = new string('0', intDigits); fracPart = new string('0', minFrac); exponent = 0; }
                string ed = global::System.Math.Abs(exponent).ToString(CI.InvariantCulture).PadLeft(minExponentDigits, '0');
                expPart = symbols.getExponentSeparator() + (exponent < 0 ? symbols.getMinusSign().ToString() : "") + ed;
            }
            else
            {
                var r = round(v, v.exp + maxFrac);
                if (r.digits.Length == 0) r = ("", 0);
                string d = r.digits;
                if (r.exp >= d.Length) { intPart = d + new string('0', r.exp - d.Length); fracPart = ""; }
                else if (r.exp <= 0) { intPart = ""; fracPart = new string('0', -r.exp) + d; }
                else { intPart = d.Substring(0, r.exp); fracPart = d.Substring(r.exp); }
                if (intPart.Length > maxInt) intPart = intPart.Substring(intPart.Length - maxInt);
                if (intPart.Length < minInt) intPart = intPart.PadLeft(minInt, '0');
                if (fracPart.Length < minFrac) fracPart = fracPart.PadRight(minFrac, '0');
            }
            var sb = new global::System.Text.StringBuilder();
            if (isGroupingUsed() && groupingSize > 0 && expPart == null)
            {
                for (int i = 0; i < intPart.Length; i++)
                {
                    sb.Append(intPart[i]);
                    int left = intPart.Length - i - 1;
                    if (left > 0 && left % groupingSize == 0) sb.Append(symbols.getGroupingSeparator());
                }
            }
            else sb.Append(intPart);
            int intEnd = sb.Length;
            if (fracPart.Length > 0 || decimalSeparatorAlwaysShown) sb.Append(__currency ? symbols.getMonetaryDecimalSeparator() : symbols.getDecimalSeparator());
            sb.Append(fracPart);
            if (intPart.Length == 0 && fracPart.Length == 0) { sb.Insert(0, '0'); intEnd++; }
            if (expPart != null) sb.Append(expPart);
            if (zero != '0') for (int i = 0; i < sb.Length; i++) if (sb[i] >= '0' && sb[i] <= '9') sb[i] = (char)(zero + (sb[i] - '0'));
            string prefix = neg ? negPrefix : posPrefix;
            int start = result.length() + prefix.Length;
            // Only the integer and fraction fields are reported. Java's DecimalFormat also sets
            // the position for the other NumberFormat.Field attributes such as SIGN,
            // GROUPING_SEPARATOR, PERCENT or EXPONENT, which leave pos unchanged here.
            if (pos != null && (pos.getField() == INTEGER_FIELD || pos.getFieldAttribute() == NumberFormat.Field.INTEGER)) { pos.setBeginIndex(start); pos.setEndIndex(start + intEnd); }
            else if (pos != null && (pos.getField() == FRACTION_FIELD || pos.getFieldAttribute() == NumberFormat.Field.FRACTION)) { pos.setBeginIndex(start + intEnd + (fracPart.Length > 0 ? 1 : 0)); pos.setEndIndex(start + intEnd + (fracPart.Length > 0 ? 1 + fracPart.Length : 0)); }
            return result.append(prefix).append(sb.ToString()).append(neg ? negSuffix : posSuffix);
        }

        public override java.lang.Number parse(string text, ParsePosition pos)
        {
            int start = pos.getIndex();
            string s = text.Substring(start);
            bool neg;
            int i;
            bool gotPos = posPrefix.Length == 0 || s.StartsWith(posPrefix, global::System.StringComparison.Ordinal);
            bool gotNeg = negPrefix.Length > 0 && s.StartsWith(negPrefix, global::System.StringComparison.Ordinal);
            if (gotPos && gotNeg) { if (posPrefix.Length > negPrefix.Length) gotNeg = false; else if (negPrefix.Length > posPrefix.Length) gotPos = false; }
            if (gotNeg && (!gotPos || negPrefix.Length >= posPrefix.Length)) { neg = true; i = negPrefix.Length; }
            else if (gotPos) { neg = false; i = posPrefix.Length; }
            else { pos.setErrorIndex(start); return null; }
            if (s.Substring(i).StartsWith(symbols.getInfinity(), global::System.StringComparison.Ordinal))
            {
                i += symbols.getInfinity().Length;
                pos.setIndex(start + i + (neg ? negSuffix : posSuffix).Length);
                return java.lang.Double.valueOf(neg ? double.NegativeInfinity : double.PositiveInfinity);
            }
            if (s.Substring(i).StartsWith(symbols.getNaN(), global::System.StringComparison.Ordinal)) { pos.setIndex(start + i + symbols.getNaN().Length); return java.lang.Double.valueOf(double.NaN); }
            var digits = new global::System.Text.StringBuilder();
            bool sawDigit = false, sawDot = false;
            char dec = __currency ? symbols.getMonetaryDecimalSeparator() : symbols.getDecimalSeparator();
            char grp = symbols.getGroupingSeparator();
            int zero = symbols.getZeroDigit();
            int exp = 0;
            for (; i < s.Length; i++)
            {
                char c = s[i];
                int dv = c >= zero && c <= zero + 9 ? c - zero : char.IsDigit(c) ? (int)char.GetNumericValue(c) : -1;
                if (dv >= 0) { digits.Append((char)('0' + dv)); sawDigit = true; }
                else if (c == dec && !sawDot && !isParseIntegerOnly()) { digits.Append('.'); sawDot = true; }
                else if (c == grp && isGroupingUsed() && !sawDot) { }
                else if (s.Substring(i).StartsWith(symbols.getExponentSeparator(), global::System.StringComparison.Ordinal) && sawDigit)
                {
                    int j = i + symbols.getExponentSeparator().Length;
                    bool en = false;
                    if (j < s.Length && (s[j] == '+' || s[j] == symbols.getMinusSign())) { en = s[j] != '+'; j++; }
                    int k = j; while (k < s.Length && char.IsDigit(s[k])) k++;
                    if (k > j) { exp = int.Parse(s.Substring(j, k - j), CI.InvariantCulture) * (en ? -1 : 1); i = k; }
                    break;
                }
                else break;
            }
            if (!sawDigit) { pos.setErrorIndex(start + i); return null; }
            string suffix = neg ? negSuffix : posSuffix;
            if (suffix.Length > 0)
            {
                if (!s.Substring(i).StartsWith(suffix, global::System.StringComparison.Ordinal)) { pos.setErrorIndex(start + i); return null; }
                i += suffix.Length;
            }
            pos.setIndex(start + i);
            string num = digits.ToString();
            if (num.EndsWith(".")) num = num.TrimEnd('.');
            if (decimal.TryParse(num, global::System.Globalization.NumberStyles.Float, CI.InvariantCulture, out decimal m) && exp > -28 && exp < 28)
            {
                m = m * (decimal)global::System.Math.Pow(10, exp) / multiplier;
                if (neg) m = -m;
                if (m == decimal.Truncate(m) && m >= long.MinValue && m <= long.MaxValue && !(neg && m == 0)) return java.lang.Long.valueOf((long)m);
                return java.lang.Double.valueOf((double)m);
            }
            double d = double.Parse(num, CI.InvariantCulture) * global::System.Math.Pow(10, exp) / multiplier;
            return java.lang.Double.valueOf(neg ? -d : d);
        }

        public override object clone() => MemberwiseClone();
        public override bool equals(object o) => o is DecimalFormat d && base.equals(o) && d.toPattern() == toPattern() && d.symbols.equals(symbols);
        public override int hashCode() => base.hashCode() * 37 + java.lang.String.instancehelper_hashCode(posPrefix);
    }
}
