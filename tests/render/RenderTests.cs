using System.Linq;
using cytanor.report;
using Xunit;

namespace tests.render
{
    // Reports made through the engine's API render end to end (the steps of Engine.execute after its licence
    // check, tests/ReportRun.cs), read back from the viewer's java pages.
    public class RenderTests
    {
        // A text in the report header and the fields name and amount of a table source in the detail section.
        internal static Engine SalesReport(string format)
        {
            var engine = RenderDataCache.createEmptyEngine(format);
            engine.getArea(Engine.REPORT_HEADER).getSection(0).addText(0, 0, 6000, 400).addParagraph().addTextPart("Sales report");
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("Sales", "Sales");
            table.addColumn("name", Field.STRING, null);
            table.addColumn("amount", Field.NUMBER, null);
            var detail = engine.getArea(Engine.DETAILS).getSection(0);
            detail.addFieldElement(table.getDatabaseField("name"), 0, 0, 3000, 300);
            detail.addFieldElement(table.getDatabaseField("amount"), 3200, 0, 2000, 300);
            engine.setData(new[] { "Sales.name", "Sales.amount" }, new object[][] {
                new object[] { "Alpha", java.lang.Integer.valueOf(12) }, new object[] { "Beta", java.lang.Integer.valueOf(30) }, new object[] { "Gamma", java.lang.Integer.valueOf(7) } });
            return engine;
        }

        // The orders report: table Orders (region, product, amount) grouped by region, the region's name in the group
        // header and the amount in the details; seven rows, East 60.5, North 38, West 37, total 135.5.
        internal static (Engine engine, TableSource table, Group group) OrdersReport(string format)
        {
            var engine = RenderDataCache.createEmptyEngine(format);
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("Orders", "Orders");
            table.addColumn("region", Field.STRING, null);
            table.addColumn("product", Field.STRING, null);
            table.addColumn("amount", Field.NUMBER, null);
            var group = engine.CreateGroup(table.getDatabaseField("region"));
            group.Header.getSection(0).addFieldElement(engine.getFields().AddGroupNameField(group), 0, 0, 3000, 300);
            engine.getArea(Engine.DETAILS).getSection(0).addFieldElement(table.getDatabaseField("amount"), 3200, 0, 2000, 300);
            object[] Row(string region, string product, double amount) => new object[] { region, product, java.lang.Double.valueOf(amount) };
            engine.setData(new[] { "Orders.region", "Orders.product", "Orders.amount" }, new object[][] {
                Row("East", "Widget", 40), Row("East", "Gadget", 15.5), Row("East", "Widget", 5),
                Row("West", "Gadget", 25), Row("West", "Widget", 12),
                Row("North", "Widget", 8), Row("North", "Gadget", 30) });
            return (engine, table, group);
        }

        [Fact]
        public void ReportRendersItsTextsAndRowsOnALetterPage()
        {
            var engine = ReportRun.Render(SalesReport("java"));
            Assert.Equal(1, engine.getPageCount());
            var texts = ReportRun.Texts(engine.getPageData(1)).Select(t => t.text).ToList();
            Assert.Equal(new[] { "Sales report", "Alpha", "12", "Beta", "30", "Gamma", "7" }, texts);
            Assert.Equal((12240, 15840), ReportRun.PageSize(engine.getPageData(1)));
        }
    
        // A group by region (made by the engine as the parsers' report model has it), its name in the group header,
        // a sum of amount in the group footer, and a formula field beside each row.
        [Fact]
        public void GroupsPrintTheirNamesAndSumsAndFormulasTheirValues()
        {
            var engine = RenderDataCache.createEmptyEngine("java");
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("Sales", "Sales");
            table.addColumn("region", Field.STRING, null);
            table.addColumn("amount", Field.NUMBER, null);
            var amount = table.getDatabaseField("amount");
            var group = engine.CreateGroup(table.getDatabaseField("region"));
            group.Header.getSection(0).addFieldElement(engine.getFields().AddGroupNameField(group), 0, 0, 3000, 300);
            var sum = engine.getFields().addSummaryField(amount, cytanor.report.SummaryField.SUM, "total");
            sum.setGroup(group);
            group.Footer.getSection(0).addFieldElement(sum, 3200, 0, 2000, 300);
            var doubled = engine.getFields().addFormulaField("doubled", "{Sales.amount} * 2", 0);
            var detail = engine.getArea(Engine.DETAILS).getSection(0);
            detail.addFieldElement(amount, 3200, 0, 2000, 300);
            detail.addFieldElement(doubled, 5400, 0, 2000, 300);
            engine.setData(new[] { "Sales.region", "Sales.amount" }, new object[][] {
                new object[] { "North", java.lang.Integer.valueOf(10) }, new object[] { "North", java.lang.Integer.valueOf(5) }, new object[] { "South", java.lang.Integer.valueOf(7) } });

            var texts = ReportRun.Texts(ReportRun.Render(engine).getPageData(1)).Select(t => t.text).ToList();

            Assert.Equal(new[] { "North", "10", "20", "5", "10", "15", "South", "7", "14", "7" }, texts);
        }

        // The orders' groups sorted by their sum of amount (in the group footer), largest first: all groups, or the top
        // two with the other records discarded; or, within each region, its products or its days by month, the top one.
        [Theory]
        [InlineData(BySummaryOrder.SORT_ALL, null, 2, "East 40 15.5 5 60.5 North 8 30 38 West 25 12 37")]
        [InlineData(BySummaryOrder.SORT_TOP_N, null, 2, "East 40 15.5 5 60.5 North 8 30 38")]
        [InlineData(BySummaryOrder.SORT_TOP_N, "product", 1, "East Widget 40 5 45 North Gadget 30 30 West Gadget 25 25")]
        [InlineData(BySummaryOrder.SORT_TOP_N, "day", 1, "East January 2024 10 15 25")]
        public void GroupsSortBySummary(int sortType, string inner, int n, string expected)
        {
            var (engine, table, group) = OrdersReport("java");
            if (inner != null)
            {
                table.addColumn("day", Field.DATE, null);
                group = engine.CreateGroup(table.getDatabaseField(inner));
                group.Header.getSection(0).addFieldElement(engine.getFields().AddGroupNameField(group), 0, 0, 3000, 300);
            }
            if (inner == "day") // East's orders of two days in January (25) and one in February (20)
            {
                group.setSectionWillBePrinted(Group.PRINT_FOR_EACH_MONTH);
                engine.setData(new[] { "Orders.region", "Orders.day", "Orders.amount" }, new[] { ("2024-01-05", 10), ("2024-02-03", 20), ("2024-01-20", 15) }
                    .Select(r => new object[] { "East", java.sql.Date.valueOf(r.Item1), java.lang.Double.valueOf(r.Item2) }).ToArray());
            }
            var sum = engine.getFields().addSummaryField(table.getDatabaseField("amount"), SummaryField.SUM, "total");
            sum.setGroup(group);
            group.Footer.getSection(0).addFieldElement(sum, 3200, 0, 2000, 300);
            var order = new BySummaryOrder();
            order.addSummaryField(sum);
            order.setSortType(sortType);
            order.setN(n);
            order.setOther(BySummaryOrder.OTHER_RECORDS_DISCARD);
            group.setBySummaryOrder(order);

            var texts = ReportRun.Texts(ReportRun.Render(engine).getPageData(1)).Select(t => t.text);

            Assert.Equal(expected, string.Join(" ", texts));
        }

        // A multi-value prompt placed in the report header prints the values it is given as a list; a range prompt
        // its range, the limits in the field's format.
        [Fact]
        public void MultiValuePromptPrintsItsValues()
        {
            var (engine, _, _) = OrdersReport("java");
            var prompt = engine.getFields().addPromptField("regions", "Regions", Field.STRING);
            prompt.setAllowMultipleValues(true);
            engine.getArea(Engine.REPORT_HEADER).getSection(0).addFieldElement(prompt, 0, 0, 4000, 300);
            engine.setPrompt("regions", "['East', 'West']");
            var range = engine.getFields().addPromptField("amounts", "Amounts", Field.NUMBER);
            range.setDiscreteOrRangeType(PromptField.RANGE_VALUE);
            engine.getArea(Engine.REPORT_HEADER).getSection(0).addFieldElement(range, 0, 300, 4000, 300);
            engine.setPrompt("amounts", "10 _to_ 40");

            var texts = ReportRun.Texts(ReportRun.Render(engine).getPageData(1));

            Assert.Equal("[East, West]", texts[0].text);
            Assert.Equal("10 _to_ 40", texts[1].text);
        }
    
        // Over two pages (the sales report with 60 rows): page N of M and the total page count in the page footer, as
        // special fields and as the formulas PageNofM and TotalPageCount, print each page's number and the count.
        [Fact]
        public void PageNofMAndTotalPageCountPrintTheNumberOfPages()
        {
            Engine Render(string format)
            {
                var engine = NumberTextTests.AmountsReport(format, 60, false);
                var footer = engine.getArea(Engine.PAGE_FOOTER).getSection(0);
                var fields = engine.getFields();
                footer.addFieldElement(fields.getSpecialField(SpecialField.PAGE_N_OF_M), 0, 0, 2000, 300);
                footer.addFieldElement(fields.getSpecialField(SpecialField.TOTAL_PAGE_COUNT), 2000, 0, 1000, 300);
                footer.addFieldElement(fields.addFormulaField("nOfM", "PageNofM", FormulaField.FORMULA_USER), 3000, 0, 2000, 300);
                footer.addFieldElement(fields.addFormulaField("pages", "TotalPageCount", FormulaField.FORMULA_USER), 5000, 0, 1000, 300);
                return ReportRun.Render(engine);
            }
            string[] Footer(int page) => new[] { "Page " + page + " of 2", "2", "Page " + page + " of 2", "2" };

            var engine = Render("java");

            Assert.Equal(2, engine.getPageCount());
            for (int page = 1; page <= 2; page++)
                Assert.Equal(Footer(page), ReportRun.Texts(engine.getPageData(page)).Select(t => t.text).TakeLast(4));
            Assert.Equal(Footer(1), ReportRun.PdfTexts(ReportRun.File(Render("pdf"))).TakeLast(4).Select(t => t.Replace("\\", "")));
            var svg = Render("svg");
            for (int page = 1; page <= 2; page++)
                Assert.Equal(Footer(page), System.Xml.Linq.XDocument.Load(new System.IO.MemoryStream(svg.getPageData(page))).Descendants().Where(e => e.Name.LocalName == "text").Select(e => e.Value).TakeLast(4));
        }
    
        // A subreport in the report footer prints its own rows, from its own table source and data.
        [Fact]
        public void SubreportPrintsItsOwnRows()
        {
            var engine = SalesReport("java");
            var sub = engine.getArea(Engine.REPORT_FOOTER).getSection(0).addSubreport(0, 0, 6000, 1000).getEngine();
            var table = sub.getDatabaseTables().getDatasource(0).createTableSource("Stock", "Stock");
            table.addColumn("item", Field.STRING, null);
            sub.getArea(Engine.DETAILS).getSection(0).addFieldElement(table.getDatabaseField("item"), 0, 0, 3000, 300);
            sub.setData(new[] { "Stock.item" }, new object[][] { new object[] { "Bolts" }, new object[] { "Nuts" } });

            var texts = ReportRun.Texts(ReportRun.Render(engine).getPageData(1)).Select(t => t.text).ToList();

            Assert.Equal(new[] { "Sales report", "Alpha", "12", "Beta", "30", "Gamma", "7", "Bolts", "Nuts" }, texts);
        }
    
        // Page N of M and the total page count in a subreport's own section print in the java pages and the pdf: the
        // parent holds its pages until the subreport's pending values are filled in.
        [Fact]
        public void PageNofMAndTotalPageCountPrintInASubreport()
        {
            Engine Render(string format)
            {
                var engine = SalesReport(format);
                var sub = engine.getArea(Engine.REPORT_FOOTER).getSection(0).addSubreport(0, 0, 6000, 1000).getEngine();
                var section = sub.getArea(Engine.REPORT_HEADER).getSection(0);
                section.addFieldElement(sub.getFields().getSpecialField(SpecialField.PAGE_N_OF_M), 0, 0, 2000, 300);
                section.addFieldElement(sub.getFields().getSpecialField(SpecialField.TOTAL_PAGE_COUNT), 2000, 0, 1000, 300);
                return ReportRun.Render(engine);
            }
            var expected = new[] { "Page 1 of 1", "1" };

            Assert.Equal(expected, ReportRun.Texts(Render("java").getPageData(1)).Select(t => t.text).TakeLast(2));
            Assert.Equal(expected, ReportRun.PdfTexts(ReportRun.File(Render("pdf"))).TakeLast(2).Select(t => t.Replace("\\", "")));
        }
    
        // The second smallest and the second largest of the amounts 4, 10, 4 and 10 in the report footer: equal values
        // count once.
        [Theory]
        [InlineData(SummaryField.NTH_SMALLEST, "10")]
        [InlineData(SummaryField.NTH_LARGEST, "4")]
        public void NthSmallestAndLargestCountEqualValuesOnce(int operation, string expected)
        {
            var engine = RenderDataCache.createEmptyEngine("java");
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("Sales", "Sales");
            table.addColumn("amount", Field.NUMBER, null);
            var summary = engine.getFields().addSummaryField(table.getDatabaseField("amount"), operation, "summary");
            summary.setSummaryNth(2);
            engine.getArea(Engine.REPORT_FOOTER).getSection(0).addFieldElement(summary, 0, 0, 2000, 300);
            engine.setData(new[] { "Sales.amount" }, new[] { 4, 10, 4, 10 }.Select(a => new object[] { java.lang.Integer.valueOf(a) }).ToArray());

            Assert.Equal(expected, ReportRun.Texts(ReportRun.Render(engine).getPageData(1)).Last().text);
        }

        // A subreport in the details, linked by region, grouped by product, with the group selection {sum of amount} > 10:
        // for each region, its products whose orders sum to more than 10.
        [Fact]
        public void LinkedSubreportPrintsTheGroupsItsGroupSelectionKeeps()
        {
            var engine = RenderDataCache.createEmptyEngine("java");
            var regions = engine.getDatabaseTables().getDatasource(0).createTableSource("Regions", "Regions");
            regions.addColumn("region", Field.STRING, null);
            engine.getArea(Engine.DETAILS).getSection(0).addFieldElement(regions.getDatabaseField("region"), 0, 0, 3000, 300);
            var subreport = engine.getArea(Engine.DETAILS).getSection(0).addSubreport(0, 300, 8000, 1000);
            var sub = subreport.getEngine();
            var orders = sub.getDatabaseTables().getDatasource(0).createTableSource("Orders", "Orders");
            orders.addColumn("region", Field.STRING, null);
            orders.addColumn("product", Field.STRING, null);
            orders.addColumn("amount", Field.NUMBER, null);
            var group = sub.CreateGroup(orders.getDatabaseField("product"));
            group.Header.getSection(0).addFieldElement(sub.getFields().AddGroupNameField(group), 0, 0, 3000, 300);
            var sum = sub.getFields().addSummaryField(orders.getDatabaseField("amount"), SummaryField.SUM, "total");
            sum.setGroup(group);
            group.Footer.getSection(0).addFieldElement(sum, 3200, 0, 2000, 300);
            sub.setGF("Sum({Orders.amount}, {Orders.product}) > 10");
            subreport.addSubreportLink(regions.getDatabaseField("region"), orders.getDatabaseField("region"), true);
            engine.setData(new[] { "Regions.region" }, new object[][] { new object[] { "East" }, new object[] { "West" } });
            object[] Row(string region, string product, int amount) => new object[] { region, product, java.lang.Integer.valueOf(amount) };
            sub.setData(new[] { "Orders.region", "Orders.product", "Orders.amount" }, new object[][] {
                Row("East", "A", 5), Row("West", "B", 20), Row("East", "B", 30), Row("West", "A", 3), Row("East", "C", 40) });

            Assert.Equal("East|B|30|C|40|West|B|20", ReportRun.AllTexts(ReportRun.Render(engine)));
        }

        // A data source configuration for the PostgreSQL server .ci/run starts, once the statements have run there.
        internal static cytanor.report.config.datasource.DataSourceConfiguration PostgresConfiguration(string name, params string[] statements)
        {
            var con = java.sql.DriverManager.getConnection("jdbc:postgresql://127.0.0.1:55432/postgres", "postgres", "");
            foreach (var sql in statements) con.createStatement().execute(sql);
            con.close();
            var dsc = new cytanor.report.config.datasource.DataSourceConfiguration(name);
            dsc.setDriverClassname("org.postgresql.Driver");
            dsc.setUrl("jdbc:postgresql://127.0.0.1:55432/postgres");
            dsc.setUser("postgres");
            return dsc;
        }

        // Rows fetched through a data source configuration: the XML and JSON data factories chosen by class name
        // and JDBC from the PostgreSQL server .ci/run starts; the fetch fills the placed fields of the report.
        [Theory]
        [InlineData("xml")]
        [InlineData("json")]
        [InlineData("jdbc")]
        public void FetchedRowsFillTheReport(string kind)
        {
            var engine = RenderDataCache.createEmptyEngine("java");
            var ds = engine.getDatabaseTables().createDatasource(null);
            var dsc = kind == "jdbc" ? PostgresConfiguration("render-jdbc", "DROP TABLE IF EXISTS render_orders",
                    "CREATE TABLE render_orders (id integer, item varchar(20))", "INSERT INTO render_orders VALUES (1, 'Pen'), (2, 'Ink')")
                : new cytanor.report.config.datasource.DataSourceConfiguration("render-" + kind);
            string table = kind == "xml" ? "shop.order" : kind == "json" ? "json.order" : "postgres.public.render_orders";
            if (kind != "jdbc")
            {
                var file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "render-orders." + kind);
                System.IO.File.WriteAllText(file, kind == "xml"
                    ? "<shop><order><id>1</id><item>Pen</item></order><order><id>2</id><item>Ink</item></order></shop>"
                    : "{\"order\":[{\"id\":1,\"item\":\"Pen\"},{\"id\":2,\"item\":\"Ink\"}]}");
                dsc.setDatabaseClassname(kind == "xml" ? "cytanor.report.database.xml.XmlDataFactory" : "cytanor.report.database.xml.JsonDataFactory");
                dsc.addProperty("file", file);
            }
            ds.setDataSourceConfiguration(dsc);
            var ts = ds.createTableSource(table);
            var columns = ds.getDataFactory().getColumns(ts);
            for (int i = 0; i < columns.size(); i++)
            {
                var column = (cytanor.report.database.ColumnInfo)columns.get(i);
                ts.addColumn(column.getName(), column.getDataType());
                engine.getArea(Engine.DETAILS).getSection(0).addFieldElement(ts.getDatabaseField(i), 3000 * i, 0, 2800, 300);
            }
            if (kind == "jdbc")
            {
                // A record selection on the JDBC table is translated to SQL (a function as its ODBC escape) and selects its rows.
                engine.setSF("UpperCase({render_orders.item}) = \"INK\"");
                Assert.Equal("({fn UCASE(render_orders.item)} = 'INK')", engine.ReportModel.GetPrimaryFormula().toSql((cytanor.report.database.sql.SqlSyntax)ds.getDataFactory(), null, false).getSqlResult());
            }

            var texts = ReportRun.Texts(ReportRun.Render(engine).getPageData(1)).Select(t => t.text).ToList();

            Assert.Equal(kind == "jdbc" ? "2|Ink" : "1|Pen|2|Ink", string.Join("|", texts.Select(t => t.Split('.')[0])));
        }
    }
}
