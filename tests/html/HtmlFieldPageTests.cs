using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using cytanor.report;
using Xunit;

namespace tests.html
{
    // A report field of HTML text (text interpretation 3) in the page formats: RichHtmlLayout draws it onto the page
    // renderer's graphics, so the page holds its texts ("world" in the bold font), not the markup.
    public class HtmlFieldPageTests
    {
        private static Engine HtmlReport(string format)
        {
            var engine = RenderDataCache.createEmptyEngine(format);
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("T", "T");
            table.addColumn("html", Field.STRING, null);
            var field = engine.getArea(Engine.DETAILS).getSection(0).addFieldElement(table.getDatabaseField("html"), 0, 0, 3000, 60);
            field.setTextInterpretation(3);
            field.setCanGrow(true);
            engine.setData(new[] { "T.html" }, new object[][] { new object[] { "<style>p { margin: 0 }</style><p>Hello <b>world</b></p>" } });
            return ReportRun.Render(engine);
        }

        [Fact]
        public void HtmlFieldIsDrawnAsTextInTheJavaFormat()
        {
            var page = new DrawnTexts { data = HtmlReport("java").getPageData(1) };
            page.Read();

            Assert.Empty(ReportRun.Texts(page.data)); // no text run of the markup (token 31)
            Assert.Equal(new[] { "Hello", "world" }, page.texts.Select(t => t.text.Trim()));
            Assert.Equal(new[] { 0, 1 }, page.texts.Select(t => page.runs[t.font].style & 1));
        }

        // The texts the pdf page's content stream shows: literal strings, or (in an embedded font) glyph codes read
        // back through the font's ToUnicode map.
        [Fact]
        public void HtmlFieldIsDrawnAsTextInThePdf()
        {
            var engine = HtmlReport("pdf");
            var file = new MemoryStream(); // the output's parts, in order, are the file
            for (int part = 1; part <= engine.getPageCount(); part++) file.Write(engine.getPageData(part));
            var pdf = Encoding.Latin1.GetString(file.ToArray());
            string Obj(string within, string key) =>
                pdf.Substring(Regex.Match(pdf, "(?m)^" + Regex.Match(within, key + @" (\d+) 0 R").Groups[1].Value + " 0 obj").Index).Split("endobj")[0];
            string Inflate(string obj)
            {
                int length = int.Parse(Regex.Match(obj, @"/Length (\d+)").Groups[1].Value), start = obj.IndexOf("stream\n") + 7;
                using var inflater = new ZLibStream(new MemoryStream(Encoding.Latin1.GetBytes(obj.Substring(start, length))), CompressionMode.Decompress);
                return new StreamReader(inflater, Encoding.Latin1).ReadToEnd();
            }
            string Shown(string font, string text)
            {
                if (text[0] == '(') return text.Substring(1, text.Length - 2);
                var ranges = Regex.Matches(Inflate(Obj(Obj(pdf, "/" + font), "/ToUnicode")), @"<(\w+)><(\w+)><(\w+)>")
                    .Select(m => m.Groups.Values.Skip(1).Select(g => System.Convert.ToInt32(g.Value, 16)).ToArray()).ToList();
                return string.Concat(Regex.Matches(text, @"\w{4}").Select(m => System.Convert.ToInt32(m.Value, 16))
                    .Select(code => (char)ranges.Where(r => r[0] <= code && code <= r[1]).Select(r => r[2] + code - r[0]).First()));
            }

            var texts = Regex.Matches(Inflate(Obj(pdf, "/Contents")), @"/(F\d+) [\d.]+ Tf[^(<]*(\(.*?\)|<\w*>) Tj");
            Assert.Equal(new[] { "Hello", "world" }, texts.Select(m => Shown(m.Groups[1].Value, m.Groups[2].Value).Trim()));
        }

        // Text drawn through the page's graphics (token 110) with the font run selected for it (token 16), and the
        // font runs (token 10: records of name, style, size, font id, glyph count).
        private sealed class DrawnTexts : cytanor.viewer.TokenReader
        {
            internal readonly List<(string text, int font)> texts = new List<(string, int)>();
            internal readonly List<(string name, int style)> runs = new List<(string, int)>();
            private int font;

            internal void Read() => readTokens();

            protected internal override bool load(int token)
            {
                if (token == 16) font = readInt();
                if (token == 110)
                {
                    readFloat(); readFloat(); readFloat();
                    texts.Add((readString(), font));
                }
                while (token == 10 && offset < oldOffset + tokenSize)
                {
                    readInt(); readInt();
                    runs.Add((readString(), readInt()));
                    readInt(); readInt(); readInt();
                }
                return true;
            }
        }
    }
}
