/*
 * Declares picture placement settings: cropping on each side, a scaling option with width and
 * height scaling factors, alignment, can-grow and can-shrink, and an image key formula. It also
 * declares a factory for PictureMetaData from the encode namespace. The width and height rendering
 * factors have getters only in this interface.
 */
namespace cytanor.report
{
	using cytanor.report.encode;

	public interface PictureProperties
	{
		/// <summary>
		/// Vertical alignment codes start at 1 for top, and no zero code is declared here.
		/// </summary>
		public const int ALIGN_VERTICAL_TOP = 1;

		public const int ALIGN_VERTICAL_CENTER = 2;

		public const int ALIGN_VERTICAL_BOTTOM = 3;

		/// <summary>
		/// Codes 0 to 3 choose fit or fixed independently for width and height. Codes 4 to 6 keep
		/// the aspect ratio and fit the width, the height or the best fit.
		/// </summary>
		public const int SCALE_FIT_WIDTH_FIT_HEIGHT = 0;

		public const int SCALE_FIXED_WIDTH_FIXED_HEIGHT = 1;

		public const int SCALE_FIT_WIDTH_FIXED_HEIGHT = 2;

		public const int SCALE_FIXED_WIDTH_FIT_HEIGHT = 3;

		public const int SCALE_FIT_WIDTH_KEEP_ASPECT_RATIO = 4;

		public const int SCALE_FIT_HEIGHT_KEEP_ASPECT_RATIO = 5;

		public const int SCALE_BEST_FIT_KEEP_ASPECT_RATIO = 6;

		void setBottomCropping(int i);

		int getBottomCropping();

		void setLeftCropping(int i);

		int getLeftCropping();

		void setRightCropping(int i);

		int getRightCropping();

		void setTopCropping(int i);

		int getTopCropping();

		int getScalingOption();

		void setScalingOption(int i);

		double getWidthScalingFactor();

		void setWidthScalingFactor(double d);

		void setHeightScalingFactor(double d);

		double getHeightScalingFactor();

		double getWidthRenderingFactor();

		double getHeightRenderingFactor();

		FormulaField getVerAlignFormula();

		void setVerAlignFormula(FormulaField ff);

		void setVerAlign(int i);

		int getVerAlign();

		bool isCanShrink();

		void setCanShrink(bool b);

		FormulaField getCanShrinkFormula();

		void setCanShrinkFormula(FormulaField ff);

		void setWidth(int i);

		int getWidth();

		void setHeight(int i);

		int getHeight();

		bool isCanGrow();

		void setCanGrow(bool b);

		FormulaField getCanGrowFormula();

		void setCanGrowFormula(FormulaField ff);

		FormulaField getHorAlignFormula();

		void setHorAlignFormula(FormulaField ff);

		void setHorAlign(int i);

		int getHorAlign();

		void setImageKeyFormula(FormulaField ff);

		FormulaField getImageKeyFormula();

		PictureMetaData createPictureMetaData();
	}
}
