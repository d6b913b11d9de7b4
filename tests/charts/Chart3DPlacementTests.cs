/*
 * Renders a report whose header holds a title text and a 3-D bar chart of order amounts summed per
 * region, once as a java page and once as a png, and checks that the chart's texts are present and
 * that its drawn pixels fill the element's rectangle. The other two tests build the 3-D plot
 * straight from a category dataset: one checks its value range for values that are all negative,
 * and the other checks where the octagon style puts the caps of its bars. Each call to Page builds
 * and renders a new engine, so the first test renders the report twice.
 */
using System.Collections.Generic;
using cytanor.report;
using cytanor.report.chart.dataset;
using cytanor.report.chart.plot;
using SkiaSharp;
using Xunit;

namespace tests.charts
{
    // A 3-D bar chart (drawn by the product's own 3-D code, recorded and replayed at its element) below a header,
    // with the report's default margins (1 inch): read back from the png (15 twips a pixel) and the java page.
    public class Chart3DPlacementTests
    {
        /// <summary>
        /// Twips measured from the printable area's corner; the page adds a 1440-twip margin. At 15
        /// twips a pixel the element spans pixels 196 to 596 across ((1440+1500)/15 and
        /// (1440+7500)/15) and 136 to 402 down, since 6040/15 truncates.
        /// </summary>
        private const int X = 1500, Y = 600, Width = 6000, Height = 4000;

        private static byte[] Page(string format)
        {
            var engine = RenderDataCache.createEmptyEngine(format);
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("Orders", "Orders");
            table.addColumn("region", Field.STRING, null);
            table.addColumn("product", Field.STRING, null);
            table.addColumn("amount", Field.NUMBER, null);
            // Summed per region, these rows give East 60.5, West 37 and North 38, so the chart has
            // three bars.
            engine.setData(new[] { "Orders.region", "Orders.product", "Orders.amount" }, new object[][] {
                new object[] { "East", "Widget", new java.lang.Double(40) }, new object[] { "West", "Gadget", new java.lang.Double(25) },
                new object[] { "East", "Gadget", new java.lang.Double(15.5) }, new object[] { "North", "Widget", new java.lang.Double(8) },
                new object[] { "West", "Widget", new java.lang.Double(12) }, new object[] { "North", "Gadget", new java.lang.Double(30) },
                new object[] { "East", "Widget", new java.lang.Double(5) } });
            var header = engine.getArea(Engine.REPORT_HEADER).getSection(0);
            header.addText(0, 0, 6000, 400).addParagraph().addTextPart("Orders");
            // The chart starts at Y 600, below the title text, which ends at 400.
            var chart = header.addChart2(Chart3DStyle.BAR, X, Y, Width, Height);
            var dataset = new OneGroupDataset(chart);
            dataset.addDataField(0, table.getDatabaseField("amount"), null, 0);
            dataset.setCategoryGroup(table.getDatabaseField("region"));
            ((StandardPlot)chart.getPlot()).setDataset(dataset);
            // Render returns only after the render job finishes, so the page data and the error
            // message are final at this point.
            ReportRun.Render(engine);
            Assert.Null(engine.getErrorMsg());
            return engine.getPageData(1);
        }

        private sealed class ChartTexts : cytanor.viewer.TokenReader
        {
            internal readonly List<string> texts = new List<string>();

            protected internal override bool load(int token)
            {
                // Every token other than 110 is passed to the base reader, and token 0 is counted
                // as read without it.
                if (token != 110) return token == 0 || base.load(token);
                // The three floats before each text are skipped, and only the string is kept.
                readFloat(); readFloat(); readFloat(); texts.Add(readString());
                return true;
            }
        }

        [Fact]
        public void ChartIsDrawnWholeInsideItsElement()
        {
            var java = new ChartTexts { data = Page("java") };
            java.readTokens();
            foreach (var text in new[] { "East", "North", "West", "region", "Sum Orders.amount" }) Assert.Contains(text, java.texts);

            // The bounds of the drawn pixels below the header's text, against the element's rectangle in pixels.
            using var page = SKBitmap.Decode(Page("png"));
            // The bounds start inverted, so the first dark pixel sets all four; if no pixel is
            // dark, right stays at -1 and the assertions fail.
            int left = page.Width, top = page.Height, right = -1, bottom = -1;
            // Scanning starts at pixel row 122, (1440+400)/15, which skips the top margin and the
            // title text.
            for (int y = (1440 + 400) / 15; y < page.Height; y++)
                for (int x = 0; x < page.Width; x++)
                {
                    var c = page.GetPixel(x, y);
                    // Transparent pixels and near-white ones (a channel sum above 750 out of 765)
                    // count as background.
                    if (c.Alpha == 0 || c.Red + c.Green + c.Blue > 750) continue;
                    left = System.Math.Min(left, x); right = System.Math.Max(right, x);
                    top = System.Math.Min(top, y); bottom = System.Math.Max(bottom, y);
                }
            int elementLeft = (1440 + X) / 15, elementTop = (1440 + Y) / 15;
            int elementRight = (1440 + X + Width) / 15, elementBottom = (1440 + Y + Height) / 15;
            // Each edge may fall up to 20 pixels (300 twips) inside the element but never outside
            // it.
            Assert.InRange(left, elementLeft, elementLeft + 20);
            Assert.InRange(top, elementTop, elementTop + 20);
            Assert.InRange(right, elementRight - 20, elementRight);
            Assert.InRange(bottom, elementBottom - 20, elementBottom);
        }

        [Fact]
        public void RangeOfNegativeValuesHoldsTheHighest()
        {
            // The 3-D plot as the chart builder makes it, from a category dataset whose values are all below zero.
            var data = new cytanor.jfree.data.category.DefaultCategoryDataset();
            data.addValue(-8.0, "Sum Orders.amount", "East");
            data.addValue(-40.0, "Sum Orders.amount", "West");
            var range = new cytanor.chart3d.Plot3D(data).getRange();
            // With values of -8 and -40 the range stays anchored at zero at the top, and its lower
            // bound comes out at -50.
            Assert.Equal(-50.0, range.getLowerBound());
            Assert.Equal(0.0, range.getUpperBound());
        }

        [Fact]
        public void OctagonCapsStandAtTheCentresOfTheBarEnds()
        {
            // One series of three categories: each bar is narrower (X) than deep (Z), as the octagon style builds it.
            var data = new cytanor.jfree.data.category.DefaultCategoryDataset();
            foreach (var (region, amount) in new[] { ("East", 40.0), ("West", 25.0), ("North", 8.0) })
                data.addValue(amount, "Sum Orders.amount", region);
            var plot = new cytanor.chart3d.Plot3D(data);
            // Cylinder2 is the style that builds octagonal bars.
            plot.setChartStyle(cytanor.chart3d.ChartStyle.Cylinder2);
            var renderer = new cytanor.chart3d.geom.Chart3DRenderer();
            var view = new cytanor.chart3d.PlotView(plot, new java.awt.geom.Rectangle2D.Double(0, 0, 400, 300));
            var painter = (cytanor.chart3d.painter.SurfacePainterBase)cytanor.chart3d.painter.PainterFactory2.CreatePainter(plot.getChartStyle());
            // One bar is built for each category, which makes three bars here.
            var bars = cytanor.chart3d.painter.PainterFactory2.BuildBarShapes(renderer, plot);
            Assert.Equal(3, bars.size());
            for (int i = 0; i < bars.size(); i++)
            {
                var bar = (cytanor.chart3d.geom.Bar3D)bars.get(i);
                var faces = painter.BuildFaces(bar, renderer, view);
                // The eight sides, then the cap at the bar's base and the cap at its top.
                foreach (var (cap, centre) in new[] { (faces[8], bar.GetBottomCenter()), (faces[9], bar.GetTopCenter()) })
                {
                    // The positions are compared to 9 decimal places.
                    Assert.Equal(centre.X(), cap.GetPosition().X(), 9);
                    Assert.Equal(centre.Y(), cap.GetPosition().Y(), 9);
                    Assert.Equal(centre.Z(), cap.GetPosition().Z(), 9);
                }
            }
        }
    }
}
