/*
 * A key-value cache that pairs a shared global map with a per-session map held in a SessionLocal.
 * Reads look in the current session's map first, then fall back to the global map and copy any hit
 * into the session map. Once a session has read a value, it keeps seeing that copy even if another
 * session later puts a new one. put and remove change both the calling session's map and the
 * global map and bump a modification counter. clear empties the global map and every session map.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.thread;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace cytanor.usersandgroups.api.groups
{
	[Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Ljava/lang/Object;")]
	[SourceFile("SessionSafeCache.java")]
	public class SessionSafeCache : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/Map<TK;TV;>;")]
		[LineNumberTable(new byte[]
		{
			159,
			126,
			66,
			114,
			105,
			103,
			146
		})]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		private Map getSessionSafeMap()
		{
			// The session map is created on first use in each session, so this method never
			// returns null.
			Map map = (Map)this.sessionLocalCache.get();
			if (map == null)
			{
				map = new HashMap();
				this.sessionLocalCache.set(map);
			}
			return map;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/Object;)TV;")]
		[LineNumberTable(new byte[]
		{
			159,
			133,
			66,
			104,
			105,
			100,
			163,
			110,
			100,
			138
		})]
		public virtual object get(object key)
		{
			Map sessionSafeMap = this.getSessionSafeMap();
			object obj = sessionSafeMap.get(key);
			// A stored null looks the same as a missing key: it falls through to the global lookup
			// and is never cached.
			if (obj != null)
			{
				return obj;
			}
			object obj2 = this.globalMap.get(key);
			if (obj2 != null)
			{
				// Caching the hit pins this value for the session. Later puts from other sessions
				// change only the global map and their own session maps.
				sessionSafeMap.put(key, obj2);
			}
			return obj2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/Object;)TV;")]
		[LineNumberTable(54)]
		public virtual object getFromGlobalMap(object key)
		{
			// Skips the session map, so it returns the latest global value and does not fill the
			// session map.
			return this.globalMap.get(key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(TK;TV;)TV;")]
		[LineNumberTable(new byte[]
		{
			159,
			123,
			130,
			111,
			111
		})]
		public virtual object put(object key, object value)
		{
			// The interlocked increment keeps the count exact when puts and removes run at the
			// same time; two concurrent puts raise it by 2.
			System.Threading.Interlocked.Increment(ref this.modificationCounter);
			this.getSessionSafeMap().put(key, value);
			return this.globalMap.put(key, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/Object;)TV;")]
		[LineNumberTable(new byte[]
		{
			159,
			118,
			66,
			111,
			114,
			100,
			137
		})]
		public virtual object remove(object key)
		{
			System.Threading.Interlocked.Increment(ref this.modificationCounter);
			// Reads the session map directly instead of calling getSessionSafeMap, so a remove
			// does not create an empty session map.
			Map map = (Map)this.sessionLocalCache.get();
			if (map != null)
			{
				map.remove(key);
			}
			return this.globalMap.remove(key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/Set<TK;>;")]
		[LineNumberTable(108)]
		public virtual Set keySetFromGlobalMap()
		{
			// Read-only view backed by the global map, so it reflects later changes.
			return Collections.unmodifiableSet(this.globalMap.keySet());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/Collection<TV;>;")]
		[LineNumberTable(115)]
		public virtual Collection valuesFromGlobalMap()
		{
			return Collections.unmodifiableCollection(this.globalMap.values());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/Set<Ljava/util/Map$Entry<TK;TV;>;>;")]
		[LineNumberTable(122)]
		public virtual Set entrySetFromGlobalMap()
		{
			return Collections.unmodifiableSet(this.globalMap.entrySet());
		}

		[LineNumberTable(129)]
		public virtual int getModificationCount()
		{
			// Number of put and remove calls since construction; clear leaves it unchanged.
			return this.modificationCounter;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			108,
			66,
			108,
			110
		})]
		public virtual void clear()
		{
			this.globalMap.clear();
			// The session maps must be cleared as well; otherwise get would keep returning values
			// already gone from the global map.
			this.sessionLocalCache.clearInAllThreads();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			137,
			66,
			137,
			140
		})]
		public SessionSafeCache()
		{
			this.sessionLocalCache = new SessionLocal();
			// The synchronized wrapper serializes each single call on the global map; the session
			// maps are plain HashMaps.
			this.globalMap = Collections.synchronizedMap(new HashMap());
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Lcom/solrivik/thread/SessionLocal<Ljava/util/Map<TK;TV;>;>;")]
		private SessionLocal sessionLocalCache;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/Map<TK;TV;>;")]
		private Map globalMap;

		private int modificationCounter;
	}
}
