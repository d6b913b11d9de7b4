using cytanor.report.output;
using java.util;

namespace cytanor.report.renderer.doc
{
	/// <summary>
	/// One output format's document session: the controller hands it the output, the user
	/// properties, the document's meta data and page layout, then drives it page by page.
	/// </summary>
	public interface IDocumentSession
	{
		IGraphicsSurface getLayout();
		IRendererCapabilities getCapabilities();
		void setOutput(DocumentOutput pages);
		void setUserProperties(Properties props);
		void setMetaData(IDocumentProperties metaData);
		void setPageLayout(int width, int height, bool landscape, int topMargin, int leftMargin, int bottomMargin, int rightMargin);
		void setColumnWidths(int[] widths);
		void startDocument();
		void startPage();
		void endPage();
		void endDocument();
		void clean();
	}
}
