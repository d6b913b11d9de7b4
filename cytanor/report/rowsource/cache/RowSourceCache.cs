/*
 * Keeps a process-wide cache of captured rows keyed by CacheKey. Turning the enabled setting on
 * creates a hard-disk store and uses it, synchronized, as the entry map; turning it off clears and
 * drops both. The time-to-live setting pushes its timeout to the current store. Create builds a
 * key, Register captures rows under it and Lookup returns them. These calls use the entry map
 * directly, and that map is null while caching is off, so callers check IsCachingActive first.
 */
using cytanor.cache;
using cytanor.config;
using cytanor.report.util;
using java.util;
namespace cytanor.report.rowsource.cache
{
	public abstract class RowSourceCache : java.lang.Object
	{
		private static StoreMap store;

		private static Map entries;

		private static ConfigValue timeToLive;

		private static ConfigValue cacheEnabled;

		static RowSourceCache()
		{
			TimeToLiveSetting.InitializeTimeToLive();
			timeToLive = new TimeToLiveSetting(ConfigKey.ROWSOURCE_CACHE_TIME_TO_LIVE);
			CacheEnabledSetting.InitializeEnabled();
			cacheEnabled = new CacheEnabledSetting(ConfigKey.ROWSOURCE_CACHE_ENABLED);
		}

		protected internal static void InitializeSettings()
		{
		}

		public static IRowCache Lookup(CacheKey key)
		{
			return (IRowCache)entries.get(key);
		}

		public static void Remove(CacheKey key)
		{
			entries.remove(key);
		}

		public static CacheKey Create(IReportDataView tableGrouper)
		{
			CacheKey key = new CacheKey();
			key.Populate(tableGrouper);
			return key;
		}

		public static void Register(CacheKey key, ReportRowProcessor dataSource)
		{
			CachedRows cachedRows = new CachedRows();
			cachedRows.Capture(dataSource);
			entries.put(key, cachedRows);
		}

		/// <summary>
		/// True only when caching is enabled and the entry map exists; outside the designer it also
		/// requires isPlusVersion.
		/// </summary>
		public static bool IsCachingActive()
		{
			if (((java.lang.Boolean)cacheEnabled.get()).booleanValue() && entries != null)
			{
				if (!EngineUtils.isDesigner())
				{
					return DesignerCCBridge.isPlusVersion();
				}
				return true;
			}
			return false;
		}

		internal static StoreMap GetStore()
		{
			return store;
		}

		internal static StoreMap SetStore(StoreMap sm)
		{
			return store = sm;
		}

		internal static ConfigValue GetTimeToLiveSetting()
		{
			return timeToLive;
		}

		internal static Map SetEntries(Map m)
		{
			return entries = m;
		}

		internal static Map GetEntries()
		{
			return entries;
		}

		/// <summary>
		/// A new time to live reaches a live store at once; with no store, the value is only kept
		/// and is applied when a store is next created.
		/// </summary>
		internal sealed class TimeToLiveSetting : ConfigValue
		{
			public static void InitializeTimeToLive()
			{
			}

			internal TimeToLiveSetting(ConfigKey ck)
				: base(ck)
			{
			}

			protected internal override void setValue(string strValue)
			{
				base.setValue(strValue);
				if (GetStore() != null)
				{
					GetStore().setTimeout(((java.lang.Integer)get()).intValue(), false);
				}
			}
		}

		internal sealed class CacheEnabledSetting : ConfigValue
		{
			public static void InitializeEnabled()
			{
			}

			internal CacheEnabledSetting(ConfigKey ck)
				: base(ck)
			{
			}

			protected internal override void setValue(string strValue)
			{
				base.setValue(strValue);
				if (((java.lang.Boolean)get()).booleanValue())
				{
					// The entry map is the store itself behind a synchronized wrapper, so
					// registered rows go to the disk store, and each single call on the map is
					// synchronized.
					SetStore(new HardDiskStoreMap(cytanor.report.cache.store.ReportOutputCache.GetHardDiskRoot(), CacheStrategy.RarelyUsed));
					GetStore().setTimeout(((java.lang.Integer)GetTimeToLiveSetting().get()).intValue(), false);
					SetEntries(Collections.synchronizedMap((Map)GetStore()));
				}
				else if (GetEntries() != null)
				{
					// Entries are cleared before the references are dropped, so turning caching
					// off also empties the store.
					GetEntries().clear();
					SetEntries(null);
					SetStore(null);
				}
			}
		}
	}
}
