/*
 * HTMLViewerScriptResource builds a combined JavaScript file description named htmlviewer.js from
 * one or more URLs. Null URLs are logged and skipped. When no priority is given, a static counter
 * supplies one, starting at 5000.
 */
namespace cytanor.report.renderer.html.viewer
{
	public class HTMLViewerScriptResource : global::cytanor.file.CombinedFileDescription
	{
		/// <summary>
		/// The counter goes up by one each time a priority is handed out by the no-priority
		/// overload.
		/// </summary>
		private static int nextPriority;

		private HTMLViewerScriptResource(global::cytanor.file.FileCombiner.CombinedFile resource, int priority)
			: base("htmlviewer.js", priority, "htmlviewer.js", resource)
		{
		}

		public static HTMLViewerScriptResource fileDescription(int priority, params global::java.net.URL[] resource)
		{
			// The combined file starts with no URLs and a JavaScript content type. Each non-null
			// URL is then added in order.
			global::cytanor.file.FileCombiner.CombinedFile combinedFile = new global::cytanor.file.FileCombiner.CombinedFile("application/x-javascript; charset=utf-8", new global::java.net.URL[0]);
			global::java.net.URL[] array = resource;
			foreach (global::java.net.URL url in array)
			{
				// A null URL is not added, so the resource is still built with the remaining URLs.
				if (url == null)
				{
					global::cytanor.logging.LogManager.getApplicationLogger().error(new global::java.lang.StringBuilder().append("Can not load HTML Viewer Javascript resource:").append(url)
						.toString());
				}
				else
				{
					combinedFile.add(url);
				}
			}
			return new HTMLViewerScriptResource(combinedFile, priority);
		}

		public static HTMLViewerScriptResource fileDescription(params global::java.net.URL[] resource)
		{
			// For example, the first call here gets priority 5000 and the next gets 5001.
			return fileDescription(nextPriority++, resource);
		}

		public static HTMLViewerScriptResource fileDescription(global::java.net.URL resource)
		{
			return fileDescription(new global::java.net.URL[1] { resource });
		}

		static HTMLViewerScriptResource()
		{
			nextPriority = 5000;
		}
	}
}
