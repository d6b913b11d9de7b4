/*
 * Handles one JSON-RPC command over HTTP: getCommand names it, and handle reads the request and
 * writes the reply.
 */
using IKVM.Attributes;
using java.io;
using javax.servlet.http;

namespace cytanor.report.jsonrpc
{
	[SourceFile("SourceFile")]
	public interface JsonRpcPacketHandler
	{
		/// <summary>
		/// One Json instance is created with the interface and shared by every handler, and
		/// __Fields holds the same reference.
		/// </summary>
		public static readonly cytanor.lib.json.Json JSON = new cytanor.lib.json.Json();

		string getCommand();

		[Throws(new string[] { "java.lang.Throwable" })]
		void handle(HttpServletRequest request, Reader reader, Writer writer);

		[HideFromJava]
		public static class __Fields
		{
			public static readonly cytanor.lib.json.Json JSON;
			static __Fields() => JSON = JsonRpcPacketHandler.JSON;
		}
	}
}
