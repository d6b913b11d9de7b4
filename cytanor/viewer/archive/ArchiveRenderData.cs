/*
 * Holds the sections of a saved report archive in a map keyed by section name, and reads or writes
 * them as zip entries. One constructor builds the sections from live render data by scanning every
 * page. The other starts empty and is filled by ReadArchive. The RenderData methods answer page,
 * font and group-tree queries by looking up the "pages", "fonts" and "grouptree" sections, and
 * return null, zero or false when a section is missing or a feature does not apply.
 */
using cytanor.viewer;
using cytanor.viewer.i18n;
using java.io;
using System;

namespace cytanor.viewer.archive
{
	public class ArchiveRenderData : Object, RenderData
	{
		internal ArchiveRenderData(RenderData rd)
			: this()
		{
			// The page scan keeps the last non-null CC version, the last error, whether any page
			// asked for prompts, and the last highest font id that is not -1.
			String cCVersion = null;
			int pageCount = -1;
			bool promptReq = false;
			ViewerException msg = null;

			// The page store is added to the map first, so its pages can be scanned before the
			// other sections are built.
			PageStore pageData = new PageStore(rd);
			this.entries.put(pageData.getName(), pageData);

			for (int i = 1; i <= pageData.getPageCount(); i++)
			{
				PageReader t = new PageReader(pageData.getPageData(i));
				t.readTokens();

				if (t.getCCVersion() != null)
				{
					cCVersion = t.getCCVersion();
				}

				if (t.getError() != null)
				{
					msg = t.getError();
				}

				if (t.isPromptRequest())
				{
					promptReq = true;
				}

				if (t.getHighestFontId() != -1)
				{
					pageCount = t.getHighestFontId();
				}
			}

			// Errors are raised only after every page has been read, so the last page with an
			// error decides which exception is thrown.
			if (msg != null)
			{
				throw msg;
			}
			if (promptReq)
			{
				String text = Messages.getMsg("ArchiveRenderData.needPrompts");
				throw new ViewerException(text);
			}

			InfoEntry info = new InfoEntry(cCVersion, ArchiveVersionInfo.GetVersion());
			this.entries.put(info.getName(), info);

			GroupTreeSection gtData = new GroupTreeSection(rd);
			this.entries.put(gtData.getName(), gtData);

			// The highest font id from the scan sets how many fonts this section collects.
			FontSection fonts = new FontSection(rd, pageCount);
			this.entries.put(fonts.getName(), fonts);
		}

		internal ArchiveRenderData()
		{
			this.entries = new java.util.HashMap();
			this.properties = new java.util.Properties();
			this.reportTitle = null;
			// Each instance gets a random long as its "random" property.
			this.properties.put("random", java.lang.Long.toString(random.nextLong()));
		}

		/// <summary>
		/// The map must hold an "info" entry, because its versions are cast and read before any
		/// entry is written.
		/// </summary>
		internal static void WriteArchive(OutputStream os, ArchiveRenderData data)
		{
			InfoEntry s = (InfoEntry)data.entries.get("info");
			// For CC version "x" and archive version "y", every zip entry gets the comment
			// "CCVersion=x;ArchiveVersion=y".
			String text = "CCVersion=" + s.GetCcVersion() + ';' + "ArchiveVersion=" + s.GetArchiveVersion();

			java.util.zip.ZipOutputStream zw = new java.util.zip.ZipOutputStream(os);
			zw.setMethod(java.util.zip.ZipOutputStream.DEFLATED);
			zw.setLevel(9);

			String[] array = (String[])data.entries.keySet().toArray(new String[data.entries.size()]);
			for (int i = 0; i < array.Length; i++)
			{
				ArchiveEntry v = (ArchiveEntry)data.entries.get(array[i]);

				java.util.zip.ZipEntry entry = new java.util.zip.ZipEntry(v.getName());
				entry.setComment(text);
				zw.putNextEntry(entry);
				// Each section writes its bytes straight into the current zip entry, and
				// closeEntry ends that entry before the next one starts.
				v.Write(new DataOutputStream(zw));
				zw.closeEntry();
			}
			// Finish completes the zip data but does not close the caller's stream.
			zw.finish();
		}

		internal static RenderData ReadArchive(InputStream @is)
		{
			ArchiveRenderData data = new ArchiveRenderData();
			java.util.zip.ZipInputStream zr = new java.util.zip.ZipInputStream(@is);
			java.util.zip.ZipEntry zipEntry;
			while ((zipEntry = zr.getNextEntry()) != null)
			{
				// Entry names that CreateForEntryName does not recognise are skipped, except
				// "data.jra".
				ArchiveEntry v = ArchiveEntry.CreateForEntryName(zipEntry.getName());
				if (v != null)
				{
					v.Read(new DataInputStream(zr));
					data.entries.put(v.getName(), v);
				}
				else if ("data.jra".Equals(zipEntry.getName()))
				{
					// A "data.jra" entry is read as a nested archive. Its result replaces anything
					// read so far from the outer one.
					return ReadArchive(zr);
				}
			}

			// An archive with no "pages" entry is rejected, whatever other sections it has.
			if (data.entries.get("pages") == null)
			{
				String text = Messages.getMsg("ArchiveRenderData.noData");
				throw new ViewerException(text);
			}

			return data;
		}

		public virtual byte[] getFontData(int fontID)
		{
			ArchiveEntry t = (ArchiveEntry)this.entries.get("fonts");
			if (t == null)
			{
				return null;
			}

			// Font ids are 1-based. An id of 0 or one above the font count gives null.
			if (fontID >= 1 && fontID <= ((FontSection)t).getFontCount())
			{
				return ((FontSection)t).getFontData(fontID);
			}
			return null;
		}

		public virtual byte[] getGroupTree()
		{
			ArchiveEntry t = (ArchiveEntry)this.entries.get("grouptree");
			if (t == null)
			{
				return null;
			}
			return ((GroupTreeSection)t).getGroupTree();
		}

		public virtual int getPageCount()
		{
			ArchiveEntry t = (ArchiveEntry)this.entries.get("pages");
			if (t == null)
			{
				return 0;
			}
			return ((PageStore)t).getPageCount();
		}

		public virtual bool isPageLimitExceeded()
		{
			return false;
		}

		public virtual byte[] getPageData(int page)
		{
			ArchiveEntry t = (ArchiveEntry)this.entries.get("pages");
			if (t == null)
			{
				return null;
			}

			// Pages are numbered from 1. For a three-page store, page 0 or page 4 gives null.
			if (page >= 1 && page <= ((PageStore)t).getPageCount())
			{
				return ((PageStore)t).getPageData(page);
			}
			return null;
		}

		public virtual RenderData getCopy()
		{
			return null;
		}

		public virtual int getExportChunkCount(java.util.Properties expProps)
		{
			return 0;
		}

		public virtual byte[] getNextExportChunk()
		{
			return null;
		}

		public virtual java.util.Properties getProperties()
		{
			return properties;
		}

		public virtual String getReportLocation()
		{
			return "";
		}
		public virtual String getReportProperty(String key)
		{
			return this.properties.getProperty(key);
		}

		public virtual String getReportTitle()
		{
			return reportTitle;
		}

		public virtual bool isPromptOnRefresh()
		{
			return false;
		}

		public virtual byte[] refreshPageData(int page)
		{
			return null;
		}

		public virtual byte[] search(String phrase, int startPage, int flags)
		{
			return new cytanor.viewer.archive.search.SearchHandler(this).search(phrase, startPage, flags);
		}

		public virtual void setPromptOnRefresh(bool promptOnRefresh)
		{
		}

		public virtual void setReportLocation(String location)
		{
		}

		public virtual void setReportProperty(String key, String value)
		{
			// A null value removes the key, because Properties cannot hold null values.
			if (value == null)
			{
				this.properties.remove(key);
			}
			else
			{
				this.properties.put(key, value);
			}
		}

		public virtual void setReportTitle(String title)
		{
			this.reportTitle = title;
		}

		public virtual void stop()
		{
		}

		public virtual void resetServerCacheTimeout()
		{
			String text = "resetting does not work for ArchiveRenderData. You should not see this error.";
			throw new ViewerException(text);
		}

		static ArchiveRenderData()
		{
			random = new java.util.Random();
		}

		private static readonly java.util.Random random;

		private java.util.HashMap entries;
		private java.util.Properties properties;

		private String reportTitle;
	}
}
