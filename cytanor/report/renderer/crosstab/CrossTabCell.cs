using cytanor.report;

namespace cytanor.report.renderer.crosstab
{
	/// <summary>
	/// One cell of a crosstab's grid: its place (column and row) in the layout that owns it, the
	/// grid line on each side and whether that side is shown, and its back colour.
	/// </summary>
	public abstract class CrossTabCell : java.lang.Object, java.lang.Cloneable.__Interface
	{
		private CrossTabLayout layout;
		private int row;
		private int column;
		private CrossTabGridLineFormat topLine;
		private CrossTabGridLineFormat leftLine;
		private CrossTabGridLineFormat bottomLine;
		private CrossTabGridLineFormat rightLine;
		private bool topVisible = true;
		private bool leftVisible = true;
		private bool bottomVisible = true;
		private bool rightVisible = true;
		private int backColor = -1;

		internal virtual CrossTabLayout GetLayout() => layout;
		internal virtual void SetLayout(CrossTabLayout layout) => this.layout = layout;

		public virtual int getRow() => row;
		internal virtual void SetRow(int row) => this.row = row;
		public virtual int getColumn() => column;
		internal virtual void SetColumn(int column) => this.column = column;

		internal virtual CrossTabGridLineFormat GetTopLine() => topLine;
		internal virtual CrossTabGridLineFormat GetLeftLine() => leftLine;
		internal virtual CrossTabGridLineFormat GetBottomLine() => bottomLine;
		internal virtual CrossTabGridLineFormat GetRightLine() => rightLine;
		internal virtual void SetTopLine(CrossTabGridLineFormat format) => topLine = format;
		internal virtual void SetLeftLine(CrossTabGridLineFormat format) => leftLine = format;
		internal virtual void SetBottomLine(CrossTabGridLineFormat format) => bottomLine = format;
		internal virtual void SetRightLine(CrossTabGridLineFormat format) => rightLine = format;

		/// <summary>Puts the grid's outer border in place of the cell's own top line.</summary>
		internal virtual void ReplaceTopLine(CrossTabGridLineFormat format) => topLine = format;
		internal virtual void ReplaceLeftLine(CrossTabGridLineFormat format) => leftLine = format;
		internal virtual void ReplaceBottomLine(CrossTabGridLineFormat format) => bottomLine = format;
		internal virtual void ReplaceRightLine(CrossTabGridLineFormat format) => rightLine = format;

		/// <summary>The drawn width of the line (0 for none or a hidden style).</summary>
		internal virtual int GetTopLineSize() => layout.GetLineWidth(topLine);
		internal virtual int GetLeftLineSize() => layout.GetLineWidth(leftLine);
		internal virtual int GetBottomLineSize() => layout.GetLineWidth(bottomLine);
		internal virtual int GetRightLineSize() => layout.GetLineWidth(rightLine);

		internal virtual bool IsTopVisible() => topVisible;
		internal virtual bool IsLeftVisible() => leftVisible;
		internal virtual bool IsBottomVisible() => bottomVisible;
		internal virtual bool IsRightVisible() => rightVisible;
		internal virtual void SetTopVisible(bool visible) => topVisible = visible;
		internal virtual void SetLeftVisible(bool visible) => leftVisible = visible;
		internal virtual void SetBottomVisible(bool visible) => bottomVisible = visible;
		internal virtual void SetRightVisible(bool visible) => rightVisible = visible;

		public virtual int getBackColor() => backColor;
		public virtual void setBackColor(int color) => backColor = color;

		/// <summary>The space the layout keeps around the cell's content in its column and row.</summary>
		public virtual java.awt.Insets getInsets() => layout.GetInsets(column, row);

		/// <summary>A copy that can be changed (for example given other lines) without touching this cell.</summary>
		public virtual CrossTabCell CloneCell()
		{
			return (CrossTabCell)clone();
		}
	}
}
