namespace cytanor.report.renderer.doc.layout
{
	/// <summary>
	/// Merges neighbouring grid lines whose distance, over the shorter of their lengths plus 500,
	/// is below the ratio given (the rule of ShapeLayoutBase.IsMergeable with its own tolerance);
	/// at most as many passes as there are lines.
	/// </summary>
	public class SpacingPass : java.lang.Object
	{
		private readonly ShapeLayoutBase layout;
		private readonly double ratio;

		public SpacingPass(ShapeLayoutBase layout, double ratio)
		{
			this.layout = layout;
			this.ratio = ratio;
		}

		public virtual void Run()
		{
			int count = layout.GetCoordinateCount();
			for (int i = 0; i < count; i++)
			{
				if (!MergePass())
					break;
			}
		}

		private bool MergePass()
		{
			for (EdgeGroup group = layout.GetFirstCoordinate(); group != null; group = layout.GetNextCoordinate(group))
			{
				EdgeGroup next = layout.GetNextCoordinate(group);
				if (next == null)
					break;
				if (layout.CanJoin(group, next))
					continue;
				double distance = System.Math.Abs(next.GetPosition() - group.GetPosition());
				int length = System.Math.Min(layout.GetLength(group), layout.GetLength(next)) + 500;
				if (distance / length < ratio && layout.TryMerge(group))
					return true;
			}
			return false;
		}
	}
}
