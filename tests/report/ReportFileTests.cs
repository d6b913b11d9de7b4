/*
 * Builds reports in code, writes each to a temporary file with RenderDataCache.saveEngine, reads
 * it back with loadEngine and compares settings, the unpacked content.xml or the rendered texts
 * before and after. Each test makes its own temp files with Path.GetTempFileName and deletes them
 * in a finally block, so a failing assertion still removes them. The shared Columns and Rows feed
 * only the Texts helper; the subreport and crosstab tests call setData with their own tables.
 * ReportRun turns a render into the "|"-joined string the text assertions compare.
 */
using System.Linq;
using cytanor.report;
using Xunit;

namespace tests.report
{
    // A report made through the API (a table source, a group by region with a sum in its footer, a formula field),
    // saved with the engine's writer as a zipped package and loaded back: the loaded report writes the same
    // content.xml (fields, groups, summaries, formulas, elements) and renders the same texts as before saving.
    public class ReportFileTests
    {
        /// <summary>
        /// Names are qualified by the table source "Sales" and follow the order of each row's
        /// values in Rows.
        /// </summary>
        private static readonly string[] Columns = { "Sales.region", "Sales.amount", "Sales.note" };
        /// <summary>
        /// Two North rows and one South row, so grouping by region gives North 10 and 5 (sum 15)
        /// and South 7 (sum 7); amounts are boxed as java Integer.
        /// </summary>
        private static readonly object[][] Rows = {
            new object[] { "North", java.lang.Integer.valueOf(10), "a" }, new object[] { "North", java.lang.Integer.valueOf(5), "b" },
            new object[] { "South", java.lang.Integer.valueOf(7), "c" } };

        /// <summary>
        /// Reads content.xml out of the saved package and splits on white space (a null separator
        /// array means any white space), then rejoins with single spaces, so Contains and equality
        /// checks don't depend on line breaks or indentation.
        /// </summary>
        private static string Content(java.io.File file) =>
            string.Join(" ", System.Text.Encoding.UTF8.GetString(new cytanor.report.parser.RFReader(new java.io.FileInputStream(file)).getContent())
                .Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries));

        /// <summary>
        /// Data must be set before rendering; the last round-trip test calls this on both the
        /// loaded and the original engine, so both get the same three rows.
        /// </summary>
        private static string Texts(Engine engine)
        {
            engine.setData(Columns, Rows);
            return ReportRun.AllTexts(ReportRun.Render(engine));
        }

        // A field element's font and value settings come back from the saved package.
        [Fact]
        public void FieldElementKeepsItsFontAndValueSettings()
        {
            var engine = RenderDataCache.createEmptyEngine("java");
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("Sales", "Sales");
            table.addColumn("amount", Field.NUMBER, null);
            var saved = engine.getArea(Engine.DETAILS).getSection(0).addFieldElement(table.getDatabaseField("amount"), 0, 0, 2000, 300);
            // Each value set here is read back by the settings tuple below, so every one of them
            // has to survive the save.
            saved.setBold(true);
            saved.setFontColor(0xff0000);
            saved.setNumberFormatType(ValueProperties.USE_CUSTOM_FORMAT);
            saved.setNDecimalPlaces(3);
            saved.setRounding(-2);
            saved.setDateFormatType(2);
            saved.setCurrencySymbol("EUR");
            // GetTempFileName creates an empty file, which saveEngine then writes the package
            // into.
            var file = new java.io.File(System.IO.Path.GetTempFileName());
            try
            {
                RenderDataCache.saveEngine(file, engine);
                // The field is the only element of the details section, so it is element 0 after
                // loading.
                var loaded = (FieldElement)RenderDataCache.loadEngine(file, "java").getArea(Engine.DETAILS).getSection(0).getElements()[0];
                // A tuple of seven getters boxed to object; value tuples compare field by field,
                // so losing any single setting fails the Equal.
                System.Func<FieldElement, object> settings = e => (e.isBold(), e.getFontColor(), e.getNumberFormatType(), e.getNDecimalPlaces(),
                    e.getRounding(), e.getDateFormatType(), e.getCurrencySymbol());
                Assert.Equal(settings(saved), settings(loaded));
            }
            finally
            {
                file.delete();
            }
        }

        // A field element whose borders are left open on a page break keeps that setting in the saved package.
        [Fact]
        public void FieldElementKeepsItsOpenBorderOnPageBreak()
        {
            var engine = RenderDataCache.createEmptyEngine("java");
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("Sales", "Sales");
            table.addColumn("amount", Field.NUMBER, null);
            var saved = engine.getArea(Engine.DETAILS).getSection(0).addFieldElement(table.getDatabaseField("amount"), 0, 0, 2000, 300);
            // The loaded element must report false, the value set here.
            saved.setCloseBorderOnPageBreak(false);
            var file = new java.io.File(System.IO.Path.GetTempFileName());
            try
            {
                RenderDataCache.saveEngine(file, engine);
                var loaded = (FieldElement)RenderDataCache.loadEngine(file, "java").getArea(Engine.DETAILS).getSection(0).getElements()[0];
                Assert.False(loaded.isCloseBorderOnPageBreak());
            }
            finally
            {
                file.delete();
            }
        }

        // The sales report with a subreport in its report footer (its own table Stock, the field part in its details):
        // saved and loaded, it keeps the subreport's report and its element's settings, and prints the same rows.
        [Fact]
        public void SavedSubreportLoadsBackWithItsReportAndRendersItsRows()
        {
            string[] stock = { "Stock.part" };
            object[][] parts = { new object[] { "Bolts" }, new object[] { "Nuts" } };
            var engine = tests.render.RenderTests.SalesReport("java");
            // The subreport element sits in the report footer below the title row at y 400;
            // getEngine gives the subreport its own engine with its own tables.
            var sub = engine.getArea(Engine.REPORT_FOOTER).getSection(0).addSubreport(0, 400, 8000, 1500).getEngine();
            var table = sub.getDatabaseTables().getDatasource(0).createTableSource("Stock", "Stock");
            table.addColumn("part", Field.STRING, null);
            sub.getArea(Engine.DETAILS).getSection(0).addFieldElement(table.getDatabaseField("part"), 0, 0, 3000, 300);
            // Data is given to the subreport before saving so the unsaved engine can also print
            // its rows for the final comparison.
            sub.setData(stock, parts);
            var file = new java.io.File(System.IO.Path.GetTempFileName());
            try
            {
                RenderDataCache.saveEngine(file, engine);
                var loaded = RenderDataCache.loadEngine(file, "java");

                Assert.Equal(1, loaded.getSubReportCount());
                var loadedSub = loaded.getSubReport(0);
                // Stock has a single column, so column 0 must be named part.
                Assert.Equal("part", loadedSub.getDatabaseTables().getDatasource(0).getTableSource("Stock").getColumnName(0));
                var element = (Subreport)loaded.getArea(Engine.REPORT_FOOTER).getSection(0).getElements()[0];
                // The test sets none of these on the element, so the loaded one must come back
                // able to grow with line style 1 on all four sides.
                Assert.Equal((true, 1, 1, 1, 1), (element.isCanGrow(), element.getLeftLineStyle(), element.getRightLineStyle(), element.getTopLineStyle(), element.getBottomLineStyle()));
                // The loaded main report and its subreport each get their data again before
                // rendering.
                loaded.setData(new[] { "Sales.name", "Sales.amount" }, new object[][] {
                    new object[] { "Alpha", java.lang.Integer.valueOf(12) }, new object[] { "Beta", java.lang.Integer.valueOf(30) }, new object[] { "Gamma", java.lang.Integer.valueOf(7) } });
                loadedSub.setData(stock, parts);
                string texts = ReportRun.AllTexts(ReportRun.Render(loaded));
                // Title first, then name and amount of each of the three detail rows, then the two
                // subreport rows from the report footer.
                Assert.Equal("Sales report|Alpha|12|Beta|30|Gamma|7|Bolts|Nuts", texts);
                // The unsaved engine must print exactly the same texts as the loaded one.
                Assert.Equal(ReportRun.AllTexts(ReportRun.Render(engine)), texts);
            }
            finally
            {
                file.delete();
            }
        }

        // A crosstab on the orders report (rows region, columns product, sum of amount), its cells red and in the custom
        // number format, a field in its corner: saved and loaded, its fields come back with their settings and print the same.
        [Fact]
        public void CrossTabKeepsItsCellSettingsAndRendersTheSame()
        {
            var (engine, table, _) = tests.render.RenderTests.OrdersReport("java");
            var crossTab = engine.getArea(Engine.REPORT_FOOTER).getSection(0).addCrossTab(0, 0, null);
            crossTab.getRows().add(table.getDatabaseField("region"));
            crossTab.getColumns().add(table.getDatabaseField("product"));
            crossTab.getBody().addSummaryField(table.getDatabaseField("amount"), SummaryField.SUM);
            // Every body cell gets red font and the custom number format on its first field
            // element.
            for (int i = 0; i < crossTab.getBody().getCellCount(); i++)
            {
                crossTab.getBody().getCell(i).getFieldElement(0).setFontColor(0xff0000);
                crossTab.getBody().getCell(i).getFieldElement(0).setNumberFormatType(ValueProperties.USE_CUSTOM_FORMAT);
            }
            // The corner field is a formula that yields the string literal "Orders".
            crossTab.getDescriptionSection().addFieldElement(engine.getFields().addFormulaField("corner", "\"Orders\"", 0), 0, 0, 1000, 230);
            var file = new java.io.File(System.IO.Path.GetTempFileName());
            try
            {
                RenderDataCache.saveEngine(file, engine);
                var loaded = RenderDataCache.loadEngine(file, "java");
                // One (bold, colour, format type) tuple per cell, in cell order; bold is not set
                // by the test, so it compares whatever the original cells had.
                System.Func<CrossTabBody, object[]> settings = body => Enumerable.Range(0, body.getCellCount()).Select(i => body.getCell(i).getFieldElement(0))
                    .Select(e => (object)(e.isBold(), e.getFontColor(), e.getNumberFormatType())).ToArray();
                Assert.Equal(settings(crossTab.getBody()), settings(((CrossTab)loaded.getArea(Engine.REPORT_FOOTER).getSection(0).getElements()[0]).getBody()));
                object[] Row(string region, string product, double amount) => new object[] { region, product, java.lang.Double.valueOf(amount) };
                // East: Widget 40 + 5 = 45, Gadget 15.5; West: Gadget 25, Widget 12; North: Widget
                // 8, Gadget 30.
                loaded.setData(new[] { "Orders.region", "Orders.product", "Orders.amount" }, new[] { Row("East", "Widget", 40), Row("East", "Gadget", 15.5),
                    Row("East", "Widget", 5), Row("West", "Gadget", 25), Row("West", "Widget", 12), Row("North", "Widget", 8), Row("North", "Gadget", 30) });
                string texts = ReportRun.AllTexts(ReportRun.Render(loaded));
                // Rows print as East, North, West and, within each, Gadget, Widget, then the row
                // total, all with two decimals: East 15.50 + 45.00 = 60.50, North 30.00 + 8.00 =
                // 38.00, West 25.00 + 12.00 = 37.00.
                Assert.Contains("|East|15.50|45.00|60.50|North|30.00|8.00|38.00|West|25.00|12.00|37.00|", texts);
                Assert.Equal(ReportRun.AllTexts(ReportRun.Render(engine)), texts);
            }
            finally
            {
                file.delete();
            }
        }

        /// <summary>
        /// Saves, loads, and saves the loaded report again; equal content.xml from both files shows
        /// the loader restores everything the writer puts out.
        /// </summary>
        [Fact]
        public void SavedReportLoadsBackWholeAndRendersTheSameTexts()
        {
            var engine = RenderDataCache.createEmptyEngine("java");
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("Sales", "Sales");
            table.addColumn("region", Field.STRING, null);
            table.addColumn("amount", Field.NUMBER, null);
            table.addColumn("note", Field.STRING, null);
            var amount = table.getDatabaseField("amount");
            // The group on region gets its own header and footer areas.
            var group = engine.CreateGroup(table.getDatabaseField("region"));
            group.Header.getSection(0).addFieldElement(engine.getFields().AddGroupNameField(group), 0, 0, 3000, 300);
            // The sum is tied to the group, so it restarts per region: 10 + 5 = 15 for North, 7
            // for South.
            var sum = engine.getFields().addSummaryField(amount, SummaryField.SUM, "total");
            sum.setGroup(group);
            group.Footer.getSection(0).addFieldElement(sum, 3200, 0, 2000, 300);
            var detail = engine.getArea(Engine.DETAILS).getSection(0);
            detail.addFieldElement(amount, 3200, 0, 2000, 300);
            // The formula doubles each amount: 10 gives 20, 5 gives 10, 7 gives 14.
            detail.addFieldElement(engine.getFields().addFormulaField("doubled", "{Sales.amount} * 2", 0), 5400, 0, 2000, 300);
            var file = new java.io.File(System.IO.Path.GetTempFileName());
            var again = new java.io.File(System.IO.Path.GetTempFileName());
            try
            {
                RenderDataCache.saveEngine(file, engine);
                var loaded = RenderDataCache.loadEngine(file, "java");
                RenderDataCache.saveEngine(again, loaded);

                Assert.Equal(1, loaded.getGroupCount());
                Assert.Equal("{Sales.amount} * 2", loaded.getFields().getFormulaField(0).getFormula());
                // The group's field reference is written as a Reference element naming the
                // database field Sales.region.
                Assert.Contains("<Reference name=\"id\" type=\"DatabaseField\" value=\"Sales.region\"/>", Content(file));
                Assert.Equal(Content(file), Content(again));
                string texts = Texts(loaded);
                // Traced through the rows: North header, 10 and 20, 5 and 10, footer 15, then
                // South, 7 and 14, footer 7.
                Assert.Equal("North|10|20|5|10|15|South|7|14|7", texts);
                Assert.Equal(Texts(engine), texts);
            }
            finally
            {
                file.delete();
                again.delete();
            }
        }

        // The fields of the report's list are written with their place in it as id: the second formula has id 1.
        [Fact]
        public void SavedFieldsCarryTheirIndexAsId()
        {
            var engine = RenderDataCache.createEmptyEngine("java");
            engine.getFields().addFormulaField("first", "1", 0);
            engine.getFields().addFormulaField("second", "2", 0);
            var file = new java.io.File(System.IO.Path.GetTempFileName());
            try
            {
                RenderDataCache.saveEngine(file, engine);
                // Only the start of the element is matched, so other attributes may follow the id.
                Assert.Contains("<Field type=\"FormulaField\" id=\"1\"", Content(file));
            }
            finally
            {
                file.delete();
            }
        }

        /// <summary>
        /// Puts one 6000 by 4000 Chart2 of the given style into the report footer of an empty
        /// report, lets setUp configure it, saves and returns the loaded chart; the file is deleted
        /// once the loaded element has been read.
        /// </summary>
        private static Chart2 SavedAndLoadedChart(cytanor.report.chart.plot.ChartStyle style, System.Action<Chart2> setUp)
        {
            var engine = RenderDataCache.createEmptyEngine("java");
            setUp(engine.getArea(Engine.REPORT_FOOTER).getSection(0).addChart2(style, 0, 0, 6000, 4000));
            var file = new java.io.File(System.IO.Path.GetTempFileName());
            try
            {
                RenderDataCache.saveEngine(file, engine);
                return (Chart2)RenderDataCache.loadEngine(file, "java").getArea(Engine.REPORT_FOOTER).getSection(0).getElements()[0];
            }
            finally
            {
                file.delete();
            }
        }

        // A date axis stepped in milliseconds (step unit 1) keeps that unit in the saved report.
        [Fact]
        public void DateAxisKeepsAMillisecondStepWidth()
        {
            // The casts take the LINE_DATE chart's plot as a StandardPlot and its category axis as
            // a ContinuousDateAxis; if either is of another type the cast throws
            // InvalidCastException.
            var loaded = SavedAndLoadedChart(cytanor.report.chart.plot.ContinuousLineStyle.LINE_DATE, chart =>
                ((cytanor.report.chart.axis.ContinuousDateAxis)((cytanor.report.chart.plot.StandardPlot)chart.getPlot()).getCategoryAxis())
                    .setDateStepWidthType(java.lang.Integer.valueOf(cytanor.report.chart.axis.ContinuousDateAxis.STEP_MILLISECOND)));
            var axis = (cytanor.report.chart.axis.ContinuousDateAxis)((cytanor.report.chart.plot.StandardPlot)loaded.getPlot()).getCategoryAxis();
            // The getter returns a java Integer; with ?. a missing value becomes a null int? and
            // fails the Equal instead of throwing.
            Assert.Equal(cytanor.report.chart.axis.ContinuousDateAxis.STEP_MILLISECOND, axis.getDateStepWidthType()?.intValue());
        }
    }
}
