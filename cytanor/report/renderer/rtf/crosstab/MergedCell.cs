/*
 * Represents the first row of a crosstab cell that may span several rows and columns. It writes
 * its RTF cell definition with vertical centering, borders, text direction and width, and its top
 * border is always drawn. When it spans more than one row it starts a vertical merge that the
 * queued ContinuationCells continue.
 */
using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.rtf.crosstab
{
	public class MergedCell : CellBase
	{
		private int rowSpan;

		private int columnSpan;

		private bool firstInGroup;

		public virtual int GetRowSpan()
		{
			return this.rowSpan;
		}

		public MergedCell(int row, int column, int columnSpan, int rowSpan, int cellWidth, Adornment style, bool firstInGroup)
			: base(row, column, cellWidth, style)
		{
			this.rowSpan = rowSpan;
			this.columnSpan = columnSpan;
			this.firstInGroup = firstInGroup;
		}

		public virtual int GetColumnSpan()
		{
			return this.columnSpan;
		}

		public virtual bool IsFirstInGroup()
		{
			return this.firstInGroup;
		}

		public override bool HasTopEdge()
		{
			return true;
		}

		public override bool HasBottomEdge()
		{
			// A multi-row cell leaves its bottom border to the ContinuationCell on the last
			// spanned row.
			return this.rowSpan == 1;
		}

		public virtual void WriteMergedCell(cytanor.shared.utils.MemoryStream ms, RtfDocumentWriter document, int rotation)
		{
			// \clvmgf, which starts a vertical merge, is written only when rows follow. A
			// single-row cell has no merge words at all.
			if (this.rowSpan > 1)
			{
				ms.writeASCII("\\clvmgf");
			}
			ms.write(CellBase.vertAlignToken);
			this.WriteBorders(document, ms);
			// A rotation of 90 gives bottom-to-top text and 270 gives top-to-bottom text. Any
			// other value, including 0 or 180, falls back to left-to-right, top-to-bottom.
			if (rotation == 90)
			{
				ms.write(CellBase.textBtLrToken);
			}
			else if (rotation == 270)
			{
				ms.write(CellBase.textTbRlToken);
			}
			else
			{
				ms.write(CellBase.textLrTbToken);
			}
			this.WriteCellWidth(ms);
		}
	}
}
