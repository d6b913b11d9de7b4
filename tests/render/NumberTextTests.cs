using System.Linq;
using cytanor.report;
using Xunit;

namespace tests.render
{
    // Number texts come from the field's own number format (FormatFactory.createNumberFormat with its settings).
    public class NumberTextTests
    {
        // The sales report over amounts 1.25, 2.5, 3.75 (repeated to fill rows), the amount field custom (type 2, 2 places,
        // rounding -2) when asked.
        internal static Engine AmountsReport(string format, int rows, bool custom)
        {
            var engine = RenderTests.SalesReport(format);
            var amount = (FieldElement)engine.getArea(Engine.DETAILS).getSection(0).getElements()[1];
            if (custom)
            {
                amount.setNumberFormatType(ValueProperties.USE_CUSTOM_FORMAT);
                amount.setNDecimalPlaces(2);
                amount.setRounding(-2);
            }
            double[] amounts = { 1.25, 2.5, 3.75 };
            engine.setData(new[] { "Sales.name", "Sales.amount" },
                Enumerable.Range(0, rows).Select(i => new object[] { "Row", java.lang.Double.valueOf(amounts[i % 3]) }).ToArray());
            return engine;
        }

        // Over two pages: the page number prints 1 and 2, the amounts as the locale's pattern #,##0.### reads them, or
        // with the custom format's two places.
        [Theory]
        [InlineData(false, "1.25", "2.5", "3.75")]
        [InlineData(true, "1.25", "2.50", "3.75")]
        public void AmountsAndPageNumbersPrintInTheFieldsFormat(bool custom, params string[] expected)
        {
            var engine = AmountsReport("java", 60, custom);
            engine.getArea(Engine.PAGE_FOOTER).getSection(0).addFieldElement(engine.getFields().getSpecialField(SpecialField.PAGE_NUMBER), 0, 0, 2000, 300);
            ReportRun.Render(engine);
            Assert.Equal(2, engine.getPageCount());
            var pages = Enumerable.Range(1, 2).Select(page => ReportRun.Texts(engine.getPageData(page)).Select(t => t.text).ToList()).ToList();
            Assert.Equal(new[] { "1", "2" }, pages.Select(texts => texts.Last()));
            Assert.Equal(expected, pages[0].Where(t => t != "Row").Skip(1).Take(3));
        }
    }
}
