/*
 * Declares text rotation and glyph orientation, each with a FormulaField accessor.
 */
namespace cytanor.report
{
	public interface TextProperties
	{
		/// <summary>
		/// Rotation constants are the degree values themselves, in quarter turns from 0 to 270.
		/// </summary>
		public const int ROTATE_0 = 0;

		public const int ROTATE_90 = 90;

		public const int ROTATE_180 = 180;

		public const int ROTATE_270 = 270;

		/// <summary>
		/// Glyph orientation codes run from 0 to 4, with 0 as the default.
		/// </summary>
		public const int GLYPH_DEFAULT = 0;

		public const int GLYPH_RIGHT = 1;

		public const int GLYPH_LEFT = 2;

		public const int GLYPH_DOWN = 3;

		public const int GLYPH_UP = 4;

		void setTextRotation(int i);

		int getTextRotation();

		void setGlyphOrientation(int i);

		int getGlyphOrientation();

		FormulaField getTextRotationFormula();

		void setTextRotationFormula(FormulaField ff);

		FormulaField getGlyphOrientationFormula();

		void setGlyphOrientationFormula(FormulaField ff);
	}
}
