/*
 * Serves a report's pages, page count, group tree, fonts and export chunks from a shared report
 * cache, keeping the report parameters in one Properties set that is parsed from a location string
 * or copied in. Page, count and tree reads first rebuild the cache key from those parameters with
 * export_fmt forced to "java", then block on the cache. Export is a two-step protocol:
 * getExportChunkCount merges export settings over the report parameters, builds a key from them
 * and places a chunk cursor according to the format, and getNextExportChunk then hands out one
 * chunk per call. The key and cursor are shared mutable state, so mixing page reads with an export
 * in progress replaces the key the other relies on.
 */
using cytanor.report.cache;
using cytanor.report.svg;
using cytanor.report.util;
using cytanor.viewer;
using cytanor.viewer.archive.search;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;

namespace cytanor.report
{
	public class CacheRenderData : Object, RenderData
	{
		private readonly Cache cache;

		private readonly Properties properties;

		private readonly PropertiesChecker checker;

		private readonly object request;

		private Properties exportProperties;

		private string reportTitle;

		private string url;

		/// <summary>
		/// Rebuilt by prepareKey, getExportChunkCount and resetServerCacheTimeout; getFontData and
		/// getNextExportChunk use it as left by the last of these.
		/// </summary>
		private ReportCacheKey cacheKey;

		/// <summary>
		/// Export cursor: 0 means the svg viewer package is next, -1 means the htm viewer page is
		/// next, and other values are the next page number requested from the cache.
		/// </summary>
		private int chunkIndex;

		private bool promptOnRefresh;

		public CacheRenderData(string url, PropertiesChecker checker, object req)
		{
			this.properties = new Properties();
			this.exportProperties = new Properties();
			this.chunkIndex = 1;
			this.cache = Cache.getCache();
			this.setReportLocation(url);
			this.checker = checker;
			this.request = req;
		}

		private void prepareKey()
		{
			// Writes into the shared properties, so after any page read
			// getReportProperty("export_fmt") returns "java" and the key ignores a format set
			// earlier.
			this.properties.put("export_fmt", "java");
			try
			{
				this.cacheKey = this.getKey(this.properties);
			}
			catch (ReportException reportException)
			{
				ViewerUtils.printStackTrace(reportException);
				throw new ViewerException("Problem while creating key... ", reportException);
			}
		}

		protected internal virtual EngineFactory getEngineFactory()
		{
			return Cache.getEngineFactory();
		}

		protected internal virtual ReportCacheKey getKey(Properties props)
		{
			return this.cache.getKey(props, this.checker, this.getEngineFactory(), this.request);
		}

		public virtual byte[] getPageData(int page)
		{
			this.prepareKey();
			try
			{
				return this.cache.getPageAndWait(this.cacheKey, page, 600000);
			}
			catch (PageOutOfRangeException)
			{
			}
			catch (ReportException ex)
			{
				throw ViewerException.createViewerException(ex);
			}
			// A page number outside the report gives null instead of an error.
			return null;
		}

		public virtual void setReportLocation(string name)
		{
			// Cleared first so parameters of a previous location do not leak into the new key.
			this.properties.clear();
			ReportRuntimeSupport.ParseParameters(name, this.properties, false);
			try
			{
				ReportKeyFactory.decodeProps(this.properties);
			}
			catch (System.Exception ex)
			{
				System.Exception mapped = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				// A decode failure is only logged; the raw parsed values stay and the url is still
				// stored.
				BaseUtils.error(new StringBuilder().append("cannot decode props ").append(mapped).toString());
			}
			this.url = name;
		}

		public CacheRenderData(Properties props, PropertiesChecker checker, object req)
		{
			this.properties = new Properties();
			this.exportProperties = new Properties();
			this.chunkIndex = 1;
			this.cache = Cache.getCache();
			// Entries are copied, so later changes to the caller's Properties do not affect this
			// instance; url stays null here and getCopy passes it on.
			this.properties.putAll(props);
			this.checker = checker;
			this.request = req;
		}

		public virtual void setReportTitle(string title)
		{
			this.reportTitle = title;
		}

		public virtual string getReportTitle()
		{
			return this.reportTitle;
		}

		public virtual string getReportLocation()
		{
			return this.url;
		}

		public virtual int getPageCount()
		{
			this.prepareKey();
			try
			{
				return this.cache.getPageCountAndWait(this.cacheKey, 600000);
			}
			catch (System.Exception ex)
			{
				Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					// A null mapping means the exception is not one to wrap, so the original is
					// rethrown unchanged.
					throw;
				}
				throw new ViewerException("problem with getting page count", mapped);
			}
		}

		public virtual bool isPageLimitExceeded()
		{
			this.prepareKey();
			try
			{
				return this.cache.isPageLimitExceeded(this.cacheKey);
			}
			catch (System.Exception ex)
			{
				Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				throw new ViewerException("problem with getting page count", mapped);
			}
		}

		public virtual byte[] getNextExportChunk()
		{
			try
			{
				string property = this.exportProperties.getProperty("export_fmt");
				if (String.instancehelper_equals(property, "svg"))
				{
					if (this.chunkIndex == 0)
					{
						this.chunkIndex++;
						string property2 = this.exportProperties.getProperty("file");
						// Takes the name between the last "/" and the last "."; for example
						// "out/report.svg" gives "report".
						string text = String.instancehelper_substring(property2, String.instancehelper_lastIndexOf(property2, "/") + 1, String.instancehelper_lastIndexOf(property2, "."));
						int autoRefresh = SVGUtils.getAutoRefresh(this.exportProperties);
						return SVGUtils.getSvgViewerPackage(-1, true, text, autoRefresh);
					}
					ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
					string fileName = new StringBuilder().append(this.chunkIndex).append(".svg").toString();
					// Each page is wrapped as a named file, e.g. cursor 2 writes page 2 as "2.svg"
					// and moves the cursor to 3.
					RenderDataUtils.writeFileData(byteArrayOutputStream, fileName, this.cache.getPageAndWait(this.cacheKey, this.chunkIndex++, 600000));
					return byteArrayOutputStream.toByteArray();
				}
				// Non-svg formats with a cursor of 0 or more return the raw cached page.
				if (this.chunkIndex >= 0)
				{
					return this.cache.getPageAndWait(this.cacheKey, this.chunkIndex++, 600000);
				}
				// Moves -1 to 0, so the call after the htm viewer page fetches page index 0.
				this.chunkIndex++;
				if (String.instancehelper_startsWith(property, "htm"))
				{
					string property3 = this.exportProperties.getProperty("file");
					string text2 = String.instancehelper_substring(property3, String.instancehelper_lastIndexOf(property3, "/") + 1);
					ByteArrayOutputStream byteArrayOutputStream2 = new ByteArrayOutputStream();
					RenderDataUtils.writeFileData(byteArrayOutputStream2, text2, RenderDataUtils.getHtmlViewerData());
					return byteArrayOutputStream2.toByteArray();
				}
				return null;
			}
			catch (PageOutOfRangeException ex)
			{
				BaseUtils.error(new StringBuilder().append("Chunk ").append(this.chunkIndex).append(" out of range...").toString());
				BaseUtils.printStackTrace(ex);
			}
			catch (KeyNotFoundException ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			catch (ReportException ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			catch (IOException ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			// Every caught failure is only logged, and the caller sees null as if the export had
			// ended.
			return null;
		}

		public virtual int getExportChunkCount(Properties expProps)
		{
			// Export settings override same-named report parameters for this export only; the
			// report properties themselves stay unchanged.
			this.exportProperties = ReportRuntimeSupport.MergeProperties(this.properties, expProps);
			try
			{
				this.cacheKey = this.getKey(this.exportProperties);
			}
			catch (ReportException ex)
			{
				ViewerUtils.printStackTrace(ex);
				throw new ViewerException("Problem while creating key... ", ex);
			}
			try
			{
				string property = expProps.getProperty("export_fmt");
				int num;
				// With 3 pages: svg gives 4 chunks (viewer package plus pages 1 to 3), htm gives 5
				// (viewer page, page index 0, pages 1 to 3), other formats give 3 starting at page
				// 1.
				if (String.instancehelper_equals(property, "svg"))
				{
					this.chunkIndex = 0;
					num = this.cache.getPageCountAndWait(this.cacheKey, 600000) + 1;
				}
				else if (String.instancehelper_startsWith(property, "htm"))
				{
					this.chunkIndex = -1;
					num = this.cache.getPageCountAndWait(this.cacheKey, 600000) + 2;
				}
				else
				{
					this.chunkIndex = 1;
					num = this.cache.getPageCountAndWait(this.cacheKey, 600000);
				}
				// Checked after waiting so a failed render raises an exception instead of
				// reporting a count.
				System.Exception failureCause = this.cache.getFailureCause(this.cacheKey);
				if (failureCause != null)
				{
					throw ViewerException.createViewerException(failureCause);
				}
				return num;
			}
			catch (KeyNotFoundException ex)
			{
				ViewerUtils.printStackTrace(ex);
			}
			catch (ReportException ex)
			{
				ViewerUtils.printStackTrace(ex);
			}
			// -1 signals that the key or report could not be resolved.
			return -1;
		}

		public virtual byte[] getGroupTree()
		{
			this.prepareKey();
			try
			{
				return this.cache.getGroupTreeAndWait(this.cacheKey, -1, 3, 600000);
			}
			catch (KeyNotFoundException ex)
			{
				ViewerUtils.printStackTrace(ex);
			}
			catch (ReportException ex)
			{
				ViewerUtils.printStackTrace(ex);
			}
			return null;
		}

		public virtual byte[] refreshPageData(int page)
		{
			if (this.promptOnRefresh)
			{
				// Added before getPageData rebuilds the key, so the key includes it; it is not
				// removed afterwards, so later reads keep it.
				this.properties.put("promptonrefresh", "1");
			}
			return this.getPageData(page);
		}

		public virtual void setReportProperty(string key, string value)
		{
			if (value == null)
			{
				// A java.util.Properties table rejects null values, so null is treated as removal.
				this.properties.@remove(key);
			}
			else
			{
				this.properties.setProperty(key, value);
			}
		}

		public virtual string getReportProperty(string propertyKey)
		{
			return this.properties.getProperty(propertyKey);
		}

		public virtual Properties getProperties()
		{
			// The live set is returned; changes made through it alter the next key built.
			return this.properties;
		}

		public virtual void setPromptOnRefresh(bool promptOnRefresh)
		{
			this.promptOnRefresh = promptOnRefresh;
		}

		public virtual bool isPromptOnRefresh()
		{
			return this.promptOnRefresh;
		}

		public virtual RenderData getCopy()
		{
			// Built only from the location, so properties set later, the title and the
			// prompt-on-refresh flag are not carried into the copy.
			return new CacheRenderData(this.url, this.checker, this.request);
		}

		public virtual void stop()
		{
		}

		public virtual byte[] search(string phrase, int startPage, int flags)
		{
			try
			{
				return new SearchHandler(this).search(phrase, startPage, flags);
			}
			catch (ViewerException ex)
			{
				// Search failures are returned as error data in the result bytes instead of being
				// thrown.
				return cytanor.report.renderer.paged.ExportDataWriter.getErrorData(ex, this.properties);
			}
		}

		public virtual byte[] getFontData(int fontID)
		{
			try
			{
				// Fonts are read as negative page indexes, e.g. fontID 5 asks for page -5, using
				// the current key, so a key must have been built before.
				return this.cache.getPageAndWait(this.cacheKey, -fontID, 600000);
			}
			catch (PageOutOfRangeException)
			{
			}
			catch (ReportException ex)
			{
				throw ViewerException.createViewerException(ex);
			}
			return null;
		}

		public virtual void resetServerCacheTimeout()
		{
			// A clone is passed so building the key cannot change the stored parameters.
			Properties obj = (Properties)this.properties.clone();
			try
			{
				this.cacheKey = this.cache.createKey(obj, this.checker, this.request);
			}
			catch (ReportException ex)
			{
				ViewerUtils.printStackTrace(ex);
				throw new ViewerException("Problem while creating key... ", ex);
			}
			// Only an entry that is still present has its timeout reset; otherwise the call
			// throws.
			if (!this.cache.exists(this.cacheKey))
			{
				throw new ViewerException("report is no longer in the cache. You should not see this error.");
			}
			this.cache.resetCacheTimeout(this.cacheKey);
		}
	}
}
