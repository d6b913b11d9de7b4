/*
 * Keeps one shared font manager that lists font families from the font caches and loads single
 * fonts through the TrueType loader. One static lock guards the singleton, the cache refresh and
 * the family rebuild. When the font folder changes, stateChanged refreshes the caches, tells every
 * registered listener, then rereads the family list into availableFonts, which getAvailableFonts
 * otherwise fills lazily.
 */
using System.Threading;
using cytanor.font.truetype;
using javax.swing.@event;

namespace cytanor.font
{
	public class FontManager : global::java.lang.Object
	{
		/// <summary>
		/// Used by getInstance, GetFontFamilies and NotifyChangeListeners; every cache refresh and
		/// family rebuild runs while holding it.
		/// </summary>
		private static readonly object syncLock = new global::java.lang.Object();

		private static global::java.util.List changeListeners = new global::java.util.ArrayList();

		internal FontManager()
		{
		}
		private static FontManager instance;

		private global::java.util.List availableFonts;

		/// <summary>The one font manager the settings pages and the font locator talk to.</summary>
		public static FontManager getInstance()
		{
			lock (FontManager.syncLock)
			{
				if (FontManager.instance == null)
				{
					FontManager.instance = new FontManager();
				}
				return FontManager.instance;
			}
		}

		/// <summary>
		/// The font families found in the font folder, read on first use; null while the font
		/// locator has no font folder to read.
		/// </summary>
		public virtual global::java.util.List getAvailableFonts()
		{
			// Stays null, and is retried on the next call, until a locator exists and reports
			// itself available.
			if (this.availableFonts == null && FontMapper.GetLocator() != null && FontMapper.GetLocator().IsAvailable())
			{
				this.availableFonts = FontManager.GetFontFamilies();
			}
			return this.availableFonts;
		}

		/// <summary>The font folder changed: the caches are read again and the listeners told.</summary>
		public virtual void stateChanged(ChangeEvent e)
		{
			// A null event is reported with this manager as its source; listeners run before
			// availableFonts is reread, so they may still see the old list.
			FontManager.NotifyChangeListeners(e == null ? this : e.getSource());
			this.availableFonts = FontManager.GetFontFamilies();
		}


		public static global::java.util.List GetFontFamilies()
		{
			object obj;
			// Checked once without the lock so the already initialized path skips locking, and
			// again inside so two racing threads refresh only once.
			if (!cytanor.font.truetype.FontFactory.IsInitialized())
			{
				Monitor.Enter(obj = FontManager.syncLock);
				try
				{
					if (!cytanor.font.truetype.FontFactory.IsInitialized())
					{
						FontManager.RefreshCaches();
					}
				}
				finally
				{
					Monitor.Exit(obj);
				}
			}
			object obj2;
			Monitor.Enter(obj2 = FontManager.syncLock);
			try
			{
				cytanor.font.cache.FontFamilyCache.RebuildFamilies();
				return cytanor.font.cache.FontFamilyCache.GetFamilies();
			}
			finally
			{
				Monitor.Exit(obj2);
			}
		}

		public static global::java.awt.Font getFont(string name, int style, int size)
		{
			return cytanor.font.cache.FontFactory.getFont(name, style, size);
		}

		public static global::java.awt.FontMetrics getFontMetrics(global::java.awt.Font font)
		{
			return cytanor.font.cache.FontMetricsCache.getFontMetrics(font);
		}

		public static FontSubsetWriter LoadFontByStyle(string fileName, int index, IFontResource mode, FontResolver resolver)
		{
			// The double cast throws InvalidCastException if the loader returns something that is
			// not a FontSubsetWriter.
			return (FontSubsetWriter)(object)cytanor.font.truetype.FontLoader.LoadFont(fileName, index, mode, true, resolver);
		}

		internal static void NotifyChangeListeners(object obj)
		{
			object obj2;
			Monitor.Enter(obj2 = FontManager.syncLock);
			try
			{
				FontManager.RefreshCaches();
			}
			finally
			{
				Monitor.Exit(obj2);
			}
			// Runs after the lock is released; each listener gets its own ChangeEvent with the
			// same source.
			for (int i = 0; i < FontManager.changeListeners.size(); i++)
			{
				((ChangeListener)FontManager.changeListeners.get(i)).stateChanged(new ChangeEvent(obj));
			}
		}

		public static void RefreshCaches()
		{
			// The families are rebuilt last, from the fonts and EUDC code points loaded just
			// before.
			cytanor.font.cache.FontFamilyCache.refresh();
			cytanor.font.cache.FontLoader.LoadFonts();
			EudcFontHelper.LoadEudcCodePoints();
			cytanor.font.cache.FontFamilyCache.RebuildFamilies();
		}

		public static void addChangeListener(ChangeListener listener)
		{
			FontManager.changeListeners.add(listener);
		}

		public static void removeChangeListener(ChangeListener listener)
		{
			FontManager.changeListeners.remove(listener);
		}

		public static FontSubsetWriter LoadFont(string fileName, int index, FontResolver resolver)
		{
			return (FontSubsetWriter)(object)cytanor.font.truetype.FontLoader.LoadFont(fileName, index, null, true, resolver);
		}

		public static TrueTypeFont LoadFontHandle(string fileName, int index, FontResolver resolver)
		{
			return cytanor.font.truetype.FontLoader.LoadFont(fileName, index, null, false, resolver);
		}
	}
}
