/*
 * Resolves an element's border and background settings, and then derives from them a has-border
 * test and several widths. Each getter evaluates the property's formula together with its stored
 * value and the element's field. Every getter casts its argument to Element, so the object must be
 * both BorderProperties and Element or the cast throws. The class keeps no state: HasBorder,
 * GetBorderDisplayWidth and the width helpers build only on the per-side getters and
 * LineStyleToWidth.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;

namespace cytanor.report.renderer
{
	[SourceFile("SourceFile")]
	public class BorderFormulas : FormulaEvaluator
	{
		[LineNumberTable(new byte[]
		{
			159, 114, 
			66, 127, 
			0, 53
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool HasBorder(BorderProperties bp)
		{
			// The non-short-circuit | evaluates all four side formulas, and the result is nonzero
			// when any side style is not 0. A back color other than -1, or a drop shadow, also
			// counts as a border; these two are evaluated only when every side style is 0.
			return (GetLeftLineStyle(bp) | GetRightLineStyle(bp) | GetTopLineStyle(bp) | GetBottomLineStyle(bp)) != 0 ||
			       GetBackColor(bp) != -1 ||
			       GetDropShadow(bp);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 
			109, 
			98, 
			104, 
			131, 
			104, 
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetBorderDisplayWidth(BorderProperties bp)
		{
			// Returns 0 unless feature level 10 is present; otherwise only the bottom style and
			// the drop-shadow flag feed ComputeMetric.
			if (!ReportRendererBase.HasFeatureLevel10())
				return 0;
			int m = GetBottomLineStyle(bp);
			int n = GetDropShadow(bp) ? 1 : 0;
			return cytanor.report.MetricCalculator.ComputeMetric(m, n != 0);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 
			102, 
			98, 
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetTopBorderWidth(BorderProperties bp)
		{
			int m = GetTopLineStyle(bp);
			return LineStyleToWidth(m);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 
			100, 
			162, 
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetLeftBorderWidth(BorderProperties bp)
		{
			int m = GetLeftLineStyle(bp);
			return LineStyleToWidth(m);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 
			97, 
			98, 
			147, 
			131, 
			132
		})]
		public static int LineStyleToWidth(int i)
		{
			// Style 0 maps to 0 and style 2 to 75; every other value, negative ones included, maps
			// to 35, so a top style of 4 gives a top width of 35.
			int m = i;
			switch (m)
			{
				case 0 :
					return 0;
				case 2 :
					return 75;
				default:
					return 35;
			}
		}
		
		[LineNumberTable(33)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetLeftLineStyle(BorderProperties bp)
		{
			return FormulaEvaluator.EvaluateInt(bp.getLeftLineStyleFormula(), bp.getLeftLineStyle(), ((Element)bp).getField());
		}
		
		[LineNumberTable(44)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetRightLineStyle(BorderProperties bp)
		{
			return FormulaEvaluator.EvaluateInt(bp.getRightLineStyleFormula(), bp.getRightLineStyle(), ((Element)bp).getField());
		}
		
		[LineNumberTable(55)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetTopLineStyle(BorderProperties bp)
		{
			return FormulaEvaluator.EvaluateInt(bp.getTopLineStyleFormula(), bp.getTopLineStyle(), ((Element)bp).getField());
		}
		
		[LineNumberTable(66)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetBottomLineStyle(BorderProperties bp)
		{
			return FormulaEvaluator.EvaluateInt(bp.getBottomLineStyleFormula(), bp.getBottomLineStyle(), ((Element)bp).getField());
		}
		
		[LineNumberTable(77)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetDropShadow(BorderProperties bp)
		{
			return FormulaEvaluator.EvaluateBool(bp.getDropShadowFormula(), bp.isDropShadow(), ((Element)bp).getField());
		}
		
		[LineNumberTable(89)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetBackColor(BorderProperties bp)
		{
			return FormulaEvaluator.EvaluateInt(bp.getBackColorFormula(), bp.getBackColor(), ((Element)bp).getField());
		}
		
		[LineNumberTable(100)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetForeColor(BorderProperties bp)
		{
			return FormulaEvaluator.EvaluateInt(bp.getForeColorFormula(), bp.getForeColor(), ((Element)bp).getField());
		}
		
		[LineNumberTable(122)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetLineWidth(BorderProperties bp)
		{
			// Elements that are not AbstractLineElement get the fixed width 20; line elements
			// report their own.
			return !(bp is AbstractLineElement) ? 20 : ((AbstractLineElement)bp).getLineWidth();
		}
		
		internal BorderFormulas()
		{
		}
	}
}
