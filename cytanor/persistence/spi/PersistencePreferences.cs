/*
 * Backs java.util.prefs with a persistence tree. The system root resolves the "preferences" entry,
 * and each child resolves its own entry from its parent's. The user root has no entry, and neither
 * do its descendants. Each node's key/value pairs live in a PersistenceJsonMap held in one static
 * cache keyed by absolute path. A map is written back when the cache times it out, on flush, on
 * sync (which also drops it so the next access reloads) and at shutdown.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.persistence.spi
{
	public class PersistencePreferences : java.util.prefs.AbstractPreferences
	{
		/// <summary>
		/// Shared by every node. A missing key means the node's map is rebuilt from its entry on
		/// next use.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Lcom/solrivik/cache/MemoryStoreMap<Ljava/lang/String;Lcom/solrivik/persistence/spi/b;>;")]
		private static cytanor.cache.MemoryStoreMap nodeCache;

		/// <summary>
		/// Null marks the user scope. Every user-scope child also gets null, because the child
		/// constructor copies null when the parent has no entry.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private PersistenceEntry entry;

		static PersistencePreferences()
		{
			nodeCache = new cytanor.cache.MemoryStoreMap();
			nodeCache.setTimeout(60, false);
			// Saves any map the cache expires, so that changes are not dropped.
			nodeCache.addTimeoutListener(new TimeoutListener());
			cytanor.cache.shutdown.ShutdownManager.add(new ShutdownHandler());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PersistencePreferences(Persistence persistence, bool isUser)
			: base(null, "")
		{
			// The user root stays without an entry, so isUserNode reports true and reads through
			// getEntry throw.
			entry = (isUser ? null : persistence.resolve("preferences"));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private PersistencePreferences(PersistencePreferences parent, string name)
			: base(parent, name)
		{
			if (parent.entry != null)
			{
				entry = parent.entry.resolve(name);
				// Loads and caches the child's map as soon as the child exists.
				getNode();
			}
			else
			{
				entry = null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private PersistenceEntry getEntry()
		{
			if (entry == null)
			{
				cytanor.error.ErrorCode.throwAny(new java.util.prefs.BackingStoreException("Preferences user scope can not be read."));
			}
			return entry;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private PersistenceJsonMap getNode()
		{
			// The cache can miss on first access, after a timeout or after syncSpi. In each case a
			// fresh map is built from the entry and cached under the same path.
			PersistenceJsonMap kg = (PersistenceJsonMap)nodeCache.get(absolutePath());
			if (kg == null)
			{
				kg = new PersistenceJsonMap(getEntry());
				nodeCache.put(absolutePath(), kg);
			}
			return kg;
		}

		public override bool isUserNode()
		{
			return entry == null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void putSpi(string key, string value)
		{
			getNode().put(key, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override string getSpi(string key)
		{
			return getNode().get(key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void removeSpi(string key)
		{
			getNode().remove(key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.util.prefs.BackingStoreException" })]
		protected override void removeNodeSpi()
		{
			string text = absolutePath();
			nodeCache.remove(text);
			// The trailing '/' makes the prefix match only descendants. For "/a" it removes "/a/b"
			// but not "/ab".
			string text2 = new java.lang.StringBuilder().append(text).append('/').toString();
			java.util.Iterator iterator = nodeCache.keySet().iterator();
			while (iterator.hasNext())
			{
				string text3 = (string)iterator.next();
				if (java.lang.String.instancehelper_startsWith(text3, text2))
				{
					iterator.remove();
				}
			}
			// Runs after the cache purge, so no stale map for this subtree can be saved back
			// later.
			entry.deleteTree();
		}

		[Throws(new string[] { "java.util.prefs.BackingStoreException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override string[] keysSpi()
		{
			java.util.Set set = getNode().keys();
			return (string[])set.toArray(new string[set.size()]);
		}

		[Throws(new string[] { "java.util.prefs.BackingStoreException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override string[] childrenNamesSpi()
		{
			// Names come from the stored child entries, not from the cache.
			java.util.List children = getEntry().getChildren();
			string[] array = new string[children.size()];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = ((PersistenceEntry)children.get(i)).getName();
			}
			return array;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override java.util.prefs.AbstractPreferences childSpi(string name)
		{
			return new PersistencePreferences(this, name);
		}

		[Throws(new string[] { "java.util.prefs.BackingStoreException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void syncSpi()
		{
			// Saves only if the map is cached, then evicts it. The next access reloads the map
			// from the store through getNode.
			PersistenceJsonMap kg = (PersistenceJsonMap)nodeCache.get(absolutePath());
			if (kg != null)
			{
				kg.save();
			}
			nodeCache.remove(absolutePath());
		}

		[Throws(new string[] { "java.util.prefs.BackingStoreException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void flushSpi()
		{
			// Unlike sync, this keeps the map cached. It also builds the map first if it was not
			// loaded.
			getNode().save();
		}

		[Signature("Ljava/lang/Object;Lcom/solrivik/cache/CacheTimeoutListener<Ljava/lang/String;Lcom/solrivik/persistence/spi/b;>;")]
		internal sealed class TimeoutListener : java.lang.Object, cytanor.cache.CacheTimeoutListener
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal TimeoutListener()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void timeout(object key, object value)
			{
				((PersistenceJsonMap)value).save();
			}
		}

		internal sealed class ShutdownHandler : java.lang.Object, cytanor.cache.shutdown.ShutdownFinalizer, java.lang.Comparable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ShutdownHandler()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void onShutdown()
			{
				// Saves every map still cached when shutdown runs.
				java.util.Iterator iterator = nodeCache.entrySet().iterator();
				while (iterator.hasNext())
				{
					java.util.Map.Entry mapEntry = (java.util.Map.Entry)iterator.next();
					((PersistenceJsonMap)mapEntry.getValue()).save();
				}
			}

			public int compareTo(object other)
			{
				// Ordering among shutdown finalizers is left to the interface's default methods.
				return cytanor.cache.shutdown.ShutdownFinalizer.__DefaultMethods.compareTo(this, other);
			}

			public int order()
			{
				return cytanor.cache.shutdown.ShutdownFinalizer.__DefaultMethods.order(this);
			}

			public int compareTo(cytanor.cache.shutdown.ShutdownFinalizer other)
			{
				return cytanor.cache.shutdown.ShutdownFinalizer.__DefaultMethods.compareTo(this, other);
			}

			int System.IComparable.CompareTo(object other)
			{
				return compareTo(other);
			}
		}
	}
}
