namespace cytanor.report.renderer.html
{
	public class HtmlRenderContext : java.lang.Object
	{
		internal HtmlRenderContext(HtmlDocumentWriter writer) { }
		public class CellStyle : java.lang.Object { }
		public class CellSpec : java.lang.Object { }
	}
}
