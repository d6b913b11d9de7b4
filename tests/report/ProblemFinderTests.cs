using System.Linq;
using cytanor.problemfinder;
using cytanor.report;
using Xunit;

namespace tests.report
{
    // The problem finder (a library) checks a report through check(engine, CHECK_ALL) and lists its warnings.
    public class ProblemFinderTests
    {
        // The orders report with an empty formula in the report footer and its amount field at x 14000, past the
        // 9360 wide printable width of the Letter page: two warnings, the field's fix moves it back to 9360 less its width.
        [Fact]
        public void CheckFindsTheEmptyFormulaAndTheFieldOutOfItsSection()
        {
            var (engine, _, _) = tests.render.RenderTests.OrdersReport("java");
            var formula = engine.getFields().addFormulaField("empty", "", FormulaField.FORMULA_USER);
            engine.getArea(Engine.REPORT_FOOTER).getSection(0).addFieldElement(formula, 0, 0, 2000, 300);
            var amount = engine.getArea(Engine.DETAILS).getSection(0).getElements()[0];
            amount.setX(14000);

            Assert.True(ProblemFinder.getInstance().check(engine, ProblemFinder.CHECK_ALL));
            var warnings = ProblemFinder.getInstance().getWarningList().toArray().Cast<ProblemFinderWarning>().ToList();
            Assert.Equal(new[] { "RuleFormulaEmpty", "RuleElementOutOfSection" }, warnings.Select(w => w.getTriggeringRule().GetType().Name));
            Assert.Equal("The formula \"empty\" is empty.", warnings[0].getMessage());
            Assert.Equal("The element Database field \"Orders.amount\"  reaches beyond the right edge of its section.", warnings[1].getMessage());
            ((javax.swing.AbstractAction)warnings[1].getAutoFixActions().get(0)).actionPerformed(null);
            Assert.Equal(7360, amount.getX());

            // A report without problems leaves the list empty.
            Assert.True(ProblemFinder.getInstance().check(tests.render.RenderTests.OrdersReport("java").engine, ProblemFinder.CHECK_ALL));
            Assert.Empty(ProblemFinder.getInstance().getWarningList().toArray());
        }
    }
}
