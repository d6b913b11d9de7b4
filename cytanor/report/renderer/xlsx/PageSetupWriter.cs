/*
 * Writes a worksheet's print options, page margins and page setup as three empty XML elements,
 * taking margins, orientation and page size from the document context. The constructor does the
 * writing, so creating the object emits the XML at the writer's current position.
 */
namespace cytanor.report.renderer.xlsx
{
	internal class PageSetupWriter : java.lang.Object
	{
		private XlsxWriter writer;

		private XlsxDocumentWriter document;

		internal PageSetupWriter(XlsxWriter xlsxWriter)
		{
			writer = xlsxWriter;
			document = xlsxWriter.GetContext();
			WritePageSetup();
		}

		private void WritePageSetup()
		{
			// Each element's attributes are written right after its EmptyElement call, and
			// SpreadsheetML expects printOptions, pageMargins and pageSetup in this order.
			writer.EmptyElement("printOptions");
			writer.WriteAttribute("verticalCentered", "false");
			writer.WriteAttribute("horizontalCentered", "false");
			writer.WriteAttribute("gridLinesSet", "true");
			writer.WriteAttribute("gridLines", "false");
			writer.WriteAttribute("headings", "false");
			writer.EmptyElement("pageMargins");
			writer.WriteAttribute("footer", "0");
			writer.WriteAttribute("header", "0");
			// Each margin is divided by 1440, so 1440 becomes 1.0 and 720 becomes 0.5.
			writer.WriteAttribute("bottom", java.lang.String.valueOf(document.GetBottomMargin() / 1440.0));
			writer.WriteAttribute("top", java.lang.String.valueOf(document.GetTopMargin() / 1440.0));
			writer.WriteAttribute("right", java.lang.String.valueOf(document.GetRightMargin() / 1440.0));
			writer.WriteAttribute("left", java.lang.String.valueOf(document.GetLeftMargin() / 1440.0));
			writer.EmptyElement("pageSetup");
			writer.WriteAttribute("orientation", document.IsLandscape() ? "landscape" : "portrait");
			// fitToWidth 1 with fitToHeight 0 asks for one page wide with no limit on height.
			writer.WriteAttribute("fitToWidth", "1");
			writer.WriteAttribute("fitToHeight", "0");
			writer.WriteAttribute("scale", "100");
			// The paper code comes from findPaperFormat, matched on page width, height and
			// orientation.
			int num = ReportProperties.findPaperFormat(document.GetPageWidth(), document.GetPageHeight(), document.IsLandscape());
			writer.WriteAttribute("paperSize", java.lang.String.valueOf(num));
		}
	}
}
