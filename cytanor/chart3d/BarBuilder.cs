namespace cytanor.chart3d
{
	/// <summary>
	/// Builds the bar of one cell of a 3-D chart: the bar takes the given share of the cell's
	/// width (X) and depth (Z), centred in the cell, and the full height (Y) it is given.
	/// </summary>
	public sealed class BarBuilder : java.lang.Object
	{
		private readonly double share;

		public BarBuilder(double share)
		{
			this.share = share;
		}

		/// <summary>
		/// origin is the cell's corner; rowSize is the cell's extent along Z, columnSize along X,
		/// height the bar's extent along Y.
		/// </summary>
		public geom.Bar3D CreateBar(int row, int column, geom.Point4D origin, double rowSize, double columnSize, double height)
		{
			double width = columnSize * share;
			double depth = rowSize * share;
			geom.Point4D start = origin.OffsetX((columnSize - width) / 2.0).OffsetZ((rowSize - depth) / 2.0);
			return new geom.Bar3D(row, column, start, width, height, depth);
		}
	}
}
