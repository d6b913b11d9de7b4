namespace cytanor.report
{
	/// <summary>
	/// Helpers the chart model, the chart builder and the chart data share: localized chart texts,
	/// the legend edge and plot orientation of a chart, line styles as strokes, values as doubles,
	/// and the percent styles. (Only the members written so far; see the folder's report.)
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

		/// <summary>A summary value as a double; null and non-numbers count as 0.</summary>
		public static double d(object value)
		{
			return value is java.lang.Number ? ((java.lang.Number)value).doubleValue() : 0.0;
		}

		public static bool isBarPercentStyle(cytanor.report.chart.plot.ChartStyle style)
		{
			return style is cytanor.report.chart.plot.BarStyle && ((cytanor.report.chart.plot.BarStyle)style).isPercentBar();
		}

		public static bool isLinePercentStyle(cytanor.report.chart.plot.ChartStyle style)
		{
			return style is cytanor.report.chart.plot.LineStyle && ((cytanor.report.chart.plot.LineStyle)style).isPercentLine();
		}

		public static bool isAreaPercentStyle(cytanor.report.chart.plot.ChartStyle style)
		{
			return style is cytanor.report.chart.plot.AreaStyle && ((cytanor.report.chart.plot.AreaStyle)style).isPercentArea();
		}
	}
}
