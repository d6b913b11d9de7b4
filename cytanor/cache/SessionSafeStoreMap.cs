/*
 * Puts a per-session read cache in front of a shared StoreMap, so each session reads back values
 * it has already seen without a new base lookup. Reads check the caller's session HashMap first,
 * fall back to the base map, and copy any non-null hit into the session map. Writes and removes
 * touch the caller's session map and then the base map. Size, values, key and entry views, and all
 * cache-control calls come only from the base map. Only clear reaches the maps of all sessions.
 */
#pragma warning disable 109

using global::cytanor.cache;
using global::cytanor.thread;
using global::java.lang;
using global::java.util;
using global::java.util.function;

namespace cytanor.cache
{
	/// <summary>
	/// A Map and StoreMap that layers one lazily created HashMap per session over a single shared
	/// base StoreMap.
	/// </summary>
	[global::IKVM.Attributes.Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Ljava/util/AbstractMap<TK;TV;>;Lcom/solrivik/cache/StoreMap<TK;TV;>;")]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Implements(new string[] { "cytanor.cache.StoreMap" })]
	public class SessionSafeStoreMap : global::java.util.AbstractMap, global::cytanor.cache.StoreMap, global::java.util.Map
	{
		// Holds each session's own HashMap; it starts empty, and getSessionMap fills the current
		// session's slot on first use.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Lcom/solrivik/thread/SessionLocal<Ljava/util/Map<TK;TV;>;>;")]
		private global::cytanor.thread.SessionLocal sessionMaps;

		// The shared store behind every session; all sessions see its writes, and every StoreMap
		// operation except the Map reads handled here goes straight to it.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Lcom/solrivik/cache/StoreMap<TK;TV;>;")]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		private global::cytanor.cache.StoreMap baseMap;

		/// <summary>
		/// A SessionSafeMap with a custom backend map.
		/// </summary>
		/// <param name="baseMap">to use as a backend</param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/cache/StoreMap<TK;TV;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] 
			{ 159, 132, 98, 233, 47, 236, 82, 104, 
			104 })]
		public SessionSafeStoreMap(global::cytanor.cache.StoreMap baseMap)
		{
			// The holder is created before the null check, so a null baseMap fails after it exists
			// but before any field points at the base map.
			sessionMaps = new global::cytanor.thread.SessionLocal();

			// Throws NullPointerException on a null argument, so baseMap is never null once
			// construction succeeds.
			java.util.Objects.requireNonNull(baseMap);

			this.baseMap = baseMap;
		}

		/// <returns> the local HashMap for this session </returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()Ljava/util/Map<TK;TV;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] 
			{ 159, 122, 130, 114, 105, 103, 146 })]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		private global::java.util.Map getSessionMap()
		{
			// Reads the current session's slot, which is null until this session first needs a
			// map.
			global::java.util.Map map = ((global::java.util.Map)sessionMaps.get());

			if (map == null)
			{
				map = new global::java.util.HashMap();
				// Stores the new map so later calls from this session get the same instance
				// instead of a fresh empty map.
				sessionMaps.set((global::java.util.HashMap)map);
			}

			return map;
		}

		/// <summary>
		/// Creates a SessionSafeMap with a default MemoryStoreMap as a backend.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 98, 110 })]
		public SessionSafeStoreMap()
			: this(new global::cytanor.cache.MemoryStoreMap())
		{
		}

		/// <returns> the backend map. </returns>
		[global::IKVM.Attributes.Signature("()Lcom/solrivik/cache/StoreMap<TK;TV;>;")]
		[global::IKVM.Attributes.LineNumberTable(53)]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual global::cytanor.cache.StoreMap getBaseMap()
		{
			return this.baseMap;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/lang/Object;)TV;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] 
			{ 159, 127, 130, 104, 105, 100, 163, 110, 
			100, 138 })]
		public override object get(object key)
		{
			// Goes through getSessionMap, so even a miss leaves an empty map allocated for this
			// session.
			global::java.util.Map map = getSessionMap();

			object value = map.get(key);

			// A session hit returns at once, without asking the base map. If another session later
			// puts a new value for the same key, this session keeps returning its own earlier
			// copy.
			if (value != null)
			{
				return value;
			}

			// On a session miss, or when the session map holds null for the key, the base map is
			// asked.
			object value2 = baseMap.get(key);

			// Only non-null results are cached, so a base miss is looked up again on every call.
			// For example, the first get("a") finds nothing locally, gets "x" from the base and
			// caches it; the second get("a") returns "x" from the session map alone.
			if (value2 != null)
			{
				map.put(key, value2);
			}

			return value2;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(TK;TV;)TV;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 119, 162, 111 })]
		public override object put(object key, object value)
		{
			// The session map is updated first, so this session reads the new value even if a
			// later base lookup would miss.
			this.getSessionMap().put(key, value);

			// The return value is the base map's previous value for the key, not the session
			// map's.
			return this.baseMap.put(key, value);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/lang/Object;)TV;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] 
			{ 159, 114, 66, 114, 100, 137 })]
		public override object remove(object key)
		{
			// Reads the slot directly rather than through getSessionMap, so a remove does not
			// allocate a map for a session that has none.
			java.util.Map map = (global::java.util.Map)sessionMaps.get();

			if (map != null)
			{
				map.remove(key);
			}

			// The result comes from the base map alone; a key cached only in this session's map
			// still yields the base map's answer.
			return baseMap.remove(key);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(124)]
		public override int size()
		{
			// Counts only base entries, so keys held only in a session map are not included.
			return baseMap.size();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(132)]
		public override bool isEmpty()
		{
			// Empty only if both the base map and the caller's session map are empty; other
			// sessions' maps are not checked, and this call creates a session map if none exists.
			return baseMap.isEmpty() && getSessionMap().isEmpty();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(140)]
		public override bool containsKey(object key)
		{
			// The base map is asked first; the session map, which may be created here, is checked
			// only when the base reports no such key.
			return baseMap.containsKey(key) || getSessionMap().containsKey(key);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(148)]
		public override bool containsValue(object value)
		{
			// Checks only the base map, so values cached only in a session map are not found.
			return baseMap.containsValue(value);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 103, 66, 108, 110 })]
		public override void clear()
		{
			this.baseMap.clear();
			// The base map is cleared first, then every session's map, so no session can serve an
			// entry the base no longer holds.
			this.sessionMaps.clearInAllThreads();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()Ljava/util/Set<TK;>;")]
		[global::IKVM.Attributes.LineNumberTable(165)]
		public override global::java.util.Set keySet()
		{
			// Returns the base map's own key view; keys that exist only in a session map do not
			// appear in it.
			return this.baseMap.keySet();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()Ljava/util/Collection<TV;>;")]
		[global::IKVM.Attributes.LineNumberTable(173)]
		public override global::java.util.Collection values()
		{
			// Returns the base map's values view, so it lists only what the base holds.
			return this.baseMap.values();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()Ljava/util/Set<Ljava/util/Map$Entry<TK;TV;>;>;")]
		[global::IKVM.Attributes.LineNumberTable(181)]
		public override global::java.util.Set entrySet()
		{
			// Entries come only from the base map, matching size and keySet.
			return this.baseMap.entrySet();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 95, 97, 67, 112 })]
		public virtual void setTimeout(int timeout, bool restartTimeoutAfterUse)
		{
			// Maps the flag to 1 or 0 and back, so the base receives the same boolean that was
			// passed in; the session maps do not get the timeout.
			int num = (!restartTimeoutAfterUse) ? 0 : 1;
			this.baseMap.setTimeout(timeout, num != 0);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(198)]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual global::cytanor.cache.CacheStrategy getStrategy()
		{
			// The strategy reported is the base map's, since the session layer adds none of its
			// own.
			return this.baseMap.getStrategy();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(TK;)TV;")]
		[global::IKVM.Attributes.LineNumberTable(207)]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		public virtual object getIfInMemeory(object key)
		{
			// Skips the session map entirely and asks only the base map.
			return this.baseMap.getIfInMemeory(key);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(215)]
		public virtual long getSwapSize()
		{
			// Sizes are the base map's; session maps are not counted.
			return this.baseMap.getSwapSize();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(TK;)J")]
		[global::IKVM.Attributes.LineNumberTable(223)]
		public virtual long getSwapSize(object key)
		{
			return this.baseMap.getSwapSize(key);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/cache/CacheTimeoutListener<TK;TV;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 85, 162, 111 })]
		public virtual void addTimeoutListener(global::cytanor.cache.CacheTimeoutListener listener)
		{
			// Listeners are registered only on the base map, so session maps are not told when the
			// base times an entry out.
			this.baseMap.addTimeoutListener(listener);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(TK;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 83, 162, 111 })]
		public virtual void resetTimeout(object key)
		{
			this.baseMap.resetTimeout(key);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(TK;)J")]
		[global::IKVM.Attributes.LineNumberTable(247)]
		public virtual long timeout(object key)
		{
			return this.baseMap.timeout(key);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(255)]
		public virtual long getMemorySize()
		{
			return this.baseMap.getMemorySize();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.lang.Exception" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 77, 162, 110 })]
		public virtual void swapAll()
		{
			// May throw whatever the base map's swapAll throws; session maps are left unchanged.
			this.baseMap.swapAll();
		}

		// The Map interface's explicit members from here on forward to the public method of the
		// same name inherited by this class, so calls through a Map reference behave like direct
		// calls.
		void global::java.util.Map.putAll(global::java.util.Map map)
		{
			this.putAll(map);
		}

		object global::java.util.Map.putIfAbsent(object key, object value)
		{
			return this.putIfAbsent(key, value);
		}

		// Equality and hashCode also resolve to the inherited versions, which read through this
		// class's overridden members.
		bool global::java.util.Map.equals(object obj)
		{
			return this.equals(obj);
		}

		int global::java.util.Map.hashCode()
		{
			return this.hashCode();
		}

		object global::java.util.Map.getOrDefault(object key, object defaultValue)
		{
			return this.getOrDefault(key, defaultValue);
		}

		void global::java.util.Map.forEach(global::java.util.function.BiConsumer action)
		{
			this.forEach(action);
		}

		void global::java.util.Map.replaceAll(global::java.util.function.BiFunction function)
		{
			this.replaceAll(function);
		}

		bool global::java.util.Map.remove(object key, object value)
		{
			return this.remove(key, value);
		}

		bool global::java.util.Map.replace(object key, object oldValue, object newValue)
		{
			return this.replace(key, oldValue, newValue);
		}

		object global::java.util.Map.replace(object key, object value)
		{
			return this.replace(key, value);
		}

		object global::java.util.Map.computeIfAbsent(object key, global::java.util.function.Function mappingFunction)
		{
			return this.computeIfAbsent(key, mappingFunction);
		}

		object global::java.util.Map.computeIfPresent(object key, global::java.util.function.BiFunction remappingFunction)
		{
			return this.computeIfPresent(key, remappingFunction);
		}

		object global::java.util.Map.compute(object key, global::java.util.function.BiFunction remappingFunction)
		{
			return this.compute(key, remappingFunction);
		}

		object global::java.util.Map.merge(object key, object value, global::java.util.function.BiFunction remappingFunction)
		{
			return this.merge(key, value, remappingFunction);
		}
	}
}
#pragma warning restore 109
