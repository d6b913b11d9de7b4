// Stand-in for javax.swing.text.html.parser.ParserDelegator: a real HTML tokenizer that reports tags, text, comments and implied html/body elements to a parser callback.
using global::System.Collections.Generic;
using global::System.Text;

namespace javax.swing.text.html.parser
{
    public partial class ParserDelegator : HTMLEditorKit.Parser, java.io.Serializable.__Interface
    {
        private static readonly HashSet<string> EmptyTags = new HashSet<string> { "br", "hr", "img", "input", "meta", "link", "area", "base", "basefont", "col", "param", "isindex", "frame", "wbr" };
        private static readonly HashSet<string> HeadTags = new HashSet<string> { "title", "style", "script", "meta", "link", "base", "isindex" };

        public ParserDelegator() { }
        /// <summary>
        /// Does nothing in this stub. In Swing this loads the default HTML DTD, and later parses
        /// read their element rules from it.
        /// </summary>
        protected static void setDefaultDTD() { }

        /// <summary>
        /// ignoreCharSet is never read, and a charset named in a meta tag never stops the parse. In
        /// Swing, passing false makes such a tag raise ChangedCharSetException.
        /// </summary>
        public override void parse(java.io.Reader r, HTMLEditorKit.ParserCallback cb, bool ignoreCharSet)
        {
            var sb = new StringBuilder();
            char[] buf = new char[4096];
            int n;
            while ((n = r.read(buf, 0, buf.Length)) > 0) sb.Append(buf, 0, n);
            // Run recovers from bad markup without a word and never calls handleError. Swing's
            // DTD-driven parser reports markup problems through that callback.
            new Run(sb.ToString(), cb).Parse();
            cb.flush();
        }

        private sealed class Run
        {
            private readonly string s;
            private readonly HTMLEditorKit.ParserCallback cb;
            private int pos;
            private bool htmlOpen, bodyOpen, headOpen, lastWasSpace = true;
            private int preDepth;
            private readonly List<HTML.Tag> open = new List<HTML.Tag>();

            public Run(string s, HTMLEditorKit.ParserCallback cb) { this.s = s; this.cb = cb; }

            private static SimpleAttributeSet Implied()
            {
                var a = new SimpleAttributeSet();
                a.addAttribute(HTMLEditorKit.ParserCallback.IMPLIED, java.lang.Boolean.TRUE);
                return a;
            }

            private void EnsureHtml(int at)
            {
                if (!htmlOpen) { htmlOpen = true; cb.handleStartTag(HTML.Tag.HTML, Implied(), at); }
            }
            private void EnsureBody(int at)
            {
                EnsureHtml(at);
                if (headOpen) { headOpen = false; cb.handleEndTag(HTML.Tag.HEAD, at); }
                if (!bodyOpen) { bodyOpen = true; cb.handleStartTag(HTML.Tag.BODY, Implied(), at); }
            }

            public void Parse()
            {
                var text = new StringBuilder();
                int textStart = 0;
                while (pos < s.Length)
                {
                    char c = s[pos];
                    if (c == '<' && pos + 1 < s.Length && (char.IsLetter(s[pos + 1]) || s[pos + 1] == '/' || s[pos + 1] == '!' || s[pos + 1] == '?'))
                    {
                        FlushText(text, textStart);
                        ParseMarkup();
                        textStart = pos;
                        continue;
                    }
                    if (c == '&') { text.Append(ParseEntity()); continue; }
                    text.Append(c);
                    pos++;
                }
                FlushText(text, textStart);
                for (int i = open.Count - 1; i >= 0; i--) cb.handleEndTag(open[i], s.Length);
                open.Clear();
                if (bodyOpen) cb.handleEndTag(HTML.Tag.BODY, s.Length);
                if (htmlOpen) cb.handleEndTag(HTML.Tag.HTML, s.Length);
                // This stub always reports "\n". Swing passes whichever line ending it met most
                // often in the input, so it may be "\r\n" or "\r".
                cb.handleEndOfLineString("\n");
            }

            private void FlushText(StringBuilder text, int at)
            {
                if (text.Length == 0) return;
                string t = text.ToString();
                text.Clear();
                if (preDepth == 0)
                {
                    var sb = new StringBuilder();
                    foreach (char ch in t)
                    {
                        if (ch == ' ' || ch == '\t' || ch == '\n' || ch == '\r' || ch == '\f')
                        {
                            if (!lastWasSpace) { sb.Append(' '); lastWasSpace = true; }
                        }
                        else { sb.Append(ch); lastWasSpace = false; }
                    }
                    t = sb.ToString();
                    if (t.Length == 0 || t == " ") return;
                }
                if (headOpen && open.Count > 0 && (open[open.Count - 1] == HTML.Tag.TITLE || open[open.Count - 1] == HTML.Tag.STYLE || open[open.Count - 1] == HTML.Tag.SCRIPT)) { cb.handleText(t.ToCharArray(), at); return; }
                EnsureBody(at);
                cb.handleText(t.ToCharArray(), at);
            }

            private string ParseEntity()
            {
                int start = pos;
                int semi = s.IndexOf(';', pos);
                if (semi > pos && semi - pos <= 10)
                {
                    string name = s.Substring(pos + 1, semi - pos - 1);
                    string value = Entity(name);
                    if (value != null) { pos = semi + 1; return value; }
                }
                pos = start + 1;
                return "&";
            }

            private static string Entity(string name)
            {
                if (name.Length > 1 && name[0] == '#')
                {
                    try
                    {
                        int code = name[1] == 'x' || name[1] == 'X' ? global::System.Convert.ToInt32(name.Substring(2), 16) : int.Parse(name.Substring(1));
                        return char.ConvertFromUtf32(code);
                    }
                    catch (global::System.Exception) { return null; }
                }
                string decoded = global::System.Net.WebUtility.HtmlDecode("&" + name + ";");
                return decoded == "&" + name + ";" ? null : decoded;
            }

            private void ParseMarkup()
            {
                int start = pos;
                if (string.CompareOrdinal(s, pos, "<!--", 0, 4) == 0)
                {
                    int end = s.IndexOf("-->", pos + 4, global::System.StringComparison.Ordinal);
                    string comment = end < 0 ? s.Substring(pos + 4) : s.Substring(pos + 4, end - pos - 4);
                    pos = end < 0 ? s.Length : end + 3;
                    cb.handleComment(comment.ToCharArray(), start);
                    return;
                }
                if (s[pos + 1] == '!' || s[pos + 1] == '?')
                {
                    int end = s.IndexOf('>', pos);
                    pos = end < 0 ? s.Length : end + 1;
                    return;
                }
                bool isEnd = s[pos + 1] == '/';
                pos += isEnd ? 2 : 1;
                int nameStart = pos;
                while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '-' || s[pos] == ':' || s[pos] == '_')) pos++;
                string name = s.Substring(nameStart, pos - nameStart).ToLowerInvariant();
                var attrs = new SimpleAttributeSet();
                bool selfClosing = false;
                while (pos < s.Length && s[pos] != '>')
                {
                    char c = s[pos];
                    if (char.IsWhiteSpace(c)) { pos++; continue; }
                    if (c == '/') { selfClosing = true; pos++; continue; }
                    int an = pos;
                    while (pos < s.Length && !char.IsWhiteSpace(s[pos]) && s[pos] != '=' && s[pos] != '>' && s[pos] != '/') pos++;
                    string attName = s.Substring(an, pos - an).ToLowerInvariant();
                    while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
                    string value = null;
                    if (pos < s.Length && s[pos] == '=')
                    {
                        pos++;
                        while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
                        if (pos < s.Length && (s[pos] == '"' || s[pos] == '\''))
                        {
                            char q = s[pos++];
                            int vs = pos;
                            while (pos < s.Length && s[pos] != q) pos++;
                            value = s.Substring(vs, pos - vs);
                            if (pos < s.Length) pos++;
                        }
                        else
                        {
                            int vs = pos;
                            while (pos < s.Length && !char.IsWhiteSpace(s[pos]) && s[pos] != '>') pos++;
                            value = s.Substring(vs, pos - vs);
                        }
                        value = global::System.Net.WebUtility.HtmlDecode(value);
                    }
                    if (attName.Length == 0) { pos++; continue; }
                    object key = (object)HTML.getAttributeKey(attName) ?? attName;
                    attrs.addAttribute(key, value ?? HTML.NULL_ATTRIBUTE_VALUE);
                }
                if (pos < s.Length) pos++;
                if (name.Length == 0) return;
                HTML.Tag tag = HTML.getTag(name) ?? new HTML.UnknownTag(name);
                if (isEnd) HandleEnd(tag, start);
                else HandleStart(tag, name, attrs, selfClosing, start);
            }

            private void HandleStart(HTML.Tag tag, string name, SimpleAttributeSet attrs, bool selfClosing, int at)
            {
                if (tag == HTML.Tag.HTML) { if (!htmlOpen) { htmlOpen = true; cb.handleStartTag(tag, attrs, at); } return; }
                if (tag == HTML.Tag.HEAD) { EnsureHtml(at); if (!headOpen && !bodyOpen) { headOpen = true; cb.handleStartTag(tag, attrs, at); } return; }
                if (tag == HTML.Tag.BODY)
                {
                    EnsureHtml(at);
                    if (headOpen) { headOpen = false; cb.handleEndTag(HTML.Tag.HEAD, at); }
                    if (!bodyOpen) { bodyOpen = true; cb.handleStartTag(tag, attrs, at); }
                    return;
                }
                bool headTag = HeadTags.Contains(name) && !bodyOpen;
                if (headTag)
                {
                    EnsureHtml(at);
                    if (!headOpen) { headOpen = true; cb.handleStartTag(HTML.Tag.HEAD, Implied(), at); }
                }
                else EnsureBody(at);
                if (EmptyTags.Contains(name) || (tag is HTML.UnknownTag && selfClosing))
                {
                    if (tag.breaksFlow()) lastWasSpace = true;
                    cb.handleSimpleTag(tag, attrs, at);
                    return;
                }
                if (tag == HTML.Tag.SCRIPT || tag == HTML.Tag.STYLE || tag == HTML.Tag.TEXTAREA || tag == HTML.Tag.TITLE)
                {
                    cb.handleStartTag(tag, attrs, at);
                    string endTag = "</" + name;
                    int end = s.IndexOf(endTag, pos, global::System.StringComparison.OrdinalIgnoreCase);
                    string content = end < 0 ? s.Substring(pos) : s.Substring(pos, end - pos);
                    if (content.Length > 0)
                    {
                        if (tag == HTML.Tag.SCRIPT || tag == HTML.Tag.STYLE) cb.handleComment(content.ToCharArray(), pos);
                        else cb.handleText(global::System.Net.WebUtility.HtmlDecode(content).ToCharArray(), pos);
                    }
                    pos = end < 0 ? s.Length : global::System.Math.Max(end, s.IndexOf('>', end) + 1);
                    cb.handleEndTag(tag, pos);
                    return;
                }
                if (tag == HTML.Tag.P || tag == HTML.Tag.LI || tag == HTML.Tag.TD || tag == HTML.Tag.TH || tag == HTML.Tag.TR || tag == HTML.Tag.OPTION || tag == HTML.Tag.DT || tag == HTML.Tag.DD)
                {
                    int idx = open.LastIndexOf(tag);
                    if (idx >= 0 && (tag != HTML.Tag.TD && tag != HTML.Tag.TH || !open.GetRange(idx, open.Count - idx).Contains(HTML.Tag.TABLE)))
                        CloseTo(idx, at);
                }
                if (tag.breaksFlow()) lastWasSpace = true;
                if (tag == HTML.Tag.PRE) preDepth++;
                open.Add(tag);
                cb.handleStartTag(tag, attrs, at);
            }

            private void HandleEnd(HTML.Tag tag, int at)
            {
                if (tag == HTML.Tag.HTML || tag == HTML.Tag.BODY) return;
                if (tag == HTML.Tag.HEAD) { if (headOpen) { headOpen = false; cb.handleEndTag(tag, at); } return; }
                int idx = open.LastIndexOf(tag);
                if (idx < 0)
                {
                    if (tag == HTML.Tag.P) { EnsureBody(at); cb.handleStartTag(tag, new SimpleAttributeSet(), at); cb.handleEndTag(tag, at); }
                    return;
                }
                CloseTo(idx, at);
                if (tag.breaksFlow()) lastWasSpace = true;
            }

            private void CloseTo(int idx, int at)
            {
                for (int i = open.Count - 1; i >= idx; i--)
                {
                    if (open[i] == HTML.Tag.PRE) preDepth--;
                    cb.handleEndTag(open[i], at);
                    open.RemoveAt(i);
                }
            }
        }
    }
}
