/*
 * Writes each sheet's parts in order and, for sheets that carry notes, a comments XML file and a
 * VML drawing for them. All the work runs in the constructor: for sheet i from 1 to GetLevel it
 * writes the worksheet part and takes the note list from row i − 1. When that list is non-null, it
 * flags the sheet entry and writes xl/commentsN.xml and xl/drawings/vmlDrawingN.vml before the
 * relationships part. Both files walk the same LayoutBox list in the same order, so the nth
 * comment and the nth shape describe the same cell.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.image;
using java.lang;
using java.util;
using System.Runtime.CompilerServices;

namespace cytanor.report.renderer.xlsx
{
	[SourceFile("SourceFile")]
	internal class SheetCommentsWriter : Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 98, 137, 104, 103, 109, 112,
			100, 110, 138, 237, 57, 231, 73
		}), Throws(new string[] { "cytanor.report.ReportException" })]
		internal SheetCommentsWriter(XlsxWriter writer)
		{
			int num = writer.GetLevel();
			for (int i = 1; i <= num; i++)
			{
				new WorksheetPart(writer, i).WritePart();
				// Sheet numbers start at 1, but this index starts at 0.
				ArrayList arrayList = writer.GetRow(i - 1).GetComments();
				
				// A non-null but empty list still produces both files, holding no comment and no
				// shape.
				if (arrayList != null)
				{
					// Set before SheetRelationshipsPart runs for the same sheet.
					writer.GetSheetEntry(i).SetThirdFlag(true);
					this.WriteComments(writer, arrayList, i);
				}
				new SheetRelationshipsPart(writer, i).WritePart();
			}
		}

		/// <summary>
		/// Each file is opened with CreateEntry and finished with FlushEntry. EmptyElement needs no
		/// EndElement, while every StartElement has one, so the EndElement counts below follow the
		/// nesting exactly. Each WriteAttribute follows the element it belongs to, so the calls
		/// must keep their order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), Signature("(Lcom/solrivik/report/renderer/xlsx/XlsxWriter;Ljava/util/List<Lcom/solrivik/report/renderer/xlsx/LayoutBox;>;I)V"), LineNumberTable(new byte[]
		{
			159, 131, 162, 159, 12, 103, 108, 145,
			108, 108, 135, 108, 127, 0, 108, 127,
			18, 113, 145, 108, 140, 108, 108, 113,
			135, 108, 109, 103, 103, 135, 103, 102,
			135, 103, 135, 135, 127, 12, 108, 113,
			113, 145, 108, 145, 108, 113, 113, 113,
			145, 108, 145, 108, 113, 145, 135, 111,
			149, 105, 127, 4, 112, 108, 127, 35,
			113, 127, 35, 113, 145, 108, 145, 108,
			113, 145, 108, 145, 108, 145, 108, 145,
			103, 108, 145, 140, 140, 140, 108, 103,
			140, 127, 10, 103, 140, 127, 8, 103,
			103, 103, 134, 103, 105
		}), Throws(new string[] { "cytanor.report.ReportException" })]
		private void WriteComments(XlsxWriter writer, List list, int i)
		{
			writer.CreateEntry(new StringBuilder().append("xl/comments").append(i).append(".xml").toString());
			writer.WriteXmlDeclaration();
			writer.StartElement("comments");
			writer.WriteAttribute("xmlns", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
			// A single unnamed author; every comment points at it with authorId 0, its index in
			// the authors list.
			writer.StartElement("authors");
			writer.EmptyElement("author");
			writer.EndElement();
			writer.StartElement("commentList");

			Iterator enumerator = list.iterator();
			while (enumerator.hasNext())
			{
				LayoutBox thatObj = (LayoutBox)enumerator.next();
				writer.StartElement("comment");
				// ref is ColumnName(X) followed by Y, so Y is used as the row number; X = 2 and Y
				// = 5 give ColumnName(2) + "5".
				writer.WriteAttribute("ref", new StringBuilder().append(XlsxTable.ColumnName(thatObj.GetPositionX())).append(thatObj.GetPositionY()).toString());
				writer.WriteAttribute("authorId", "0");
				writer.WriteAttribute("shapeId", "0");
				writer.StartElement("text");
				writer.StartElement("r");
				writer.StartElement("rPr");
				writer.EmptyElement("sz");
				writer.WriteAttribute("val", "9");
				writer.EndElement();
				writer.StartElement("t");
				writer.WriteEscapedCharacters(thatObj.GetTooltip());
				// Closes t, r, text and comment in that order.
				writer.EndElement();
				writer.EndElement();
				writer.EndElement();
				writer.EndElement();
			}
			// Closes commentList and then comments.
			writer.EndElement();
			writer.EndElement();
			writer.EndDocument();
			writer.FlushEntry();

			writer.CreateEntry(new StringBuilder().append("xl/drawings/vmlDrawing").append(i).append(".vml").toString());
			writer.StartElement("xml");
			writer.WriteAttribute("xmlns:v", "urn:schemas-microsoft-com:vml");
			writer.WriteAttribute("xmlns:o", "urn:schemas-microsoft-com:office:office");
			writer.WriteAttribute("xmlns:x", "urn:schemas-microsoft-com:office:excel");
			writer.EmptyElement("o:shapelayout");
			writer.WriteAttribute("v:ext", "edit");
			writer.StartElement("v:shapetype");
			writer.WriteAttribute("id", "_x0000_t202");
			writer.WriteAttribute("coordsize", "21600,21600");
			writer.WriteAttribute("o:spt", "202");
			writer.WriteAttribute("path", "m,l,21600r21600,l21600,xe");
			writer.EmptyElement("v:stroke");
			writer.WriteAttribute("joinstyle", "miter");
			writer.EmptyElement("v:path");
			writer.WriteAttribute("gradientshapeok", "t");
			writer.WriteAttribute("o:connecttype", "rect");
			writer.EndElement();

			// Plain 10-point Arial is measured on a 1×1 ARGB image only to get a Graphics for
			// FontMetrics; the height is the same for every shape.
			Font font = new Font("Arial", 0, 10);
			FontMetrics fontMetrics = new BufferedImage(1, 1, 2).createGraphics().getFontMetrics(font);
			int height = fontMetrics.getHeight();

			enumerator = list.iterator();
			while (enumerator.hasNext())
			{
				LayoutBox thatObj = (LayoutBox)enumerator.next();
				// The tooltip's width in font metric units, written into the style below as pt.
				int num2 = fontMetrics.stringWidth(thatObj.GetTooltip());
				writer.StartElement("v:shape");
				// The shape id joins Y and X, so Y = 5 and X = 2 give "_x0000_s5_2".
				writer.WriteAttribute("id", new StringBuilder().append("_x0000_s").append(thatObj.GetPositionY()).append("_").append(thatObj.GetPositionX()).toString());
				writer.WriteAttribute("type", "#_x0000_t202");
				writer.WriteAttribute("style", new StringBuilder().append("display:inline-block;width:").append(num2).append("pt;height:").append(height).append("pt;z-index:1;   visibility:hidden;").toString());
				writer.WriteAttribute("fillcolor", "#ffffe1");
				writer.WriteAttribute("o:insetmode", "auto");
				writer.EmptyElement("v:fill");
				writer.WriteAttribute("color2", "#ffffe1");
				writer.EmptyElement("v:shadow");
				writer.WriteAttribute("color", "black");
				writer.WriteAttribute("obscured", "t");
				writer.EmptyElement("v:path");
				writer.WriteAttribute("o:connecttype", "none");
				writer.StartElement("v:textbox");
				writer.WriteAttribute("style", "mso-direction-alt:auto");
				writer.EmptyElement("div");
				writer.WriteAttribute("style", "text-align:left");
				writer.EndElement();
				writer.StartElement("x:ClientData");
				writer.WriteAttribute("ObjectType", "Note");
				writer.EmptyElement("x:MoveWithCells");
				writer.EmptyElement("x:SizeWithCells");
				writer.StartElement("x:AutoFill");
				writer.WriteEscapedCharacters("False");
				writer.EndElement();
				writer.StartElement("x:Row");
				// x:Row gets Y − 1 and x:Column gets X unchanged, so Y = 5 and X = 2 give 4 and 2.
				writer.WriteEscapedCharacters(new StringBuilder().append("").append(thatObj.GetPositionY() - 1).toString());
				writer.EndElement();
				writer.StartElement("x:Column");
				writer.WriteEscapedCharacters(new StringBuilder().append("").append(thatObj.GetPositionX()).toString());
				writer.EndElement();
				// Closes x:ClientData and then v:shape.
				writer.EndElement();
				writer.EndElement();
			}
			// Closes the xml root opened at the start of this entry.
			writer.EndElement();
			writer.FlushEntry();
		}
	}
}
