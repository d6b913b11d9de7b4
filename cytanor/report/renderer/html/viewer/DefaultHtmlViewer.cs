/*
 * Serves the HTML viewer page as bytes over a servlet response and hands out one shared viewer
 * instance. sendHtmlViewer fetches the page bytes for the request. It then sets the content type
 * and headers before writing the body, because servlet headers cannot be changed once body bytes
 * are committed.
 */
namespace cytanor.report.renderer.html.viewer;

public class DefaultHtmlViewer : java.lang.Object, cytanor.report.renderer.html.viewer.HTMLViewer
	{
		private static cytanor.report.renderer.html.viewer.HTMLViewer viewer;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(19)]
		public DefaultHtmlViewer()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 135, 130, 105, 100, 162, 108, 119, 109
		})]
		public virtual void sendHtmlViewer(javax.servlet.http.HttpServletRequest request, javax.servlet.http.HttpServletResponse response, java.io.OutputStream @out, java.util.Properties props)
		{
			byte[] htmlViewerData = cytanor.report.util.RenderDataUtils.getHtmlViewerData(request, response);
			// A null payload ends the call without this method writing any content type, headers
			// or body.
			bool flag = htmlViewerData == null;
			if (!flag)
			{
				response.setContentType("text/html; charset=utf-8");
				// The length passed is the full array length, which matches the range written
				// next, from offset 0 to the end.
				cytanor.report.util.WebUtils.SetResponseHeaders(request, response, props, javax.servlet.http.HttpServletResponse__Fields.SC_OK, htmlViewerData.Length, "text/html; charset=utf-8");
				cytanor.report.util.WebUtils.WriteAndFlush(@out, htmlViewerData, 0, htmlViewerData.Length);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 131, 97, 77, 104, 139
		})]
		public static cytanor.report.renderer.html.viewer.HTMLViewer GetInstance()
		{
			global::java.lang.Class @class = global::ikvm.@internal.ClassLiteral<cytanor.report.renderer.html.viewer.DefaultHtmlViewer>.Value;
			object obj = @class;
			// The null check and the creation both run while holding the lock on the class object,
			// so concurrent first calls still share one instance. obj keeps the locked object so
			// the matching Exit releases the same lock.
			System.Threading.Monitor.Enter(@class);
			cytanor.report.renderer.html.viewer.HTMLViewer result;
			try
			{
				bool flag = cytanor.report.renderer.html.viewer.DefaultHtmlViewer.viewer == null;
				if (flag)
				{
					cytanor.report.renderer.html.viewer.DefaultHtmlViewer.viewer = new cytanor.report.renderer.html.viewer.DefaultHtmlViewer();
				}
				result = cytanor.report.renderer.html.viewer.DefaultHtmlViewer.viewer;
			}
			finally
			{
				System.Threading.Monitor.Exit(obj);
			}
			return result;
		}
}
