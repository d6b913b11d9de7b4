namespace cytanor.report
{
	/// <summary>
	/// Helpers the chart model, the chart builder and the chart data share: localized chart texts,
	/// the legend edge and plot orientation of a chart, line styles as strokes, values as doubles,
	/// the percent styles and the tick units and formats of axes. (Only the members written so far; see the folder's report.)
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
		public static string a(string key, object param, java.util.ResourceBundle resources)
		{
			return java.text.MessageFormat.format(getMsg(key, resources), new object[] { param });
		}

		/// <summary>The edge the legend is placed at; null when the chart has no legend.</summary>
		public static org.jfree.ui.RectangleEdge a(cytanor.report.chart.Legend legend)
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
		public static cytanor.jfree.chart.plot.PlotOrientation a(Chart2 chart)
		{
			return java.lang.String.instancehelper_equals(Chart2.PLOT_ORIENTATION_HORIZONTAL, chart.getPlotOrientation())
				? cytanor.jfree.chart.plot.PlotOrientation.HORIZONTAL
				: cytanor.jfree.chart.plot.PlotOrientation.VERTICAL;
		}

		/// <summary>
		/// The stroke of a border line style (1 single, 2 double, 3 dashed, 4 dotted) and width in
		/// twips (20 twips = 1 point).
		/// </summary>
		public static java.awt.Stroke o(int lineStyle, int lineWidth)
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
		public static cytanor.report.chart.axis.BaseAxis a(cytanor.report.chart.plot.AbstractPlot plot, int index)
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
		public static java.util.List b(cytanor.report.chart.plot.AbstractPlot plot)
		{
			java.util.ArrayList axes = new java.util.ArrayList();
			for (int index = 0; index < 3; index++)
			{
				cytanor.report.chart.axis.BaseAxis axis = a(plot, index);
				if (axis != null)
				{
					axes.add(axis);
				}
			}
			return axes;
		}

		/// <summary>True for the percent styles (percent bars, lines and areas): their values are shown as percentages.</summary>
		public static bool b(cytanor.report.chart.plot.ChartStyle style)
		{
			return style is cytanor.report.chart.plot.BarStyle && ((cytanor.report.chart.plot.BarStyle)style).isPercentBar()
				|| style is cytanor.report.chart.plot.LineStyle && ((cytanor.report.chart.plot.LineStyle)style).isPercentLine()
				|| style is cytanor.report.chart.plot.AreaStyle && ((cytanor.report.chart.plot.AreaStyle)style).isPercentArea();
		}

		/// <summary>The number format of a chart format, null when it is no number format.</summary>
		public static java.text.NumberFormat b(cytanor.report.chart.format.ChartFormat format)
		{
			return (object)format as java.text.NumberFormat;
		}

		/// <summary>The standard number tick units (1, 2.5, 5 times the powers of ten) formatted for the locale.</summary>
		public static cytanor.jfree.chart.axis.TickUnitSource b(java.util.Locale locale)
		{
			return a(locale, (java.text.NumberFormat)null);
		}

		/// <summary>The standard number tick units with the given format (the locale's number format when null).</summary>
		public static cytanor.jfree.chart.axis.TickUnitSource a(java.util.Locale locale, java.text.NumberFormat format)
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
		public static int aQ(int stepType)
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
		public static java.text.DateFormat a(java.text.DateFormat format, cytanor.report.chart.format.FormatingProperties properties)
		{
			java.text.DateFormat copy = (java.text.DateFormat)format.clone();
			if (properties != null && properties.getTimeZone() != null)
			{
				copy.setTimeZone(properties.getTimeZone());
			}
			return copy;
		}

		/// <summary>The tick label format of a date tick unit, in the locale and time zone of the formatting properties.</summary>
		public static java.text.DateFormat a(int unit, cytanor.report.chart.format.FormatingProperties properties)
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
		public static cytanor.jfree.chart.axis.TickUnitSource a(cytanor.report.chart.format.FormatingProperties properties)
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
				java.text.DateFormat format = a(step[0], properties);
				for (int i = 1; i < step.Length; i++)
				{
					units.add(new cytanor.jfree.chart.axis.DateTickUnit(step[0], step[i], format));
				}
			}
			return units;
		}

		/// <summary>Puts a chart title (its resolved text, font and colour) on a chart library title.</summary>
		public static void a(cytanor.report.chart.ChartTitle title, cytanor.jfree.chart.title.TextTitle textTitle)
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
		public static cytanor.report.chart.format.FormatingProperties b(Chart2 chart)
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
		public static bool a(cytanor.report.chart.format.ChartFormat format)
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
		public static double d(object value)
		{
			return value is java.lang.Number ? ((java.lang.Number)value).doubleValue() : 0.0;
		}

	}
}
