namespace cytanor.report
{
	/// <summary>
	/// Helpers the chart model, the chart builder and the chart data share: localized chart texts,
	/// the legend edge and plot orientation of a chart, line styles as strokes, values as doubles,
	/// the percent styles and the tick units and formats of axes.
	/// </summary>
	public static class ChartAxisUtil
	{
		/// <summary>The chart text of a key from the chart's resources; the key itself when it has none.</summary>
		public static string getMsg(string key, java.util.ResourceBundle resources)
		{
			if (resources == null || key == null)
			{
				return key;
			}
			try
			{
				return resources.getString(key);
			}
			catch (java.util.MissingResourceException)
			{
				return key;
			}
		}

		/// <summary>A chart text with one parameter ({0}), e.g. "{0}th Largest".</summary>
		public static string getMsg(string key, object param, java.util.ResourceBundle resources)
		{
			return java.text.MessageFormat.format(getMsg(key, resources), new object[] { param });
		}

		/// <summary>The edge the legend is placed at; null when the chart has no legend.</summary>
		public static org.jfree.ui.RectangleEdge GetLegendEdge(cytanor.report.chart.Legend legend)
		{
			if (legend == null || legend.getLegendPlacement() == null)
			{
				return null;
			}
			cytanor.report.chart.LegendPlacement placement = legend.getLegendPlacement();
			if (placement.equals(cytanor.report.chart.LegendPlacement.LEFT))
			{
				return org.jfree.ui.RectangleEdge.LEFT;
			}
			if (placement.equals(cytanor.report.chart.LegendPlacement.RIGHT))
			{
				return org.jfree.ui.RectangleEdge.RIGHT;
			}
			if (placement.equals(cytanor.report.chart.LegendPlacement.BOTTOM))
			{
				return org.jfree.ui.RectangleEdge.BOTTOM;
			}
			return null;
		}

		/// <summary>The plot orientation the chart stores as text (vertical unless horizontal).</summary>
		public static cytanor.jfree.chart.plot.PlotOrientation GetPlotOrientation(Chart2 chart)
		{
			return java.lang.String.instancehelper_equals(Chart2.PLOT_ORIENTATION_HORIZONTAL, chart.getPlotOrientation())
				? cytanor.jfree.chart.plot.PlotOrientation.HORIZONTAL
				: cytanor.jfree.chart.plot.PlotOrientation.VERTICAL;
		}

		/// <summary>
		/// The stroke of a border line style (1 single, 2 double, 3 dashed, 4 dotted) and width in
		/// twips (20 twips = 1 point).
		/// </summary>
		public static java.awt.Stroke GetLineStroke(int lineStyle, int lineWidth)
		{
			float width = lineWidth / 20f;
			switch (lineStyle)
			{
			case 3:
				return new java.awt.BasicStroke(width, java.awt.BasicStroke.CAP_BUTT, java.awt.BasicStroke.JOIN_MITER, 10f, new float[] { 6f * width, 3f * width }, 0f);
			case 4:
				return new java.awt.BasicStroke(width, java.awt.BasicStroke.CAP_BUTT, java.awt.BasicStroke.JOIN_MITER, 10f, new float[] { width, 2f * width }, 0f);
			default:
				return new java.awt.BasicStroke(width);
			}
		}

		/// <summary>
		/// An axis of a plot by index: 0 the category axis, 1 the series axis (3-D plots), 2 the data
		/// axis; null when the plot has no such axis (pies).
		/// </summary>
		public static cytanor.report.chart.axis.BaseAxis GetAxis(cytanor.report.chart.plot.AbstractPlot plot, int index)
		{
			switch (index)
			{
			case 0:
				if (plot is cytanor.report.chart.plot.StandardPlot) return ((cytanor.report.chart.plot.StandardPlot)plot).getCategoryAxis();
				if (plot is cytanor.report.chart.plot.XYPlot) return ((cytanor.report.chart.plot.XYPlot)plot).getCategoryAxis();
				if (plot is cytanor.report.chart.plot.GanttPlot) return ((cytanor.report.chart.plot.GanttPlot)plot).getCategoryAxis();
				if (plot is cytanor.report.chart.plot.StockPlot) return ((cytanor.report.chart.plot.StockPlot)plot).getCategoryAxis();
				return null;
			case 1:
				return plot is cytanor.report.chart.plot.Chart3DPlot ? ((cytanor.report.chart.plot.Chart3DPlot)plot).getSeriesAxis() : null;
			case 2:
				if (plot is cytanor.report.chart.plot.StandardPlot) return ((cytanor.report.chart.plot.StandardPlot)plot).getDataAxis();
				if (plot is cytanor.report.chart.plot.XYPlot) return ((cytanor.report.chart.plot.XYPlot)plot).getDataAxis();
				if (plot is cytanor.report.chart.plot.GanttPlot) return ((cytanor.report.chart.plot.GanttPlot)plot).getDataAxis();
				if (plot is cytanor.report.chart.plot.StockPlot) return ((cytanor.report.chart.plot.StockPlot)plot).getDataAxis();
				return null;
			}
			return null;
		}

		/// <summary>The axes of a plot (category, series, data axis), those it has.</summary>
		public static java.util.List GetAxes(cytanor.report.chart.plot.AbstractPlot plot)
		{
			java.util.ArrayList axes = new java.util.ArrayList();
			for (int index = 0; index < 3; index++)
			{
				cytanor.report.chart.axis.BaseAxis axis = GetAxis(plot, index);
				if (axis != null)
				{
					axes.add(axis);
				}
			}
			return axes;
		}

		/// <summary>True for the percent styles (percent bars, lines and areas): their values are shown as percentages.</summary>
		public static bool IsPercentStyle(cytanor.report.chart.plot.ChartStyle style)
		{
			return style is cytanor.report.chart.plot.BarStyle && ((cytanor.report.chart.plot.BarStyle)style).isPercentBar()
				|| style is cytanor.report.chart.plot.LineStyle && ((cytanor.report.chart.plot.LineStyle)style).isPercentLine()
				|| style is cytanor.report.chart.plot.AreaStyle && ((cytanor.report.chart.plot.AreaStyle)style).isPercentArea();
		}

		/// <summary>The number format of a chart format, null when it is no number format.</summary>
		public static java.text.NumberFormat GetNumberFormat(cytanor.report.chart.format.ChartFormat format)
		{
			return (object)format as java.text.NumberFormat;
		}

		/// <summary>The standard number tick units (1, 2.5, 5 times the powers of ten) formatted for the locale.</summary>
		public static cytanor.jfree.chart.axis.TickUnitSource CreateNumberTickUnits(java.util.Locale locale)
		{
			return CreateNumberTickUnits(locale, null);
		}

		/// <summary>The standard number tick units with the given format (the locale's number format when null).</summary>
		public static cytanor.jfree.chart.axis.TickUnitSource CreateNumberTickUnits(java.util.Locale locale, java.text.NumberFormat format)
		{
			java.text.NumberFormat numberFormat = format ?? java.text.NumberFormat.getNumberInstance(locale ?? java.util.Locale.getDefault());
			cytanor.jfree.chart.axis.TickUnits units = new cytanor.jfree.chart.axis.TickUnits();
			for (double magnitude = 1e-10; magnitude < 1e10; magnitude *= 10)
			{
				units.add(new cytanor.jfree.chart.axis.NumberTickUnit(magnitude, numberFormat));
				units.add(new cytanor.jfree.chart.axis.NumberTickUnit(magnitude * 2.5, numberFormat));
				units.add(new cytanor.jfree.chart.axis.NumberTickUnit(magnitude * 5, numberFormat));
			}
			return units;
		}

		/// <summary>The date tick unit of a date axis step type (ContinuousDateAxis.STEP_*); days for any other.</summary>
		public static int GetDateTickUnit(int stepType)
		{
			switch (stepType)
			{
			case cytanor.report.chart.axis.ContinuousDateAxis.STEP_MILLISECOND: return cytanor.jfree.chart.axis.DateTickUnit.MILLISECOND;
			case cytanor.report.chart.axis.ContinuousDateAxis.STEP_SECOND: return cytanor.jfree.chart.axis.DateTickUnit.SECOND;
			case cytanor.report.chart.axis.ContinuousDateAxis.STEP_MINUTE: return cytanor.jfree.chart.axis.DateTickUnit.MINUTE;
			case cytanor.report.chart.axis.ContinuousDateAxis.STEP_HOUR: return cytanor.jfree.chart.axis.DateTickUnit.HOUR;
			case cytanor.report.chart.axis.ContinuousDateAxis.STEP_MONTH: return cytanor.jfree.chart.axis.DateTickUnit.MONTH;
			case cytanor.report.chart.axis.ContinuousDateAxis.STEP_YEAR: return cytanor.jfree.chart.axis.DateTickUnit.YEAR;
			default: return cytanor.jfree.chart.axis.DateTickUnit.DAY;
			}
		}

		/// <summary>A copy of a date format that uses the time zone of the formatting properties.</summary>
		public static java.text.DateFormat WithTimeZone(java.text.DateFormat format, cytanor.report.chart.format.FormatingProperties properties)
		{
			java.text.DateFormat copy = (java.text.DateFormat)format.clone();
			if (properties != null && properties.getTimeZone() != null)
			{
				copy.setTimeZone(properties.getTimeZone());
			}
			return copy;
		}

		/// <summary>The tick label format of a date tick unit, in the locale and time zone of the formatting properties.</summary>
		public static java.text.DateFormat GetDateTickFormat(int unit, cytanor.report.chart.format.FormatingProperties properties)
		{
			string pattern;
			switch (unit)
			{
			case cytanor.jfree.chart.axis.DateTickUnit.MILLISECOND: pattern = "HH:mm:ss.SSS"; break;
			case cytanor.jfree.chart.axis.DateTickUnit.SECOND: pattern = "HH:mm:ss"; break;
			case cytanor.jfree.chart.axis.DateTickUnit.MINUTE:
			case cytanor.jfree.chart.axis.DateTickUnit.HOUR: pattern = "HH:mm"; break;
			case cytanor.jfree.chart.axis.DateTickUnit.MONTH: pattern = "MMM-yyyy"; break;
			case cytanor.jfree.chart.axis.DateTickUnit.YEAR: pattern = "yyyy"; break;
			default: pattern = "d-MMM"; break;
			}
			java.util.Locale locale = properties != null && properties.getLocale() != null ? properties.getLocale() : java.util.Locale.getDefault();
			java.text.SimpleDateFormat format = new java.text.SimpleDateFormat(pattern, locale);
			if (properties != null && properties.getTimeZone() != null)
			{
				format.setTimeZone(properties.getTimeZone());
			}
			return format;
		}

		/// <summary>The standard date tick units (seconds to centuries), each with its unit's label format.</summary>
		public static cytanor.jfree.chart.axis.TickUnitSource CreateDateTickUnits(cytanor.report.chart.format.FormatingProperties properties)
		{
			int[][] steps =
			{
				new int[] { cytanor.jfree.chart.axis.DateTickUnit.SECOND, 1, 5, 10, 30 },
				new int[] { cytanor.jfree.chart.axis.DateTickUnit.MINUTE, 1, 2, 5, 10, 15, 20, 30 },
				new int[] { cytanor.jfree.chart.axis.DateTickUnit.HOUR, 1, 2, 4, 6, 12 },
				new int[] { cytanor.jfree.chart.axis.DateTickUnit.DAY, 1, 2, 7, 15 },
				new int[] { cytanor.jfree.chart.axis.DateTickUnit.MONTH, 1, 2, 3, 4, 6 },
				new int[] { cytanor.jfree.chart.axis.DateTickUnit.YEAR, 1, 2, 5, 10, 25, 50, 100 },
			};
			cytanor.jfree.chart.axis.TickUnits units = new cytanor.jfree.chart.axis.TickUnits();
			foreach (int[] step in steps)
			{
				java.text.DateFormat format = GetDateTickFormat(step[0], properties);
				for (int i = 1; i < step.Length; i++)
				{
					units.add(new cytanor.jfree.chart.axis.DateTickUnit(step[0], step[i], format));
				}
			}
			return units;
		}

		/// <summary>Puts a chart title (its resolved text, font and colour) on a chart library title.</summary>
		public static void ApplyTitle(cytanor.report.chart.ChartTitle title, cytanor.jfree.chart.title.TextTitle textTitle)
		{
			if (title == null || textTitle == null)
			{
				return;
			}
			textTitle.setText(cytanor.report.chart.ChartBuilder.ResolveTitle(title));
			textTitle.setFont(title.getFont());
			textTitle.setPaint(cytanor.lib.util.ColorUtils.toJavaColor(title.getColor()));
		}

		/// <summary>The formatting properties of a chart: the time zone, locale and numerals of its report renderer.</summary>
		public static cytanor.report.chart.format.FormatingProperties GetFormatingProperties(Chart2 chart)
		{
			ReportRendererBase renderer = chart.Renderer;
			return new cytanor.report.chart.format.FormatingProperties(renderer.getTimeZone(), renderer.currentLocale, renderer.getNumeralLanguage());
		}

		/// <summary>A field name for a label: the name itself, or "" for none (labels leave out empty parts).</summary>
		public static string getFieldName(string name)
		{
			return name ?? "";
		}

		/// <summary>
		/// True when a chart format shows numbers as percentages: a fixed number format of the
		/// percent type, or a number pattern with a percent sign.
		/// </summary>
		public static bool IsPercentFormat(cytanor.report.chart.format.ChartFormat format)
		{
			if (format is cytanor.report.chart.format.FixedNumberFormat)
			{
				return ((cytanor.report.chart.format.FixedNumberFormat)format).getType() == cytanor.report.chart.format.FixedNumberFormat.FORMAT_PERCENT;
			}
			if (format is cytanor.report.chart.format.PatternNumberFormat)
			{
				string pattern = ((cytanor.report.chart.format.PatternNumberFormat)format).getPattern();
				return pattern != null && pattern.IndexOf('%') >= 0;
			}
			return false;
		}

		/// <summary>
		/// The chart group on a field: a group of the chart's dataset on the same field when there
		/// is one, else a new group on the field for the chart's renderer; null for no field.
		/// </summary>
		public static Group getEqualsOrCreateGroup(Field field, Chart2 chart)
		{
			if (field == null)
			{
				return null;
			}
			cytanor.report.chart.plot.AbstractPlot plot = chart.getPlot() as cytanor.report.chart.plot.AbstractPlot;
			if (plot != null && plot.getDataset() != null)
			{
				foreach (Group group in cytanor.report.chart.dataset.DatasetHelper.GetGroups(plot.getDataset()))
				{
					if (group != null && group.getField() == field)
					{
						return group;
					}
				}
			}
			return new Group(field, chart.Renderer);
		}

		/// <summary>A summary value as a double; null and non-numbers count as 0.</summary>
		public static double ToDouble(object value)
		{
			return value is java.lang.Number ? ((java.lang.Number)value).doubleValue() : 0.0;
		}

		/// <summary>True for the legacy percent bar styles (2D and 3D percent bars, codes 2 and 5).</summary>
		public static bool isBarPercentStyle(int legacyStyle)
		{
			return legacyStyle == 2 || legacyStyle == 5;
		}

		/// <summary>True for the legacy percent line styles (codes 268 and 271, with and without markers).</summary>
		public static bool isLinePercentStyle(int legacyStyle)
		{
			return legacyStyle == 268 || legacyStyle == 271;
		}

		/// <summary>True for the legacy percent area styles (2D and 3D, codes 533 and 535).</summary>
		public static bool isAreaPercentStyle(int legacyStyle)
		{
			return legacyStyle == 533 || legacyStyle == 535;
		}

		/// <summary>
		/// The item shape scale of a legacy marker size code 0 (smallest) to 4 (largest): 0.5 to 1.5 in
		/// steps of 0.25, so the middle code 2 gives the default size 1.0. Other codes are clamped.
		/// </summary>
		public static float toShapeSize(int legacySize)
		{
			int size = System.Math.Max(0, System.Math.Min(4, legacySize));
			return 0.5f + 0.25f * size;
		}

		/// <summary>The bubble size coefficient (0 to 1) of a legacy marker size code 0 to 4: 0.2 to 1.0.</summary>
		public static float toSizeCoefficient(int legacySize)
		{
			int size = System.Math.Max(0, System.Math.Min(4, legacySize));
			return (size + 1) / 5f;
		}

		/// <summary>
		/// The report group just outside the given one (the one before it in the engine's group
		/// order). Throws IllegalArgumentException when the group is the outermost or not a group of
		/// the engine.
		/// </summary>
		public static Group getPreviousGroup(Group group, Engine engine)
		{
			int count = engine.getGroupCount();
			// Engine.getGroup counts from 1.
			for (int i = 2; i <= count; i++)
			{
				if (engine.getGroup(i) == group)
				{
					return engine.getGroup(i - 1);
				}
			}
			throw new java.lang.IllegalArgumentException("no outer group");
		}
		/// <summary>
		/// The rows (0-based, both ends inclusive) an element that summarises report data works on:
		/// all rows, or, in a group header or footer, the rows of the current group, i.e. the run of
		/// rows around the current row that share the values of that group and all outer groups.
		/// The current row of the report's data is left as it was.
		/// </summary>
		public static int[] GetDataRange(Element element)
		{
			ReportRendererBase renderer = element.Renderer;
			ReportRowProcessor processor = renderer.GetDataSource();
			int rowCount = processor.getRowCount();
			int[] range = new int[] { 0, rowCount - 1 };
			Section section = element.getParent() as Section;
			if (rowCount == 0 || section == null || (section.getType() != 5 && section.getType() != 6))
			{
				return range;
			}
			int groupIndex = section.GetGroupNumber();
			if (groupIndex < 0)
			{
				return range;
			}
			// GetColumnCount and SetCurrentRow count rows from 1.
			int savedRow = processor.GetColumnCount();
			try
			{
				int current = System.Math.Max(0, System.Math.Min(rowCount - 1, savedRow - 1));
				object[] key = GroupKey(processor, current, groupIndex);
				int first = current;
				while (first > 0 && SameKey(key, GroupKey(processor, first - 1, groupIndex)))
				{
					first--;
				}
				int last = current;
				while (last < rowCount - 1 && SameKey(key, GroupKey(processor, last + 1, groupIndex)))
				{
					last++;
				}
				range[0] = first;
				range[1] = last;
			}
			finally
			{
				processor.SetCurrentRow(savedRow);
			}
			return range;
		}

		/// <summary>The values of groups 0 to groupIndex at a row (0-based).</summary>
		private static object[] GroupKey(ReportRowProcessor processor, int row, int groupIndex)
		{
			processor.SetCurrentRow(row + 1);
			object[] key = new object[groupIndex + 1];
			for (int i = 0; i <= groupIndex; i++)
			{
				key[i] = processor.GetValueAt(false, i);
			}
			return key;
		}

		private static bool SameKey(object[] a, object[] b)
		{
			for (int i = 0; i < a.Length; i++)
			{
				if (a[i] == null ? b[i] != null : !a[i].Equals(b[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A working copy of a summary under another name, for an element that computes its own
		/// values (chart, crosstab): same operation, fields, nth value, percent flag, type and group.
		/// It is an internal field of the renderer, not added to the report's field list, and the
		/// holder is registered as its user. As a CrossTabSummaryField it is served by the element's
		/// GroupedRowSource from the values that source computed.
		/// </summary>
		public static SummaryField CopySummaryField(ReportRendererBase renderer, ReferenceHolder holder, SummaryField source, string name)
		{
			SummaryField copy = new CrossTabSummaryField(renderer, holder);
			copy.name = name;
			copy.setSummaryOperation(source.getSummaryOperation());
			copy.setField(source.getField());
			copy.setField2nd(source.getField2nd());
			copy.setSummaryNth(source.getSummaryNth());
			copy.setShowPercentVal(source.getShowPercentVal());
			copy.setSummaryFieldType(source.getSummaryFieldType());
			copy.setGroup(source.getGroup());
			copy.SetInternal(true);
			if (holder != null)
			{
				copy.addReferenceHolder(holder);
			}
			return copy;
		}
		/// <summary>
		/// Whether a chart can take its values from the report's own summaries instead of computing
		/// them: its groups continue the report's groups just below the chart's section (the first
		/// chart group is the report group after the section's group), and every chart summary
		/// equals a report summary.
		/// </summary>
		public static bool CanUseReportSummaries(Chart2 chart, ReportRendererBase renderer)
		{
			cytanor.report.chart.plot.AbstractPlot plot = chart.getPlot() as cytanor.report.chart.plot.AbstractPlot;
			if (plot == null || plot.getDataset() == null)
			{
				return false;
			}
			Group[] groups = cytanor.report.chart.dataset.DatasetHelper.GetGroups(plot.getDataset());
			SummaryField[] sums = cytanor.report.chart.dataset.DatasetHelper.GetSums(plot.getDataset());
			if (groups == null || groups.Length == 0 || sums == null || renderer.summaryFields == null)
			{
				return false;
			}
			Section section = chart.getParent() as Section;
			int first = (section == null) ? 0 : section.GetGroupNumber() + 1;
			if (first + groups.Length > renderer.getGroupCount())
			{
				return false;
			}
			for (int i = 0; i < groups.Length; i++)
			{
				if (!GroupsAlike(groups[i], renderer.getGroup(first + i)))
				{
					return false;
				}
			}
			for (int i = 0; i < sums.Length; i++)
			{
				bool found = false;
				for (int j = 0; j < renderer.summaryFields.Length && !found; j++)
				{
					found = sums[i] != null && renderer.summaryFields[j] != null && cytanor.report.chart.ChartConverter.compareSummaryFields(sums[i], renderer.summaryFields[j]);
				}
				if (!found)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>Two groups group alike: fields of the same name, the same sort and the same printing interval.</summary>
		public static bool GroupsAlike(Group first, Group second)
		{
			if (first == null || second == null || first.getField() == null || second.getField() == null)
			{
				return false;
			}
			return java.lang.String.instancehelper_equals(first.getField().getName(), second.getField().getName())
				&& first.getSort() == second.getSort()
				&& first.getSectionWillBePrinted() == second.getSectionWillBePrinted();
		}

		/// <summary>
		/// The text a chart shows for a group value: a group sort key's own text, the name of an
		/// "other" bucket, "" for no value; other sort keys by their key value, a date of a date
		/// group formatted for the group's interval, and any value in the report's value format.
		/// </summary>
		public static string GetGroupValueText(object value, int groupIndex, IReportDataView view)
		{
			if (value is cytanor.report.chart.jfree.GroupSortKey)
			{
				return value.ToString();
			}
			if (value is cytanor.report.rowsource.SummaryKey && ((cytanor.report.rowsource.SummaryKey)value).IsOther())
			{
				return ((cytanor.report.rowsource.SummaryKey)value).getOtherName();
			}
			if (value is cytanor.report.rowsource.OrderEntry)
			{
				return value.ToString();
			}
			if (value is cytanor.report.rowsource.SortKeyBase)
			{
				value = ((cytanor.report.rowsource.SortKeyBase)value).GetKeyValue();
			}
			if (value == null || value is cytanor.report.rowsource.EmptyMarker)
			{
				return "";
			}
			ReportRendererBase renderer = view.GetColumnMetadata();
			cytanor.report.formula.FormulaComparer comparer = renderer.GetFormulaContext().GetAstFactory();
			Group group = (groupIndex >= 0 && groupIndex < view.getGroupCount()) ? view.getGroup(groupIndex) : null;
			if (group != null && group.isDate())
			{
				cytanor.report.chart.format.FormatingProperties properties = new cytanor.report.chart.format.FormatingProperties(renderer.getTimeZone(), renderer.currentLocale, renderer.getNumeralLanguage());
				value = group.formatValue(value, properties, comparer, false);
			}
			return (value is string) ? (string)value : comparer.FormatObject(value, true);
		}

		/// <summary>The angle in degrees of position index among count positions around a polar chart: 360 * index / count.</summary>
		public static java.lang.Double GetPolarAngle(int index, double count)
		{
			return new java.lang.Double(360.0 * index / count);
		}

		/// <summary>Whether the series has an item at the x value.</summary>
		public static bool HasItemAt(cytanor.jfree.data.xy.XYSeries series, java.lang.Double x)
		{
			return series.indexOf(x) >= 0;
		}

		/// <summary>A new series for an XY chart: x/y items for scatter charts, x/y/z items (bubbles) else.</summary>
		public static cytanor.jfree.data.xy.XYSeries CreateXYSeries(bool scatter, System.IComparable key)
		{
			if (scatter)
			{
				return new cytanor.jfree.data.xy.XYSeries(key, false, true);
			}
			return new cytanor.jfree.data.xy.XYZSeries(key);
		}
		/// <summary>
		/// The error text for a summary operation that a date chart cannot apply to the field:
		/// the chart text "InvalidDateSummary" with the operation name ({0}) and the field ({1}).
		/// </summary>
		public static string GetInvalidDateSummaryText(Field field, int operation, Chart2 chart)
		{
			return java.text.MessageFormat.format(getMsg("InvalidDateSummary", chart.getLocalizationResources()), new object[] { SummaryField.getOperationName(operation), DChartUtilities.getFieldName(field) });
		}

		/// <summary>
		/// The error text for a summary operation that cannot be applied to the field, as first or
		/// second field of the operation: the chart text "InvalidSummaryField" or
		/// "InvalidSummaryField2nd" with the operation name ({0}) and the field ({1}).
		/// </summary>
		public static string GetInvalidSummaryFieldText(Field field, int operation, bool isFirstField, Chart2 chart)
		{
			string key = isFirstField ? "InvalidSummaryField" : "InvalidSummaryField2nd";
			return java.text.MessageFormat.format(getMsg(key, chart.getLocalizationResources()), new object[] { SummaryField.getOperationName(operation), DChartUtilities.getFieldName(field) });
		}
	}
}
