using cytanor.report;
using java.util;

namespace cytanor.report.renderer.crosstab
{
	/// <summary>
	/// A header cell that spans several columns or rows of the grid: the group's header element,
	/// its sub cells (the next level's headers), its level in the header (sequence), an indentation
	/// of the content (at the left or at the top), and whether its size is locked (totals).
	/// </summary>
	public class CrossTabSpannedCell : CrossTabCell3
	{
		private int columnSpan = 1;
		private int rowSpan = 1;
		private List subCells = new ArrayList();
		private int sequence;
		private int sortOrder;
		private bool sizeLocked;
		private int indentation;
		private bool indentLeft;

		public CrossTabSpannedCell(object value, Element element, int index) : base(value, element, index)
		{
		}

		public virtual int GetColumnSpan() => columnSpan;
		internal virtual void SetColumnSpan(int span) => columnSpan = span;
		public virtual int GetRowSpan() => rowSpan;
		internal virtual void SetRowSpan(int span) => rowSpan = span;

		public virtual List GetSubCells() => subCells;

		internal virtual int GetSequence() => sequence;
		internal virtual void SetSequence(int level) => sequence = level;

		internal virtual int GetSortOrder() => sortOrder;
		internal virtual void SetSortOrder(int value) => sortOrder = value;

		internal virtual bool IsSizeLocked() => sizeLocked;
		internal virtual void SetSizeLocked(bool locked) => sizeLocked = locked;

		internal virtual int getIndentation() => indentation;
		internal virtual void setIndentation(int indentation) => this.indentation = indentation;

		/// <summary>Whether the indentation is kept at the left (otherwise at the top).</summary>
		internal virtual void SetIndentLeft(bool left) => indentLeft = left;

		/// <summary>The layout's insets plus the indentation at the left or at the top.</summary>
		public override java.awt.Insets getInsets()
		{
			java.awt.Insets insets = base.getInsets();
			if (indentLeft)
				insets.left += indentation;
			else
				insets.top += indentation;
			return insets;
		}

		/// <summary>A copy placed at the column and row with the spans given.</summary>
		internal virtual CrossTabSpannedCell WithBounds(int column, int row, int columnSpan, int rowSpan)
		{
			CrossTabSpannedCell copy = (CrossTabSpannedCell)CloneCell();
			copy.SetColumn(column);
			copy.SetRow(row);
			copy.columnSpan = columnSpan;
			copy.rowSpan = rowSpan;
			return copy;
		}
	}
}
