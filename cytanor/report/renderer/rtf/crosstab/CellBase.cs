/*
 * Base class for crosstab cells that writes a cell's RTF definition into a MemoryStream: borders,
 * background shading and the \cellx boundary. Subclasses answer HasTopEdge and HasBottomEdge,
 * which lets the rows of a vertically merged cell leave out the borders between them. Each colour
 * goes through ColorTableWriter.ToRtfColor and is registered with the document's FieldWriter, and
 * the returned table index is what gets written. All control words are byte arrays built once in
 * the static constructor.
 */
using System;
using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.rtf.crosstab
{
	public abstract class CellBase : global::java.lang.Object
	{
		private static byte[] leftBorderToken;

		private static byte[] topBorderToken;

		private static byte[] rightBorderToken;

		private static byte[] bottomBorderToken;

		/// <summary>
		/// Internal so MergedCell can write vertical centering and the text-direction words without
		/// rebuilding them.
		/// </summary>
		internal static byte[] vertAlignToken;

		private static byte[] backgroundColorToken;

		private static byte[] cellRightToken;

		internal static byte[] textLrTbToken;

		internal static byte[] textBtLrToken;

		internal static byte[] textTbRlToken;

		private int row;

		private int column;

		private int cellWidth;

		private Adornment style;

		public abstract bool HasTopEdge();

		public abstract bool HasBottomEdge();

		public virtual int getColumn()
		{
			return this.column;
		}

		public virtual int getRow()
		{
			return this.row;
		}

		/// <summary>
		/// Writes one border: first the side's control word, then line style, the registered colour
		/// index and line width through BorderWriter.WriteBorder. The colour is registered before
		/// anything is written, so the index already exists in the colour table.
		/// </summary>
		private void WriteBorderSide(RtfDocumentWriter document, byte[] token, int lineStyle, int color, int lineWidth, cytanor.shared.utils.MemoryStream ms)
		{
			int rtfColor = ColorTableWriter.ToRtfColor(color);
			int colorIndex = document.FieldWriter().RegisterColor(rtfColor);
			ms.write(token);
			document.CellWriter();
			BorderWriter.WriteBorder(ms, lineStyle, colorIndex, lineWidth, true);
		}

		internal CellBase(int row, int column, int cellWidth, Adornment style)
		{
			this.row = row;
			this.column = column;
			this.cellWidth = cellWidth;
			this.style = style;
		}

		public virtual Adornment GetCellStyle()
		{
			return this.style;
		}

		/// <summary>
		/// A border style of 0 means no border on that side, so the side is skipped. Top and bottom
		/// are forced to 0 when the subclass has no such edge. For example, the middle row of a
		/// three-row merge gets neither, and only its left and right borders are written.
		/// </summary>
		internal virtual void WriteBorders(RtfDocumentWriter document, cytanor.shared.utils.MemoryStream ms)
		{
			int left = this.style.getLeftStyle();
			int top = !this.HasTopEdge() ? 0 : this.style.getTopStyle();
			int right = this.style.getRightStyle();
			int bottom = !this.HasBottomEdge() ? 0 : this.style.getBottomStyle();
			if (left != 0)
			{
				this.WriteBorderSide(document, global::cytanor.report.renderer.rtf.crosstab.CellBase.leftBorderToken, left, this.style.getLeftBorderColor(), this.style.getLeftLineWidth(), ms);
			}
			if (top != 0)
			{
				this.WriteBorderSide(document, global::cytanor.report.renderer.rtf.crosstab.CellBase.topBorderToken, top, this.style.getTopBorderColor(), this.style.getTopLineWidth(), ms);
			}
			if (right != 0)
			{
				this.WriteBorderSide(document, global::cytanor.report.renderer.rtf.crosstab.CellBase.rightBorderToken, right, this.style.getRightBorderColor(), this.style.getRightLineWidth(), ms);
			}
			if (bottom != 0)
			{
				this.WriteBorderSide(document, global::cytanor.report.renderer.rtf.crosstab.CellBase.bottomBorderToken, bottom, this.style.getBottomBorderColor(), this.style.getBottomLineWidth(), ms);
			}
			int backColor = this.style.getBackColor();
			int rtfColor = ColorTableWriter.ToRtfColor(backColor);
			// ToRtfColor returns -1 for a colour with no RTF form, and in that case no \clcbpat
			// shading is written.
			if (rtfColor != -1)
			{
				ms.write(global::cytanor.report.renderer.rtf.crosstab.CellBase.backgroundColorToken);
				ms.writeIntAsString(document.FieldWriter().RegisterColor(rtfColor));
			}
		}

		/// <summary>
		/// Writes \cellx, then the stored width as decimal text, then a newline byte (10). RTF
		/// reads this value as the cell's right boundary, and it ends the cell definition, so it
		/// must come after borders and shading.
		/// </summary>
		internal virtual void WriteCellWidth(cytanor.shared.utils.MemoryStream ms)
		{
			ms.write(global::cytanor.report.renderer.rtf.crosstab.CellBase.cellRightToken);
			ms.writeIntAsString(this.cellWidth);
			ms.write(10);
		}

		internal virtual int GetCellWidth()
		{
			return this.cellWidth;
		}

		static CellBase()
		{
			global::cytanor.report.renderer.rtf.crosstab.CellBase.leftBorderToken = BaseUtils.getBytes("\\clbrdrl");
			global::cytanor.report.renderer.rtf.crosstab.CellBase.topBorderToken = BaseUtils.getBytes("\\clbrdrt");
			global::cytanor.report.renderer.rtf.crosstab.CellBase.rightBorderToken = BaseUtils.getBytes("\\clbrdrr");
			global::cytanor.report.renderer.rtf.crosstab.CellBase.bottomBorderToken = BaseUtils.getBytes("\\clbrdrb");
			global::cytanor.report.renderer.rtf.crosstab.CellBase.vertAlignToken = BaseUtils.getBytes("\\clvertalc");
			global::cytanor.report.renderer.rtf.crosstab.CellBase.backgroundColorToken = BaseUtils.getBytes("\\clcbpat");
			global::cytanor.report.renderer.rtf.crosstab.CellBase.cellRightToken = BaseUtils.getBytes("\\cellx");
			global::cytanor.report.renderer.rtf.crosstab.CellBase.textLrTbToken = BaseUtils.getBytes("\\cltxlrtb");
			global::cytanor.report.renderer.rtf.crosstab.CellBase.textBtLrToken = BaseUtils.getBytes("\\cltxbtlr");
			global::cytanor.report.renderer.rtf.crosstab.CellBase.textTbRlToken = BaseUtils.getBytes("\\cltxtbrl");
		}
	}
}
