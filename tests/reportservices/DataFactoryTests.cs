using System.Linq;
using cytanor.report;
using cytanor.report.config.datasource;
using cytanor.report.database;
using Xunit;

namespace tests.reportservices
{
    // Data read the way the engine's data fetch reads it: a data source configuration names the factory
    // class and the file, the data source picks the factory by that class name, and the factory lists the
    // tables and their columns and hands over the rows of the fields the report uses as a result set.
    public class DataFactoryTests
    {
        private static string TempFile(string name, string text)
        {
            var file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "w3-data-" + name);
            System.IO.File.WriteAllText(file, text);
            return file;
        }

        private static (Engine, Datasource) SourceFor(string factoryClass, string file)
        {
            var engine = RenderDataCache.createEmptyEngine("pdf");
            var ds = engine.getDatabaseTables().createDatasource(null);
            var dsc = new DataSourceConfiguration("w3-data-test");
            dsc.setDatabaseClassname(factoryClass);
            dsc.addProperty("file", file);
            ds.setDataSourceConfiguration(dsc);
            return (engine, ds);
        }

        // Adds the factory's columns to a table source and places each field in the report, so the fetch
        // asks for it; returns the rows as "a|b" joined by ";".
        private static string ReadTable(Engine engine, Datasource ds, string table)
        {
            var factory = ds.getDataFactory();
            var ts = ds.createTableSource(table);
            var columns = factory.getColumns(ts);
            for (int i = 0; i < columns.size(); i++)
            {
                var column = (ColumnInfo)columns.get(i);
                ts.addColumn(column.getName(), column.getDataType());
                engine.getArea(2).getSection(0).addFieldElement(ts.getDatabaseField(i), 0, 0, 1000, 200);
            }
            var rs = factory.getTableSourceData(ts).getData();
            var lines = new System.Collections.Generic.List<string>();
            while (rs.next())
            {
                var cells = new string[columns.size()];
                for (int c = 0; c < cells.Length; c++) cells[c] = java.lang.String.valueOf(rs.getObject(c + 1));
                lines.Add(string.Join("|", cells));
            }
            return string.Join(";", lines);
        }

        [Fact]
        public void XmlFileGivesTablesColumnsAndRows()
        {
            var file = TempFile("orders.xml", "<shop><order><id>1</id><item>Pen</item></order><order><id>2</id><item>Ink</item></order></shop>");
            var (engine, ds) = SourceFor("cytanor.report.database.xml.XmlDataFactory", file);
            Assert.IsType<cytanor.report.database.xml.XmlDataFactory>(ds.getDataFactory());
            Assert.Equal("[shop.order]", ds.getDataFactory().getTableSourceInfos(ds, null).keySet().ToString());
            Assert.Equal("1|Pen;2|Ink", ReadTable(engine, ds, "shop.order"));

            // A table the file does not hold, and a file that is not there, are report errors.
            var unknown = Assert.Throws<ReportException>(() => ds.getDataFactory().getColumns(ds.createTableSource("shop.customer")));
            Assert.Equal(2245, unknown.getErrorCode());
            var (_, missing) = SourceFor("cytanor.report.database.xml.XmlDataFactory", file + ".gone");
            Assert.Throws<ReportException>(() => missing.getDataFactory().getTableSourceInfos(missing, null));
        }

        [Fact]
        public void JsonFileGivesTablesColumnsAndTypedRows()
        {
            var file = TempFile("orders.json", "{\"order\":[{\"id\":1,\"item\":\"Pen\"},{\"id\":2,\"item\":\"Ink\"}]}");
            var (engine, ds) = SourceFor("cytanor.report.database.xml.JsonDataFactory", file);
            Assert.IsType<cytanor.report.database.xml.JsonDataFactory>(ds.getDataFactory());
            Assert.Equal("[json.order]", ds.getDataFactory().getTableSourceInfos(ds, null).keySet().ToString());
            var columns = ds.getDataFactory().getColumns(ds.createTableSource("json.order"));
            Assert.Equal(6, ((ColumnInfo)columns.get(0)).getDataType());
            Assert.Equal(11, ((ColumnInfo)columns.get(1)).getDataType());
            Assert.Equal("1|Pen;2|Ink", ReadTable(engine, ds, "json.order"));
        }

        // An array of plain values inside a row object is read whole, and the members after it stay in their row.
        [Fact]
        public void JsonArrayOfValuesKeepsTheRowTogether()
        {
            var file = TempFile("tags.json", "{\"order\":[{\"id\":1,\"tags\":[5,6],\"item\":\"Pen\"},{\"id\":2,\"tags\":[8],\"item\":\"Ink\"}]}");
            var (engine, ds) = SourceFor("cytanor.report.database.xml.JsonDataFactory", file);
            Assert.Equal("[json.order]", ds.getDataFactory().getTableSourceInfos(ds, null).keySet().ToString());
            Assert.Equal("1|6|Pen;2|8|Ink", ReadTable(engine, ds, "json.order"));
        }

        // A report as a data source (the database_report_data format): while the report renders, each detail row it
        // flushes is handed to the reader of the blocking result set, which reads every row in order until the end.
        [Fact]
        public void ReportDataGivesEveryRowWhileTheReportRenders()
        {
            var engine = RenderDataCache.createEmptyEngine("database_report_data");
            var table = engine.getDatabaseTables().getDatasource(0).createTableSource("Sales", "Sales");
            table.addColumn("n", Field.NUMBER, null);
            engine.getArea(Engine.DETAILS).getSection(0).addFieldElement(table.getDatabaseField("n"), 0, 0, 2000, 300);
            engine.setData(new[] { "Sales.n" }, Enumerable.Range(1, 20000).Select(i => new object[] { java.lang.Integer.valueOf(i) }).ToArray());
            var model = (DatabaseReportData.ReportDataEngine)engine.ReportModel;
            var render = System.Threading.Tasks.Task.Run(() => ReportRun.Render(engine));
            while (model.GetRows().size() == 0 && !render.IsCompleted) System.Threading.Thread.Sleep(1);
            var rs = model.GetResultSet();
            var read = new System.Collections.Generic.List<string>();
            while (rs.next()) read.Add(java.lang.String.valueOf(rs.getObject(1)));
            render.Wait();
            Assert.Equal(string.Join("|", Enumerable.Range(1, 20000)), string.Join("|", read));
        }

        // CSV data: the analyser finds the delimiter, the headers, each column's type, and reads the
        // records (quoted cells may hold the delimiter) as typed values.
        [Fact]
        public void CsvFileIsAnalysedIntoTypedRows()
        {
            var file = TempFile("orders.csv", "id;item;price;day\n1;Pen;2.50;2024-01-31\n2;\"Ink; blue\";10;2024-02-01\n");
            var csv = new cytanor.report.database.csvdata.Analyser(System.IO.File.ReadAllBytes(file), java.util.Locale.US, "UTF-8");
            Assert.Equal(';', csv.getDelimiter());
            Assert.Equal(new[] { "id", "item", "price", "day" }, csv.getHeaders());
            Assert.Equal(new[] { 6, 11, 6, 9 }, csv.getColumnTypes());
            Assert.Equal(2, csv.getRows().size());
            var first = (object[])csv.getRows().get(0);
            Assert.Equal(1L, ((java.lang.Long)first[0]).longValue());
            Assert.Equal(2.5, ((java.lang.Double)first[2]).doubleValue());
            Assert.Equal("2024-01-31", first[3].ToString());
            Assert.Equal("Ink; blue", ((object[])csv.getRows().get(1))[1]);
        }

        // A bracket-quoted cell may hold a line break and an apostrophe; the record stays one record.
        [Fact]
        public void CsvBracketCellHoldsALineBreak()
        {
            var csv = new cytanor.report.database.csvdata.Analyser(System.Text.Encoding.UTF8.GetBytes("id;item;note\n1;[Pen\nblue];x\n2;[Ink's];y\n"), java.util.Locale.US, "UTF-8");
            Assert.Equal(2, csv.getRows().size());
            Assert.Equal(new object[] { "Pen\nblue", "x" }, ((object[])csv.getRows().get(0)).Skip(1));
            Assert.Equal(new object[] { "Ink's", "y" }, ((object[])csv.getRows().get(1)).Skip(1));
        }
    }
}
