/*
 * Resolves a font's name, size, color and style flags for a report element, and compares two font
 * definitions. Each getter evaluates a formula against the stored value and the element's field,
 * casting its argument to Element. AreFontsEqual looks only at stored values and formula fields,
 * never at evaluated results. GetFontStyleFlags packs the evaluated bold and italic bits with the
 * results of IsUnderlined and IsStrikeout into one int.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;

namespace cytanor.report.renderer
{
	[SourceFile("SourceFile")]
	public class FontFormulas : FormulaEvaluator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 
			112, 
			66, 
			111, 
			131, 
			116, 
			131, 
			105, 
			105, 
			163, 
			124, 
			163, 
			116, 
			131, 
			111, 
			131, 
			116, 
			131, 
			111, 
			131, 
			116, 
			131, 
			116, 
			131, 
			116, 
			131, 
			111, 
			131, 
			111, 
			131
		})]
		public static bool AreFontsEqual(FontProperties fp1, FontProperties fp2)
		{
			// Checks stored values and formula fields pair by pair and returns false at the first
			// difference; FormulaComparer decides formula equality.
			if (fp1.getFontColor() != fp2.getFontColor())
				return false;
			if (!cytanor.report.formula.FormulaComparer.AreFormulaFieldsEqual(fp1.getFontColorFormula(), fp2.getFontColorFormula()))
				return false;
			// Two null names match and one null name does not; otherwise Java's case-sensitive
			// string equality decides.
			if (fp1.getFontName() == null)
			{
				if (fp2.getFontName() != null)
					return false;
			}
			else if (fp2.getFontName() == null ||
			         !global::java.lang.String.instancehelper_equals(fp1.getFontName(), fp2.getFontName()))
				return false;
			if (!cytanor.report.formula.FormulaComparer.AreFormulaFieldsEqual(fp1.getFontNameFormula(), fp2.getFontNameFormula()))
				return false;
			if (fp1.getFontSizeTwips() != fp2.getFontSizeTwips())
				return false;
			if (!cytanor.report.formula.FormulaComparer.AreFormulaFieldsEqual(fp1.getFontSizeFormula(), fp2.getFontSizeFormula()))
				return false;
			if (fp1.getFontStyle() != fp2.getFontStyle())
				return false;
			if (!cytanor.report.formula.FormulaComparer.AreFormulaFieldsEqual(fp1.getFontStyleFormula(), fp2.getFontStyleFormula()))
				return false;
			if (!cytanor.report.formula.FormulaComparer.AreFormulaFieldsEqual(fp1.getStrikeoutFormula(), fp2.getStrikeoutFormula()))
				return false;
			if (!cytanor.report.formula.FormulaComparer.AreFormulaFieldsEqual(fp1.getUnderlineFormula(), fp2.getUnderlineFormula()))
				return false;
			if (fp1.isStrikeout() != fp2.isStrikeout())
				return false;
			return fp1.isUnderline() == fp2.isUnderline();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(27)]
		public static string GetFontName(FontProperties fp)
		{
			return FormulaEvaluator.EvaluateString(fp.getFontNameFormula(), fp.getFontName(), ((Element)fp).getField());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 
			133, 
			98, 
			127, 
			2, 
			101, 
			139
		})]
		public static int GetFontSizePoints(FontProperties fp)
		{
			// The stored twips divided by 20 gives whole points, truncated, so 250 twips gives 12.
			// A formula result below 1 falls back to that value: with 240 twips and a result of 0,
			// this returns 12.
			int h = FormulaEvaluator.EvaluateInt(fp.getFontSizeFormula(), fp.getFontSizeTwips() / 20, ((Element)fp).getField());
			if (h < 1)
				h = fp.getFontSizeTwips() / 20;
			return h;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 
			129, 
			66, 
			121
		})]
		public static int GetEffectiveFontSizeTwips(FontProperties fp)
		{
			// With 0 as the default, a positive result is read as points and multiplied by 20, so
			// 10 gives 200. A result of 0 or less returns the stored twips unchanged.
			int h = FormulaEvaluator.EvaluateInt(fp.getFontSizeFormula(), 0, ((Element)fp).getField());
			return h > 0 ? h * 20 : fp.getFontSizeTwips();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(63)]
		public static int GetFontColor(FontProperties fp)
		{
			return FormulaEvaluator.EvaluateInt(fp.getFontColorFormula(), fp.getFontColor(), ((Element)fp).getField());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 
			119, 
			98, 
			104, 
			136, 
			127, 
			20
		})]
		public static int GetFontStyleFlags(FontProperties fp)
		{
			int h = IsUnderlined(fp) ? 1 : 0;
			int m = IsStrikeout(fp) ? 1 : 0;
			// The default packs italic as 2 and bold as 1, and masking with 3 keeps only those
			// bits of whatever the formula returns, so 6 becomes 2.
			int style = FormulaEvaluator.EvaluateInt(
				            fp.getFontStyleFormula(),
				            (fp.isItalic() ? 2 : 0) | (fp.isBold() ? 1 : 0),
				            ((Element)fp).getField()) & 3;
			// Underline adds 4 and strikeout adds 8, each from its own formula: style 3 with
			// underline and no strikeout gives 7.
			return style |
			       (h == 0 ? 0 : 4) |
			       (m == 0 ? 0 : 8);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(73)]
		public static bool IsUnderlined(FontProperties fp)
		{
			return FormulaEvaluator.EvaluateBool(fp.getUnderlineFormula(), fp.isUnderline(), ((Element)fp).getField());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(83)]
		public static bool IsStrikeout(FontProperties fp)
		{
			return FormulaEvaluator.EvaluateBool(fp.getStrikeoutFormula(), fp.isStrikeout(), ((Element)fp).getField());
		}

		internal FontFormulas()
		{
		}
	}
}
