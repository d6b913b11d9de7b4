// Stand-in for java.text.MessageFormat and ChoiceFormat (Java pattern syntax, quoting, number/date/time/choice sub-formats).
using CI = global::System.Globalization.CultureInfo;

namespace java.text
{
    public partial class MessageFormat : Format
    {
        private java.util.Locale locale;
        private readonly global::System.Collections.Generic.List<object> parts = new global::System.Collections.Generic.List<object>();
        private string pattern;

        private sealed class Arg { internal int index; internal Format format; internal string type, style; }

        public MessageFormat(string pattern) : this(pattern, java.util.Locale.getDefault()) { }
        public MessageFormat(string pattern, java.util.Locale locale) { this.locale = locale; applyPattern(pattern); }
        public virtual void setLocale(java.util.Locale l) => locale = l;
        public virtual java.util.Locale getLocale() => locale;

        public virtual void applyPattern(string pattern)
        {
            parts.Clear();
            this.pattern = pattern;
            var lit = new global::System.Text.StringBuilder();
            bool q = false;
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (c == '\'')
                {
                    if (i + 1 < pattern.Length && pattern[i + 1] == '\'') { lit.Append('\''); i++; }
                    else q = !q;
                    continue;
                }
                if (q || c != '{') { if (!q && c == '}') { } lit.Append(c); continue; }
                int depth = 1, j = i + 1; bool qq = false;
                for (; j < pattern.Length; j++)
                {
                    if (pattern[j] == '\'') qq = !qq;
                    else if (!qq && pattern[j] == '{') depth++;
                    else if (!qq && pattern[j] == '}' && --depth == 0) break;
                }
                if (j >= pattern.Length) throw new java.lang.IllegalArgumentException("Unmatched braces in the pattern.");
                if (lit.Length > 0) { parts.Add(lit.ToString()); lit.Clear(); }
                string body = pattern.Substring(i + 1, j - i - 1);
                string[] seg = body.Split(new[] { ',' }, 3);
                var a = new Arg();
                if (!int.TryParse(seg[0].Trim(), out a.index) || a.index < 0) throw new java.lang.IllegalArgumentException("can't parse argument number: " + seg[0]);
                a.type = seg.Length > 1 ? seg[1].Trim().ToLowerInvariant() : null;
                a.style = seg.Length > 2 ? seg[2].Trim() : null;
                a.format = makeFormat(a.type, a.style, seg.Length > 2 ? seg[2] : null);
                parts.Add(a);
                i = j;
            }
            // An unclosed quote throws here. Java's MessageFormat accepts it and treats the rest
            // of the pattern as quoted literal text.
            if (q) throw new java.lang.IllegalArgumentException("Unmatched braces in the pattern.");
            if (lit.Length > 0) parts.Add(lit.ToString());
        }

        private Format makeFormat(string type, string style, string rawStyle)
        {
            switch (type)
            {
                case null: return null;
                case "number":
                    switch (style?.ToLowerInvariant())
                    {
                        case null: case "": return NumberFormat.getInstance(locale);
                        case "currency": return NumberFormat.getCurrencyInstance(locale);
                        case "percent": return NumberFormat.getPercentInstance(locale);
                        case "integer": return NumberFormat.getIntegerInstance(locale);
                        default: return new DecimalFormat(rawStyle, DecimalFormatSymbols.getInstance(locale));
                    }
                case "date": case "time":
                    {
                        int st = style?.ToLowerInvariant() switch { null or "" or "medium" => DateFormat.MEDIUM, "short" => DateFormat.SHORT, "long" => DateFormat.LONG, "full" => DateFormat.FULL, _ => -1 };
                        if (st < 0) return new SimpleDateFormat(rawStyle, locale);
                        return type == "date" ? DateFormat.getDateInstance(st, locale) : DateFormat.getTimeInstance(st, locale);
                    }
                case "choice": return new ChoiceFormat(rawStyle);
                default: throw new java.lang.IllegalArgumentException("unknown format type: " + type);
            }
        }

        /// <summary>
        /// This returns the string last given to applyPattern, so later setFormat calls do not show
        /// up in it. Java rebuilds the pattern from the current formats.
        /// </summary>
        public virtual string toPattern() => pattern;
        public virtual Format[] getFormats() { var r = new global::System.Collections.Generic.List<Format>(); foreach (var p in parts) if (p is Arg a) r.Add(a.format); return r.ToArray(); }
        /// <summary>
        /// An index past the last format element is silently ignored here, whereas Java throws
        /// ArrayIndexOutOfBoundsException.
        /// </summary>
        public virtual void setFormat(int formatElementIndex, Format f) { int k = 0; foreach (var p in parts) if (p is Arg a && k++ == formatElementIndex) a.format = f; }
        public virtual void setFormatByArgumentIndex(int argumentIndex, Format f) { foreach (var p in parts) if (p is Arg a && a.index == argumentIndex) a.format = f; }

        public static string format(string pattern, params object[] arguments) => new MessageFormat(pattern).format(arguments, new java.lang.StringBuffer(), null).toString();

        /// <summary>
        /// pos is never read or updated. Java fills in its begin and end index when it asks for
        /// MessageFormat.Field.ARGUMENT.
        /// </summary>
        public java.lang.StringBuffer format(object[] arguments, java.lang.StringBuffer result, FieldPosition pos)
        {
            foreach (var p in parts)
            {
                if (p is string s) { result.append(s); continue; }
                var a = (Arg)p;
                if (arguments == null || a.index >= arguments.Length) { result.append("{" + a.index + "}"); continue; }
                object o = arguments[a.index];
                if (o == null) { result.append("null"); continue; }
                Format f = a.format;
                if (f == null)
                {
                    if (o is java.lang.Number || o is int || o is long || o is double || o is float || o is short || o is byte || o is decimal) f = NumberFormat.getInstance(locale);
                    else if (o is java.util.Date) f = DateFormat.getDateTimeInstance(DateFormat.SHORT, DateFormat.SHORT, locale);
                }
                string text = f != null ? f.format(o) : o is string str ? str : java.lang.Object.instancehelper_toString(o);
                if (f is ChoiceFormat && text.IndexOf('{') >= 0) text = new MessageFormat(text, locale).format(arguments, new java.lang.StringBuffer(), null).toString();
                result.append(text);
            }
            return result;
        }
        /// <summary>
        /// A non-array argument, null included, is wrapped as a one-element array, so null formats
        /// as "null". Java casts to Object[], which throws for a non-array and treats null as no
        /// arguments.
        /// </summary>
        public override java.lang.StringBuffer format(object arguments, java.lang.StringBuffer result, FieldPosition pos) => format(arguments as object[] ?? new[] { arguments }, result, pos);

        public virtual object[] parse(string source, ParsePosition pos)
        {
            var result = new global::System.Collections.Generic.List<object>();
            int i = pos.getIndex();
            for (int k = 0; k < parts.Count; k++)
            {
                if (parts[k] is string s)
                {
                    if (string.CompareOrdinal(source, i, s, 0, s.Length) != 0) { pos.setErrorIndex(i); return null; }
                    i += s.Length; continue;
                }
                var a = (Arg)parts[k];
                while (result.Count <= a.index) result.Add(null);
                if (a.format == null)
                {
                    string next = k + 1 < parts.Count ? parts[k + 1] as string : null;
                    int e = next == null ? source.Length : source.IndexOf(next, i, global::System.StringComparison.Ordinal);
                    if (e < 0) { pos.setErrorIndex(i); return null; }
                    // Text equal to "{n}" for this argument is stored as is, whereas Java leaves
                    // that slot null.
                    result[a.index] = source.Substring(i, e - i); i = e;
                }
                else
                {
                    var pp = new ParsePosition(i);
                    object v = a.format.parseObject(source, pp);
                    if (pp.getIndex() == i) { pos.setErrorIndex(i); return null; }
                    result[a.index] = v; i = pp.getIndex();
                }
            }
            pos.setIndex(i);
            return result.ToArray();
        }
        public virtual object[] parse(string source)
        {
            var pos = new ParsePosition(0);
            var r = parse(source, pos);
            if (pos.getIndex() == 0) throw new ParseException("MessageFormat parse error!", pos.getErrorIndex());
            return r;
        }
        public override object parseObject(string source, ParsePosition pos) => parse(source, pos);
        /// <summary>
        /// Equality compares only the pattern text. Java also compares the locale and the
        /// sub-formats.
        /// </summary>
        public override bool equals(object o) => o is MessageFormat m && m.pattern == pattern;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(pattern);
    }

    public partial class ChoiceFormat : NumberFormat
    {
        private double[] limits;
        private string[] formats;
        public ChoiceFormat(string newPattern) => applyPattern(newPattern);
        public ChoiceFormat(double[] limits, string[] formats) => setChoices(limits, formats);
        public virtual void setChoices(double[] limits, string[] formats)
        {
            if (limits.Length != formats.Length) throw new java.lang.IllegalArgumentException("Array and limit arrays must be of the same length.");
            this.limits = (double[])limits.Clone(); this.formats = (string[])formats.Clone();
        }
        public virtual object[] getFormats() => (object[])formats.Clone();
        public virtual double[] getLimits() => (double[])limits.Clone();
        public virtual void applyPattern(string p)
        {
            var ls = new global::System.Collections.Generic.List<double>(); var fs = new global::System.Collections.Generic.List<string>();
            var seg = new global::System.Text.StringBuilder();
            double limit = 0; bool inLimit = true, q = false;
            for (int i = 0; i <= p.Length; i++)
            {
                char c = i < p.Length ? p[i] : '|';
                if (c == '\'' && i < p.Length) { if (i + 1 < p.Length && p[i + 1] == '\'') { seg.Append('\''); i++; } else q = !q; continue; }
                if (q) { seg.Append(c); continue; }
                if (inLimit && (c == '#' || c == '<' || c == '\u2264'))
                {
                    string s = seg.ToString().Trim();
                    limit = s == "\u221E" ? double.PositiveInfinity : s == "-\u221E" ? double.NegativeInfinity : double.Parse(s, CI.InvariantCulture);
                    if (c == '<') limit = global::System.Math.BitIncrement(limit);
                    seg.Clear(); inLimit = false;
                }
                else if (!inLimit && c == '|') { ls.Add(limit); fs.Add(seg.ToString()); seg.Clear(); inLimit = true; }
                else seg.Append(c);
            }
            // Limits are kept in pattern order with no check that they rise. Java's ChoiceFormat
            // rejects a pattern whose limits are not ascending.
            limits = ls.ToArray(); formats = fs.ToArray();
        }
        public virtual string toPattern()
        {
            var sb = new global::System.Text.StringBuilder();
            for (int i = 0; i < limits.Length; i++)
            {
                if (i > 0) sb.Append('|');
                double down = global::System.Math.BitDecrement(limits[i]);
                bool lt = !double.IsInfinity(limits[i]) && down == global::System.Math.Round(down, 10) && down != limits[i] && limits[i] != global::System.Math.Round(limits[i], 10);
                // Only apostrophes are escaped. Java also wraps a choice text that contains '<',
                // '#', '≤' or '|' in quotes.
                sb.Append(java.lang.Double.toString(lt ? down : limits[i])).Append(lt ? '<' : '#').Append(formats[i].Replace("'", "''"));
            }
            return sb.ToString();
        }
        public override java.lang.StringBuffer format(long number, java.lang.StringBuffer toAppendTo, FieldPosition status) => format((double)number, toAppendTo, status);
        public override java.lang.StringBuffer format(double number, java.lang.StringBuffer toAppendTo, FieldPosition status)
        {
            int i;
            for (i = 0; i < limits.Length; i++) if (!(number >= limits[i])) break;
            --i;
            if (i < 0) i = 0;
            // With no choices the buffer comes back unchanged, whereas Java indexes the empty
            // array and throws.
            return limits.Length == 0 ? toAppendTo : toAppendTo.append(formats[i]);
        }
        public override java.lang.Number parse(string text, ParsePosition status)
        {
            int start = status.getIndex(), best = -1, bestLen = 0;
            for (int i = 0; i < formats.Length; i++)
                if (formats[i].Length > bestLen && string.CompareOrdinal(text, start, formats[i], 0, formats[i].Length) == 0) { best = i; bestLen = formats[i].Length; }
            if (best < 0) { status.setErrorIndex(start); return java.lang.Double.valueOf(double.NaN); }
            status.setIndex(start + bestLen);
            return java.lang.Double.valueOf(limits[best]);
        }
        public static double nextDouble(double d) => global::System.Math.BitIncrement(d);
        public static double previousDouble(double d) => global::System.Math.BitDecrement(d);
    }
}
