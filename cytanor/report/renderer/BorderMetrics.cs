/*
 * Turns element border line styles and drop-shadow flags into widths through ComputeLineWidth, and
 * reads cross-tab header and header-list settings by passing each formula together with its stored
 * value to FormulaEvaluator.
 */
namespace cytanor.report.renderer
{
	public class BorderMetrics : global::java.lang.Object
	{
		public static int GetBorderTop(Element e)
		{
			return ComputeLineWidth(BorderFormulas.GetTopLineStyle((BorderProperties)e), false);
		}

		public static int GetBorderBottom(Element e)
		{
			return ComputeLineWidth(BorderFormulas.GetLeftLineStyle((BorderProperties)e), false);
		}

		/// <summary>
		/// Uses the bottom line style plus the drop-shadow flag, while GetBorderTop and
		/// GetBorderBottom always pass false for the shadow.
		/// </summary>
		public static int GetBorderLeftRight(Element e)
		{
			return ComputeLineWidth(BorderFormulas.GetBottomLineStyle((BorderProperties)e), BorderFormulas.GetDropShadow((BorderProperties)e));
		}

		public static int GetBorderTopBottom(Element e)
		{
			return ComputeLineWidth(BorderFormulas.GetRightLineStyle((BorderProperties)e), BorderFormulas.GetDropShadow((BorderProperties)e));
		}

		public static bool HasSuppressTotal(CrossTabHeader cth)
		{
			return FormulaEvaluator.EvaluateBool(cth.getSuppressTotalFormula(), cth.getSuppressTotal(), null);
		}

		public static bool HasSuppressGroupLabel(CrossTabHeader cth)
		{
			return FormulaEvaluator.EvaluateBool(cth.getSuppressGroupLabelFormula(), cth.getSuppressGroupLabel(), null);
		}

		/// <summary>
		/// Style 0 adds nothing, any other style adds 35 and style 2 adds 40 more, and a drop
		/// shadow adds 75; so style 2 with shadow gives 150, and style 1 without gives 35.
		/// </summary>
		private static int ComputeLineWidth(int lineStyle, bool dropShadow)
		{
			int width = 0;
			if (lineStyle != 0)
			{
				width += 35;
				if (lineStyle == 2)
				{
					width += 40;
				}
			}
			if (dropShadow)
			{
				width += 75;
			}
			return width;
		}

		public static int GetBackColor(CrossTabHeader cth)
		{
			return FormulaEvaluator.EvaluateInt(cth.getBackColorFormula(), cth.getBackColor(), cth.getField());
		}

		public static bool HasTotalOnStart(CrossTabHeaderList cthl)
		{
			return FormulaEvaluator.EvaluateBool(cthl.getTotalOnStartFormula(), cthl.getTotalOnStart(), null);
		}
	}
}
