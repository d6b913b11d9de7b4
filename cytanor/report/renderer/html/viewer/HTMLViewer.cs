namespace cytanor.report.renderer.html.viewer
{
	/// <summary>The browser report viewer page: sends the viewer's HTML for a request.</summary>
	public interface HTMLViewer
	{
		void sendHtmlViewer(javax.servlet.http.HttpServletRequest request, javax.servlet.http.HttpServletResponse response, java.io.OutputStream @out, java.util.Properties props);
	}
}
