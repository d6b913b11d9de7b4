namespace cytanor.report.layout
{
	/// <summary>
	/// A filter of the layout chain that keeps every laid-out line: it accepts them all and hands
	/// the list to whoever lays the lines out again elsewhere (CSV cells, cross-tab headers, the
	/// engine's test for nested content).
	/// </summary>
	public sealed class LayoutList : ChunkFilter
	{
		private readonly java.util.ArrayList items = new java.util.ArrayList();

		public override bool Accepts(TextLine line)
		{
			items.add(line);
			return true;
		}

		/// <summary>The lines accepted so far, in layout order.</summary>
		public java.util.ArrayList GetItems()
		{
			return items;
		}

		/// <summary>Forgets the lines of the previous layout, so the list can serve the next one.</summary>
		public void Clear()
		{
			items.clear();
		}
	}
}
