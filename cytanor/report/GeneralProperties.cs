/*
 * Declares layout and visibility settings. Suppression, duplicate suppression, can-grow,
 * keep-together, horizontal alignment and tooltip text each come with a FormulaField accessor
 * beside the plain value.
 */
namespace cytanor.report
{
	public interface GeneralProperties
	{
		/// <summary>
		/// Horizontal alignment codes run from 0 to 4, with 0 meaning the default rather than a
		/// particular side.
		/// </summary>
		public const int ALIGN_HORIZONTAL_DEFAULT = 0;

		public const int ALIGN_HORIZONTAL_LEFT = 1;

		public const int ALIGN_HORIZONTAL_CENTER = 2;

		public const int ALIGN_HORIZONTAL_RIGHT = 3;

		public const int ALIGN_HORIZONTAL_JUSTIFIED = 4;

		void setSuppressIfDuplicated(bool b);

		bool isSuppressIfDuplicated();

		void setSuppressIfDuplicatedFormula(FormulaField ff);

		FormulaField getSuppressIfDuplicatedFormula();

		/// <summary>
		/// A can-grow count is kept separately from the can-grow flag and its formula.
		/// </summary>
		int getCanGrowCount();

		void setCanGrowCount(int i);

		FormulaField getHorAlignFormula();

		void setHorAlignFormula(FormulaField ff);

		void setHorAlign(int i);

		int getHorAlign();

		bool isCanGrow();

		void setCanGrow(bool b);

		FormulaField getCanGrowFormula();

		void setCanGrowFormula(FormulaField ff);

		bool isKeepTogether();

		void setKeepTogether(bool b);

		FormulaField getKeepTogetherFormula();

		void setKeepTogetherFormula(FormulaField ff);

		void setSuppress(bool b);

		bool isSuppress();

		void setSuppressFormula(FormulaField ff);

		FormulaField getSuppressFormula();

		string getToolTipsText();

		void setToolTipsText(string str);

		FormulaField getToolTipsTextFormula();

		void setToolTipsTextFormula(FormulaField ff);
	}
}
