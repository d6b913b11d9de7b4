using System.Linq;
using cytanor.report;
using SkiaSharp;
using Xunit;

namespace tests.render
{
    // The report of RenderTests with a line under its header and the page number in the page footer, exported as
    // images (drawn by the viewer's Graphics2DRenderer onto a BufferedImage), as svg and in the viewer's java format.
    public class ImageExportTests
    {
        private static readonly string[] Texts = { "Sales report", "Alpha", "12", "Beta", "30", "Gamma", "7", "1" };

        private static byte[] Page(string format)
        {
            var engine = RenderTests.SalesReport(format);
            engine.getArea(Engine.REPORT_HEADER).getSection(0).addHorizontalLine(0, 450, 6000);
            engine.getArea(Engine.PAGE_FOOTER).getSection(0).addFieldElement(engine.getFields().getSpecialField(SpecialField.PAGE_NUMBER), 0, 0, 2000, 300);
            return ReportRun.Render(engine).getPageData(1);
        }

        // Dark opaque pixels in a band given in twips from the page's 1-inch margins (15 twips a pixel at 96 dpi).
        private static int Ink(SKBitmap page, int left, int top, int right, int bottom)
        {
            int n = 0;
            for (int y = (1440 + top) / 15; y < (1440 + bottom) / 15; y++)
                for (int x = (1440 + left) / 15; x < (1440 + right) / 15; x++)
                {
                    var c = page.GetPixel(x, y);
                    if (c.Alpha > 128 && c.Red + c.Green + c.Blue < 384) n++;
                }
            return n;
        }

        [Theory]
        [InlineData("png")]
        [InlineData("jpg")]
        [InlineData("gif")]
        [InlineData("bmp")]
        public void ImagesDrawTheTextsLineAndPageNumberInTheirBands(string format)
        {
            using var page = SKBitmap.Decode(Page(format));
            Assert.Equal((816, 1056), (page.Width, page.Height));
            Assert.True(Ink(page, 0, 0, 6000, 400) > 100);      // the header text
            Assert.True(Ink(page, 0, 440, 6000, 480) >= 390);   // the line, 6000 twips (400 pixels) long at 450
            foreach (int top in new[] { 825, 1200, 1575 })      // the rows (sections of 375), name and amount
                Assert.True(Ink(page, 0, top, 3000, top + 300) > 40 && Ink(page, 3200, top, 5200, top + 300) > 10);
            Assert.True(Ink(page, 0, 12585, 2000, 12885) > 5); // the page number: the footer section ends the 12960 printable
            Assert.Equal(0, Ink(page, 0, 2000, 10800, 12400));  // nothing between
        }

        // A background with some transparency (white at alpha 191: report colours keep alpha inverted in the top byte)
        // stays translucent in a png, which has an alpha channel.
        [Fact]
        public void PngKeepsATranslucentBackground()
        {
            var engine = RenderTests.SalesReport("png");
            var props = new java.util.Properties();
            props.setProperty("background", "0x40FFFFFF");
            engine.setUserProperties(props);
            using var page = SKBitmap.Decode(ReportRun.Render(engine).getPageData(1));
            Assert.Equal(new SKColor(255, 255, 255, 191), page.GetPixel(10, 10));
        }

        [Fact]
        public void SvgAndJavaPagesHoldTheTexts()
        {
            var svg = System.Xml.Linq.XDocument.Load(new System.IO.MemoryStream(Page("svg")));
            Assert.Equal(Texts, svg.Descendants().Where(e => e.Name.LocalName == "text").Select(e => e.Value));
            Assert.Single(svg.Descendants(), e => e.Name.LocalName == "line");

            var java = Page("java");
            var reader = new cytanor.viewer.archive.PageReader(java);
            reader.readTokens();
            Assert.Null(reader.getError());
            Assert.False(reader.isPromptRequest());
            Assert.NotNull(reader.getCCVersion());
            Assert.Equal(Texts, ReportRun.Texts(java).Select(t => t.text));
        }

        // A character outside the BMP (an emoji) is one character reference in the svg page, which XML parsers read.
        [Fact]
        public void SvgPagesKeepCharactersOutsideTheBmp()
        {
            var engine = RenderTests.SalesReport("svg");
            engine.getArea(Engine.REPORT_FOOTER).getSection(0).addText(0, 0, 6000, 400).addParagraph().addTextPart("Total \U0001F600");
            var svg = System.Xml.Linq.XDocument.Load(new System.IO.MemoryStream(ReportRun.Render(engine).getPageData(1)));
            Assert.Contains("\U0001F600", string.Concat(svg.Descendants().Where(e => e.Name.LocalName == "text").Select(e => e.Value)));
        }
    }
}
