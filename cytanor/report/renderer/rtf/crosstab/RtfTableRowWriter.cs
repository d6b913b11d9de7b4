/*
 * Writes RTF table row framing into the MemoryStream passed to the constructor: a row header
 * opened with \trowd and \irow, and the \row word that closes the row. There are two header forms.
 * WriteFloatingRowHeader positions the row absolutely against the page with \tpvpg, \tphpg, \tposx
 * and \tposy. WriteRowHeader places the row inline with a \trleft indent. A caller writes a
 * header, then the cell definitions and contents, then calls WriteRowEnd. All numbers are written
 * as decimal text straight after their control word.
 */
using System;

namespace cytanor.report.renderer.rtf.crosstab
{
	public class RtfTableRowWriter : global::java.lang.Object
	{
		private static byte[] rowDefinitionToken;

		private static byte[] rowIndexToken;

		private static byte[] gapToken;

		private static byte[] leftToken;

		private static byte[] heightToken;

		private static byte[] rowEndToken;

		private static byte[] horizontalPageToken;

		private static byte[] verticalPageToken;

		private static byte[] positionXToken;

		private static byte[] positionYToken;

		private cytanor.shared.utils.MemoryStream stream;

		public RtfTableRowWriter(cytanor.shared.utils.MemoryStream ms)
		{
			this.stream = ms;
		}

		/// <summary>
		/// The X position is left plus gap and \trleft is minus gap. With left 100 and gap 108,
		/// \tposx is 208 and \trleft is −108.
		/// </summary>
		public virtual void WriteFloatingRowHeader(int rowIndex, int left, int top, int gap, int height)
		{
			this.stream.write(global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.rowDefinitionToken);
			this.stream.write(global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.rowIndexToken);
			this.stream.writeIntAsString(rowIndex);
			this.stream.write(global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.verticalPageToken);
			this.stream.write(global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.horizontalPageToken);
			this.stream.write(global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.positionXToken);
			this.stream.writeIntAsString(left + gap);
			this.stream.write(global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.positionYToken);
			this.stream.writeIntAsString(top);
			this.stream.write(global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.heightToken);
			// Height is written negated, and a negative \trrh asks RTF for an exact row height
			// rather than a minimum. A height of 300 is written as −300.
			this.stream.writeIntAsString(-height);
			this.stream.write(global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.gapToken);
			this.stream.writeIntAsString(gap);
			this.stream.write(global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.leftToken);
			this.stream.writeIntAsString(-gap);
		}

		/// <summary>
		/// Unlike the floating form, the left offset goes straight into \trleft as left plus gap.
		/// With left 100 and gap 108, \trleft is 208. No page positioning words are written.
		/// </summary>
		public virtual void WriteRowHeader(int rowIndex, int left, int gap, int height)
		{
			this.stream.write(global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.rowDefinitionToken);
			this.stream.write(global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.rowIndexToken);
			this.stream.writeIntAsString(rowIndex);
			this.stream.write(global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.leftToken);
			this.stream.writeIntAsString(left + gap);
			this.stream.write(global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.heightToken);
			this.stream.writeIntAsString(-height);
			this.stream.write(global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.gapToken);
			this.stream.writeIntAsString(gap);
		}

		/// <summary>
		/// Closes the row opened by one of the header methods, so it must follow that row's cell
		/// contents.
		/// </summary>
		public virtual void WriteRowEnd()
		{
			this.stream.write(global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.rowEndToken);
		}

		static RtfTableRowWriter()
		{
			global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.rowDefinitionToken = BaseUtils.getBytes("\\trowd");
			global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.rowIndexToken = BaseUtils.getBytes("\\irow");
			global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.gapToken = BaseUtils.getBytes("\\trgaph");
			global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.leftToken = BaseUtils.getBytes("\\trleft");
			global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.heightToken = BaseUtils.getBytes("\\trrh");
			global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.rowEndToken = BaseUtils.getBytes("\\row");
			global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.horizontalPageToken = BaseUtils.getBytes("\\tphpg");
			global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.verticalPageToken = BaseUtils.getBytes("\\tpvpg");
			global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.positionXToken = BaseUtils.getBytes("\\tposx");
			global::cytanor.report.renderer.rtf.crosstab.RtfTableRowWriter.positionYToken = BaseUtils.getBytes("\\tposy");
		}
	}
}
