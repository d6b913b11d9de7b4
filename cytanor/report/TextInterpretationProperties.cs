/*
 * Declares how text is interpreted, using codes 0 to 3 for plain, RTF, HTML and advanced HTML, and
 * a base URL. Both settings have FormulaField accessors.
 */
namespace cytanor.report
{
	public interface TextInterpretationProperties
	{
		public const int PLAIN_TEXT = 0;

		public const int RTF_TEXT = 1;

		public const int HTML_TEXT = 2;

		public const int ADVANCED_HTML_TEXT = 3;

		int getTextInterpretation();

		void setTextInterpretation(int i);

		FormulaField getTextInterpretationFormula();

		void setTextInterpretationFormula(FormulaField ff);

		void setBaseUrl(string str);

		string getBaseUrl();

		void setBaseUrlFormula(FormulaField ff);

		FormulaField getBaseUrlFormula();
	}
}
