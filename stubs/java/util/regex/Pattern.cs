// Stand-in for java.util.regex: Java pattern syntax translated to System.Text.RegularExpressions, Java matching semantics on top.
using Sys = global::System;
using SText = global::System.Text;
using RX = global::System.Text.RegularExpressions;
using SCG = global::System.Collections.Generic;

namespace java.util.regex
{
    public partial interface MatchResult
    {
        int start();
        int start(int group);
        int end();
        int end(int group);
        string group();
        string group(int group);
        int groupCount();
    }

    public sealed partial class Pattern : java.lang.Object, java.io.Serializable.__Interface
    {
        public const int UNIX_LINES = 1, CASE_INSENSITIVE = 2, COMMENTS = 4, MULTILINE = 8, LITERAL = 16, DOTALL = 32,
            UNICODE_CASE = 64, CANON_EQ = 128, UNICODE_CHARACTER_CLASS = 256;
        readonly string source;
        readonly int flags_;
        internal readonly RX.Regex regex, anchored, whole;
        internal readonly int groups;

        Pattern(string source, int flags)
        {
            this.source = source;
            flags_ = flags;
            string net = (flags & LITERAL) != 0 ? RX.Regex.Escape(source) : Translate(source, flags);
            // In this stub CANON_EQ and UNICODE_CASE change nothing. CASE_INSENSITIVE becomes .NET
            // IgnoreCase, which folds case for all Unicode letters. In Java, without UNICODE_CASE,
            // only US-ASCII letters match case-insensitively.
            var opts = RX.RegexOptions.CultureInvariant;
            if ((flags & CASE_INSENSITIVE) != 0) opts |= RX.RegexOptions.IgnoreCase;
            if ((flags & MULTILINE) != 0) opts |= RX.RegexOptions.Multiline;
            if ((flags & COMMENTS) != 0) opts |= RX.RegexOptions.IgnorePatternWhitespace;
            try
            {
                regex = new RX.Regex(net, opts);
                anchored = new RX.Regex(@"\G(?:" + net + ")", opts);
                whole = new RX.Regex(@"\G(?:" + net + @")\z", opts);
            }
            catch (Sys.ArgumentException e)
            {
                // The exception always carries index -1 and the .NET message text. Java gives its
                // own description and the index of the error where it is known.
                throw new PatternSyntaxException(e.Message, source, -1);
            }
            // .NET numbers unnamed groups before named ones, so group(int) here can pick a
            // different group than in Java. Java numbers all capturing groups by the order of
            // their opening parentheses.
            groups = regex.GetGroupNumbers().Length - 1;
        }

        public static Pattern compile(string regex) => new Pattern(regex ?? throw new java.lang.NullPointerException(), 0);
        public static Pattern compile(string regex, int flags) => new Pattern(regex ?? throw new java.lang.NullPointerException(), flags);
        public string pattern() => source;
        public int flags() => flags_;
        public override string toString() => source;
        public Matcher matcher(java.lang.CharSequence input) => new Matcher(this, input.toString());
        public static bool matches(string regex, java.lang.CharSequence input) => compile(regex).matcher(input).matches();
        public string[] split(java.lang.CharSequence input) => split(input, 0);
        public string[] split(java.lang.CharSequence input, int limit)
        {
            string s = input.toString();
            var list = new SCG.List<string>();
            int index = 0;
            bool limited = limit > 0;
            var m = regex.Match(s);
            for (; m.Success; m = m.NextMatch())
            {
                if (limited && list.Count >= limit - 1) break;
                if (m.Index == 0 && m.Length == 0) continue;
                if (index == 0 && m.Index == 0 && m.Length == 0) continue;
                list.Add(s.Substring(index, m.Index - index));
                index = m.Index + m.Length;
            }
            if (index == 0 && list.Count == 0) return new[] { s };
            list.Add(s.Substring(index));
            if (limit == 0) { int n = list.Count; while (n > 0 && list[n - 1].Length == 0) n--; list.RemoveRange(n, list.Count - n); }
            return list.ToArray();
        }
        public java.util.function.Predicate asPredicate() => new java.util.function.Fn.P(o => matcher((string)o).find());
        public static string quote(string s)
        {
            if (s.IndexOf("\\E", Sys.StringComparison.Ordinal) < 0) return "\\Q" + s + "\\E";
            var sb = new SText.StringBuilder("\\Q");
            int cur = 0, i;
            while ((i = s.IndexOf("\\E", cur, Sys.StringComparison.Ordinal)) >= 0)
            {
                sb.Append(s, cur, i - cur).Append("\\E\\\\E\\Q");
                cur = i + 2;
            }
            return sb.Append(s, cur, s.Length - cur).Append("\\E").ToString();
        }

        static readonly SCG.Dictionary<string, string> Posix = new SCG.Dictionary<string, string>
        {
            ["Lower"] = "a-z", ["Upper"] = "A-Z", ["ASCII"] = @"\x00-\x7F", ["Alpha"] = "a-zA-Z", ["Digit"] = "0-9", ["Alnum"] = "a-zA-Z0-9",
            ["Punct"] = @"!-/:-@\[-`{-~", ["Graph"] = @"!-~", ["Print"] = @" -~", ["Blank"] = @" \t", ["Cntrl"] = @"\x00-\x1F\x7F",
            ["XDigit"] = "0-9a-fA-F", ["Space"] = @" \t\n\x0B\f\r",
            ["javaLowerCase"] = @"\p{Ll}", ["javaUpperCase"] = @"\p{Lu}", ["javaWhitespace"] = @"\s", ["javaMirrored"] = @"()<>\[\]{}",
            ["javaLetter"] = @"\p{L}", ["javaDigit"] = @"\p{Nd}", ["javaLetterOrDigit"] = @"\p{L}\p{Nd}",
            ["IsAlphabetic"] = @"\p{L}\p{Nl}", ["IsLetter"] = @"\p{L}", ["IsDigit"] = @"\p{Nd}", ["IsUppercase"] = @"\p{Lu}", ["IsLowercase"] = @"\p{Ll}",
            ["IsWhite_Space"] = @"\s", ["IsPunctuation"] = @"\p{P}", ["IsLatin"] = @"\u0000-\u024F", ["L"] = @"\p{L}", ["IsL"] = @"\p{L}",
        };

        // Java regex syntax -> .NET regex syntax.
        internal static string Translate(string p, int flags)
        {
            var sb = new SText.StringBuilder(p.Length + 16);
            bool inClass = false;
            bool dotAll = (flags & DOTALL) != 0;
            bool unicodeClasses = (flags & UNICODE_CHARACTER_CLASS) != 0;
            int classDepth = 0;
            for (int i = 0; i < p.Length; i++)
            {
                char c = p[i];
                if (c == '\\' && i + 1 < p.Length)
                {
                    char n = p[++i];
                    switch (n)
                    {
                        case 'Q':
                            {
                                int e = p.IndexOf("\\E", i + 1, Sys.StringComparison.Ordinal);
                                string lit = e < 0 ? p.Substring(i + 1) : p.Substring(i + 1, e - i - 1);
                                foreach (char ch in lit) AppendLiteral(sb, ch, inClass);
                                i = e < 0 ? p.Length : e + 1;
                                break;
                            }
                        case 'd': sb.Append(unicodeClasses ? @"\d" : inClass ? "0-9" : "[0-9]"); break;
                        case 'w': sb.Append(unicodeClasses ? @"\w" : inClass ? "a-zA-Z_0-9" : "[a-zA-Z_0-9]"); break;
                        case 's': sb.Append(unicodeClasses ? @"\s" : inClass ? @" \t\n\x0B\f\r" : @"[ \t\n\x0B\f\r]"); break;
                        case 'D': sb.Append(unicodeClasses || inClass ? @"\D" : "[^0-9]"); break;
                        case 'W': sb.Append(unicodeClasses || inClass ? @"\W" : "[^a-zA-Z_0-9]"); break;
                        case 'S': sb.Append(unicodeClasses || inClass ? @"\S" : @"[^ \t\n\x0B\f\r]"); break;
                        case 'h': sb.Append(inClass ? @" \t\xA0\u1680\u180e\u2000-\u200a\u202f\u205f\u3000" : @"[ \t\xA0\u1680\u180e\u2000-\u200a\u202f\u205f\u3000]"); break;
                        case 'H': sb.Append(@"[^ \t\xA0\u1680\u180e\u2000-\u200a\u202f\u205f\u3000]"); break;
                        case 'v': sb.Append(inClass ? @"\n\x0B\f\r\x85\u2028\u2029" : @"[\n\x0B\f\r\x85\u2028\u2029]"); break;
                        case 'R': sb.Append(@"(?:\r\n|[\n\x0B\f\r\x85\u2028\u2029])"); break;
                        case 'z': sb.Append(@"\z"); break;
                        case 'Z': sb.Append(@"(?=(?:\r\n|[\n\r\x85\u2028\u2029])?\z)"); break;
                        case 'a': sb.Append(@"\a"); break;
                        case 'e': sb.Append(@"\e"); break;
                        case 'x':
                            if (i + 1 < p.Length && p[i + 1] == '{')
                            {
                                int e = p.IndexOf('}', i + 2);
                                int cp = Sys.Convert.ToInt32(p.Substring(i + 2, e - i - 2), 16);
                                foreach (char ch in char.ConvertFromUtf32(cp)) sb.Append("\\u").Append(((int)ch).ToString("X4"));
                                i = e;
                            }
                            else sb.Append("\\x");
                            break;
                        case 'p':
                        case 'P':
                            {
                                string name;
                                if (i + 1 < p.Length && p[i + 1] == '{') { int e = p.IndexOf('}', i + 2); name = p.Substring(i + 2, e - i - 2); i = e; }
                                else { name = p[i + 1].ToString(); i++; }
                                bool neg = n == 'P';
                                if (name.StartsWith("Is") && Posix.ContainsKey(name.Substring(2)) && !Posix.ContainsKey(name)) name = name.Substring(2);
                                if (Posix.TryGetValue(name, out string set))
                                {
                                    if (inClass && !neg) sb.Append(set);
                                    else sb.Append(neg ? "[^" : "[").Append(set).Append(']');
                                }
                                else
                                {
                                    string net = name.StartsWith("In") ? "Is" + name.Substring(2) : name.StartsWith("Is") ? name.Substring(2) : name.StartsWith("general_category=") ? name.Substring(17) : name;
                                    sb.Append('\\').Append(n).Append('{').Append(net).Append('}');
                                }
                                break;
                            }
                        // Here a \0 with no octal digit after it yields \x00. Java rejects it as
                        // an illegal octal escape.
                        case '0':
                            {
                                int v = 0, k = i + 1, cnt = 0;
                                while (k < p.Length && cnt < 3 && p[k] >= '0' && p[k] <= '7' && v * 8 + (p[k] - '0') <= 0xFF) { v = v * 8 + (p[k] - '0'); k++; cnt++; }
                                sb.Append("\\x").Append(v.ToString("X2"));
                                i = k - 1;
                                break;
                            }
                        default:
                            sb.Append('\\').Append(n);
                            break;
                    }
                    continue;
                }
                if (inClass)
                {
                    if (c == '[') { classDepth++; continue; }        // union: [a[bc]] -> [abc]
                    if (c == ']')
                    {
                        if (classDepth > 0) { classDepth--; continue; }
                        inClass = false; sb.Append(']'); continue;
                    }
                    if (c == '&' && i + 1 < p.Length && p[i + 1] == '&')
                    {
                        // intersection with a nested negated class: [a-z&&[^aeiou]] -> [a-z-[aeiou]]
                        if (i + 3 < p.Length && p[i + 2] == '[' && p[i + 3] == '^')
                        {
                            int e = p.IndexOf(']', i + 4);
                            sb.Append("-[").Append(p, i + 4, e - i - 4).Append(']');
                            i = e;
                            continue;
                        }
                        // A && that is not followed by [^ is simply dropped, so the next nested
                        // class is joined as a union. For example, [a-z&&[def]] becomes [a-zdef],
                        // which matches every lowercase letter. Java intersects the two and
                        // matches only d, e and f.
                        i++;
                        continue;
                    }
                    if (c == '[') continue;
                    sb.Append(c);
                    continue;
                }
                switch (c)
                {
                    case '[':
                        inClass = true; classDepth = 0;
                        sb.Append('[');
                        if (i + 1 < p.Length && p[i + 1] == '^') { sb.Append('^'); i++; }
                        if (i + 1 < p.Length && p[i + 1] == ']') { sb.Append("\\]"); i++; }
                        break;
                    case '.':
                        sb.Append(dotAll ? @"[\s\S]" : (flags & UNIX_LINES) != 0 ? @"[^\n]" : @"[^\n\r\x85\u2028\u2029]");
                        break;
                    case '(':
                        {
                            int k = i + 2;
                            if (i + 1 < p.Length && p[i + 1] == '?')
                                while (k < p.Length && "idmsuxU-".IndexOf(p[k]) >= 0) k++;
                            if (i + 1 < p.Length && p[i + 1] == '?' && k > i + 2 && k < p.Length && (p[k] == ')' || p[k] == ':'))
                            {
                                string fl = p.Substring(i + 2, k - i - 2).Replace("d", "").Replace("u", "").Replace("U", "");
                                int minus = fl.IndexOf('-');
                                // In this stub an inline s flag stays in force for all the pattern
                                // text after it. In Java, a flag group such as (?s) inside
                                // parentheses stops applying at the enclosing closing parenthesis.
                                if (fl.IndexOf('s') >= 0) dotAll = minus < 0 || fl.IndexOf('s') < minus;
                                if (fl.Length == 0 || fl == "-") { if (p[k] == ':') sb.Append("(?:"); }
                                else sb.Append("(?").Append(fl).Append(p[k]);
                                i = k;
                            }
                            else sb.Append('(');
                            break;
                        }
                    case '*':
                    case '+':
                    case '?':
                    case '}':
                        sb.Append(c);
                        if (i + 1 < p.Length && p[i + 1] == '+')
                        {
                            // possessive quantifier: approximated by the greedy one
                            i++;
                        }
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        static void AppendLiteral(SText.StringBuilder sb, char c, bool inClass)
        {
            if (char.IsLetterOrDigit(c) || c == '_' || c > 127) sb.Append(c);
            else if (c == ' ') sb.Append(inClass ? " " : "\\ ");
            else if (c == '\n') sb.Append("\\n");
            else if (c == '\r') sb.Append("\\r");
            else if (c == '\t') sb.Append("\\t");
            else if (c < 32) sb.Append("\\x").Append(((int)c).ToString("X2"));
            else sb.Append('\\').Append(c);
        }
    }

    public sealed partial class Matcher : java.lang.Object, MatchResult
    {
        Pattern pat;
        string input;
        RX.Match m;
        int appendPos, searchFrom, regionStart, regionEnd;
        bool hitEnd_;

        internal Matcher(Pattern p, string input) { pat = p; this.input = input; regionEnd = input.Length; }
        public Pattern pattern() => pat;
        public Matcher reset() { m = null; appendPos = 0; searchFrom = 0; regionStart = 0; regionEnd = input.Length; return this; }
        public Matcher reset(java.lang.CharSequence s) { input = s.toString(); return reset(); }
        public Matcher usePattern(Pattern p) { pat = p ?? throw new java.lang.IllegalArgumentException("Pattern cannot be null"); m = null; return this; }
        public Matcher region(int start, int end) { reset(); regionStart = start; regionEnd = end; searchFrom = start; return this; }
        public int regionStart_() => regionStart;

        public bool matches()
        {
            // Matching the prefix that ends at regionEnd, starting from regionStart, has two
            // effects. A ^ without MULTILINE matches only at index 0, and lookbehind can see text
            // before the region. Java's default anchoring and opaque bounds treat regionStart as
            // the start of input.
            var r = pat.whole.Match(input.Substring(0, regionEnd), regionStart);
            // In this stub every matches() call sets hitEnd to true, and so does a failed find().
            // Nothing here sets it back to false. Java reports whether the engine reached the end
            // of input during the last match operation only.
            hitEnd_ = true;
            return Take(r);
        }
        public bool lookingAt() => Take(pat.anchored.Match(input.Substring(0, regionEnd), regionStart));
        public bool find()
        {
            if (searchFrom > regionEnd) { m = null; return false; }
            var r = pat.regex.Match(input.Substring(0, regionEnd), searchFrom);
            if (!r.Success) hitEnd_ = true;
            return Take(r);
        }
        public bool find(int start)
        {
            if (start < 0 || start > input.Length) throw new java.lang.IndexOutOfBoundsException("Illegal start index");
            reset();
            searchFrom = start;
            return find();
        }
        bool Take(RX.Match r)
        {
            if (!r.Success) { m = null; return false; }
            m = r;
            searchFrom = r.Length == 0 ? r.Index + 1 : r.Index + r.Length;
            return true;
        }
        public bool hitEnd() => hitEnd_;
        RX.Match M => m ?? throw new java.lang.IllegalStateException("No match found");
        RX.Group G(int g)
        {
            if (g < 0 || g > pat.groups) throw new java.lang.IndexOutOfBoundsException("No group " + g);
            return M.Groups[g];
        }
        public int start() => M.Index;
        public int start(int group) { var g = G(group); return g.Success ? g.Index : -1; }
        public int start(string name) { var g = M.Groups[name]; return g.Success ? g.Index : -1; }
        public int end() => M.Index + M.Length;
        public int end(int group) { var g = G(group); return g.Success ? g.Index + g.Length : -1; }
        public int end(string name) { var g = M.Groups[name]; return g.Success ? g.Index + g.Length : -1; }
        public string group() => M.Value;
        public string group(int group) { var g = G(group); return g.Success ? g.Value : null; }
        public string group(string name)
        {
            if (pat.regex.GroupNumberFromName(name) < 0) throw new java.lang.IllegalArgumentException("No group with name <" + name + ">");
            var g = M.Groups[name];
            return g.Success ? g.Value : null;
        }
        public int groupCount() => pat.groups;
        public MatchResult toMatchResult() { var c = new Matcher(pat, input); c.m = m; return c; }

        public string replaceAll(string replacement)
        {
            reset();
            var sb = new SText.StringBuilder();
            while (find()) { appendReplacement(sb, replacement); }
            appendTail(sb);
            return sb.ToString();
        }
        public string replaceAll(java.util.function.Function replacer)
        {
            reset();
            var sb = new SText.StringBuilder();
            while (find()) appendReplacement(sb, (string)replacer.apply(this));
            appendTail(sb);
            return sb.ToString();
        }
        public string replaceFirst(string replacement)
        {
            reset();
            var sb = new SText.StringBuilder();
            if (find()) appendReplacement(sb, replacement);
            appendTail(sb);
            return sb.ToString();
        }
        void AppendRepl(SText.StringBuilder sb, string replacement)
        {
            sb.Append(input, appendPos, M.Index - appendPos);
            for (int i = 0; i < replacement.Length; i++)
            {
                char c = replacement[i];
                if (c == '\\')
                {
                    if (++i >= replacement.Length) throw new java.lang.IllegalArgumentException("character to be escaped is missing");
                    sb.Append(replacement[i]);
                }
                else if (c == '$')
                {
                    if (++i >= replacement.Length) throw new java.lang.IllegalArgumentException("Illegal group reference: group index is missing");
                    if (replacement[i] == '{')
                    {
                        int e = replacement.IndexOf('}', i);
                        if (e < 0) throw new java.lang.IllegalArgumentException("named capturing group is missing trailing '}'");
                        sb.Append(group(replacement.Substring(i + 1, e - i - 1)));
                        i = e;
                    }
                    else
                    {
                        int n = replacement[i] - '0';
                        if (n < 0 || n > 9) throw new java.lang.IllegalArgumentException("Illegal group reference");
                        while (i + 1 < replacement.Length && char.IsDigit(replacement[i + 1]))
                        {
                            int nn = n * 10 + (replacement[i + 1] - '0');
                            if (nn > pat.groups) break;
                            n = nn; i++;
                        }
                        sb.Append(group(n));
                    }
                }
                else sb.Append(c);
            }
            appendPos = M.Index + M.Length;
        }
        public Matcher appendReplacement(SText.StringBuilder sb, string replacement) { AppendRepl(sb, replacement); return this; }
        public Matcher appendReplacement(java.lang.StringBuffer sb, string replacement)
        {
            var t = new SText.StringBuilder(); AppendRepl(t, replacement); sb.append(t.ToString()); return this;
        }
        public Matcher appendReplacement(java.lang.StringBuilder sb, string replacement)
        {
            var t = new SText.StringBuilder(); AppendRepl(t, replacement); sb.append(t.ToString()); return this;
        }
        public SText.StringBuilder appendTail(SText.StringBuilder sb) => sb.Append(input, appendPos, input.Length - appendPos);
        public java.lang.StringBuffer appendTail(java.lang.StringBuffer sb) { sb.append(input.Substring(appendPos)); return sb; }
        public java.lang.StringBuilder appendTail(java.lang.StringBuilder sb) { sb.append(input.Substring(appendPos)); return sb; }
        public static string quoteReplacement(string s)
        {
            if (s.IndexOf('\\') < 0 && s.IndexOf('$') < 0) return s;
            var sb = new SText.StringBuilder();
            foreach (char c in s) { if (c == '\\' || c == '$') sb.Append('\\'); sb.Append(c); }
            return sb.ToString();
        }
        public override string toString() => "java.util.regex.Matcher[pattern=" + pat.pattern() + " region=" + regionStart + "," + regionEnd + " lastmatch=" + (m != null ? m.Value : "") + "]";
    }

    public partial class PatternSyntaxException : java.lang.IllegalArgumentException
    {
        readonly string desc, pattern; readonly int index;
        public PatternSyntaxException(string desc, string regex, int index) : base(desc) { this.desc = desc; pattern = regex; this.index = index; }
        public virtual string getDescription() => desc;
        public virtual int getIndex() => index;
        public virtual string getPattern() => pattern;
        /// <summary>
        /// The message ends with the pattern line. Java, when the index is known, adds a further
        /// line with a caret under the error position.
        /// </summary>
        public override string getMessage() => desc + (index >= 0 ? " near index " + index : "") + global::System.Environment.NewLine + pattern;
    }
}
