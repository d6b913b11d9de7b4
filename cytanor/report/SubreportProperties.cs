/*
 * Declares on-demand subreport settings. Link and tab labels accept a string or a FormulaField but
 * are read back only as FormulaField. There is also a suppress-if-blank flag.
 */
namespace cytanor.report
{
	public interface SubreportProperties
	{
		void setOnDemand(bool b);

		bool isOnDemand();

		void setOnDemandLinkLabel(string str);

		void setOnDemandLinkLabel(FormulaField ff);

		FormulaField getOnDemandLinkLabel();

		void setOnDemandTabLabel(string str);

		void setOnDemandTabLabel(FormulaField ff);

		FormulaField getOnDemandTabLabel();

		bool isSuppressIfBlank();

		void setSuppressIfBlank(bool b);
	}
}
