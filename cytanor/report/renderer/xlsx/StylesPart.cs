/*
 * Writes xl/styles.xml. Fonts, fills, borders and cell formats each start with built-in defaults,
 * followed by the entries the drawing part writes, and each count attribute is the defaults plus
 * the drawing's count. PrepareStyles must run before any count is read. The drawing's entries
 * therefore sit after the defaults: font 1, fill 2, border 1 and cell format 1 onward. Fixed cell
 * style, differential format and table style sections close the sheet.
 */
using java.lang;

namespace cytanor.report.renderer.xlsx
{
	public class StylesPart : PartWriterBase
	{
		internal StylesPart(XlsxWriter writer) : base(writer, "xl/styles.xml", "styleSheet")
		{
		}

		protected internal override void WriteContent()
		{
			XlsxWriter writer = this.GetPartWriter();
			DrawingPart2 drawing = writer.GetDrawingPart();
			writer.WriteAttribute("xmlns", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
			// Counts are written into attributes before the entries themselves, so they must be
			// final at this point.
			drawing.PrepareStyles();
			int size = 1;
			int fontCount = size + drawing.GetFontCount();
			writer.StartElement("fonts");
			writer.WriteAttribute("count", String.valueOf(fontCount));
			writer.StartElement("font");
			writer.EmptyElement("sz");
			writer.WriteAttribute("val", "11");
			writer.EmptyElement("color");
			writer.WriteAttribute("theme", "1");
			writer.EmptyElement("name");
			writer.WriteAttribute("val", "Calibri");
			writer.EmptyElement("family");
			writer.WriteAttribute("val", "2");
			writer.EmptyElement("scheme");
			writer.WriteAttribute("val", "minor");
			writer.EndElement();
			drawing.WriteFonts();
			writer.EndElement();
			int size2 = 2;
			int fillCount = size2 + drawing.GetFillCount();
			writer.StartElement("fills");
			writer.WriteAttribute("count", String.valueOf(fillCount));
			writer.StartElement("fill");
			// SpreadsheetML reserves the first two fills as none and gray125, which is why the
			// fill count starts at 2.
			writer.EmptyElement("patternFill");
			writer.WriteAttribute("patternType", "none");
			writer.EndElement();
			writer.StartElement("fill");
			writer.EmptyElement("patternFill");
			writer.WriteAttribute("patternType", "gray125");
			writer.EndElement();
			drawing.WriteFills();
			writer.EndElement();
			int size3 = 1;
			int borderCount = size3 + drawing.GetBorderCount();
			writer.StartElement("borders");
			writer.WriteAttribute("count", String.valueOf(borderCount));
			writer.StartElement("border");
			writer.EmptyElement("left");
			writer.EmptyElement("right");
			writer.EmptyElement("top");
			writer.EmptyElement("bottom");
			writer.EmptyElement("diagonal");
			writer.EndElement();
			drawing.WriteBorders();
			writer.EndElement();
			// A single master style xf sits at index 0, and both the default cell xf and the
			// Standard cell style point to it with xfId 0.
			writer.StartElement("cellStyleXfs");
			writer.WriteAttribute("count", String.valueOf(1));
			writer.EmptyElement("xf");
			writer.WriteAttribute("borderId", "0");
			writer.WriteAttribute("fillId", "0");
			writer.WriteAttribute("fontId", "0");
			writer.WriteAttribute("numFmtId", "0");
			writer.EndElement();
			writer.StartElement("cellXfs");
			int formatCount = drawing.GetCellFormatCount();
			// Adds 1 for the default xf written next, which is what style index 0 refers to.
			writer.WriteAttribute("count", String.valueOf(formatCount + 1));
			writer.EmptyElement("xf");
			writer.WriteAttribute("borderId", "0");
			writer.WriteAttribute("fillId", "0");
			writer.WriteAttribute("fontId", "0");
			writer.WriteAttribute("numFmtId", "0");
			writer.WriteAttribute("xfId", "0");
			drawing.WriteCellFormats();
			writer.EndElement();
			writer.StartElement("cellStyles");
			writer.WriteAttribute("count", String.valueOf(1));
			writer.EmptyElement("cellStyle");
			writer.WriteAttribute("xfId", "0");
			writer.WriteAttribute("builtinId", "0");
			writer.WriteAttribute("name", "Standard");
			writer.EndElement();
			writer.EmptyElement("dxfs");
			writer.WriteAttribute("count", "0");
			writer.EmptyElement("tableStyles");
			writer.WriteAttribute("count", "0");
			writer.WriteAttribute("defaultPivotStyle", "PivotStyleLight16");
			writer.WriteAttribute("defaultTableStyle", "TableStyleMedium9");
		}
	}
}
