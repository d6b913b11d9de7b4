/*
 * Declares the calls a format-specific painter receives. Borders, text, cells, lists, field boxes
 * and signed cells are each drawn at an x, y, width and height. Alongside these are Begin and End
 * calls for tables, rows and cells, plus tab stops and bookmarks.
 */
using cytanor.report.certificate;

namespace cytanor.report.renderer.doc
{
	/// <summary>The element painter of a format: text, cells, borders, lists, tables and bookmarks.</summary>
	public interface IDocumentPainter
	{
		void DrawBorder(int x, int y, int width, int height, int value, bool flag);
		void BeginTable();
		void DrawText(int x, int y, int width, int height, BoxStyle style, string text);
		void BeginRow();
		void DrawFormattedText(int x, int y, int width, int height, bool flag, BoxStyle style, int value1, int value2, string text1, string text2, bool flag2);
		void BeginCell();
		void DrawLayoutElement(cytanor.report.layout.LayoutElement element, int x, int y, int alignment);
		/// <summary>
		/// StartBox.Execute calls this with its current box, its style, its link address and
		/// target, and its tooltip flag.
		/// </summary>
		void DrawCellText(int x, int y, int width, int height, BoxStyle style, string text1, string text2, bool flag);
		void DrawCell(int x, int y, int width, int height, BoxStyle style);
		void AddBookmark(int level, string text1, string text2);
		void EndRow();
		void SetTabStops(int value, int[] positions);
		void EndTable();
		/// <summary>
		/// This is the only drawing call that takes a CertificateInfo alongside the box and style.
		/// </summary>
		void DrawSignedCell(int x, int y, int width, int height, BoxStyle style, CertificateInfo certificate);
		void EndCell();
		void DrawList(int x, int y, int width, int height, BoxStyle style, int value, string[] lines, cytanor.font.layout.FontLayout layout, string text);
		void DrawFieldBox(int x, int y, int width, int height, BoxStyle style, string text1, string text2, bool flag1, bool flag2);
	}
}
