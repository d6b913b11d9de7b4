using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace tests.spreadsheet
{
    // The sales report (header text, rows Alpha 12, Beta 30, Gamma 7) exported as xlsx, ods and xls, read back cell by cell.
    public class SpreadsheetExportTests
    {
        private static byte[] Export(string format) =>
            System.Text.Encoding.Latin1.GetBytes(ReportRun.File(ReportRun.Render(tests.render.RenderTests.SalesReport(format))));

        private static readonly string[] Names = { "Alpha", "Beta", "Gamma" };
        private static readonly double[] Amounts = { 12, 30, 7 };

        // Every part is well-formed, every relationship target and content type override is a part of the package, and
        // the sheet holds the header and the rows: names as inline text, amounts as numbers.
        [Fact]
        public void XlsxPartsAreCompleteAndTheSheetHoldsTheRows()
        {
            using var zip = new ZipArchive(new MemoryStream(Export("xlsx")));
            var parts = zip.Entries.ToDictionary(e => e.FullName, e => XDocument.Load(e.Open()));
            XNamespace rel = "http://schemas.openxmlformats.org/package/2006/relationships", ct = "http://schemas.openxmlformats.org/package/2006/content-types";
            foreach (var (name, doc) in parts.Where(p => p.Key.EndsWith(".rels")))
            {
                var folder = Path.GetDirectoryName(Path.GetDirectoryName(name));
                foreach (var r in doc.Descendants(rel + "Relationship").Where(r => (string)r.Attribute("TargetMode") != "External"))
                    Assert.Contains(Path.GetRelativePath(".", Path.Combine(folder, (string)r.Attribute("Target"))), parts.Keys);
            }
            foreach (var o in parts["[Content_Types].xml"].Descendants(ct + "Override"))
                Assert.Contains(((string)o.Attribute("PartName")).Substring(1), parts.Keys);

            XNamespace m = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            var cells = parts["xl/worksheets/sheet1.xml"].Descendants(m + "c").Where(c => c.HasElements).ToList();
            Assert.Equal("Sales report", cells[0].Value);
            Assert.Equal(Names, cells.Where(c => (string)c.Attribute("t") == "inlineStr").Skip(1).Select(c => c.Value));
            Assert.Equal(Amounts, cells.Where(c => c.Attribute("t") == null).Select(c => double.Parse(c.Element(m + "v").Value, System.Globalization.CultureInfo.InvariantCulture)));
        }

        // With firstgroupassheets each region gets a sheet named after it; two regions alike in their first 25 characters
        // still get sheet names of their own, and the characters a sheet name may not hold are left out of a region's.
        [Theory]
        [InlineData("Northern Hemisphere Sales East", "Northern Hemisphere Sales West")]
        [InlineData("East", "North/West: [A]?")]
        public void XlsxGroupSheetsHaveDistinctNames(string region1, string region2)
        {
            var (engine, _, _) = tests.render.RenderTests.OrdersReport("xlsx");
            engine.setData(new[] { "Orders.region", "Orders.product", "Orders.amount" }, new object[][] {
                new object[] { region1, "Widget", java.lang.Double.valueOf(40) }, new object[] { region2, "Gadget", java.lang.Double.valueOf(25) } });
            var props = new java.util.Properties();
            props.setProperty("firstgroupassheets", "true");
            engine.setUserProperties(props);
            using var zip = new ZipArchive(new MemoryStream(System.Text.Encoding.Latin1.GetBytes(ReportRun.File(ReportRun.Render(engine)))));
            XNamespace m = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            var names = XDocument.Load(zip.GetEntry("xl/workbook.xml").Open()).Descendants(m + "sheet").Select(s => (string)s.Attribute("name")).ToList();
            Assert.Equal(3, names.Distinct(StringComparer.OrdinalIgnoreCase).Count());
            Assert.All(names, n => Assert.Equal(-1, n.IndexOfAny(@":\/?*[]".ToCharArray())));
        }

        // content.xml is well-formed (the body is not spliced into the styles) and its cells carry the values.
        [Fact]
        public void OdsContentHoldsTheHeaderAndTheRows()
        {
            using var zip = new ZipArchive(new MemoryStream(Export("ods")));
            var content = XDocument.Load(zip.GetEntry("content.xml").Open());
            XNamespace table = "urn:oasis:names:tc:opendocument:xmlns:table:1.0", office = "urn:oasis:names:tc:opendocument:xmlns:office:1.0";
            var cells = content.Descendants(table + "table-cell").Where(c => c.Attribute(office + "value-type") != null).ToList();
            Assert.Equal(new[] { "Sales report" }.Concat(Names), cells.Where(c => (string)c.Attribute(office + "value-type") == "string").Select(c => c.Value));
            Assert.Equal(Amounts, cells.Where(c => (string)c.Attribute(office + "value-type") == "float").Select(c => (double)c.Attribute(office + "value")));
        }

        // styles.xml: each master page holds its header, left header, footer and left footer side by side.
        [Fact]
        public void OdsMasterPagesHoldTheirHeadersAndFooters()
        {
            using var zip = new ZipArchive(new MemoryStream(Export("ods")));
            XNamespace style = "urn:oasis:names:tc:opendocument:xmlns:style:1.0";
            var pages = XDocument.Load(zip.GetEntry("styles.xml").Open()).Descendants(style + "master-page").ToList();
            Assert.Equal(new[] { "Default", "Report" }, pages.Select(p => (string)p.Attribute(style + "name")));
            foreach (var page in pages)
                Assert.Equal(new[] { "header", "header-left", "footer", "footer-left" }, page.Elements().Select(e => e.Name.LocalName));
        }

        // A cell distribution that places text boxes late (linebreak) still exports a field whose value is blank.
        [Fact]
        public void OdsWithLateTextBoxesTakesABlankField()
        {
            var engine = tests.render.RenderTests.SalesReport("ods");
            engine.setData(new[] { "Sales.name", "Sales.amount" }, new object[][] {
                new object[] { "Alpha", java.lang.Integer.valueOf(12) }, new object[] { " ", java.lang.Integer.valueOf(30) }, new object[] { "Gamma", java.lang.Integer.valueOf(7) } });
            var props = new java.util.Properties();
            props.setProperty("celldistribution", "linebreak");
            engine.setUserProperties(props);
            using var zip = new ZipArchive(new MemoryStream(System.Text.Encoding.Latin1.GetBytes(ReportRun.File(ReportRun.Render(engine)))));
            XNamespace table = "urn:oasis:names:tc:opendocument:xmlns:table:1.0";
            var cells = XDocument.Load(zip.GetEntry("content.xml").Open()).Descendants(table + "table-cell").Select(c => c.Value).Where(v => v.Trim() != "");
            Assert.Equal(new[] { "Sales report", "Alpha", "12", "30", "Gamma", "7" }, cells);
        }

        // The workbook stream (sector 0 of the compound file) holds the header and names as labels, the amounts as numbers.
        [Fact]
        public void XlsHoldsLabelsAndNumbers()
        {
            var (labels, numbers) = ReadXls(Export("xls"));
            Assert.Equal(new[] { "Sales report" }.Concat(Names), labels);
            Assert.Equal(Amounts, numbers);
        }

        // Amounts 1.25, 2.5, 3.75 in a custom format (2 places, rounding -2): each cell holds the amount the text shows. An
        // xls cell follows the format type: the default (the locale's #,##0.###) keeps the amounts too. A custom format
        // with nothing else set (null) takes the field's own defaults (2 places, rounding -2, leading zero): 0.50, 3.75.
        [Theory]
        [InlineData("xlsx", true)]
        [InlineData("ods", true)]
        [InlineData("ods", null)]
        [InlineData("xls", true)]
        [InlineData("xls", false)]
        public void CellsHoldTheAmountsAsTheirTextsRoundThem(string format, bool? custom)
        {
            var engine = tests.render.NumberTextTests.AmountsReport(format, 3, custom == true);
            double[] expected = { 1.25, 2.5, 3.75 };
            if (custom == null)
            {
                ((cytanor.report.FieldElement)engine.getArea(cytanor.report.Engine.DETAILS).getSection(0).getElements()[1]).setNumberFormatType(2);
                expected = new[] { 0.5, 3.75 };
                engine.setData(new[] { "Sales.name", "Sales.amount" }, expected.Select(a => new object[] { "Row", java.lang.Double.valueOf(a) }).ToArray());
            }
            var data = System.Text.Encoding.Latin1.GetBytes(ReportRun.File(ReportRun.Render(engine)));
            if (format == "xls")
            {
                Assert.Equal(expected, ReadXls(data).numbers);
                return;
            }
            using var zip = new ZipArchive(new MemoryStream(data));
            if (format == "xlsx")
            {
                XNamespace m = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
                var cells = XDocument.Load(zip.GetEntry("xl/worksheets/sheet1.xml").Open()).Descendants(m + "c").Where(c => c.HasElements && c.Attribute("t") == null);
                Assert.Equal(expected, cells.Select(c => double.Parse(c.Element(m + "v").Value, System.Globalization.CultureInfo.InvariantCulture)));
                return;
            }
            XNamespace table = "urn:oasis:names:tc:opendocument:xmlns:table:1.0", office = "urn:oasis:names:tc:opendocument:xmlns:office:1.0";
            var floats = XDocument.Load(zip.GetEntry("content.xml").Open()).Descendants(table + "table-cell").Where(c => (string)c.Attribute(office + "value-type") == "float").ToList();
            Assert.Equal(expected, floats.Select(c => (double)c.Attribute(office + "value")));
            Assert.Equal(expected.Select(a => a.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)), floats.Select(c => c.Value));
        }

        // A custom format with a fixed currency symbol (minus-sign negatives, zero shown as 0, leading zero, 2 places)
        // gives the xlsx amount cells a format code of their own that shows the "$".
        [Fact]
        public void XlsxCurrencyFormatKeepsTheSymbol()
        {
            var engine = tests.render.NumberTextTests.AmountsReport("xlsx", 3, true);
            var amount = (cytanor.report.FieldElement)engine.getArea(cytanor.report.Engine.DETAILS).getSection(0).getElements()[1];
            amount.setCurrencySymbolType(cytanor.report.ValueProperties.FIXED_SYMBOL);
            amount.setZeroValueString("0");
            using var zip = new ZipArchive(new MemoryStream(System.Text.Encoding.Latin1.GetBytes(ReportRun.File(ReportRun.Render(engine)))));
            XNamespace m = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            var styles = XDocument.Load(zip.GetEntry("xl/styles.xml").Open());
            var cell = XDocument.Load(zip.GetEntry("xl/worksheets/sheet1.xml").Open()).Descendants(m + "c").First(c => c.HasElements && c.Attribute("t") == null);
            var format = (string)styles.Descendants(m + "cellXfs").Elements(m + "xf").ElementAt((int)cell.Attribute("s")).Attribute("numFmtId");
            Assert.Contains("\"$\"", (string)styles.Descendants(m + "numFmt").FirstOrDefault(f => (string)f.Attribute("numFmtId") == format)?.Attribute("formatCode"));
        }

        // A workbook stream shorter than 4096 bytes, in the directory as the xls export builds it (root, then
        // "Workbook"), goes into the mini stream and reads back whole through the file's tables.
        [Fact]
        public void SmallWorkbookStreamReadsBackFromTheMiniStream()
        {
            var workbook = new cytanor.shared.utils.MemoryStream();
            byte[] bytes = Enumerable.Range(0, 1000).Select(i => (byte)(i * 7)).ToArray();
            workbook.write(bytes, 0, bytes.Length);
            var root = new cytanor.report.DirectoryEntry("Root Entry", null, 0, 5);
            root.ChildId = 1;
            var entries = new java.util.ArrayList();
            entries.add(root);
            entries.add(new cytanor.report.DirectoryEntry("Workbook", workbook, 1, 2));

            byte[] file = new cytanor.report.OleDocumentBuilder(1, entries).GetDocumentStream().toByteArray();

            int Int(int at) => BitConverter.ToInt32(file, at);
            var fat = Enumerable.Range(0, Int(44)).SelectMany(i => Enumerable.Range(0, 128).Select(k => Int((Int(76 + 4 * i) + 1) * 512 + 4 * k))).ToArray();
            IEnumerable<int> Chain(int start) { for (int s = start; s >= 0; s = fat[s]) yield return s; }
            byte[] Read(int start) => Chain(start).SelectMany(s => file.Skip((s + 1) * 512).Take(512)).ToArray();
            byte[] directory = Read(Int(48)), miniStream = Read(BitConverter.ToInt32(directory, 116)), miniFat = Read(Int(60));
            int start = BitConverter.ToInt32(directory, 128 + 116), size = BitConverter.ToInt32(directory, 128 + 120);
            var data = new List<byte>();
            for (int s = start; s >= 0; s = BitConverter.ToInt32(miniFat, 4 * s))
                data.AddRange(miniStream.Skip(s * 64).Take(64));
            Assert.Equal(bytes, data.Take(size));
            Assert.Equal(bytes.Length, size);
        }

        // The labels and numbers of an xls file's workbook stream, in order.
        private static (List<string> labels, List<double> numbers) ReadXls(byte[] data)
        {
            var sst = new List<string>();
            var labels = new List<string>();
            var numbers = new List<double>();
            int eofs = 0;
            for (int pos = 512; eofs < 2; )
            {
                int type = BitConverter.ToUInt16(data, pos), length = BitConverter.ToUInt16(data, pos + 2), body = pos + 4;
                pos = body + length;
                switch (type)
                {
                    case 0x0A: eofs++; break;
                    case 0xFC: // SST: total, unique, then strings (2-byte length, flags byte, 8-bit characters)
                        for (int at = body + 8, n = 0; n < BitConverter.ToInt32(data, body + 4); n++, at += 3 + BitConverter.ToUInt16(data, at))
                            sst.Add(System.Text.Encoding.Latin1.GetString(data, at + 3, BitConverter.ToUInt16(data, at)));
                        break;
                    case 0xFD: labels.Add(sst[BitConverter.ToInt32(data, body + 6)]); break; // LABELSST
                    case 0x204: labels.Add(System.Text.Encoding.Latin1.GetString(data, body + 9, BitConverter.ToUInt16(data, body + 6))); break; // LABEL
                    case 0x203: numbers.Add(BitConverter.ToDouble(data, body + 6)); break; // NUMBER
                    case 0x27E: // RK: bit 0 divides by 100, bit 1 marks a 30-bit integer, else the high bits of a double
                        int rk = BitConverter.ToInt32(data, body + 6);
                        double value = (rk & 2) != 0 ? rk >> 2 : BitConverter.Int64BitsToDouble((long)(rk & ~3) << 32);
                        numbers.Add((rk & 1) != 0 ? value / 100 : value);
                        break;
                }
            }
            return (labels, numbers);
        }
    }
}
