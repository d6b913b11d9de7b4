/*
 * Turns a crosstab into a layout shape whose children mark column edges. The constructor runs
 * PrepareCrossTab first, which strips borders, gives the summary cells equal widths and records
 * the summary widths and overall size. ComputeColumnPositions runs second because it needs those
 * values. The edges come from the row label area, followed by the summary columns repeated as many
 * times as the parent's width allows.
 */
using System;
using java.lang;
using java.util;
namespace cytanor.report.renderer.doc.layout.report
{
	public class CrossTabLayout : LayoutShape
	{
		public CrossTabLayout(LayoutShape parent, CrossTab crossTab) : base(parent, false, true)
		{
			this.crossTab = crossTab;
			this.posX = crossTab.getX();
			this.posY = crossTab.getY();
			// PrepareCrossTab must run first because it creates summaryWidths and sets
			// totalHeight, and ComputeColumnPositions reads both.
			this.PrepareCrossTab();
			this.ComputeColumnPositions();
		}
		private void ComputeColumnPositions()
		{
			int summaryWidth = 0;
			for (int j = 0; j < this.summaryWidths.Length; j++)
			{
				summaryWidth += this.summaryWidths[j];
			}
			// A zero total means there are no summary columns to repeat, so no edge children are
			// added, and the division by summaryWidth below never divides by zero.
			if (summaryWidth != 0)
			{
				int availableWidth = this.GetParent().getX2() - this.GetParent().Left();
				HashSet set = new HashSet();
				CrossTabHeaderList rows = this.crossTab.getRows();
				int size = rows.size();
				CrossTabOptions options = this.crossTab.getOptions();
				int cellMarginsX = options.getCellMarginsX();
				int hiddenWidth = 0;
				this.posX = this.crossTab.getX();
				int labelWidth = 0;
				int indentLevel = 0;
				for (int k = 0; k < size; k++)
				{
					CrossTabHeader crossTabHeader = rows.get(k);
					try
					{
						FormulaField suppressTotalFormula = crossTabHeader.getSuppressTotalFormula();
						// Formulas with a nonzero evaluate time are taken off the header before
						// the suppression checks below. A ReportException is logged, and the
						// header is still processed.
						if (suppressTotalFormula != null && suppressTotalFormula.getEvaluateTime() != 0)
						{
							crossTabHeader.setSuppressTotalFormula(null);
						}
						FormulaField suppressGroupLabelFormula = crossTabHeader.getSuppressGroupLabelFormula();
						if (suppressGroupLabelFormula != null && suppressGroupLabelFormula.getEvaluateTime() != 0)
						{
							crossTabHeader.setSuppressGroupLabelFormula(null);
						}
					}
					catch (ReportException ex)
					{
						BaseUtils.printStackTrace(ex);
					}
					if (rows.getIndentLabel())
					{
						if (!BorderMetrics.HasSuppressTotal(crossTabHeader))
						{
							// Only headers whose total is not suppressed take an indent step. With
							// margins 10, label widths 100 and indent size 50, the first such
							// header needs 120 and the second 170, and the widest wins.
							int level = indentLevel++;
							int indent = level * rows.getIndentLabelSize();
							Element fieldElement = crossTabHeader.getFieldElement();
							if (fieldElement == null)
							{
								fieldElement = crossTabHeader.getText();
							}
							labelWidth = global::java.lang.Math.max(labelWidth, 2 * cellMarginsX + fieldElement.getWidth() + indent);
						}
					}
					else if (BorderMetrics.HasSuppressTotal(crossTabHeader) && BorderMetrics.HasSuppressGroupLabel(crossTabHeader))
					{
						// A row hidden on both counts shifts every later header left by its width,
						// so hiddenWidth affects only the headers after it.
						hiddenWidth += crossTabHeader.getWidth();
					}
					else
					{
						int columnX = crossTabHeader.getX() - hiddenWidth - this.posX;
						set.add(Integer.valueOf(columnX));
					}
				}
				if (!rows.getIndentLabel())
				{
					CrossTabHeader firstHeader = rows.get(0);
					// Without indenting, the label area ends at the first header's right edge,
					// taken relative to posX and reduced by the hidden widths.
					labelWidth = firstHeader.getX() + firstHeader.getWidth() - hiddenWidth - this.posX;
				}
				// If the label area plus one set of summaries does not fit when starting at posX,
				// the crosstab is moved to x 0.
				if (this.posX + labelWidth + summaryWidth > availableWidth)
				{
					this.posX = 0;
				}
				int remainingWidth = availableWidth - this.posX - labelWidth;
				// This is integer division. With available width 1000, posX 0, label 200 and
				// summaries 300, the remaining 800 gives 2 repeats, and a negative remainder gives
				// none.
				int repeatCount = remainingWidth / summaryWidth;
				set.add(Integer.valueOf(labelWidth));
				for (int l = 0; l < repeatCount; l++)
				{
					for (int m = 0; m < this.summaryWidths.Length; m++)
					{
						// Each nonzero width adds an edge, and the first and last slot of every
						// repeat also take one cell margin. With label 200, widths [80,60] and
						// margin 5, the edges fall at 285 and 350.
						if (this.summaryWidths[m] > 0)
						{
							labelWidth += this.summaryWidths[m];
							if (m == 0)
							{
								labelWidth += cellMarginsX;
							}
							if (m == this.summaryWidths.Length - 1)
							{
								labelWidth += cellMarginsX;
							}
							set.add(Integer.valueOf(labelWidth));
						}
					}
				}
				// The last edge replaces the crosstab width that PrepareCrossTab recorded.
				this.totalWidth = labelWidth;
				int[] positions = LayoutUtils.ToSortedArray(set);
				Arrays.sort(positions);
				if (BaseUtils.isDebug())
				{
					int[] widths = new int[positions.Length - 1];
					for (int n = 0; n < widths.Length; n++)
					{
						widths[n] = positions[n + 1] - positions[n];
					}
					BaseUtils.debug("**************************************************************************");
					BaseUtils.debug(new StringBuilder().append("Crosstab [X:Y]: [").append(this.posX).append(":").append(this.posY).append("]").toString());
					BaseUtils.debug(new StringBuilder().append("Crosstab column positions from Prerenderer: ").append(Arrays.toString(positions)).toString());
					BaseUtils.debug(new StringBuilder().append("Crosstab column widths from Prerenderer: ").append(Arrays.toString(widths)).toString());
					BaseUtils.debug("**************************************************************************");
				}
				for (int index = 0; index < positions.Length; index++)
				{
					// Each edge becomes a FixedShape with equal start and end x, running from 0 to
					// totalHeight.
					this.AddChild(new FixedShape(this, positions[index], 0, positions[index], this.totalHeight, false, false));
				}
			}
		}
		internal virtual void PrepareCrossTab()
		{
			CrossTabOptions options = this.crossTab.getOptions();
			bool showGrid = options.getShowGrid();
			options.setShowGrid(false);
			options.setWrapEnabled(true);
			options.setRepeatRowLabels(true);
			CrossTabLayout.ResetHeaderStyles(this.crossTab.getColumns());
			CrossTabLayout.ResetHeaderStyles(this.crossTab.getRows());
			ReportHelpers.EnableCrossTab(this.crossTab);
			CrossTabBody body = this.crossTab.getBody();
			int summaryFieldsCount = body.getSummaryFieldsCount();
			bool summaryHorizontal = options.getSummaryHorizontal();
			// There is one width slot per summary field when summaries run horizontally, and
			// otherwise a single shared slot.
			this.summaryWidths = (summaryHorizontal ? new int[summaryFieldsCount] : new int[1]);
			int k;
			for (int i = 0; i < body.getCellCount(); i++)
			{
				CrossTabBodyCell cell = body.getCell(i);
				k = 0;
				while (k < summaryFieldsCount)
				{
					FieldElement fieldElement = cell.getFieldElement(k);
					ResetElementStyle(fieldElement);
					int index = summaryHorizontal ? k : 0;
					this.summaryWidths[index] = global::java.lang.Math.max(this.summaryWidths[index], fieldElement.getWidth());
					k++;
				}
			}
			// The second pass gives every summary element the widest width in its slot, so all
			// cells in a column line up.
			for (int j = 0; j < body.getCellCount(); j++)
			{
				CrossTabBodyCell cell2 = body.getCell(j);
				k = 0;
				while (k < summaryFieldsCount)
				{
					int index2 = summaryHorizontal ? k : 0;
					cell2.getFieldElement(k).setWidth(this.summaryWidths[index2]);
					k++;
				}
			}
			ReportHelpers.SetCrossTabEnabled(this.crossTab, false);
			// Show-grid is restored, but wrap and repeat-row-labels stay switched on.
			options.setShowGrid(showGrid);
			this.totalWidth = this.crossTab.getWidth();
			this.totalHeight = this.crossTab.getHeight();
		}
		internal static void ResetElementStyle(Element e)
		{
			// A null element is ignored. Otherwise the drop shadow and all four border lines are
			// cleared, together with their formulas.
			if (e != null)
			{
				e.setDropShadow(false);
				e.setDropShadowFormula(null);
				e.setTopLineStyle(0);
				e.setTopLineStyleFormula(null);
				e.setLeftLineStyle(0);
				e.setLeftLineStyleFormula(null);
				e.setBottomLineStyle(0);
				e.setBottomLineStyleFormula(null);
				e.setRightLineStyle(0);
				e.setRightLineStyleFormula(null);
			}
		}
		internal static void ResetHeaderStyles(CrossTabHeaderList cthl)
		{
			if (cthl != null)
			{
				int num = cthl.size();
				for (int i = 0; i < num; i++)
				{
					CrossTabHeader crossTabHeader = cthl.get(i);
					CrossTabLayout.ResetElementStyle(crossTabHeader.getFieldElement());
					CrossTabLayout.ResetElementStyle(crossTabHeader.getText());
				}
			}
		}
		public override int Left()
		{
			return this.posX;
		}
		public override int Top()
		{
			return this.posY;
		}
		public override int getX2()
		{
			return this.posX + this.totalWidth;
		}
		public override int getY2()
		{
			return this.posY + this.totalHeight;
		}
		private CrossTab crossTab;
		private int[] summaryWidths;
		private int posX;
		private int posY;
		private int totalWidth;
		private int totalHeight;
	}
}
