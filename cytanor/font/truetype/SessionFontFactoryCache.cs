/*
 * Keeps a per-session registry of loaded fonts, keyed by normalized font name, and controls how
 * long the font files behind them live. Fonts arrive either as a file path or as a font plus its
 * bytes. The byte form is first checked against a content key, then written to a temporary file,
 * and then goes through the path form. Each file is wrapped in a reference-counted holder that
 * gains one reference per registered name. Registration, the key checks and session cleanup all
 * lock on the current session object.
 */
using cytanor.cache.shutdown;
using cytanor.cache.@internal;
using cytanor.logging;
using cytanor.thread;
using System.Threading;
using java.awt;
using java.io;
using java.lang;
using java.util;
using java.util.zip;

namespace cytanor.font.truetype
{
	public class SessionFontFactoryCache : java.lang.Object
	{
		/// <summary>
		/// One entry in the session map; deleteOnEnd decides whether releasing the entry also gives
		/// back its reference on the file holder.
		/// </summary>
		internal class SessionFont : java.lang.Object
		{
			private TrueTypeFontSource font;

			private SessionFontFactoryCache.TempFontFile owner;

			private bool deleteOnEnd;

			private void ReleaseOwnedFile()
			{
				// Entries registered without deleteOnEnd keep the reference taken in RegisterFont,
				// so their file's count is not lowered through them.
				bool flag = this.deleteOnEnd;
				if (flag)
				{
					this.owner.ReleaseReference();
				}
			}

			public SessionFont(TrueTypeFontSource font, SessionFontFactoryCache.TempFontFile owner, bool deleteOnEnd)
			{
				this.font = font;
				this.owner = owner;
				this.deleteOnEnd = deleteOnEnd;
			}

			internal static bool GetDeleteOnEnd(SessionFontFactoryCache.SessionFont sessionFont)
			{
				return sessionFont.deleteOnEnd;
			}

			internal static SessionFontFactoryCache.TempFontFile GetOwner(SessionFontFactoryCache.SessionFont sessionFont)
			{
				return sessionFont.owner;
			}

			internal static TrueTypeFontSource GetFont(SessionFontFactoryCache.SessionFont sessionFont)
			{
				return sessionFont.font;
			}

			internal static void Release(SessionFontFactoryCache.SessionFont sessionFont)
			{
				sessionFont.ReleaseOwnedFile();
			}
		}

		/// <summary>
		/// Content key for font bytes: length, CRC32 of at most the first 2048 bytes, name and
		/// family. For a 10000-byte file only bytes 0 to 2047 are checksummed; for a 500-byte file
		/// Math.min gives 500, so the whole file is used.
		/// </summary>
		internal class FontCacheKey : java.lang.Object
		{
			private long checksum;

			private int length;

			private string name;

			private string family;

			private int hash;

			public FontCacheKey(Font font, byte[] fontFile)
			{
				this.length = fontFile.Length;
				CRC32 cRC = new CRC32();
				cRC.update(fontFile, 0, Math.min(2048, fontFile.Length));
				this.checksum = cRC.getValue();
				this.name = font.getName();
				this.family = font.getFamily();
				// The cast keeps the low 32 bits of the checksum, and the sum may wrap. It uses
				// only fields that equals also compares, so equal keys get equal hashes.
				this.hash = this.length + (int)this.checksum + java.lang.String.instancehelper_hashCode(this.name) + java.lang.String.instancehelper_hashCode(this.family);
			}

			public override bool equals(object obj)
			{
				bool result;
				if (!(obj is SessionFontFactoryCache.FontCacheKey))
				{
					result = false;
				}
				else
				{
					SessionFontFactoryCache.FontCacheKey other = (SessionFontFactoryCache.FontCacheKey)obj;
					result = this.length == other.length && this.checksum == other.checksum && this.name.Equals(other.name) && this.family.Equals(other.family);
				}
				return result;
			}

			public override int hashCode()
			{
				return this.hash;
			}
		}

		/// <summary>
		/// Counts one reference per name registered for the file; int.MinValue marks a holder whose
		/// file has already been deleted.
		/// </summary>
		internal class TempFontFile : java.lang.Object
		{
			private File file;

			private bool initialized;

			private int referenceCount;

			public virtual void ReleaseReference()
			{
				this.referenceCount--;
				this.DeleteIfUnused();
			}

			public TempFontFile(File file)
			{
				this.initialized = false;
				this.referenceCount = 0;
				this.file = file;
			}

			public virtual void AcquireReference()
			{
				bool flag = this.referenceCount == int.MinValue;
				if (flag)
				{
					string message = new StringBuilder().append("Cannot use an already deleted temporary font file! (").append(this.file.getName()).append(")").toString();
					throw new IllegalStateException(message);
				}
				// References can be added only before FinishInitialization; after that the count
				// can only go down.
				bool flag2 = this.initialized;
				if (flag2)
				{
					string message2 = new StringBuilder().append("Cannot modify an already initialized font referencing! (").append(this.file.getName()).append(")").toString();
					throw new IllegalStateException(message2);
				}
				this.referenceCount++;
			}

			public virtual void FinishInitialization()
			{
				// Deletion waits for this call, so releases made while names are still being
				// registered cannot delete the file early. If no name was registered, the count is
				// 0 here and the file is deleted at once.
				this.initialized = true;
				this.DeleteIfUnused();
			}

			public override bool equals(object obj)
			{
				return obj is SessionFontFactoryCache.TempFontFile && this.file.equals(((SessionFontFactoryCache.TempFontFile)obj).file);
			}

			private void DeleteIfUnused()
			{
				// Example: three names give a count of 3; after three ReleaseReference calls the
				// count is 0 and the file is deleted.
				bool flag = this.referenceCount <= 0 && this.initialized;
				if (flag)
				{
					ShutdownManager.delete(this.file);
					this.referenceCount = int.MinValue;
				}
			}
		}

		/// <summary>
		/// Per session: a Map from normalized name to SessionFont.
		/// </summary>
		private static readonly SessionLocal sessionFonts;

		/// <summary>
		/// Per session: a Set of FontCacheKey for byte-form fonts already added, so the same bytes
		/// are not written again.
		/// </summary>
		private static readonly SessionLocal sessionFontKeys;

		public static void startForCurrentSession()
		{
			SessionFontFactoryCache.GetSessionFontMap();
			Set set = (Set)SessionFontFactoryCache.sessionFontKeys.get();
			bool flag = set == null;
			if (flag)
			{
				SessionFontFactoryCache.sessionFontKeys.set(new HashSet());
			}
		}

		internal static TrueTypeFontSource GetCachedFont(string name)
		{
			// Reads without locking and does not create the map; gives null when the session has
			// no map or no entry for the name.
			Map map = (Map)SessionFontFactoryCache.sessionFonts.get();
			bool flag = map != null;
			TrueTypeFontSource result;
			if (flag)
			{
				SessionFontFactoryCache.SessionFont sessionFont = (SessionFontFactoryCache.SessionFont)map.get(name);
				result = ((sessionFont != null) ? SessionFontFactoryCache.SessionFont.GetFont(sessionFont) : null);
			}
			else
			{
				result = null;
			}
			return result;
		}

		private static void RegisterFont(SessionFontFactoryCache.TempFontFile tempFile, bool deleteOnEnd, TrueTypeFontSource font, string name)
		{
			RunnableSession current;
			Monitor.Enter(current = SessionLocator.getCurrent());
			try
			{
				// The reference is taken before the put, so the new entry always has a reference
				// to give back.
				tempFile.AcquireReference();
				SessionFontFactoryCache.SessionFont previous = (SessionFontFactoryCache.SessionFont)SessionFontFactoryCache.GetSessionFontMap().put(name, new SessionFontFactoryCache.SessionFont(font, tempFile, deleteOnEnd));
				// When a name is replaced, the old entry's file loses a reference only if that
				// entry held a releasable reference and belongs to a different file.
				bool flag = previous != null && SessionFontFactoryCache.SessionFont.GetDeleteOnEnd(previous) && !tempFile.equals(SessionFontFactoryCache.SessionFont.GetOwner(previous));
				if (flag)
				{
					SessionFontFactoryCache.SessionFont.GetOwner(previous).ReleaseReference();
				}
			}
			finally
			{
				Monitor.Exit(current);
			}
		}

		private static void RegisterFonts(TrueTypeFontSource[] arr, File file, bool deleteOnEnd)
		{
			bool flag = arr == null;
			if (!flag)
			{
				SessionFontFactoryCache.TempFontFile tempFile = new SessionFontFactoryCache.TempFontFile(file);
				try
				{
					TrueTypeFontSource[] array = arr;
					int i = 0;
					int num2 = array.Length;
					while (i < num2)
					{
						TrueTypeFontSource font = array[i];
						// Collects the normalized names per font, so a name that several table
						// names normalize to is registered only once for that font.
						HashSet hashSet = new HashSet();
						string[] array2 = font.GetTableNames();
						bool flag2 = array2 == null || array2.Length == 0;
						if (flag2)
						{
							LogManager.getApplicationLogger().error("Cannot add temporary font, it has no name");
						}
						else
						{
							foreach (string text in array2)
							{
								// Names the font itself reports are normalized with its style; any
								// other table name uses style 0.
								int style = font.ContainsName(text) ? font.getStyle() : 0;
								string item = cytanor.font.cache.FontNameNormalizer.NormalizeFontName(text, style);
								((Set)hashSet).add(item);
							}
							FontFamily fontFamily = font.GetFontFamily();
							bool flag3 = fontFamily.getName() != null;
							if (flag3)
							{
								// The family name is registered as well, with the font's own
								// style.
								string item2 = cytanor.font.cache.FontNameNormalizer.NormalizeFontName(fontFamily.getName(), font.getStyle());
								((Set)hashSet).add(item2);
							}
							Iterator iterator = hashSet.iterator();
							while (iterator.hasNext())
							{
								SessionFontFactoryCache.RegisterFont(tempFile, deleteOnEnd, font, (string)iterator.next());
							}
						}
						i++;
					}
				}
				finally
				{
					// Runs even when registration throws, so a file left with no references can
					// still be deleted.
					tempFile.FinishInitialization();
				}
			}
		}

		public static void addTempFont(File fontPath, bool deleteOnSessionEnd)
		{
			bool flag = fontPath == null || fontPath.isDirectory();
			if (flag)
			{
				string text = "The font path of a session font must point to a font file.";
				throw new IllegalArgumentException(text);
			}
			// If Load returns null, RegisterFonts returns early and no holder is created for the
			// file.
			TrueTypeFontSource[] arr = TrueTypeFontReader.Load(fontPath.getAbsolutePath());
			SessionFontFactoryCache.RegisterFonts(arr, fontPath, deleteOnSessionEnd);
		}

		/// <summary>
		/// Creates the session map on first use and stores it, so later calls return the same
		/// instance.
		/// </summary>
		protected internal static Map GetSessionFontMap()
		{
			Map map = (Map)SessionFontFactoryCache.sessionFonts.get();
			bool flag = map == null;
			if (flag)
			{
				map = new HashMap();
				SessionFontFactoryCache.sessionFonts.set(map);
			}
			return map;
		}

		public SessionFontFactoryCache()
		{
		}

		static SessionFontFactoryCache()
		{
			SessionFontFactoryCache.sessionFonts = new SessionLocal();
			SessionFontFactoryCache.sessionFontKeys = new SessionLocal();
		}

		public static void addTempFont(Font font, byte[] fontFile)
		{
			SessionFontFactoryCache.FontCacheKey key = new SessionFontFactoryCache.FontCacheKey(font, fontFile);
			RunnableSession current = SessionLocator.getCurrent();
			Monitor.Enter(current);
			try
			{
				Set set = (Set)SessionFontFactoryCache.sessionFontKeys.get();
				// Returns early if these bytes were already added in this session.
				bool flag = set != null && set.contains(key);
				if (flag)
				{
					return;
				}
			}
			finally
			{
				Monitor.Exit(current);
			}
			// The lock is not held while the file is written and loaded. The key is stored only
			// after registration returns, so if loading throws, the key is not stored and a later
			// call tries again.
			File defaultDir = HardDiskExternalDataWriterFactory.getDefaultDir();
			File file = File.createTempFile(new StringBuilder().append("FontPool_S").append(LogID.getID()).append("_TTFont").toString(), ".ttf", defaultDir);
			FileOutputStream fileOutputStream = new FileOutputStream(file);
			try
			{
				fileOutputStream.write(fontFile);
			}
			finally
			{
				fileOutputStream.close();
			}
			// Shutdown deletion is a fallback. The file is registered with deleteOnEnd true, so
			// session cleanup can delete it earlier.
			ShutdownManager.deleteOnShutdown(file);
			SessionFontFactoryCache.addTempFont(file, true);
			Monitor.Enter(current);
			try
			{
				Set set2 = (Set)SessionFontFactoryCache.sessionFontKeys.get();
				bool flag4 = set2 == null;
				if (flag4)
				{
					set2 = new HashSet();
					SessionFontFactoryCache.sessionFontKeys.set(set2);
				}
				set2.add(key);
			}
			finally
			{
				Monitor.Exit(current);
			}
		}

		public static void cleanupForCurrentSession()
		{
			RunnableSession current;
			Monitor.Enter(current = SessionLocator.getCurrent());
			try
			{
				Map map = SessionFontFactoryCache.GetSessionFontMap();
				// Each entry gives back at most one reference. A file shared by several names is
				// deleted only when the release of its last entry brings the count to zero.
				ArrayList fonts = new ArrayList(map.values());
				Iterator iterator = fonts.iterator();
				while (iterator.hasNext())
				{
					SessionFontFactoryCache.SessionFont.Release((SessionFontFactoryCache.SessionFont)iterator.next());
				}
				map.clear();
				Set set = (Set)SessionFontFactoryCache.sessionFontKeys.get();
				bool flag = set != null;
				if (flag)
				{
					// Clearing the keys lets the same bytes be added again after cleanup.
					set.clear();
				}
			}
			finally
			{
				Monitor.Exit(current);
			}
		}
	}
}
