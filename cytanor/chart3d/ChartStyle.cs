namespace cytanor.chart3d
{
	/// <summary>
	/// The drawing style of a 3-D category chart (PainterFactory2 picks its painter) and the share
	/// of a cell its bars take (getStyleGap).
	/// </summary>
	public sealed class ChartStyle : java.lang.Object
	{
		public static readonly ChartStyle Block = new ChartStyle("Block", 0.8);
		public static readonly ChartStyle Bar = new ChartStyle("Bar", 0.8);
		public static readonly ChartStyle Wedge = new ChartStyle("Wedge", 0.8);
		public static readonly ChartStyle Cylinder = new ChartStyle("Cylinder", 0.8);
		public static readonly ChartStyle Cylinder2 = new ChartStyle("Cylinder2", 0.8);
		public static readonly ChartStyle Box2 = new ChartStyle("Box2", 0.8);
		public static readonly ChartStyle ShadedBlock = new ChartStyle("ShadedBlock", 0.8);
		public static readonly ChartStyle Surface = new ChartStyle("Surface", 1.0);
		public static readonly ChartStyle PartialSurface = new ChartStyle("PartialSurface", 1.0);
		public static readonly ChartStyle ConditionalSurface = new ChartStyle("ConditionalSurface", 1.0);
		public static readonly ChartStyle RowRibbon = new ChartStyle("RowRibbon", 1.0);
		public static readonly ChartStyle ColumnRibbon = new ChartStyle("ColumnRibbon", 1.0);

		/// <summary>The style of a plot that sets none: plain blocks.</summary>
		public static readonly ChartStyle DefaultStyle = Block;

		private readonly string name;

		private readonly BarBuilder builder;

		private ChartStyle(string name, double share)
		{
			this.name = name;
			this.builder = new BarBuilder(share);
		}

		/// <summary>The builder of the bars of a style (how much of its cell a bar takes).</summary>
		public static BarBuilder getStyleGap(ChartStyle style)
		{
			return (style ?? DefaultStyle).builder;
		}

		public override string toString()
		{
			return name;
		}
	}
}
