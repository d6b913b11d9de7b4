/*
 * Adapts viewer requests to Swing UI actions, keeping one parent component that can be set
 * directly or as a report viewer. Export opens a dialog, normalizes the chosen format and starts
 * an ExportProgress. Help and URL requests build a query string, cap its length and hand the URI
 * to a desktop browse call with a fallback. Error and about dialogs are posted to the Swing event
 * thread through small runnables that read back this context's component.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.awt;
using java.beans;
using java.io;
using java.net;
using java.util;
using java.lang;
using javax.swing;
using cytanor.viewer.exportdlg;

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	public class SwingViewerContext : java.lang.Object, ViewerContext
	{
		/// <summary>
		/// Owner for dialogs and the source for getViewer; it may be null or a non-viewer
		/// component, and showError checks for both.
		/// </summary>
		private Component parentComponent;

		/// <summary>
		/// Reads the next key from the enumeration and writes "key=value" with the value
		/// URL-encoded as UTF-8; callers add the "&amp;" separators.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 74, 66, 109, 131, 191, 6, 3, 162, 105, 106, 105 })]
		private void AppendParameter(StringBuilder sb, Properties p, Enumeration e)
		{
			string name = (string)e.nextElement();
			string value = null;
			try
			{
				value = URLEncoder.encode(p.getProperty(name), "UTF-8");
			}
			catch (UnsupportedEncodingException)
			{
			}
			sb.append(name);
			sb.append('=');
			sb.append(value);
		}

		/// <summary>
		/// Tries the desktop "browse" action first and stops only if it reports success; on a false
		/// result or any exception it falls back to the older method, and failures there are
		/// dropped silently.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 70, 130, 127, 5, 194, 3, 194, 121, 98, 162 })]
		private void OpenInBrowser(URI uri)
		{
			try
			{
				if (ViewerUtils.useDesktopMethod("browse", uri))
				{
					return;
				}
			}
			catch (System.Exception)
			{
			}
			try
			{
				ViewerUtils.showDocumentOldMethod(uri);
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Blocks on a modal export dialog; a status of 200 ends here with null and nothing is
		/// exported.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 104, 162, 135, 191, 0, 136, 110, 163, 136, 151, 110, 105, 110, 135, 174, 172, 100, 169, 104 })]
		public virtual ExportProgress export(Component parent, RenderData data, PropertyChangeListener changeListener)
		{
			ExportDialog exportDialog = new ExportDialog((Frame)parent, this, null, null, new Properties(), int.MaxValue);
			exportDialog.setVisible(true);
			if (exportDialog.getStatus() == 200)
			{
				return null;
			}
			Properties exportProperties = exportDialog.GetProperties();
			// "data" is exported as "csv", and any format starting with "ps" becomes plain "ps"
			// before the properties go to ExportProgress.
			string format = ((string)exportProperties.get("export_fmt")).ToLower();
			if (format == "data")
			{
				format = "csv";
			}
			else if (format.StartsWith("ps", StringComparison.Ordinal))
			{
				format = "ps";
			}
			exportProperties.put("export_fmt", format);
			// The listener is attached before startProgress so it can receive the progress events
			// from the start.
			ExportProgress exportProgress = new ExportProgress(null, this, data, exportProperties);
			if (changeListener != null)
			{
				exportProgress.addPropertyChangeListener(changeListener);
			}
			exportProgress.startProgress();
			return exportProgress;
		}

		[LineNumberTable(319)]
		public virtual SwingReportViewer getViewer()
		{
			// Returns null when the context was built with a plain Component rather than a
			// SwingReportViewer.
			return (parentComponent is SwingReportViewer) ? (SwingReportViewer)parentComponent : null;
		}

		[LineNumberTable(new byte[] { 159, 65, 130, 104 })]
		public virtual void setViewer(SwingReportViewer viewer)
		{
			parentComponent = viewer;
		}

		/// <summary>
		/// Shows an error dialog only when a visible parent exists; otherwise the stack trace is
		/// only printed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 117, 66, 105, 107, 105, 130, 110, 105, 162, 105, 104, 120, 226, 69, 239, 70 })]
		public virtual void showError(System.Exception e, object source)
		{
			if (parentComponent == null)
			{
				ViewerUtils.error("can not show error dialog because ViewerContext does not have a reference to the viewer! When creating a SwingViewerContext, you should pass in the Report Viewer in the constructor!");
				ViewerUtils.printStackTrace(e);
				return;
			}
			if (!parentComponent.isVisible())
			{
				ViewerUtils.printStackTrace(e);
				return;
			}
			// If the error comes from a report view whose scroll pane is already ready, it is
			// dropped without any dialog.
			if (source is SwingReportView)
			{
				SwingReportView swingReportView = (SwingReportView)source;
				if (((ReportScrollPane)swingReportView.GetViewerBase()).IsReady())
				{
					return;
				}
			}
			// Posts the dialog to the Swing event thread so callers on other threads can report
			// errors.
			SwingUtilities.invokeLater(new ErrorDisplayRunnable(this, e));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.net.MalformedURLException" })]
		[LineNumberTable(new byte[]
		{
			159, 85, 130, 103, 105, 115, 114, 106, 104, 106, 105, 106, 140, 132, 141, 191,
			6, 3, 227, 70, 110, 108, 110, 109, 169, 191, 12, 3, 99, 159, 0
		})]
		public virtual void showUrl(string url, Properties props)
		{
			// Builds "url?k1=v1&k2=v2"; the "stacktrace" entry is removed from props first so it
			// always comes last.
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append(url);
			if (props != null && props.size() > 0)
			{
				string value = (string)props.@remove("stacktrace");
				stringBuilder.append('?');
				Enumeration enumeration = props.keys();
				if (enumeration.hasMoreElements())
				{
					AppendParameter(stringBuilder, props, enumeration);
				}
				while (enumeration.hasMoreElements())
				{
					stringBuilder.append('&');
					AppendParameter(stringBuilder, props, enumeration);
				}
				if (value != null)
				{
					// If stacktrace was the only property, props is empty after the removal, so
					// this gives "url?stacktrace=..." with no leading "&".
					stringBuilder.append((props.size() > 0) ? "&stacktrace=" : "stacktrace=");
					try
					{
						stringBuilder.append(URLEncoder.encode(value, "UTF-8"));
					}
					catch (UnsupportedEncodingException)
					{
					}
				}
			}
			try
			{
				// Caps the URL at 2048 chars; if a "%" lands in the last two positions, the cut
				// moves to it so no partial escape remains. Example: "%" at index 2047 leaves
				// length 2047.
				if (stringBuilder.length() > 2048)
				{
					stringBuilder.setLength(2048);
					int num = stringBuilder.lastIndexOf("%");
					if (num > stringBuilder.length() - 3)
					{
						stringBuilder.setLength(num);
					}
				}
				OpenInBrowser(new URI(stringBuilder.toString()));
			}
			catch (URISyntaxException ex2)
			{
				URISyntaxException ex3 = ex2;
				// Rethrows a bad URI as MalformedURLException, keeping the original as its cause.
				throw ((MalformedURLException)new MalformedURLException(ex3.getMessage()).initCause(ex3));
			}
		}

		/// <summary>
		/// Chains through the Component constructor, then stores the viewer as the parent.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 128, 162, 105, 106 })]
		public SwingViewerContext(SwingReportViewer viewer)
			: this((Component)null)
		{
			setViewer(viewer);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 125, 98, 105, 104 })]
		public SwingViewerContext(Component parent)
		{
			this.parentComponent = parent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 122, 66, 109, 105, 148, 146, 239, 70 })]
		public virtual void showInfo()
		{
			// The owner window is treated as a Frame if it is one and is otherwise cast to Dialog.
			Window window = ViewerHelpers.GetOwnerWindow(getViewer());
			AboutDialog dialog;
			if (window is Frame)
			{
				dialog = new AboutDialog((Frame)window);
			}
			else
			{
				dialog = new AboutDialog((Dialog)window);
			}
			SwingUtilities.invokeLater(new InfoDisplayRunnable(this, dialog));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(132)]
		public virtual ExportProgress export(ReportView view)
		{
			return view.export();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(204)]
		public virtual ExportProgress export(Component parent, RenderData data)
		{
			return export(parent, data, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(213)]
		public virtual Progress print(ReportView view)
		{
			return view.print(1, -1, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 87, 129, 67, 112 })]
		public virtual void showStatusMessage(ReportView view, string message, bool isError)
		{
			StatusBar statusBar = view.getStatusBar();
			int type = (isError ? 1 : 0);
			statusBar.setStatusMessage(message, type != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 61, 162, 103, 117, 105, 131 })]
		public virtual bool showPrompts(PromptData[] prompts, RenderData data)
		{
			SwingPromptDialog swingPromptDialog = new SwingPromptDialog();
			swingPromptDialog.execute(getViewer(), getViewer(), prompts, data);
			if (swingPromptDialog.wasCanceled())
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 57, 130, 99, 177, 115, 148, 173, 127, 8, 191, 3, 3, 99, 138 })]
		public virtual void showHelp(string helpPageKey, Component comp)
		{
			// Finds the help folder from where a bundled image resource is loaded: inside a jar it
			// starts from the jar file's URL, elsewhere it climbs four directories above the
			// resource.
			URL resource = ikvm.@internal.ClassLiteral<ViewerUtils>.Value.getResource("images/save.gif");
			URL url;
			try
			{
				url = ((!("jar".Equals(resource.getProtocol()))) ? new URL(resource, "../../../../") : ((JarURLConnection)resource.openConnection()).getJarFileURL());
				URL url2 = new URL(url, new StringBuilder().append("../help/#/").append(helpPageKey).toString());
				showUrl(url2.toString(), null);
			}
			catch (IOException ex)
			{
				IOException e = ex;
				// Passes this context as the source, so the report-view readiness check in
				// showError does not suppress the dialog.
				showError(e, this);
			}
		}

		/// <summary>
		/// Static accessor used by the nested runnables to reach the parent component.
		/// </summary>
		[LineNumberTable(49)]
		internal static Component GetViewerComponent(SwingViewerContext svc)
		{
			return svc.parentComponent;
		}

		/// <summary>
		/// Holds an exception and its context until the event thread runs it; run opens the error
		/// dialog against the context's current component.
		/// </summary>
		internal class ErrorDisplayRunnable : java.lang.Object, Runnable
		{
			internal readonly System.Exception Error;

			internal readonly SwingViewerContext Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(118)]
			internal ErrorDisplayRunnable(SwingViewerContext owner, System.Exception error)
			{
				Owner = owner;
				Error = error;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 112, 98, 121 })]
			public virtual void run()
			{
				JErrorDialog.showError(SwingViewerContext.GetViewerComponent(Owner), Error);
			}
		}

		/// <summary>
		/// Shows a prebuilt about dialog when the event thread runs it.
		/// </summary>
		internal class InfoDisplayRunnable : java.lang.Object, Runnable
		{
			internal readonly AboutDialog InfoDialog;

			internal readonly SwingViewerContext Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(86)]
			internal InfoDisplayRunnable(SwingViewerContext owner, AboutDialog infoDialog)
			{
				Owner = owner;
				InfoDialog = infoDialog;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 120, 98, 111 })]
			public virtual void run()
			{
				InfoDialog.setVisible(true);
			}
		}
	}
}
