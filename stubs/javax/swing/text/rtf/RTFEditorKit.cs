// Stand-in for javax.swing.text.rtf.RTFEditorKit: RTF content is read as its plain text (control words and groups skipped) and written as a minimal RTF document.
namespace javax.swing.text.rtf
{
    public partial class RTFEditorKit : StyledEditorKit
    {
        public RTFEditorKit() { }
        public override string getContentType() => "text/rtf";
        public override void read(java.io.Reader @in, Document doc, int pos)
        {
            var src = new global::System.Text.StringBuilder();
            char[] buf = new char[4096];
            int n;
            while ((n = @in.read(buf, 0, buf.Length)) > 0) src.Append(buf, 0, n);
            string s = src.ToString();
            var text = new global::System.Text.StringBuilder();
            int depth = 0, skipDepth = int.MaxValue;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '{') { depth++; if (i + 2 < s.Length && s[i + 1] == '\\' && s[i + 2] == '*') skipDepth = global::System.Math.Min(skipDepth, depth); continue; }
                if (c == '}') { if (depth == skipDepth) skipDepth = int.MaxValue; depth--; continue; }
                if (c == '\\' && i + 1 < s.Length)
                {
                    char d = s[i + 1];
                    if (d == '\\' || d == '{' || d == '}') { if (depth < skipDepth) text.Append(d); i++; continue; }
                    if (d == '\'' && i + 3 < s.Length) { if (depth < skipDepth) text.Append((char)global::System.Convert.ToInt32(s.Substring(i + 2, 2), 16)); i += 3; continue; }
                    int j = i + 1;
                    while (j < s.Length && char.IsLetter(s[j])) j++;
                    string word = s.Substring(i + 1, j - i - 1);
                    int k = j;
                    if (k < s.Length && (s[k] == '-' || char.IsDigit(s[k]))) { k++; while (k < s.Length && char.IsDigit(s[k])) k++; }
                    string param = s.Substring(j, k - j);
                    if (k < s.Length && s[k] == ' ') k++;
                    i = k - 1;
                    if (word is "fonttbl" or "colortbl" or "stylesheet" or "info" or "pict" or "header" or "footer") skipDepth = global::System.Math.Min(skipDepth, depth);
                    if (depth >= skipDepth) continue;
                    if (word is "par" or "line") text.Append('\n');
                    else if (word == "tab") text.Append('\t');
                    else if (word == "u" && int.TryParse(param, out int code)) { text.Append((char)(code < 0 ? code + 65536 : code)); if (i + 1 < s.Length && s[i + 1] == '?') i++; }
                    continue;
                }
                if (c == '\r' || c == '\n') continue;
                if (depth < skipDepth) text.Append(c);
            }
            // Text is inserted with null attributes, so fonts, colors, bold or italic runs and
            // paragraph formatting are lost. Swing's RTFEditorKit applies them to the styled
            // document.
            doc.insertString(pos, text.ToString(), null);
        }
        /// <summary>
        /// Swing's RTFEditorKit throws an IOException from this Writer overload because it treats
        /// RTF as an 8-bit format. This stub writes a minimal RTF document instead.
        /// </summary>
        public override void write(java.io.Writer @out, Document doc, int pos, int len)
        {
            string text = doc.getText(pos, len);
            var sb = new global::System.Text.StringBuilder("{\\rtf1\\ansi\\deff0\n");
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c == '\n') sb.Append("\\par\n");
                else if (c == '\t') sb.Append("\\tab ");
                else if (c > 127) sb.Append("\\u").Append((int)(short)c).Append('?');
                else sb.Append(c);
            }
            sb.Append("}\n");
            @out.write(sb.ToString());
            @out.flush();
        }
    }
}
