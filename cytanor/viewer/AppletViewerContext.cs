/*
 * Adapts a ViewerContext for use inside an applet: error, export, print, info, status and prompt
 * requests go unchanged to the wrapped context, while URL and help display are handled here.
 * showHelp builds a help address from the applet's document base and passes it to showUrl. showUrl
 * appends the properties as an encoded query string, caps the length and hands the text to
 * openUrl. openUrl tries the desktop browser first and falls back to the applet context's
 * showDocument in a new window.
 */
using System;

namespace cytanor.viewer
{
    [IKVM.Attributes.SourceFile("SourceFile")]
    public class AppletViewerContext : java.lang.Object, cytanor.viewer.ViewerContext
	{
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private java.applet.Applet applet;
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private cytanor.viewer.ViewerContext delegFieldToAvoidConflict;

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 135, 66, 105, 104, 104})]
        internal AppletViewerContext(cytanor.viewer.ViewerContext vc, java.applet.Applet applet)
		{
			this.delegFieldToAvoidConflict = vc;
			this.applet = applet;
		}

        [IKVM.Attributes.Throws(new string[] { "java.net.MalformedURLException" })]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 111, 130, 127, 10, 194, 3, 98, 
            139, 124})]
        private void  openUrl(System.String str)
		{
			try
			{
				// Only a true result from useDesktopMethod ends the method; a false result, or any
				// exception such as a URI syntax error, falls through to showDocument.
				if (cytanor.viewer.ViewerUtils.useDesktopMethod("browse", new java.net.URI(str)))
					return ;
			}
			catch (System.Exception)
			{
				// Logged only when an exception was caught, not when useDesktopMethod returned
				// false.
				cytanor.viewer.ViewerUtils.debug("java.awt.Desktop not available. Attempting showDocument.");
			}
			// The _blank target asks for a new window; a string that is not a valid URL throws
			// MalformedURLException to the caller.
			applet.getAppletContext().showDocument(new java.net.URL(str), "_blank");
		}

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 129, 130, 112})]
		public virtual void  showError(System.Exception e, System.Object source)
		{
			delegFieldToAvoidConflict.showError(e, source);
		}

        [IKVM.Attributes.Throws(new string[] { "java.net.MalformedURLException" })]
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 123, 98, 103, 105, 115, 106, 114, 
            104, 99, 108, 100, 133, 138, 110, 106, 138, 191, 
            15, 3, 163, 102, 132, 141, 191, 8, 3, 227, 
            69, 110, 108, 110, 109, 169, 109})]
		public virtual void  showUrl(System.String url, java.util.Properties props)
		{
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			sb.append(url);

			// A null or empty props gives the bare URL with no '?'.
			if (props != null && props.size() > 0)
			{
				sb.append('?');
				// Removing stacktrace from the caller's props keeps it out of the loop so it is
				// appended last. If it was the only entry, the result reads url?&stacktrace=...
				System.String stackTrace = (System.String) props.remove("stacktrace");

				java.util.Enumeration names = props.keys();
				// Puts '&' between pairs but not before the first one.
				bool first = true;
				for (; names.hasMoreElements();)
				{
					if (first)
					{
						first = false;
					}
					else
					{
						sb.append('&');
					}
					// Names are appended as they are; only the values are encoded.
					System.String name = (System.String) names.nextElement();
					sb.append(name);
					sb.append('=');
					try
					{
						// Values are URL-encoded as UTF-8, so a space becomes + and & becomes %26.
						// If encoding throws, the pair stays as name= with nothing after it.
						sb.append(java.net.URLEncoder.encode(props.getProperty(name), "UTF-8"));
					}
					catch (java.io.UnsupportedEncodingException)
					{
					}
				}
				if (stackTrace != null)
				{
					sb.append("&stacktrace=");
					try
					{
						sb.append(java.net.URLEncoder.encode(stackTrace, "UTF-8"));
					}
					catch (java.io.UnsupportedEncodingException)
					{
					}
				}
			}
			// Because the stack trace comes last, its tail is the first thing cut off.
			if (sb.length() > 2048)
			{
				// IE does not support longer URLs
				sb.setLength(2048);
				// If the last '%' falls in the final two characters, its escape was split, so the
				// text is cut at the '%'. Example: a '%' at index 2046 of a 2048-character string
				// gives 2046 > 2045, leaving 2046 characters. With no '%', idx is -1 and nothing
				// changes.
				int idx = sb.lastIndexOf("%");
				if (idx > sb.length() - 3)
				{
					// cut decodes
					sb.setLength(idx);
				}
			}
			this.openUrl(sb.toString());
		}
		
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(38)]
		public virtual cytanor.viewer.ExportProgress export(cytanor.viewer.ReportView view)
		{
			return delegFieldToAvoidConflict.export(view);
		}

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(46)]
		public virtual cytanor.viewer.Progress print(cytanor.viewer.ReportView view)
		{
			return delegFieldToAvoidConflict.print(view);
		}

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 127, 130, 110})]
		public virtual void  showInfo()
		{
			delegFieldToAvoidConflict.showInfo();
		}

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 125, 129, 67, 113})]
		public virtual void  showStatusMessage(cytanor.viewer.ReportView view, System.String message, bool isError)
		{
			delegFieldToAvoidConflict.showStatusMessage(view, message, isError);
		}

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(147)]
		public virtual bool  showPrompts(cytanor.viewer.PromptData[] prompts, cytanor.viewer.RenderData renderData)
		{
			return delegFieldToAvoidConflict.showPrompts(prompts, renderData);
		}

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 103, 66, 141, 127, 8, 191, 1, 
            3, 98, 137})]
		public virtual void  showHelp(System.String helpPageKey, java.awt.Component comp)
		{
			java.net.URL docbase = applet.getDocumentBase();
			java.net.URL url;

			try
			{
				// Resolved against the document base, so a page at /app/viewer.html with key intro
				// gives /help/#/intro on the same host; the key is not encoded.
				url = new java.net.URL(docbase, "../help/#/" + helpPageKey);
				// Null props means no query string, though the 2048-character cap still applies.
				this.showUrl(url.toString(), null);
			}
			catch (java.net.MalformedURLException e)
			{
				// comp is passed to the wrapped context as the source of the error.
				showError(e, comp);
			}
		}
	}
}
