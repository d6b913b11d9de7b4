using java.util;

namespace cytanor.viewer
{
	/// <summary>
	/// The source of a rendered report the viewer shows: the report server over HTTP
	/// (URLRenderData), a saved .jra archive (ArchiveRenderData), or the engine in the same process
	/// (EngineRenderData, CacheRenderData). Pages, the group tree, fonts and exports come as the
	/// viewer's token packets (read by TokenReader); failures are ViewerExceptions.
	/// </summary>
	public interface RenderData
	{
		/// <summary>The packet of a page, 1-based.</summary>
		byte[] getPageData(int page);

		/// <summary>The page again, rendered anew (after a refresh on the source).</summary>
		byte[] refreshPageData(int page);

		int getPageCount();

		/// <summary>Whether the report stopped at the server's page limit.</summary>
		bool isPageLimitExceeded();

		/// <summary>The next piece of an export started by getExportChunkCount, or null at the end.</summary>
		byte[] getNextExportChunk();

		/// <summary>Starts an export with the given settings and tells how many pieces it has.</summary>
		int getExportChunkCount(Properties expProps);

		byte[] getGroupTree();

		string getReportTitle();

		/// <summary>Where the report comes from (its URL or file); "adhoc" for an unsaved one.</summary>
		string getReportLocation();

		void setReportTitle(string title);

		string getReportProperty(string key);

		void setReportProperty(string key, string value);

		Properties getProperties();

		/// <summary>A second source on the same report, for a new view.</summary>
		RenderData getCopy();

		/// <summary>Stops the rendering in progress.</summary>
		void stop();

		/// <summary>The search hits for the phrase from the start page on.</summary>
		byte[] search(string phrase, int startPage, int flags);

		/// <summary>The font file of an embedded font the pages name by number.</summary>
		byte[] getFontData(int fontID);

		/// <summary>Keeps the server's cached report from timing out while it is shown.</summary>
		void resetServerCacheTimeout();

		bool isPromptOnRefresh();

		void setPromptOnRefresh(bool promptOnRefresh);
	}
}
