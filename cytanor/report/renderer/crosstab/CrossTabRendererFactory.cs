/*
 * Builds the body grid of a cross-tab from a two-dimensional cell array. The style decides the
 * spacing and which grid-line formats apply, these go into one CrossTabCellBorders descriptor, and
 * the grid combines the cells, that descriptor and the layout.
 */
namespace cytanor.report.renderer.crosstab
{
	internal class CrossTabRendererFactory : global::java.lang.Object
	{
		internal static global::cytanor.report.renderer.crosstab.CrossTabCellGrid CreateRenderer(global::cytanor.report.renderer.crosstab.CrossTabCell2[][] arr, int level, global::cytanor.report.renderer.crosstab.CrossTabStyle style, global::cytanor.report.renderer.crosstab.CrossTabLayout2 layout, bool flag)
		{
			bool showBorders = false;
			int rowSpacing = 0;
			int columnSpacing = 0;
			// Spacing is read only when borders are shown; otherwise both spacings stay 0 and
			// showBorders stays false.
			if (style.GetShowBorders())
			{
				showBorders = true;
				rowSpacing = style.GetRowSpacing();
				columnSpacing = style.GetColumnSpacing();
			}
			global::cytanor.report.CrossTabGridLineFormat leftLine = null;
			global::cytanor.report.CrossTabGridLineFormat topLine = null;
			global::cytanor.report.CrossTabGridLineFormat rightLine = null;
			global::cytanor.report.CrossTabGridLineFormat bottomLine = null;
			global::cytanor.report.CrossTabGridLineFormat innerVerticalLine = null;
			global::cytanor.report.CrossTabGridLineFormat innerHorizontalLine = null;
			// Without the grid flag all six line formats stay null. With it, six fixed entries of
			// the format array are used, so that array must hold at least 16 entries.
			if (style.GetShowGrid())
			{
				global::cytanor.report.CrossTabGridLineFormat[] formats = style.GetGridLineFormats();
				leftLine = formats[5];
				topLine = formats[15];
				rightLine = formats[9];
				bottomLine = formats[14];
				innerVerticalLine = formats[12];
				innerHorizontalLine = formats[13];
			}
			global::cytanor.report.renderer.crosstab.CrossTabCellBorders borders = new global::cytanor.report.renderer.crosstab.CrossTabCellBorders(1, 1, level, style.GetSummaryHorizontal(), leftLine, topLine, rightLine, bottomLine, innerVerticalLine, innerHorizontalLine, showBorders, rowSpacing, columnSpacing, flag);
			global::cytanor.report.renderer.crosstab.CrossTabCellGrid grid = new global::cytanor.report.renderer.crosstab.CrossTabCellGrid(arr, borders, layout);
			// In debug mode the finished grid dumps its state under the label "Body" before it is
			// returned.
			if (global::cytanor.report.BaseUtils.isDebug())
			{
				grid.DumpState("Body", global::cytanor.report.BaseUtils.getLogStream());
			}
			return grid;
		}
	}
}
