namespace cytanor.report.renderer.doc.layout
{
	/// <summary>
	/// Merges neighbouring grid lines whose distance, over the shorter of their lengths plus 500,
	/// is below the ratio given (the rule of ShapeLayoutBase.IsMergeable with its own tolerance);
	/// the passes are SpacedLineRunner's.
	/// </summary>
	public class SpacingPass : SpacedLineRunner
	{
		private readonly double ratio;

		public SpacingPass(ShapeLayoutBase layout, double ratio) : base(layout, 0)
		{
			this.ratio = ratio;
		}

		protected override bool ShouldMerge(EdgeGroup group, EdgeGroup next)
		{
			if (layout.CanJoin(group, next))
				return false;
			double distance = System.Math.Abs(next.GetPosition() - group.GetPosition());
			int length = System.Math.Min(layout.GetLength(group), layout.GetLength(next)) + 500;
			return distance / length < ratio;
		}
	}
}
