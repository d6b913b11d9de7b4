/*
 * Serves JSON-RPC under /jsonrpc, dispatching on the first path segment to a plugin handler. init
 * loads every JsonRpcPacketHandler from the plugin manager into a static table keyed by
 * getCommand. service takes the command from the path and unwraps a gzip body when the header asks
 * for it. The chosen handler then reads the request and writes the response. Failures come back as
 * an error JSON body, except access denials, which get the server's error page.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.http;
using cytanor.http.error;
using cytanor.lib.io;
using cytanor.lib.json;
using cytanor.permissions;
using cytanor.plugin;
using cytanor.report;
using IKVM.Attributes;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using java.util.zip;
using javax.servlet;
using javax.servlet.http;
namespace cytanor.report.jsonrpc
{
	[Implements(new string[] { "cytanor.http.PluginServlet" })]
	[Serializable]
	public class JsonRpcServlet : HttpServlet, PluginServlet
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/Hashtable<Ljava/lang/String;Lcom/solrivik/report/jsonrpc/JsonRpcPacketHandler;>;")]
		private static Hashtable handlers = new Hashtable();

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureInitialized()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		private static void WriteError(HttpServletResponse hsr, string str)
		{
			// Error bodies get a content type distinct from the application/binary-json of handler
			// replies. The error has no request to take an id from and uses code 0.
			hsr.setContentType("application/error-json");
			ServletOutputStream outputStream = hsr.getOutputStream();
			UTF8StreamWriter uTF8StreamWriter = new UTF8StreamWriter(outputStream);
			JsonRpcResultError @value = new JsonRpcResultError(null, 0, str);
			JsonRpcPacketHandler.JSON.toJson(@value, uTF8StreamWriter);
			uTF8StreamWriter.close();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public JsonRpcServlet()
		{
			
		}
		
		[Throws(new string[]
		{
			"javax.servlet.ServletException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void init(ServletConfig config)
		{
			base.init(config);
			try
			{
				// If the lookup or any getCommand throws, the error is logged and init still
				// returns normally, keeping the handlers already added.
				List list = ServerPluginManager.getInstance().get(ClassLiteral<JsonRpcPacketHandler>.Value);
				Iterator iterator = list.iterator();
				while (iterator.hasNext())
				{
					JsonRpcPacketHandler jsonRpcPacketHandler = (JsonRpcPacketHandler)iterator.next();
					handlers.put(jsonRpcPacketHandler.getCommand(), jsonRpcPacketHandler);
				}
			}
			catch (System.Exception ex)
			{
				BaseUtils.error(ex);
			}
		}
		
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual string getPathSpec()
		{
			return "/jsonrpc";
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"javax.servlet.ServletException",
			"java.io.IOException"
		})]
		public override void service(HttpServletRequest req, HttpServletResponse res)
		{
			try
			{
				string pathInfo = req.getPathInfo();
				string text;
				// A null path or a bare "/" names no command and is rejected before the body is
				// read.
				if (pathInfo != null && pathInfo.Length > 1)
				{
					// For "/report/x" the next slash is at 4 (wait: index 7), giving "report"; for
					// "/report" there is none, so n becomes 7 and the result is again "report".
					var n = pathInfo.IndexOf('/', 1);
					if (n < 0)
					{
						n = pathInfo.Length;
					}
					text = pathInfo.Substring(1, n - 1);
				}
				else
				{
					WriteError(res, new StringBuilder().append("Invalid Json RPC Url: ").append(pathInfo).toString());
					return;
				}
				InputStream inputStream = req.getInputStream();
				string header = req.getHeader("Content-Encoding");
				// The header match ignores case, so "GZIP" works too; any other encoding is read
				// unchanged.
				if (header != null && string.Equals(header, "gzip", StringComparison.OrdinalIgnoreCase))
				{
					inputStream = new GZIPInputStream(inputStream);
				}
				EncodedReader encodedReader = new EncodedReader(inputStream);
				System.Exception primary = null;
				try
				{
					JsonRpcPacketHandler jsonRpcPacketHandler = (JsonRpcPacketHandler)handlers.get(text);
					if (jsonRpcPacketHandler != null)
					{
						res.setContentType("application/binary-json");
						ServletOutputStream outputStream = res.getOutputStream();
						LazyEncodedWriter lazyEncodedWriter = new LazyEncodedWriter(encodedReader, outputStream);
						// The handler reads the body from the same EncodedReader the writer was
						// built with.
						jsonRpcPacketHandler.handle(req, encodedReader, lazyEncodedWriter);
						lazyEncodedWriter.close();
					}
					else
					{
						WriteError(res, new StringBuilder().append("The command cannot be found: ").append(text).toString());
					}
				}
				catch (System.Exception ex)
				{
					primary = ex;
					throw;
				}
				finally
				{
					// The reader is closed on both paths. When the body already failed, a close
					// failure is attached as suppressed, so the original exception still reaches
					// the catches below.
					if (primary != null)
					{
						try
						{
							encodedReader.close();
						}
						catch (System.Exception closeEx)
						{
							Throwable.instancehelper_addSuppressed(primary, closeEx);
						}
					}
					else
					{
						encodedReader.close();
					}
				}
			}
			catch (AccessDeniedException ex)
			{
				// Caught before the general handler so access denials get the error page instead
				// of a JSON error.
				ServletErrorHandler.sendErrorPage(req, res, ex);
			}
			catch (System.Exception ex)
			{
				BaseUtils.error(ex);
				WriteError(res, new StringBuilder().append("Exception occurred while handling the request on the server: ").append(Throwable.instancehelper_toString(ex)).toString());
			}
		}
		
		void PluginServlet.destroy()
		{
			// Routes the plugin interface's destroy to HttpServlet.destroy.
			this.destroy();
		}
		
		[HideFromJava]
		protected JsonRpcServlet(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			
		}
	}
}
