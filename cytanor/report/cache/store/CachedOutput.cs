/*
 * Keeps one rendered report's output as byte chunks in the shared ReportOutputCache.pageStore map,
 * keyed by PageKey values that pair the report's cache key with a chunk index. Index 0 holds the
 * group tree, 1 and up hold pages, and negative indexes hold fonts. The writing side adds chunks
 * while state is 0, then ends with a finish, an error or a stop. Readers block in WaitForPage
 * until a chunk, an end state or the deadline arrives. Every write and state change synchronizes
 * on pageStore and calls notifyAll, which wakes waiting readers.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using cytanor.classloader;
using cytanor.error;
using cytanor.lib.io;
using cytanor.report.cache;
using cytanor.report.i18n;
using cytanor.report.output;
using java.io;
using java.lang;
using java.util;

namespace cytanor.report.cache.store
{
	/// <summary>
	/// Orders entries only by the sort key set through SetSortKey.
	/// </summary>
	public class CachedOutput : java.lang.Object, DocumentOutput, java.lang.Comparable
	{
		private long createdTime;

		private ReportCacheKey cacheKey;

		private ReportGenerator engine;

		private int pageCount;

		private int fontCount;

		private int dataSize;

		/// <summary>
		/// 0 while rendering, 1 stopped, 2 finished (the group tree was stored), 3 rendering error;
		/// once it is nonzero, StoreChunk rejects every further write.
		/// </summary>
		private byte state;

		private bool pageLimitExceeded;

		/// <summary>
		/// When set, readers wait for an end state before taking any page, even one already stored.
		/// </summary>
		private bool usingTotalPage;

		private long sortKey;

		private string stopCause;

		public virtual ReportCacheKey getKey()
		{
			return cacheKey;
		}

		public CachedOutput(ReportCacheKey key, ReportGenerator engine)
		{
			createdTime = java.lang.System.currentTimeMillis();
			cacheKey = key;
			this.engine = engine;
		}

		/// <summary>
		/// Polls under the pageStore lock, waking at least once a second or on notifyAll. A timeout
		/// of 0 means wait with no deadline, and a negative timeout is rejected. Expiry raises the
		/// frq report error.
		/// </summary>
		internal virtual byte[] WaitForPage(int idx, int timeout)
		{
			if (timeout < 0)
			{
				string message = new StringBuilder().append("Illegal timeout value: ").append(timeout).toString();
				throw new IllegalArgumentException(message);
			}
			PageKey pageKey = new PageKey(cacheKey, idx);
			long deadline = ((timeout != 0) ? (java.lang.System.currentTimeMillis() + timeout) : long.MaxValue);
			int interval = 5;
			long lastLog = 0L;
			lock (ReportOutputCache.pageStore)
			{
				while (true)
				{
					// With total-page numbering, a page stored while rendering still runs is
					// skipped and the loop keeps waiting.
					if (!usingTotalPage || state != 0)
					{
						byte[] array = (byte[])ReportOutputCache.pageStore.get(pageKey);
						if (array != null)
						{
							return array;
						}
						if (state != 0)
						{
							// In the error state the serialized error sits at page 1, so it is
							// returned in place of any other missing page.
							if (state == 3 && idx != 1)
							{
								array = (byte[])ReportOutputCache.pageStore.get(new PageKey(cacheKey, 1));
								if (array != null)
								{
									return array;
								}
							}
							throw new PageOutOfRangeException(idx, pageCount, stopCause);
						}
					}
					long now = java.lang.System.currentTimeMillis();
					if (deadline < now)
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.frq, new object[1] { cacheKey });
					}
					long seconds = (now - createdTime) / 1000;
					// The gap between debug messages grows by one second after each message: 5,
					// then 6, then 7 seconds of render time.
					if (BaseUtils.isDebug() && seconds - lastLog > interval)
					{
						BaseUtils.debug(new StringBuilder().append("[Report Cache] Rendering worker is running since ").append(seconds).append(" seconds. Waiting for avaiable of chunk ").append(idx)
							.append(" of report: ")
							.append(cacheKey)
							.toString());
						lastLog = seconds;
						interval++;
					}
					try
					{
						// Waiting releases the pageStore lock so that writers can store chunks and
						// notify.
						java.lang.Object.instancehelper_wait(ReportOutputCache.pageStore, 1000L);
					}
					catch (InterruptedException cause)
					{
						throw ReportExceptionFactory.createReportExceptionWithCause(cause);
					}
				}
			}
		}

		/// <summary>
		/// Font n is stored at index -1-n, so the first font goes to -1 and the second to -2; the
		/// count grows only if the store was accepted.
		/// </summary>
		public virtual void addFontData(byte[] fontData)
		{
			if (StoreChunk("addFontData()", -1 - fontCount, fontData, 0))
			{
				fontCount++;
			}
		}

		public virtual void addPage(byte[] page)
		{
			if (StoreChunk("addPage()", pageCount + 1, page, 0))
			{
				pageCount++;
			}
		}

		/// <summary>
		/// The stop and the chunk removal happen under one lock, so no reader sees a stopped state
		/// while chunks are still present.
		/// </summary>
		internal virtual void StopAndReset(string str)
		{
			lock (ReportOutputCache.pageStore)
			{
				stop(str);
				RemoveChunks();
			}
		}

		public virtual void clear()
		{
			RemoveChunks();
			state = 0;
			stopCause = null;
		}

		public virtual ReportGenerator getEngine()
		{
			return engine;
		}

		public virtual int getPageCount()
		{
			return pageCount;
		}

		public virtual bool isPageLimitExceeded()
		{
			return pageLimitExceeded;
		}

		internal virtual int GetDataSize()
		{
			return dataSize;
		}

		internal virtual int GetState()
		{
			return (sbyte)state;
		}

		public virtual void setGroupTree(byte[] data)
		{
			// Storing the group tree ends rendering with state 2 and drops the engine reference.
			StoreChunk("setGroupTree()", 0, data, 2);
		}

		/// <summary>
		/// In the error state, the exception serialized at page 1 is rethrown if it can be read
		/// back; otherwise, or in any other state, a PageOutOfRangeException is thrown.
		/// </summary>
		private void ThrowPageError(int idx, int count)
		{
			if (state == 3)
			{
				byte[] array = (byte[])ReportOutputCache.pageStore.get(new PageKey(cacheKey, 1));
				if (array != null)
				{
					System.Exception error = null;
					try
					{
						ObjectStreams.CacheObjectInputStream input = new ObjectStreams.CacheObjectInputStream(new ByteArrayInputStream(array));
						error = (System.Exception)input.readObject();
						input.close();
					}
					catch (java.lang.Exception)
					{
						// unreadable error data is reported as a page out of range
					}
					if (error != null)
					{
						ErrorCode.throwAny(error);
					}
				}
			}
			ErrorCode.throwAny(new PageOutOfRangeException(idx, count, stopCause));
		}

		/// <summary>
		/// Returns false and writes nothing once state is nonzero; the debug log then names the
		/// caller and the reason.
		/// </summary>
		private bool StoreChunk(string str, int idx, byte[] data, int newState)
		{
			PageKey pageKey = new PageKey(cacheKey, idx);
			string text;
			lock (ReportOutputCache.pageStore)
			{
				switch ((sbyte)state)
				{
				case 1:
					text = new StringBuilder().append(": Rendering stopped: ").append(stopCause).toString();
					break;
				case 2:
					text = ": Rendering finished";
					break;
				case 3:
					text = ": Rendering error";
					break;
				default:
					// dataSize counts page and font bytes only, and replacing a chunk adds the
					// difference: a 100-byte page overwritten with 150 bytes adds 50.
					if (idx != 0)
					{
						byte[] array = (byte[])ReportOutputCache.pageStore.get(pageKey);
						dataSize += data.Length;
						if (array != null)
						{
							dataSize -= array.Length;
						}
					}
					ReportOutputCache.pageStore.put(pageKey, data);
					state = (byte)newState;
					// Any end state releases the engine, and notifyAll wakes readers waiting in
					// WaitForPage.
					if (newState != 0)
					{
						engine = null;
					}
					java.lang.Object.instancehelper_notifyAll(ReportOutputCache.pageStore);
					return true;
				}
			}
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug(new StringBuilder().append("[Report Cache] Cache already closed: ").append(str).append(text)
					.toString());
			}
			return false;
		}

		public virtual int compareTo(CachedOutput o)
		{
			return Long.compare(sortKey, o.sortKey);
		}

		private void RemoveChunks()
		{
			// The range -fontCount to pageCount also covers index 0, so the group tree is removed
			// as well.
			for (int num = -fontCount; num <= pageCount; num++)
			{
				ReportOutputCache.pageStore.remove(new PageKey(cacheKey, num));
			}
			pageCount = (fontCount = (dataSize = 0));
			engine = null;
		}

		public virtual void stop(string cause)
		{
			lock (ReportOutputCache.pageStore)
			{
				stopCause = cause;
				state = 1;
				engine = null;
				java.lang.Object.instancehelper_notifyAll(ReportOutputCache.pageStore);
			}
		}

		/// <summary>
		/// Reads without waiting; a missing page raises the error from ThrowPageError.
		/// </summary>
		public virtual byte[] getPageData(int idx)
		{
			byte[] array = (byte[])ReportOutputCache.pageStore.get(new PageKey(cacheKey, idx));
			if (array == null)
			{
				ThrowPageError(idx, pageCount);
			}
			return array;
		}

		public virtual byte[] getGroupTree()
		{
			return (byte[])ReportOutputCache.pageStore.get(new PageKey(cacheKey, 0));
		}

		public virtual void setPageData(byte[] page, int idx)
		{
			StoreChunk("setPageData()", idx, page, 0);
		}

		/// <summary>
		/// The error goes to page 1 with state 3, and a page count of at least 1 keeps that page
		/// inside the readable range.
		/// </summary>
		public virtual void setErrorData(byte[] error)
		{
			StoreChunk("setErrorData()", 1, error, 3);
			if (pageCount == 0)
			{
				pageCount = 1;
			}
		}

		/// <summary>
		/// Uses the same -1-idx mapping as addFontData and getFontData.
		/// </summary>
		public virtual void setFontData(byte[] fontData, int idx)
		{
			StoreChunk("setFontData()", -1 - idx, fontData, 0);
		}

		public virtual byte[] getFontData(int idx)
		{
			byte[] array = (byte[])ReportOutputCache.pageStore.get(new PageKey(cacheKey, -1 - idx));
			if (array == null)
			{
				ThrowPageError(idx, fontCount);
			}
			return array;
		}

		public virtual int getFontCount()
		{
			return fontCount;
		}

		public virtual void setPageLimitExceeded()
		{
			pageLimitExceeded = true;
		}

		public virtual void setUsingTotalPage()
		{
			lock (ReportOutputCache.pageStore)
			{
				usingTotalPage = true;
			}
		}

		internal virtual void SetSortKey(long l)
		{
			sortKey = l;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual int compareTo(object obj)
		{
			return compareTo((CachedOutput)obj);
		}

		int IComparable.CompareTo(object c)
		{
			return compareTo(c);
		}
	}
}
namespace cytanor.report.cache.store
{
	[System.Serializable]
	internal class PageKey : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		private ReportCacheKey cacheKey;

		private int page;

		public virtual ReportCacheKey GetKey()
		{
			return cacheKey;
		}

		internal PageKey(ReportCacheKey rck, int i)
		{
			cacheKey = rck;
			page = i;
		}

		public override bool equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			PageKey other = (PageKey)obj;
			return page == other.page && Objects.equals(cacheKey, other.cacheKey);
		}

		public override int hashCode()
		{
			return cacheKey.hashCode() + page;
		}

		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		protected PageKey(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
namespace cytanor.report.cache
{
	/// <summary>
	/// The message and error number both come from the fro report error code, with the missing key
	/// inserted into the message.
	/// </summary>
	[System.Serializable]
	public class KeyNotFoundException : ReportException
	{
		public KeyNotFoundException(ReportCacheKey key)
			: base(Msg.getMsg(ReportErrorCode.fro.name(), new object[1] { key }), ReportErrorCode.fro.getErrorCodeNumber())
		{
		}

		protected KeyNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
namespace cytanor.report.cache
{
	/// <summary>
	/// Streams a cached report's pages in order. The constructor waits for page 1, and each later
	/// chunk is fetched only after the cache reports a larger page count.
	/// </summary>
	public class ReportCacheInputStream : ChunkedInputStream
	{
		private ReportCacheKey cacheKey;

		private int page;

		private int timeout;

		/// <summary>
		/// Report errors are wrapped in a runtime exception, because the stream callers do not
		/// declare ReportException.
		/// </summary>
		private static byte[] LoadPage(ReportCacheKey rck, int pageIndex, int waitTimeout)
		{
			try
			{
				return Cache.getCache().getPageAndWait(rck, pageIndex, waitTimeout);
			}
			catch (ReportException ex)
			{
				throw new WrappedRuntimeException(ex);
			}
		}

		public ReportCacheInputStream(ReportCacheKey key, int timeout)
			: base(LoadPage(key, 1, timeout))
		{
			cacheKey = key;
			page = 1;
			this.timeout = timeout;
		}

		/// <summary>
		/// The page count is read with a wait, so the stream ends, by returning null, only once the
		/// cache reports no page beyond the current one.
		/// </summary>
		protected internal override byte[] nextChunk()
		{
			try
			{
				if (Cache.getCache().getPageCountAndWait(cacheKey, timeout) > page)
				{
					return LoadPage(cacheKey, ++page, timeout);
				}
				return null;
			}
			catch (ReportException ex)
			{
				throw new WrappedRuntimeException(ex);
			}
		}
	}
}
