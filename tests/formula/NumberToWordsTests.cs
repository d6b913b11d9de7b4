using Xunit;

namespace tests.formula
{
    // ToWords: the formula function loads the FormulaLang bundle of the locale by name and spells the number,
    // the fraction written as digits over 10^fmt.
    public class NumberToWordsTests
    {
        private static string Words(double value, int digits, java.util.Locale locale)
        {
            var lang = (cytanor.report.i18n.FormulaLang)java.util.ResourceBundle.getBundle("cytanor.report.i18n.FormulaLang", locale);
            return lang.toWords(java.lang.Double.valueOf(value), java.lang.Integer.valueOf(digits));
        }

        [Fact]
        public void SpellsNumbersInTheBundleOfTheLocale()
        {
            Assert.Equal("one hundred twenty-three and 45 / 100", Words(123.45, 2, java.util.Locale.ENGLISH));
            Assert.Equal("einhundertdreiundzwanzig und 45 / 100", Words(123.45, 2, java.util.Locale.GERMAN));
            // No fraction digits: the value is rounded, and the sign is spelled.
            Assert.Equal("negative seven", Words(-6.6, 0, java.util.Locale.ENGLISH).Trim());
        }

        // French joins the units of eighty-one with a hyphen, without "et": quatre-vingt-un.
        [Fact]
        public void SpellsEightyOneInFrench()
        {
            Assert.Equal("cent quatre-vingt-un", Words(181, 0, java.util.Locale.FRENCH));
        }
    }
}
