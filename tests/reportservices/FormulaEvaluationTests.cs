using cytanor.report;
using Xunit;

namespace tests.reportservices
{
    // Formulas compiled and evaluated by a report's formula engine, as a formula field is:
    // arithmetic, text, conditions, functions from different pieces, and a syntax error.
    public class FormulaEvaluationTests
    {
        private static object Eval(string formula) =>
            ReportBase.GetFormulaEvaluatorFor(new Engine("java")).EvaluateString(formula, false, null, null);

        [Fact]
        public void EvaluatesArithmeticTextConditionsAndFunctions()
        {
            Assert.Equal(7.0, ((java.lang.Number)Eval("1 + 2 * 3")).doubleValue());
            Assert.Equal("ab", Eval("'a' & 'b'"));
            Assert.Equal("y", Eval("if 1 > 2 then 'x' else 'y'"));
            Assert.Equal("ABC", Eval("UpperCase('abc')"));
            Assert.Equal(2024.0, ((java.lang.Number)Eval("Year(Date(2024, 3, 5))")).doubleValue());
        }

        // Basic syntax: a one-line If with an ElseIf and no Else.
        [Fact]
        public void EvaluatesABasicSyntaxElseIfWithoutElse()
        {
            var value = ReportBase.GetFormulaEvaluatorFor(new Engine("java")).EvaluateString(
                "Dim formula As Number\nformula = 1\nIf formula > 2 Then formula = 3 ElseIf formula > 0 Then formula = 2", true, null, null);
            Assert.Equal(2.0, ((java.lang.Number)value).doubleValue());
        }

        [Fact]
        public void JoinsTwoNumbersAsText()
        {
            Assert.Equal("12", Eval("1 & 2"));
        }

        [Fact]
        public void ReportsASyntaxError()
        {
            Assert.ThrowsAny<System.Exception>(() => Eval("1 +"));
        }
    }
}
