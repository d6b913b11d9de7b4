namespace cytanor.report.chart
{
	/// <summary>
	/// Checks and conversions of the chart plots: item label positions and alignments, the
	/// default colours.
	/// </summary>
	public static class ChartUtil
	{
		/// <summary>Accepts the item label positions StandardPlot.ITEM_LABEL_POSITION_* (10 to 13).</summary>
		public static void CheckItemLabelPosition(int position)
		{
			if (position < cytanor.report.chart.plot.StandardPlot.ITEM_LABEL_POSITION_OUTSIDE_OF_MAX || position > cytanor.report.chart.plot.StandardPlot.ITEM_LABEL_POSITION_BASE)
			{
				throw new java.lang.IllegalArgumentException("Illegal item label position: " + position);
			}
		}

		/// <summary>Accepts the item label alignments 0, 1 and 2 (the values the plots read back).</summary>
		public static void CheckItemLabelAlignment(int alignment)
		{
			if (alignment < 0 || alignment > 2)
			{
				throw new java.lang.IllegalArgumentException("Illegal item label alignment: " + alignment);
			}
		}

		/// <summary>The colours of a paint sequence (paints that are no colours are left out).</summary>
		public static java.awt.Color[] GetColors(java.awt.Paint[] paints)
		{
			java.util.ArrayList colors = new java.util.ArrayList();
			foreach (java.awt.Paint paint in paints)
			{
				if (paint is java.awt.Color)
				{
					colors.add(paint);
				}
			}
			return (java.awt.Color[])colors.toArray(new java.awt.Color[colors.size()]);
		}

		/// <summary>
		/// Finishes the background markers of a plot: they are drawn behind the data, so they are
		/// made fully opaque (the chart library draws markers translucent by default).
		/// </summary>
		public static void MakeMarkersOpaque(java.util.Collection markers)
		{
			java.util.Iterator iterator = markers.iterator();
			while (iterator.hasNext())
			{
				((cytanor.jfree.chart.plot.Marker)iterator.next()).setAlpha(1f);
			}
		}

		/// <summary>The item label generator of a simple category plot: label, value or both as the plot shows them.</summary>
		public static cytanor.jfree.chart.labels.CategoryItemLabelGenerator CreateItemLabelGenerator(cytanor.report.chart.plot.AbstractPlot plot, java.util.Locale locale)
		{
			return CreateItemLabelGenerator(plot, false, false, locale);
		}

		/// <summary>
		/// The item label generator of a category plot: "{0}   {2}" for label and value, "{2}"
		/// for the value, "{0}" for the label (null when the plot shows neither). A percent plot
		/// shows the item's share of its category ({3}); with cumulative values the value is the
		/// sum of the series up to the item's. Values use the plot's item label number format,
		/// else the locale's.
		/// </summary>
		public static cytanor.jfree.chart.labels.CategoryItemLabelGenerator CreateItemLabelGenerator(cytanor.report.chart.plot.AbstractPlot plot, bool percent, bool cumulative, java.util.Locale locale)
		{
			string value = percent ? "{3}" : "{2}";
			string format;
			if (plot.isShowValue())
			{
				format = plot.isShowLabel() ? "{0}   " + value : value;
			}
			else if (plot.isShowLabel())
			{
				format = "{0}";
			}
			else
			{
				return null;
			}
			java.text.NumberFormat numberFormat = ChartAxisUtil.GetNumberFormat(plot.getItemLabelFormat());
			if (numberFormat == null)
			{
				numberFormat = java.text.NumberFormat.getNumberInstance(locale ?? java.util.Locale.getDefault());
			}
			if (cumulative && !percent)
			{
				return new CumulativeLabelGenerator(format, numberFormat);
			}
			return new cytanor.jfree.chart.labels.StandardCategoryItemLabelGenerator(format, numberFormat);
		}

		/// <summary>Item labels whose value ({2}) is the sum of the category's values from the first series up to the item's.</summary>
		[System.Serializable]
		private sealed class CumulativeLabelGenerator : cytanor.jfree.chart.labels.StandardCategoryItemLabelGenerator
		{
			private readonly string format;

			private readonly java.text.NumberFormat numberFormat;

			internal CumulativeLabelGenerator(string format, java.text.NumberFormat numberFormat)
				: base(format, numberFormat)
			{
				this.format = format;
				this.numberFormat = numberFormat;
			}

			public override string generateLabel(cytanor.jfree.data.category.CategoryDataset dataset, int row, int column)
			{
				double sum = 0.0;
				for (int r = 0; r <= row; r++)
				{
					java.lang.Number n = dataset.getValue(r, column);
					if (n != null)
					{
						sum += n.doubleValue();
					}
				}
				string text = java.lang.String.instancehelper_replace(format, "{0}", java.lang.Object.instancehelper_toString(dataset.getRowKey(row)));
				text = java.lang.String.instancehelper_replace(text, "{1}", java.lang.Object.instancehelper_toString(dataset.getColumnKey(column)));
				return java.lang.String.instancehelper_replace(text, "{2}", numberFormat.format(sum));
			}
		}
	}
}
