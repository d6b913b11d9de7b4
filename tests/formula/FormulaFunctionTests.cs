using System.Linq;
using cytanor.report;
using Xunit;

namespace tests.formula
{
    // Formula fields in the orders report (tests/render/RenderTests.cs), placed in one of its sections, print the
    // values of the formula language's functions.
    public class FormulaFunctionTests
    {
        private static string Print(string formula, string section)
        {
            var (engine, _, group) = tests.render.RenderTests.OrdersReport("java");
            if (section == "jdbc") // the orders read over JDBC from the PostgreSQL server .ci/run starts
            {
                engine = RenderDataCache.createEmptyEngine("java");
                var ds = engine.getDatabaseTables().createDatasource(null);
                ds.setDataSourceConfiguration(tests.render.RenderTests.PostgresConfiguration("formula-jdbc", "DROP TABLE IF EXISTS formula_orders",
                    "CREATE TABLE formula_orders AS SELECT 'East' AS region, 40 AS amount"));
                var table = ds.createTableSource("postgres.public.formula_orders");
                table.addColumn("region", Field.STRING);
                engine.getArea(Engine.DETAILS).getSection(0).addFieldElement(table.getDatabaseField(0), 0, 0, 3000, 300);
            }
            var field = engine.getFields().addFormulaField("f", formula, FormulaField.FORMULA_USER);
            var place = section == "details" ? engine.getArea(Engine.DETAILS) : section == "group" ? group.Footer : engine.getArea(Engine.REPORT_FOOTER);
            place.getSection(0).addFieldElement(field, 6000, 0, 3000, 300);
            ReportRun.Render(engine);
            // The formula field's texts: x from 6000 on, plus the page's left margin of 1440.
            return string.Join("|", Enumerable.Range(1, engine.getPageCount()).SelectMany(page => ReportRun.Texts(engine.getPageData(page))).Where(t => t.x >= 7440).Select(t => t.text));
        }

        [Theory]
        [InlineData("Abs(3)", "report", "3")]
        [InlineData("Left(\"abc\", 2)", "report", "ab")]
        [InlineData("Round(2.5)", "report", "3")]
        [InlineData("Mid(\"abcdef\", 2, 3)", "report", "bcd")]
        [InlineData("Remainder(17, 5)", "report", "2")]
        [InlineData("MonthName(3)", "report", "March")]
        [InlineData("ReplicateString(\"ab\", 2)", "report", "abab")]
        [InlineData("RoundUp(2.11, 1)", "report", "2.2")]
        [InlineData("Ceiling({Orders.amount}, 3)", "details", "42|18|6|9|30|27|12")]
        [InlineData("Truncate(-2.7)", "report", "-2")]
        [InlineData("ToText(1234.5, \"#,##0.00\")", "report", "1,234.50")]
        [InlineData("ToText(7, \"000\")", "report", "007")]
        [InlineData("ToText(1.23456, \"0.000\", 1)", "report", "1.2")]
        [InlineData("Sum({Orders.amount})", "report", "135.5")]
        [InlineData("Count({Orders.amount})", "report", "7")]
        [InlineData("Sum({Orders.amount}, {Orders.region})", "group", "60.5|38|37")]
        [InlineData("PercentOfSum({Orders.amount}, {Orders.region})", "group", "44.649|28.044|27.306")]
        [InlineData("ToText(OnFirstRecord)", "details", "true|false|false|false|false|false|false")]
        [InlineData("ToText(OnLastRecord)", "details", "false|false|false|false|false|false|true")]
        [InlineData("Picture(\"1234567890\", \"(xxx) xxx-xxxx\")", "report", "(123) 456-7890")]
        [InlineData("ToText(LooksLike(\"abc\", \"a*\"))", "report", "true")]
        [InlineData("Soundex(\"Robert\")", "report", "R163")]
        [InlineData("Escape(\"a b/ü\")", "report", "a+b%2F%C3%BC")]
        [InlineData("Picture(\"12\", \"xxx-xxx\")", "report", "12")]
        [InlineData("ToText(PV(0, 10, -100), \"0.00\")", "report", "1000.00")]
        [InlineData("ToText(PPmt(0.1, 1, 3, 1000, 0, 1), \"0.00\")", "report", "-365.56")]
        [InlineData("ToText(Pmt(0, 4, 1000), \"0.00\")", "report", "-250.00")]
        [InlineData("ToText(IsNull(Pmt(0.1, 2, Pmt(0.1, 0, 1000))) and IsNull(IPmt(0.1, 1, 2, Pmt(0.1, 0, 1000))) and IsNull(PPmt(0.1, 1, 2, Pmt(0.1, 0, 1000))))", "report", "true")]
        [InlineData("ToText(DDB(1000, 500, 5, 2), \"0.00\")", "report", "100.00")]
        public void FunctionsPrintTheirValues(string formula, string section, string expected)
        {
            Assert.Equal(expected, Print(formula, section));
        }

        // The formula context's members, in the footer of the orders report read over JDBC: the footer comes after the
        // last detail, the export format, the http_server user property (its default), the drill-down level of a
        // report not drilled into, and the user of the data source.
        [Theory]
        [InlineData("ToText(AfterLastDetail)", "true")]
        [InlineData("FileFormat", "java")]
        [InlineData("ServerName", "http://localhost")]
        [InlineData("ToText(CurrentDrillDownLevel, 0)", "0")]
        [InlineData("UserName(0)", "postgres")]
        public void ContextMembersPrintTheirValues(string formula, string expected)
        {
            Assert.Equal(expected, Print(formula, "jdbc"));
        }

        // The report's special fields of the same names: the formula prints what the special field prints.
        [Theory]
        [InlineData("PrintTimeZone", SpecialField.PRINT_TIME_ZONE)]
        [InlineData("ContentLocale", SpecialField.CONTENT_LOCALE)]
        public void SpecialFieldFunctionsPrintTheirFields(string formula, int type)
        {
            var (engine, _, _) = tests.render.RenderTests.OrdersReport("java");
            var footer = engine.getArea(Engine.REPORT_FOOTER).getSection(0);
            footer.addFieldElement(engine.getFields().getSpecialField(type), 0, 0, 6000, 300);
            footer.addFieldElement(engine.getFields().addFormulaField("f", formula, FormulaField.FORMULA_USER), 6000, 0, 6000, 300);
            var texts = ReportRun.Texts(ReportRun.Render(engine).getPageData(1)).TakeLast(2).Select(t => t.text).ToList();
            Assert.Equal(texts[0], texts[1]);
        }

        // The helpers already there: the DTS conversion with the time helpers, the ratio siblings, the file size text,
        // Translate with the message format of its values, the time zone move, and ToText's pattern in a fixed locale.
        [Theory]
        [InlineData("DTSToTimeString(\"2024-03-05 13:45:10\")", "13:45:10")]
        [InlineData("ToText(DTSToSeconds(\"2024-03-05 01:02:03\"), 0)", "3723")]
        [InlineData("ToText(FRReturnOnInvestetCapital(30, 40, 20), 1)", "0.5")]
        [InlineData("ToText(FRInvetoryTurnover(30, 60, 4), 0)", "2")]
        [InlineData("ByteToText(1536)", "1.50 KB")]
        [InlineData("TranslateFixed(\"de\", \"Total {0}\", [\"East\"])", "Total East")]
        [InlineData("Translate(\"Total {0}\", [\"East\"])", "Total East")]
        [InlineData("ToText(DateTimeWithTimeZoneOffset(DateTime(2024, 3, 5, 12, 0, 0), \"UTC\", \"GMT+02:00\"), \"HH:mm\")", "14:00")]
        [InlineData("ToTextFixed(1234.5, \"#,##0.00\", \"de\")", "1.234,50")]
        public void HelperFunctionsPrintTheirValues(string formula, string expected)
        {
            Assert.Equal(expected, Print(formula, "report"));
        }

        // A wrong argument type is refused with the formula's type-mismatch error (fha, 2099).
        [Fact]
        public void AWrongArgumentTypeIsRefused()
        {
            var engine = tests.render.RenderTests.OrdersReport("java").engine;
            var e = Assert.ThrowsAny<ReportException>(() => FormulaField.checkFormula("Abs(\"x\")", false, engine));
            Assert.Equal(2099, e.getErrorCode());
        }

        // Calendar1stQtr, Calendar2ndQrt and Calendar3rdQrt: from today to one quarter ahead, one to two, two to three.
        [Theory]
        [InlineData("CurrentDate + 10 in Calendar1stQtr", "true")]
        [InlineData("CurrentDate + 100 in Calendar1stQtr", "false")]
        [InlineData("CurrentDate + 130 in Calendar2ndQrt", "true")]
        [InlineData("CurrentDate + 220 in Calendar3rdQrt", "true")]
        public void CalendarQuartersRunFromToday(string formula, string expected)
        {
            Assert.Equal(expected, Print("ToText(" + formula + ")", "report"));
        }

        // A font colour formula of the amount field reads the field's value and the colour it has without the formula.
        [Fact]
        public void AFormatFormulaReadsTheFieldValueAndItsDefault()
        {
            var (engine, _, _) = tests.render.RenderTests.OrdersReport("java");
            var amount = (FieldElement)engine.getArea(Engine.DETAILS).getSection(0).getElements()[0];
            amount.setFontColor(0x00ff00);
            amount.setFontColorFormula(engine.getFields().addFormulaField("c", "if CurrentFieldValue > 20 then Color(255, 0, 0) else DefaultAttribute", FormulaField.FORMULA_PROPERTY));
            var colors = new Colors { data = ReportRun.Render(engine).getPageData(1) };
            colors.readTokens();
            Assert.Equal("40 ff0000|15.5 ff00|5 ff00|8 ff00|30 ff0000|25 ff0000|12 ff00", string.Join("|", colors.runs.Where(r => char.IsDigit(r[0]))));
        }

        // The text runs of a java page with the colour they are drawn in (token 17).
        private sealed class Colors : cytanor.viewer.TokenReader
        {
            internal readonly System.Collections.Generic.List<string> runs = new System.Collections.Generic.List<string>();
            private int color;

            protected internal override bool load(int token)
            {
                if (token == 17) color = read4ByteInt() & 0xffffff;
                else if (token != 31) return token == 0 || base.load(token);
                else { readTwip(); readTwip(); readInt(); readInt(); readTwip(); readTwip(); runs.Add(readString() + " " + color.ToString("x")); }
                return true;
            }
        }

        // FireAccessDenied ends the render with the access-denied error.
        [Fact]
        public void FireAccessDeniedEndsTheRender()
        {
            var e = Assert.Throws<ReportException>(() => Print("FireAccessDenied", "report"));
            Assert.IsType<cytanor.permissions.AccessDeniedException>(e.getCause());
        }
    }
}
