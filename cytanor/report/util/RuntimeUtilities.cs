/*
 * Decides how an error is returned to a client, based on request properties. GetErrorKind sorts
 * each error into kind 0 (binary export data), 1 (JSON), 2 (JavaScript), 3 (HTML) or 4 (prompt
 * request). GetContentType and getErrorData then map the same kind to a MIME type and to the
 * response bytes. Prompt handling depends on an optional HtmlPromptDialog plugin, looked up once
 * in the static constructor; when it is absent, a prompt request falls back to another kind in
 * both methods.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.lib.io;
using cytanor.lib.json;
using cytanor.report.prompt;
using cytanor.plugin;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.nio.charset;
using java.util;

#pragma warning disable 1591

namespace cytanor.report.util
{
	[SourceFile("SourceFile")]
	public class RuntimeUtilities : java.lang.Object
	{
		[LineNumberTable(117)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void EnsureInitialized()
		{
		}

		/// <summary>
		/// With kind 4 and no prompt plugin, the kind is recomputed with a null exception so that
		/// the prompt check is skipped. This matches getErrorData, which wraps the warning in a
		/// ReportException and renders that. Kind 3 and unknown kinds give HTML.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 108, 162, 159, 4, 135, 135, 199 })]
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetContentType(System.Exception t, Properties p)
		{
			int num = cytanor.report.util.RuntimeUtilities.GetErrorKind(t, p);
			if (num == 4 && cytanor.report.util.RuntimeUtilities.promptDialog == null)
			{
				num = cytanor.report.util.RuntimeUtilities.GetErrorKind(null, p);
			}
			int num2 = num;
			string result;
			if (num2 != 0)
			{
				if (num2 != 1)
				{
					if (num2 != 2)
					{
						result = "text/html; charset=utf-8";
					}
					else
					{
						result = "application/javascript; charset=utf-8";
					}
				}
				else
				{
					result = "application/json";
				}
			}
			else
			{
				result = "application/crystalclear";
			}
			return result;
		}

		[LineNumberTable(new byte[] { 159, 129, 162, 159, 7, 137, 169, 110, 103, 104, 125, 109,
			103, 127, 3, 131, 104, 174, 104, 189, 116, 169 })]
		[Modifiers(Modifiers.Public | Modifiers.Static)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] getErrorData(System.Exception th, Properties props)
		{
			// The kind chosen here must agree with GetContentType for the same properties, or the
			// declared content type will not match the bytes.
			switch (cytanor.report.util.RuntimeUtilities.GetErrorKind(th, props))
			{
			case 0:
				return cytanor.report.renderer.paged.ExportDataWriter.getErrorData(th, props);
			case 1:
				return RuntimeUtilities.GetJsonErrorData(th, props);
			case 2:
			{
				object obj;
				try
				{
					// The JSON error bytes are decoded as UTF-8, then written through Json.toJson
					// after the "var groupTreeJson=" prefix. An IOException is logged and rethrown
					// wrapped in a RuntimeException.
					string stringUTF = BaseUtils.getStringUTF8(RuntimeUtilities.GetJsonErrorData(th, props));
					ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
					UTF8StreamWriter writer = new UTF8StreamWriter(byteArrayOutputStream);
					writer.write("var groupTreeJson=");
					Json json = new Json();
					json.toJson(stringUTF, writer);
					writer.close();
					byte[] result = byteArrayOutputStream.toByteArray();
					return result;
				}
				catch (IOException x)
				{
					obj = ByteCodeHelper.MapException<IOException>(x, ByteCodeHelper.MapFlags.NoRemapping);
				}
				IOException ex = (IOException)obj;
				BaseUtils.error(ex);
				throw new RuntimeException(ex);
			}
			case 3:
				return RuntimeUtilities.getHtmlError(th, props);
			case 4:
				if (cytanor.report.util.RuntimeUtilities.promptDialog != null)
				{
					string promptRequest = cytanor.report.util.RuntimeUtilities.promptDialog.getPromptRequest((PromptRequestWarning)(object)th, props);
					byte[] bytes = java.lang.String.instancehelper_getBytes(promptRequest, StandardCharsets.UTF_8);
					return bytes;
				}
				// The wrapping exception is not a PromptRequestWarning, so the recursive call
				// classifies it as some other kind and returns instead of recursing again.
				th = java.lang.Throwable.instancehelper_initCause(new ReportException("No HTML prompt plugin available and the report has prompts.", 0), th);
				return RuntimeUtilities.getErrorData(th, props);
			default:
				return RuntimeUtilities.getHtmlError(th, props);
			}
		}

		/// <summary>
		/// The checks run in order. viewer "java2" wins even over a prompt warning. Otherwise, when
		/// viewer is "html" or init is missing, an export_fmt starting with "htm" plus a page gives
		/// 2 if the page ends in ".js", else 1, and cmd "export" gives 1. Anything else gives 3.
		/// For example, init "x", viewer unset and cmd "export" yields 3, because the export branch
		/// is not entered.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 119, 130, 109, 110, 163, 105, 131, 109, 116,
			109, 113, 109, 100, 110, 131, 195, 120, 163 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetErrorKind(System.Exception t, Properties p)
		{
			string viewer = p.getProperty("viewer");
			if (java.lang.String.instancehelper_equals("java2", viewer))
			{
				return 0;
			}
			if (t is PromptRequestWarning)
			{
				return 4;
			}
			string init = p.getProperty("init");
			if (java.lang.String.instancehelper_equals("html", viewer) || init == null)
			{
				string exportFormat = p.getProperty("export_fmt");
				if (exportFormat != null && java.lang.String.instancehelper_startsWith(exportFormat, "htm"))
				{
					string page = p.getProperty("page");
					if (page != null)
					{
						if (java.lang.String.instancehelper_endsWith(page, ".js"))
						{
							return 2;
						}
						return 1;
					}
				}
				if (java.lang.String.instancehelper_equals("export", p.getProperty("cmd")))
				{
					return 1;
				}
			}
			return 3;
		}

		[LineNumberTable(129)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static byte[] GetJsonErrorData(System.Exception t, Properties p)
		{
			return ClearReportsUtils.RenderJsonError(t, p);
		}

		/// <summary>
		/// Used for kind 3 and unknown kinds. If the prompt plugin exists and the error is a prompt
		/// warning, it returns the plugin's prompt request as UTF-8 instead of an HTML error page.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 102, 98, 112, 159, 0 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte[] getHtmlError(System.Exception th, Properties props)
		{
			if (cytanor.report.util.RuntimeUtilities.promptDialog != null && th is PromptRequestWarning)
			{
				string promptRequest = cytanor.report.util.RuntimeUtilities.promptDialog.getPromptRequest((PromptRequestWarning)(object)th, props);
				byte[] bytes = java.lang.String.instancehelper_getBytes(promptRequest, StandardCharsets.UTF_8);
				return bytes;
			}
			return ClearReportsUtils.getHtmlError(th, props);
		}

		/// <summary>
		/// Private and empty: the class only has static members.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 132, 130, 137 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private RuntimeUtilities()
		{
		}

		/// <summary>
		/// Queries the plugin manager once per process. A null result means prompt requests are
		/// never rendered by a plugin, and that is logged.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 134, 66, 154, 104, 141 })]
		static RuntimeUtilities()
		{
			cytanor.report.util.RuntimeUtilities.promptDialog = (HtmlPromptDialog)(object)ServerPluginManager.getInstance().getOptionalInstance(ikvm.runtime.Util.getClassFromTypeHandle(typeof(HtmlPromptDialog).TypeHandle));
			if (cytanor.report.util.RuntimeUtilities.promptDialog == null)
			{
				BaseUtils.info("No html prompt dialog available");
			}
		}

		private static HtmlPromptDialog promptDialog;
	}
}
