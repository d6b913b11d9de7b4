namespace cytanor.report.renderer.doc.layout
{
	/// <summary>
	/// Merges neighbouring grid lines that are closer than a minimum distance (twips), so no
	/// column or row of the grid comes out narrower than that; lines that shapes must keep apart
	/// (CanJoin) stay. Like LayoutRunner it makes at most as many passes as there are lines.
	/// </summary>
	public class SpacedLineRunner : java.lang.Object
	{
		protected readonly ShapeLayoutBase layout;
		private readonly int minDistance;

		public SpacedLineRunner(ShapeLayoutBase layout, int minDistance)
		{
			this.layout = layout;
			this.minDistance = minDistance;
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
				if (ShouldMerge(group, next) && layout.TryMerge(group))
					return true;
			}
			return false;
		}

		/// <summary>Whether a line and the next one are to be merged (tried from the first line on).</summary>
		protected virtual bool ShouldMerge(EdgeGroup group, EdgeGroup next)
		{
			return next.GetPosition() - group.GetPosition() < minDistance && !layout.CanJoin(group, next);
		}
	}
}
