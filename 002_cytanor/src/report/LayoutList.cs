using cytanor.report.layout;

namespace cytanor.report
{
	/// <summary>
	/// The last filter of a text layout chain: keeps every laid-out line, in order, so the lines
	/// can be measured and written after the layout (RichTextLayouter) or counted (the crosstab
	/// cells, TextLayoutEngine.GetNestedItems).
	/// </summary>
	public class LayoutList : ChunkFilter
	{
		private readonly java.util.ArrayList items = new java.util.ArrayList();

		public override bool Accepts(TextLine line)
		{
			items.add(line);
			return true;
		}

		/// <summary>The lines kept so far (the list itself, not a copy).</summary>
		public virtual java.util.ArrayList GetItems()
		{
			return items;
		}

		/// <summary>Forgets the lines of the previous layout.</summary>
		public virtual void Clear()
		{
			items.clear();
		}
	}
}
