/*
 * Renders servlet errors as JSON for application requests whose response already carries a JSON
 * content type. priority returns 300 for those requests and -300 otherwise. sendErrorPage sets an
 * HTTP status derived from the exception, picks an encoder by content type, and writes the
 * exception to the response stream. ExceptionJsonizer first reduces the exception to an
 * HTML-encoded user-friendly message.
 */
using System.Runtime.CompilerServices;
using cytanor.annotations;
using cytanor.authentication.@base;
using cytanor.error;
using cytanor.lib.io;
using cytanor.lib.json;
using cytanor.lib.util;
using cytanor.logging;
using IKVM.Attributes;
using IKVM.Runtime;
using javax.servlet.http;
using java.io;
using java.lang;

namespace cytanor.http.error
{

	[SourceFile("SourceFile")]
	public class JsonErrorHandlerProvider : java.lang.Object, ServletErrorHandlerProvider
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(25)]
		public JsonErrorHandlerProvider()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 134, 98, 104 })]
		public virtual int priority([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] HttpServletRequest request, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] HttpServletResponse response, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] System.Exception th)
		{
			var contentType = response.getContentType();
			if (contentType == null) return -300;
			// Comparison is exact, so a content type with parameters such as "application/json;
			// charset=utf-8" falls through to -300.
			if ((String.instancehelper_equals(contentType, "application/json") || String.instancehelper_equals(contentType, "application/binary-json")) && LoginManager.isApplicationRequest(request))
			{
				return 300;
			}
			return -300;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132, 162, 108, 194, 110, 104, 232, 70, 115,
			143, 173, 104, 249, 69, 227, 60, 98, 105, 172
		})]
		public virtual void sendErrorPage(HttpServletRequest request, HttpServletResponse response, System.Exception error)
		{
			// An aborted client connection gets no body and no status change.
			if (error != null && ServletErrorHandler.isClientAbort(error)) return;
			// Only a response still at 200 gets a status derived from the error; a status set
			// earlier, such as 404, is kept.
			if (response.getStatus() == HttpServletResponse__Fields.SC_OK)
			{
				var httpStatusCode = ErrorCodeHelper.getHttpStatusCode(error);
				response.setStatus(httpStatusCode);
			}
			try
			{
				Writer writer;
				// Binary JSON goes through EncodedWriter; every other content type is written as
				// UTF-8 text.
				if (String.instancehelper_equals("application/binary-json", response.getContentType()))
				{
					writer = new EncodedWriter(response.getOutputStream());
				}
				else
				{
					writer = new UTF8StreamWriter(response.getOutputStream());
				}
				ExceptionJsonizer.toJson(error, writer);
				writer.close();
			}
			catch (System.Exception ex)
			{
				var ex2 = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				// Write failures are not rethrown: a client abort is ignored and anything else
				// goes to the config logger.
				if (ServletErrorHandler.isClientAbort(ex2)) return;
				LogManager.getConfigLogger().error(ex2);
			}
		}

		public class ExceptionJsonizer : java.lang.Object
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(74)]
			public ExceptionJsonizer()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] { "java.io.IOException" })]
			[LineNumberTable(new byte[] { 159, 122, 130, 116 })]
			public static void toJson(System.Exception exception, Writer writer)
			{
				var json = new Json();
				var instance = new JsonizableException(exception);
				json.toJson(instance, writer);
			}

			[InnerClass(null, Modifiers.Private | Modifiers.Static)]
			[JsonData(new object[]
			{
				(byte)64,
				"Lcom/solrivik/annotations/JsonData;"
			})]
			internal class JsonizableException : java.lang.Object
			{
				private string error;

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 159, 118, 66, 105, 114 })]
				public JsonizableException(System.Exception exception)
				{
					// The only serialized field: the exception's user-friendly message,
					// HTML-encoded before serialization.
					this.error = StringFunctions.encodeHTML(StringFunctions.getUserFriendlyErrorMessage(exception));
				}
			}
		}
	}
}
