/*
 * Holds the hyperlink URL either as a plain string or as a FormulaField.
 */
namespace cytanor.report
{
	public interface HyperlinkProperties
	{
		FormulaField getHyperlinkUrlFormula();

		void setHyperlinkUrlFormula(FormulaField ff);

		void setHyperlinkUrl(string str);

		string getHyperlinkUrl();
	}
}
