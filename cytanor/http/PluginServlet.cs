/*
 * Plugin contract with a Nonnull path spec plus methods mirroring the javax.servlet lifecycle:
 * init with a ServletConfig, service a request and response, and destroy.
 */
using System;

namespace cytanor.http
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public interface PluginServlet
	{
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		global::System.String getPathSpec();

		[global::IKVM.Attributes.Throws(new string[] { "javax.servlet.ServletException" })]
		void init(global::javax.servlet.ServletConfig sc);

		void destroy();

		/// <summary>
		/// May throw ServletException or IOException, whereas init may throw only ServletException.
		/// </summary>
		[global::IKVM.Attributes.Throws(new string[] { "javax.servlet.ServletException", "java.io.IOException" })]
		void service(global::javax.servlet.http.HttpServletRequest request, global::javax.servlet.http.HttpServletResponse response);
	}
}
