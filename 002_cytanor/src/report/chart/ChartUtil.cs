namespace cytanor.report.chart
{
	/// <summary>
	/// Checks and conversions of the chart plots: item label positions and alignments, the
	/// default colours. (Only the members written so far; see the folder's report.)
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
		public static void aO(int alignment)
		{
			if (alignment < 0 || alignment > 2)
			{
				throw new java.lang.IllegalArgumentException("Illegal item label alignment: " + alignment);
			}
		}

		/// <summary>The colours of a paint sequence (paints that are no colours are left out).</summary>
		public static java.awt.Color[] a(java.awt.Paint[] paints)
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
	}
}
