/*
 * Assembles the HTML viewer page by inlining its script, style sheet and prompt values into a
 * template. Resources are resolved by getViewerResource through the theme combiner, then the
 * script combiner, then class resources. Each resource read raises the static lastModified, which
 * getHtmlViewerData uses for conditional responses. The combiners are created lazily under the
 * class lock, and the script combiner takes whatever script resources
 * registerViewerScriptExtensions put in the plugin manager. writeFileData and intToByteArray frame
 * named binary records.
 */
using cytanor.classloader;
using cytanor.file;
using cytanor.lib.util;
using cytanor.plugin;
using cytanor.report.cache;
using cytanor.report.renderer.html;
using cytanor.report.renderer.html.viewer;
using cytanor.report.util.theme;
using cytanor.shared.servlet;
using ikvm.@internal;
using IKVM.Attributes;
using java.io;
using java.net;
using java.util;
using javax.servlet.http;
using System.Runtime.CompilerServices;

namespace cytanor.report.util
{
	/// <summary>
	/// Generates the Javascript code for the HTML viewer.
	/// </summary>
	[SourceFile("SourceFile")]
	public class RenderDataUtils : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureInitialized()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 103, 98, 168, 108, 140, 127, 18,
			168, 159, 28, 132, 114, 127, 2, 227,
			69
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		public static byte[] getHtmlViewerData(HttpServletRequest request, HttpServletResponse response)
		{
			// The template is built once and cached with $SCRIPT already inlined. $CSS and $PROMPT
			// stay in it because they can differ per request. lastModified therefore reflects only
			// the resources read on that first build.
			if (RenderDataUtils.viewerPage == null)
			{
				string viewerScript = RenderDataUtils.getViewerResource("htmlviewer.js");
				string viewerHtml = RenderDataUtils.getViewerResource("viewer/viewer.html");
				RenderDataUtils.viewerPage = viewerHtml.Replace("$SCRIPT", viewerScript);
			}
			// $CSS is replaced before $PROMPT. With a null response, the default theme is always
			// used.
			string page = RenderDataUtils.viewerPage.Replace("$CSS", RenderDataUtils.getViewerCSS(request, response));
			if (response != null)
			{
				bool themeLoaded = ServerPluginManager.getInstance().isPluginLoaded("theme");
				// The timestamp is the later of the viewer resources and, when the theme plugin is
				// loaded, the theme resources. When checkLastModified returns true, the method
				// returns null instead of page bytes. Without a response, this check is skipped.
				if (cytanor.shared.servlet.ServletUtils.checkLastModified(request, response, java.lang.Math.max(RenderDataUtils.lastModified, themeLoaded ? ThemeResourceRegistrar.getLastModified() : 0L)))
				{
					return null;
				}
			}
			return BaseUtils.getBytesUTF8(page.Replace("$PROMPT", RenderDataUtils.getViewerPrompt(request)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(128)]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		public static byte[] getHtmlViewerData()
		{
			return RenderDataUtils.getHtmlViewerData(null, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 114, 130, 104, 110, 104, 110, 106
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		public static void writeFileData(OutputStream @out, string name, byte[] data)
		{
			// Writes one record: a 4-byte name length, the UTF-8 name bytes, a 4-byte data length,
			// then the data. Lengths count bytes, not characters.
			byte[] bytesUTF = BaseUtils.getBytesUTF8(name);
			@out.write(RenderDataUtils.intToByteArray(bytesUTF.Length));
			@out.write(bytesUTF);
			@out.write(RenderDataUtils.intToByteArray(data.Length));
			@out.write(data);
		}

		[LineNumberTable(new byte[]
		{
			159, 76, 162, 104, 105, 105, 104, 134
		})]
		public static byte[] intToByteArray(int i)
		{
			// Little-endian, with the low byte first. 258 becomes {2, 1, 0, 0}, and -1 becomes
			// four 255 bytes.
			byte[] array = new byte[4];
			array[3] = (byte)(i >> 24);
			array[2] = (byte)(i >> 16);
			array[1] = (byte)(i >> 8);
			array[0] = (byte)i;
			return array;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 123, 161, 77, 104, 144
		})]
		public static FileCombiner getFileCombinerTheme()
		{
			// Lazy creation happens under the class lock, so concurrent callers share one theme
			// combiner.
			lock (ClassLiteral<RenderDataUtils>.Value)
			{
				if (RenderDataUtils.themeCombiner == null)
				{
					RenderDataUtils.themeCombiner = new FileCombiner("htmlviewer.styles.css");
				}
				return RenderDataUtils.themeCombiner;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 85, 162, 109, 100, 118, 143, 109,
			100, 118, 175, 109, 100, 141, 123, 104
		})]
		[Throws(new string[]
		{
			"java.io.IOException",
			"java.io.FileNotFoundException"
		})]
		public static string getViewerResource(string path)
		{
			// The lookup order is the theme combiner, then the script combiner, then a class
			// resource. The first hit wins, and its modification time raises lastModified, which
			// only ever grows.
			FileCombiner.CombinedFile combinedFile = RenderDataUtils.getFileCombinerTheme().getCombinedFile(path);
			if (combinedFile != null)
			{
				RenderDataUtils.lastModified = java.lang.Math.max(RenderDataUtils.lastModified, combinedFile.getLastModified());
				return BaseUtils.getStringUTF8(combinedFile.getData());
			}
			FileCombiner.CombinedFile scriptFile = RenderDataUtils.getFileCombinerScripts().getCombinedFile(path);
			if (scriptFile != null)
			{
				RenderDataUtils.lastModified = java.lang.Math.max(RenderDataUtils.lastModified, scriptFile.getLastModified());
				return BaseUtils.getStringUTF8(scriptFile.getData());
			}
			// The path is resolved relative to HtmlDocumentWriter. A missing resource throws
			// FileNotFoundException naming the path.
			URL resource = ClassLiteral<HtmlDocumentWriter>.Value.getResource(path);
			if (resource == null)
			{
				throw new FileNotFoundException(path);
			}
			RenderDataUtils.lastModified = java.lang.Math.max(RenderDataUtils.lastModified, resource.openConnection().getLastModified());
			byte[] fileBuffer = IOFunctions.getFileBuffer(resource);
			return BaseUtils.getStringUTF8(fileBuffer);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 120, 161, 77, 104, 159, 0
		})]
		public static FileCombiner getFileCombinerScripts()
		{
			lock (ClassLiteral<RenderDataUtils>.Value)
			{
				if (RenderDataUtils.scriptCombiner == null)
				{
					// The plugin manager is queried only when the combiner is first created.
					// Script resources must therefore be registered before the first call to have
					// an effect.
					RenderDataUtils.scriptCombiner = new FileCombiner("htmlviewer.js", ServerPluginManager.getInstance().get(ClassLiteral<HTMLViewerScriptResource>.Value));
				}
				return RenderDataUtils.scriptCombiner;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 89, 130, 113, 103, 139
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		public static string getViewerCSS(HttpServletRequest request, HttpServletResponse response)
		{
			bool themeLoaded = ServerPluginManager.getInstance().isPluginLoaded("theme");
			// The theme style sheet needs a response. Without one, or without the theme plugin,
			// the default theme's sheet is returned.
			if (response != null && themeLoaded)
			{
				return ThemeResourceRegistrar.getStyleSheet(request, response);
			}
			return DefaultThemeCss.getStyleSheet();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 96, 162, 174, 103, 103, 132, 186,
			3, 98, 167, 109, 159, 2
		})]
		public static string getViewerPrompt(HttpServletRequest request)
		{
			// With no request, no properties or a failed check, the same empty PROMPT array script
			// is returned.
			Properties properties = (request == null) ? null : WebUtils.GetReportProperties(request);
			if (properties != null)
			{
				PropertiesChecker propertiesChecker = Cache.getPropertiesChecker();
				if (propertiesChecker != null)
				{
					try
					{
						propertiesChecker.checkHtmlPageProperties(properties);
					}
					catch (ReportException ex)
					{
						BaseUtils.error(ex);
						return "var PROMPT = new Array();";
					}
				}
				// "init" is dropped from the properties before they are serialized into the PROMPT
				// script.
				properties.remove("init");
				return "var PROMPT = " + WebUtils.ToPromptScript(properties);
			}
			return "var PROMPT = new Array();";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(33)]
		public RenderDataUtils()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 108, 98, 109, 113, 109, 127, 39
		})]
		public static void registerViewerScriptExtensions(ServerPluginManager spm)
		{
			// The script bundle is built from scriptUrls with ranking 0, and the viewer messages
			// are attached to its combined file.
			HTMLViewerScriptResource scriptResource = HTMLViewerScriptResource.fileDescription(0, RenderDataUtils.scriptUrls);
			scriptResource.getCombinedFile().addMessages(RenderDataUtils.messages);
			spm.register(ClassLiteral<HTMLViewerScriptResource>.Value, scriptResource);
			string fileName = "htmlviewer.styles.css";
			int ranking = 100;
			string realPath = "htmlviewerdefaulttheme.css";
			// Registers a CSS description under the theme combiner's file name
			// "htmlviewer.styles.css", with ranking 100 and the real path
			// "htmlviewerdefaulttheme.css". Its content is corporatedesign.css.
			spm.register(ClassLiteral<CombinedFileDescription>.Value, new CombinedFileDescription(fileName, ranking, realPath, new FileCombiner.CombinedFile("text/css", new URL[]
			{
				ClassLiteral<HtmlDocumentWriter>.Value.getResource("viewer/css/corporatedesign.css")
			})));
		}

		[LineNumberTable(256)]
		public static long getLastModified()
		{
			return RenderDataUtils.lastModified;
		}

		static RenderDataUtils()
		{
			RenderDataUtils.messages = new I18nMessages("cytanor.report.renderer.html.i18n.LanguageResources", ClassLiteral<RenderDataUtils>.Value);
			// These are the viewer script parts, given to fileDescription in this order.
			RenderDataUtils.scriptUrls = new URL[]
			{
				ClassLiteral<HTMLViewer>.Value.getResource("stacktrace.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("helper/events.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("helper/prototype.array.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("helper/prototype.element.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("helper/prototype.string.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("helper/functions.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("helper/generator.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("helper/jstorage.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("modules/keylistener.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("modules/print.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("modules/search.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("modules/export.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("modules/grouptree.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("modules/tapbar.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("modules/menubar.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("modules/popup.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("modules/prompts.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("modules/pagecount.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("modules/serverping.js"),
				ClassLiteral<HTMLViewer>.Value.getResource("script.js")
			};
		}

		/// <summary>
		/// The cached template, built on first use by getHtmlViewerData. It is not guarded by the
		/// class lock.
		/// </summary>
		private static string viewerPage;

		/// <summary>
		/// The latest modification time among all resources read so far. It is used as the
		/// last-modified value for the viewer page.
		/// </summary>
		private static long lastModified;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static I18nMessages messages;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static URL[] scriptUrls;

		private static FileCombiner themeCombiner;

		private static FileCombiner scriptCombiner;
	}
}
