/*
 * Turns one JSON-RPC exchange into a typed call: the public handle parses a JsonRpcRequest from
 * the reader, passes it to the subclass's two-argument handle, and writes the JsonRpcResult it
 * returns to the writer. Subclasses supply only that method and getCommand.
 */
using System.Runtime.CompilerServices;
using cytanor.lib.json;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;
using javax.servlet.http;
namespace cytanor.report.jsonrpc
{
	public abstract class AbstractJsonRpcPacketHandler : Object, JsonRpcPacketHandler
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private JsonTypeResolver typeResolver;

		protected internal abstract JsonRpcResult handle(HttpServletRequest hsr, JsonRpcRequest jrr);

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract string getCommand();

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		public void handle(HttpServletRequest request, java.io.Reader jsonData, java.io.Writer output)
		{
			// Parsing happens before any subclass code runs, so a malformed body throws here and
			// nothing is written to output.
			JsonRpcRequest jsonRpcRequest = (JsonRpcRequest)JsonRpcPacketHandler.JSON.fromJson(jsonData, ClassLiteral<JsonRpcRequest>.Value, typeResolver);
			JsonRpcResult jsonRpcResult = handle(request, jsonRpcRequest);
			JsonRpcPacketHandler.JSON.toJson(jsonRpcResult, output);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AbstractJsonRpcPacketHandler(JsonTypeResolver typeResolver)
		{
			this.typeResolver = typeResolver;
		}
	}
}
