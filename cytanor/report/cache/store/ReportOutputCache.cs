/*
 * Caches rendered report output per ReportCacheKey. getKey either finds an entry in reportStore
 * and refreshes its timeout, or starts an engine whose output is held in a CachedOutput stored
 * under that key; the page, size and state queries then read that CachedOutput. reportStore is
 * always an in-memory map, while pageStore comes from CreateStoreMap by cache type (0 memory, 1
 * database, 2 hard disk) and is rebuilt, with both stores cleared, whenever the cache
 * configuration changes. Per-key ServerLocks guard starting and deleting, and walks over
 * reportStore synchronize on the store itself. Entries leave through delete, clear, timeouts and,
 * in memory mode, low-memory eviction.
 */
using cytanor.cache;
using cytanor.classloader;
using cytanor.config;
using cytanor.lib.core;
using cytanor.report;
using cytanor.report.cache;
using cytanor.report.i18n;
using cytanor.report.util;
using cytanor.thread;
using cytanor.viewer.archive;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using java.util.concurrent;

namespace cytanor.report.cache.store
{
	public class ReportOutputCache : Cache
	{
		/// <summary>
		/// Map from report key to its CachedOutput. It is assigned once, to a MemoryStoreMap,
		/// whatever the cache type.
		/// </summary>
		private static readonly StoreMap reportStore;

		/// <summary>
		/// Engine cache timeout setting; GetTimeoutMillis scales it by 60000 and
		/// CacheTimeoutConfigValue pushes it, times 60, into reportStore.
		/// </summary>
		private static readonly ConfigValue timeoutConfig;

		/// <summary>
		/// Selects the page store kind in CreateStoreMap: 1 database, 2 hard disk, anything else
		/// memory, after which it is reset to 0.
		/// </summary>
		private static int cacheType;

		/// <summary>
		/// Page data store, replaced by ReloadConfiguration; the memory usage and swap size queries
		/// walk its keys.
		/// </summary>
		internal static StoreMap pageStore;

		private static readonly ConfigValues configValues;

		/// <summary>
		/// Empty, but any call runs the static constructor first, so the stores and listeners exist
		/// before other use.
		/// </summary>
		public static void EnsureInitialized()
		{
		}

		public static int GetTimeoutMillis()
		{
			// The value is truncated to an int before scaling, so 2.5 gives 2 * 60000 = 120000; a
			// negative setting gives 0.
			return Math.max(0, 60000 * ((Double)timeoutConfig.get()).intValue());
		}

		public static int GetCachedType()
		{
			return cacheType;
		}

		/// <summary>
		/// Builds the page store for the current cacheType. Any unknown type, or any
		/// java.lang.Exception while building, falls back to a MemoryStoreMap and sets cacheType to
		/// 0, so GetCachedType and getType then report memory mode.
		/// </summary>
		public static StoreMap CreateStoreMap(CacheStrategy cs)
		{
			try
			{
				switch (cacheType)
				{
				case 1:
				{
					DatabaseConnectionFactory context = new DatabaseConnectionFactory();
					return new DatabaseStoreMap(context, cs);
				}
				case 2:
					return new HardDiskStoreMap(GetHardDiskRoot(), cs);
				}
				cacheType = 0;
				// The memory store is built without the strategy argument.
				return new MemoryStoreMap();
			}
			catch (java.lang.Exception e)
			{
				BaseUtils.error(e);
				cacheType = 0;
				return new MemoryStoreMap();
			}
		}

		/// <summary>
		/// Throws KeyNotFoundException instead of returning null, so the wait, size, limit and
		/// failure queries fail for unknown keys, while isFinished and getEngine handle a missing
		/// entry themselves.
		/// </summary>
		private static CachedOutput GetCachedOutput(ReportCacheKey rck)
		{
			CachedOutput cachedOutput = (CachedOutput)((Map)reportStore).get(rck);
			if (cachedOutput == null)
			{
				throw new KeyNotFoundException(rck);
			}
			return cachedOutput;
		}

		/// <summary>
		/// Closes a lock the way try-with-resources does. A null lock is skipped. With no primary
		/// exception, a close failure propagates. With one, the close failure is added to it as
		/// suppressed, so the original exception is the one callers see.
		/// </summary>
		private static void CloseLock(ServerLock serverLock, System.Exception primary)
		{
			if (serverLock == null)
			{
				return;
			}
			if (primary == null)
			{
				serverLock.close();
				return;
			}
			try
			{
				serverLock.close();
			}
			catch (System.Exception ex)
			{
				Throwable.instancehelper_addSuppressed(primary, ex);
			}
		}

		/// <summary>
		/// Called from getKey while the key's lock is held. jar and jra formats take the archive
		/// path; every other format runs a generator here.
		/// </summary>
		private void StartEngine(ReportCacheKey rck, Properties p, PropertiesChecker pc, EngineFactory ef, object obj)
		{
			switch (rck.getFormat())
			{
			case "jar":
			case "jra":
				StartArchiveRender(rck, p, pc, ef, obj);
				return;
			}
			if (BaseUtils.isInfo())
			{
				BaseUtils.info("[Report Cache] startEngine req: " + obj);
			}
			if (BaseUtils.isInfo())
			{
				BaseUtils.info("[Report Cache] PropertiesChecker: " + pc);
			}
			// Writes into the caller's Properties, so the format becomes part of the properties
			// the engine is created from.
			p.put("export_fmt", rck.getFormat());
			ReportGenerator engine = EngineUtils.createReportGenerator(p, pc, ef, obj);
			CachedOutput cachedOutput = new CachedOutput(rck, engine);
			try
			{
				engine.setDocumentOutput(cachedOutput);
				engine.execute();
				// The entry is stored only after execute returns; if execute throws, nothing is
				// stored and the exception is wrapped as a report exception.
				reportStore.put(rck, cachedOutput);
			}
			catch (System.Exception ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		/// <summary>
		/// Archive output is built from a render in the "java" format. The properties are cloned so
		/// the caller's object keeps its own export_fmt.
		/// </summary>
		private void StartArchiveRender(ReportCacheKey rck, Properties p, PropertiesChecker pc, EngineFactory ef, object obj)
		{
			Properties properties = (Properties)p.clone();
			properties.put("export_fmt", "java");
			// Goes through getKey, so the java render is reused if cached or started otherwise,
			// under that key's own lock.
			ReportCacheKey key = this.getKey(properties, pc, ef, obj);
			CachedOutput value = new CachedOutput(rck, null);
			// A placeholder with no engine is stored before the task starts, so exists and the
			// wait methods find the jar/jra key at once.
			reportStore.put(rck, value);
			Runnable runnable = new ArchiveRenderTask(this, properties, key, rck, value);
			ThreadPool.DEFAULT.startMainThread(runnable, new BaseRunnableSession());
		}

		/// <summary>
		/// Missing keys are ignored. The key's lock is held for the whole removal, and any
		/// exception is passed to CloseLock so a close failure does not hide it.
		/// </summary>
		public override void delete(ReportCacheKey key)
		{
			CachedOutput cachedOutput = (CachedOutput)((Map)reportStore).get(key);
			if (cachedOutput != null)
			{
				ServerLock serverLock = ThreadUtils.getLock(key);
				System.Exception ex = null;
				try
				{
					ReportGenerator engine = cachedOutput.getEngine();
					if (engine != null)
					{
						engine.stop("Cache.deleteReport");
						try
						{
							// Pauses one second after stopping the engine; an interrupt only ends
							// the pause early.
							Thread.sleep(1000L);
						}
						catch (InterruptedException)
						{
						}
					}
					StoreMap storeMap;
					System.Threading.Monitor.Enter(storeMap = reportStore);
					try
					{
						// Removal and reset happen together under the store's monitor, so clear,
						// getReports and delete(string) never see one without the other.
						reportStore.remove(key);
						cachedOutput.StopAndReset("Cache.deleteReport");
					}
					finally
					{
						System.Threading.Monitor.Exit(storeMap);
					}
				}
				catch (System.Exception ex2)
				{
					ex = ex2;
					throw;
				}
				finally
				{
					CloseLock(serverLock, ex);
				}
			}
		}

		public override bool exists(ReportCacheKey key)
		{
			return ((Map)reportStore).containsKey(key);
		}

		/// <summary>
		/// The key's lock spans the exists check and StartEngine, so requests for one key run these
		/// steps one at a time. A hit refreshes the entry's timeout instead of rendering again.
		/// </summary>
		public override ReportCacheKey getKey(Properties props, PropertiesChecker checker, EngineFactory factory, object req)
		{
			ReportCacheKey cacheKey = this.createKey(props, checker, factory, req);
			ServerLock serverLock = ThreadUtils.getLock(cacheKey);
			System.Exception ex = null;
			try
			{
				if (this.exists(cacheKey))
				{
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug("[Report Cache] GetKey: Found Key in store: " + cacheKey);
					}
					reportStore.resetTimeout(cacheKey);
					return cacheKey;
				}
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug("[Report Cache] GetKey: Start Engine: " + cacheKey);
				}
				this.StartEngine(cacheKey, props, checker, factory, req);
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug("[Report Cache] GetKey: Engine started");
				}
			}
			catch (System.Exception ex2)
			{
				ex = ex2;
				throw;
			}
			finally
			{
				CloseLock(serverLock, ex);
			}
			return cacheKey;
		}

		public override int getType()
		{
			return cacheType;
		}

		/// <summary>
		/// A missing entry counts as finished. State 0 is the only state this code treats as
		/// unfinished; isFailedReport tests for 3.
		/// </summary>
		public override bool isFinished(ReportCacheKey key)
		{
			CachedOutput cachedOutput = (CachedOutput)((Map)reportStore).get(key);
			if (cachedOutput == null)
			{
				return true;
			}
			return cachedOutput.GetState() != 0;
		}

		/// <summary>
		/// Gives a directory only in hard-disk mode with a non-blank setting, trimmed, so "  cache
		/// " becomes "cache"; every other case gives null.
		/// </summary>
		public static File GetHardDiskRoot()
		{
			if (cacheType == 2)
			{
				string text = (string)configValues.get(ConfigKey.CACHE_HD_ROOT_DIRECTORY);
				if (text != null && !java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim(text)))
				{
					return new File(java.lang.String.instancehelper_trim(text));
				}
				return null;
			}
			return null;
		}

		public override byte[] getPageAndWait(ReportCacheKey key, int page, int timeout)
		{
			return GetCachedOutput(key).WaitForPage(page, timeout);
		}

		/// <summary>
		/// Waiting for page 0 bounds the wait by the timeout. If page 0 is out of range, the
		/// exception is ignored and the current count is returned anyway.
		/// </summary>
		public override int getPageCountAndWait(ReportCacheKey key, int timeout)
		{
			CachedOutput cachedOutput = GetCachedOutput(key);
			try
			{
				cachedOutput.WaitForPage(0, timeout);
			}
			catch (PageOutOfRangeException)
			{
			}
			return cachedOutput.getPageCount();
		}

		/// <summary>
		/// Same wait as getPageCountAndWait, but returns the output's data size instead of the page
		/// count.
		/// </summary>
		public override int getTotalPageSizeAndWait(ReportCacheKey key, int timeout)
		{
			CachedOutput cachedOutput = GetCachedOutput(key);
			try
			{
				cachedOutput.WaitForPage(0, timeout);
			}
			catch (PageOutOfRangeException)
			{
			}
			return cachedOutput.GetDataSize();
		}

		public override bool isPageLimitExceeded(ReportCacheKey key)
		{
			return GetCachedOutput(key).isPageLimitExceeded();
		}

		public override void @lock(ReportCacheKey key)
		{
			// The lock returned by getLock is not closed here; unlock balances it.
			ThreadUtils.getLock(key);
		}

		public override void unlock(ReportCacheKey key)
		{
			// @lock left one getLock open and this call opens another, so two closes are made, one
			// for each.
			ServerLock serverLock = ThreadUtils.getLock(key);
			serverLock.close();
			serverLock.close();
		}

		public override void clear()
		{
			StoreMap storeMap;
			System.Threading.Monitor.Enter(storeMap = reportStore);
			try
			{
				// Entries are removed through the iterator, which is how the map may be changed
				// during the walk; each CachedOutput is then cleared.
				Iterator iterator = ((Map)reportStore).entrySet().iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					Map.Entry entry = (Map.Entry)iterator.next();
					CachedOutput cachedOutput = (CachedOutput)entry.getValue();
					iterator.remove();
					if (cachedOutput != null)
					{
						cachedOutput.clear();
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(storeMap);
			}
		}

		/// <summary>
		/// Stores output from an engine that already exists. A key that is already cached is
		/// refused with error frw.
		/// </summary>
		public override void addEngine(Engine engine, ReportCacheKey key)
		{
			if (this.exists(key))
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.frw, new object[0]);
			}
			try
			{
				CachedOutput cachedOutput = new CachedOutput(key, engine);
				int pageCount;
				try
				{
					pageCount = engine.getPageCount();
				}
				catch (ReportException ex)
				{
					// Error fll from getPageCount makes the engine execute into the CachedOutput,
					// which is stored only after execute returns; other report exceptions are
					// rethrown.
					if (ex.getErrorCode() == ReportErrorCode.fll.getErrorCodeNumber())
					{
						engine.setDocumentOutput(cachedOutput);
						engine.execute();
						reportStore.put(key, cachedOutput);
						return;
					}
					throw;
				}
				// Otherwise the entry is stored first and filled afterwards: pages 1 to pageCount
				// are copied, since page numbers here start at 1.
				reportStore.put(key, cachedOutput);
				for (int i = 1; i <= pageCount; i++)
				{
					cachedOutput.addPage(engine.getPageData(i));
				}
				int fontIndex = 1;
				byte[] previousFontData = null;
				while (true)
				{
					byte[] fontData = engine.getFontData(fontIndex);
					// Font data is read from index 1 until null or the same array object as the
					// previous index. If index 3 returns the array given for index 2, two fonts
					// are added.
					if (fontData == null || fontData == previousFontData)
					{
						break;
					}
					cachedOutput.addFontData(fontData);
					previousFontData = fontData;
					fontIndex++;
				}
				cachedOutput.setGroupTree(engine.getGroupTree());
			}
			catch (java.lang.Exception ex2)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex2);
			}
		}

		/// <summary>
		/// Matches on the report name exactly; on Windows the name is lowercased first.
		/// </summary>
		public override void delete(string report)
		{
			if (OS.isWindows())
			{
				report = java.lang.String.instancehelper_toLowerCase(report);
			}
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("[Report Cache] start delete report: " + report);
			}
			ArrayList arrayList = null;
			StoreMap storeMap;
			System.Threading.Monitor.Enter(storeMap = reportStore);
			try
			{
				// Matching keys are only collected here; deleting while iterating keySet would
				// change the map during the walk.
				Iterator iterator = ((Map)reportStore).keySet().iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					ReportCacheKey reportCacheKey = (ReportCacheKey)iterator.next();
					if (java.lang.String.instancehelper_equals(reportCacheKey.getReport(), report))
					{
						if (arrayList == null)
						{
							arrayList = new ArrayList();
						}
						arrayList.add(reportCacheKey);
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(storeMap);
			}
			// Each delete takes the key's lock and the store monitor itself, so it runs after the
			// monitor is released.
			if (arrayList != null)
			{
				Iterator iterator2 = (Iterator)arrayList.iterator();
				while (true)
				{
					if (!iterator2.hasNext())
					{
						break;
					}
					ReportCacheKey key = (ReportCacheKey)iterator2.next();
					this.delete(key);
				}
			}
		}

		public override ReportCacheKey[] getReports()
		{
			StoreMap storeMap;
			System.Threading.Monitor.Enter(storeMap = reportStore);
			ReportCacheKey[] result;
			try
			{
				// Returns a snapshot array, so later changes to the store do not affect it.
				result = (ReportCacheKey[])((Map)reportStore).keySet().toArray(new ReportCacheKey[((Map)reportStore).size()]);
			}
			finally
			{
				System.Threading.Monitor.Exit(storeMap);
			}
			return result;
		}

		public override bool isFailedReport(ReportCacheKey key)
		{
			return GetCachedOutput(key).GetState() == 3;
		}

		/// <summary>
		/// Adds the byte lengths of this report's pages that getIfInMemeory returns; pages it does
		/// not return add nothing, and getSwapSize counts those.
		/// </summary>
		public override int getMemoryUsage(ReportCacheKey key)
		{
			int num = 0;
			Iterator iterator = ((Map)pageStore).keySet().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				PageKey pageKey = (PageKey)iterator.next();
				if (key.equals(pageKey.GetKey()))
				{
					byte[] array = (byte[])pageStore.getIfInMemeory(pageKey);
					if (array != null)
					{
						num += array.Length;
					}
				}
			}
			return num;
		}

		public override int getMemoryUsage()
		{
			int num = 0;
			Iterator iterator = ((Map)pageStore).keySet().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				PageKey pageKey = (PageKey)iterator.next();
				byte[] array = (byte[])pageStore.getIfInMemeory(pageKey);
				if (array != null)
				{
					num += array.Length;
				}
			}
			return num;
		}

		/// <summary>
		/// Adds pageStore's swap size for each page key belonging to this report.
		/// </summary>
		public override long getSwapSize(ReportCacheKey key)
		{
			long num = 0L;
			Iterator iterator = ((Map)pageStore).keySet().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				PageKey pageKey = (PageKey)iterator.next();
				if (key.equals(pageKey.GetKey()))
				{
					num += pageStore.getSwapSize(pageKey);
				}
			}
			return num;
		}

		public override long getSwapSize()
		{
			return pageStore.getSwapSize();
		}

		public override void resetCacheTimeout(ReportCacheKey key)
		{
			reportStore.resetTimeout(key);
		}

		[System.Obsolete]
		public override bool containsInRAM(ReportCacheKey key)
		{
			// Depends only on the cache type, not on the key.
			return getType() == 0;
		}

		[System.Obsolete]
		public override bool isFinishWrittenToStore(ReportCacheKey key)
		{
			return this.isFinished(key);
		}

		public override ReportGenerator getEngine(ReportCacheKey key)
		{
			CachedOutput cachedOutput = (CachedOutput)((Map)reportStore).get(key);
			if (cachedOutput == null)
			{
				return null;
			}
			return cachedOutput.getEngine();
		}

		internal static StoreMap GetReportStore()
		{
			return reportStore;
		}

		/// <summary>
		/// Returns the value just assigned.
		/// </summary>
		internal static int SetCacheType(int i)
		{
			return cacheType = i;
		}

		internal static ConfigValues GetConfigValues()
		{
			return configValues;
		}

		internal static int GetCacheTypeRaw()
		{
			return cacheType;
		}

		static ReportOutputCache()
		{
			// The order here matters: reportStore must exist before timeoutConfig, because
			// CacheTimeoutConfigValue.setValue writes the timeout into it.
			Cache.Touch();
			reportStore = new MemoryStoreMap();
			CacheTimeoutConfigValue.EnsureLoaded();
			timeoutConfig = new CacheTimeoutConfigValue(ConfigKey.ENGINE_CACHE_TIMEOUT);
			// cacheType is still 0 at this point, so the first pageStore is a MemoryStoreMap;
			// configValues, which the database factory and GetHardDiskRoot read, is only assigned
			// on the next line.
			pageStore = CreateStoreMap(CacheStrategy.Normal);
			configValues = new CacheConfigValues();
			ConfigKey[] array = new ConfigKey[6];
			array[0] = ConfigKey.CACHE_DB_DRIVERCLASS;
			array[1] = ConfigKey.CACHE_DB_PASSWORD;
			array[2] = ConfigKey.CACHE_DB_URL;
			array[3] = ConfigKey.CACHE_DB_USERNAME;
			array[4] = ConfigKey.CACHE_HD_ROOT_DIRECTORY;
			array[5] = ConfigKey.CACHE_TYPE;
			configValues.init(array);
			// Timed-out reportStore entries go to EngineTimeoutListener; low-memory events go to
			// LowMemoryListener.
			reportStore.addTimeoutListener(new EngineTimeoutListener());
			CacheManager.addMemoyListener(new LowMemoryListener());
		}

		public ReportOutputCache()
		{
		}

		internal sealed class LowMemoryListener : Object, MemoryListener
		{
			/// <summary>
			/// Acts only in memory mode. Finished entries get their store timeout as sort key and
			/// are sorted, then deleted in that order until exceeding drops below 0. With exceeding
			/// 5000 and sizes 3000 and 4000, both are deleted, leaving -2000.
			/// </summary>
			public void onLowMemory(long exceeding)
			{
				if (ReportOutputCache.GetCacheTypeRaw() != 0)
				{
					return;
				}
				Set set = ((Map)ReportOutputCache.GetReportStore()).entrySet();
				ArrayList arrayList = new ArrayList(set.size());
				Iterator iterator = set.iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					Map.Entry entry = (Map.Entry)iterator.next();
					CachedOutput cachedOutput = (CachedOutput)entry.getValue();
					if (cachedOutput != null && cachedOutput.GetState() != 0)
					{
						cachedOutput.SetSortKey(((DataMapEntry)entry).timeout());
						arrayList.add(cachedOutput);
					}
				}
				if (arrayList.size() > 0)
				{
					Collections.sort((List)arrayList);
					Cache cache = Cache.getCache();
					Iterator iterator2 = (Iterator)arrayList.iterator();
					while (true)
					{
						if (!iterator2.hasNext())
						{
							break;
						}
						CachedOutput cachedOutput2 = (CachedOutput)iterator2.next();
						try
						{
							// tryLock can return null; such an entry is skipped, so a report whose
							// lock is held elsewhere stays.
							ServerLock serverLock = ThreadUtils.tryLock(cachedOutput2.getKey());
							System.Exception ex = null;
							try
							{
								if (serverLock != null)
								{
									exceeding -= (long)cachedOutput2.GetDataSize();
									cache.delete(cachedOutput2.getKey());
									if (BaseUtils.isWarning())
									{
										BaseUtils.warning("Delete report from cache because low memory: " + cachedOutput2.getKey());
									}
								}
							}
							catch (System.Exception ex2)
							{
								ex = ex2;
								throw;
							}
							finally
							{
								ReportOutputCache.CloseLock(serverLock, ex);
							}
						}
						catch (ReportException ex5)
						{
							// A failed deletion is logged and the loop goes on to the next entry.
							BaseUtils.error(ex5);
						}
						if (exceeding < 0L)
						{
							return;
						}
					}
				}
			}

			public void onGoodMemory()
			{
			}

			internal LowMemoryListener()
			{
			}
		}

		internal class ArchiveRenderTask : Object, Runnable
		{
			internal class ArchiveRenderData : CacheRenderData
			{
				internal ArchiveRenderTask task;

				internal ArchiveRenderData(ArchiveRenderTask task, Properties p, PropertiesChecker pc, object obj) : base(p, pc, obj)
				{
					this.task = task;
				}

				protected internal override ReportCacheKey getKey(Properties props)
				{
					return this.task.reportKey;
				}
			}

			internal Properties exportProps;

			internal ReportCacheKey reportKey;

			internal ReportCacheKey renderKey;

			internal CachedOutput output;

			internal ReportOutputCache owner;

			/// <summary>
			/// Writes the archive of the java render into memory: WriteArchive for jra,
			/// WriteJarArchive for jar.
			/// </summary>
			public virtual void run()
			{
				ArchiveRenderData renderData = new ArchiveRenderData(this, this.exportProps, null, null);
				ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
				try
				{
					if (java.lang.String.instancehelper_equals(this.renderKey.getFormat(), "jra"))
					{
						ArchiveVersionInfo.WriteArchive(byteArrayOutputStream, renderData);
					}
					else
					{
						ArchiveVersionInfo.WriteJarArchive(byteArrayOutputStream, renderData);
					}
				}
				catch (System.Exception ex)
				{
					// A failed write ends the output as failed with its error, as a failed render
					// does, so callers waiting on the placeholder get the error.
					this.output.setErrorData(cytanor.lib.util.IOFunctions.serialize(ReportExceptionFactory.createReportExceptionWithCause(ex)));
					return;
				}
				try
				{
					// A flush failure is only logged; the bytes already written are still used.
					byteArrayOutputStream.flush();
				}
				catch (IOException ex)
				{
					BaseUtils.printStackTrace(ex);
				}
				// The whole archive becomes one page of the placeholder output, with an empty
				// group tree.
				this.output.addPage(byteArrayOutputStream.toByteArray());
				this.output.setGroupTree(new byte[0]);
			}

			internal ArchiveRenderTask(ReportOutputCache owner, Properties exportProps, ReportCacheKey reportKey, ReportCacheKey renderKey, CachedOutput output)
			{
				this.owner = owner;
				this.exportProps = exportProps;
				this.reportKey = reportKey;
				this.renderKey = renderKey;
				this.output = output;
			}
		}

		internal sealed class CacheConfigValues : ConfigValues
		{
			/// <summary>
			/// Keeps the old pageStore so it can be cleared after the new one replaces it. The
			/// configured type is forced to 0 unless isPlusVersion, and CreateStoreMap may reset it
			/// to 0 again, so the error detail level uses the final value.
			/// </summary>
			private static void ReloadConfiguration()
			{
				StoreMap storeMap = ReportOutputCache.pageStore;
				ReportOutputCache.SetCacheType(((Integer)ReportOutputCache.GetConfigValues().get(ConfigKey.CACHE_TYPE)).intValue());
				if (!DesignerCCBridge.isPlusVersion())
				{
					ReportOutputCache.SetCacheType(0);
				}
				ReportOutputCache.pageStore = ReportOutputCache.CreateStoreMap(CacheStrategy.Normal);
				ClearReportsUtils.SetErrorDetailLevel(ReportOutputCache.GetCacheTypeRaw());
				((Map)ReportOutputCache.GetReportStore()).clear();
				if (storeMap != null)
				{
					((Map)storeMap).clear();
				}
			}

			protected internal override void changed()
			{
				// The reload runs on the common ForkJoinPool, so changed returns before the stores
				// are rebuilt.
				ForkJoinPool.commonPool().execute((Runnable)new ConfigReloadTask());
			}

			internal CacheConfigValues()
			{
			}

			internal sealed class ConfigReloadTask : Runnable
			{
				public void run()
				{
					CacheConfigValues.ReloadConfiguration();
				}

				internal ConfigReloadTask()
				{
				}
			}
		}

		internal sealed class CacheTimeoutConfigValue : ConfigValue
		{
			protected internal override void setValue(string strValue)
			{
				base.setValue(strValue);
				// The setting is multiplied by 60 and rounded, so 2.5 gives 150.
				ReportOutputCache.GetReportStore().setTimeout((int)Math.round(((Double)base.get()).doubleValue() * 60.0), false);
			}

			public static void EnsureLoaded()
			{
			}

			internal CacheTimeoutConfigValue(ConfigKey ck) : base(ck)
			{
			}
		}

		internal sealed class EngineTimeoutListener : Object, CacheTimeoutListener
		{
			public void timeout(object obj1, object obj2)
			{
				this.OnTimeout((ReportCacheKey)obj1, (CachedOutput)obj2);
			}

			/// <summary>
			/// Stops the output and then its engine. With an engine present, the message gets heap
			/// use as used over max, truncated: 512 MB used of 2048 MB gives 25%.
			/// </summary>
			public void OnTimeout(ReportCacheKey rck, CachedOutput co)
			{
				string str = "Engine cache timeout or out of memory.";
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(str + " for report: " + rck);
				}
				ReportGenerator reportGenerator = co.getEngine();
				if (reportGenerator != null)
				{
					Runtime runtime = Runtime.getRuntime();
					long num = runtime.totalMemory() - runtime.freeMemory();
					long num2 = runtime.maxMemory();
					str = str + " Memory used: " + (long)(100.0 * num / num2) + "%";
				}
				co.StopAndReset(str);
				if (reportGenerator != null)
				{
					reportGenerator.stop(str);
				}
			}

			internal EngineTimeoutListener()
			{
			}
		}

		internal sealed class DatabaseConnectionFactory : Object, ConnectionFactory
		{
			private string driverClassName;

			private java.sql.Driver driver;

			private static CallerID callerId;

			/// <summary>
			/// A null or empty driver class leaves driver null, so create goes through
			/// DriverManager instead.
			/// </summary>
			internal DatabaseConnectionFactory()
			{
				this.driverClassName = (string)ReportOutputCache.GetConfigValues().get(ConfigKey.CACHE_DB_DRIVERCLASS);
				string text = this.driverClassName;
				this.driver = ((text == null || java.lang.String.instancehelper_isEmpty(text)) ? null : ((java.sql.Driver)LoaderUtils.classForName(this.driverClassName, this).newInstance(GetCallerId())));
			}

			/// <summary>
			/// User and password are added only when set. The URL returned by getKey is passed to
			/// the loaded driver or, without one, to DriverManager.
			/// </summary>
			public java.sql.Connection create()
			{
				Properties properties = new Properties();
				string text = (string)ReportOutputCache.GetConfigValues().get(ConfigKey.CACHE_DB_USERNAME);
				if (text != null)
				{
					properties.put("user", text);
				}
				string text2 = (string)ReportOutputCache.GetConfigValues().get(ConfigKey.CACHE_DB_PASSWORD);
				if (text2 != null)
				{
					properties.put("password", text2);
				}
				if (this.driver != null)
				{
					return this.driver.connect(this.getKey(), properties);
				}
				return java.sql.DriverManager.getConnection(this.getKey(), properties, GetCallerId());
			}

			public string getKey()
			{
				return (string)ReportOutputCache.GetConfigValues().get(ConfigKey.CACHE_DB_URL);
			}

			/// <summary>
			/// Created on first use and reused afterwards.
			/// </summary>
			internal static CallerID GetCallerId()
			{
				if (callerId == null)
				{
					callerId = new DriverCallerId();
				}
				return callerId;
			}

			internal sealed class DriverCallerId : CallerID
			{
				internal DriverCallerId()
				{
				}
			}
		}
	}
}
