/*
 * Records cache change events in a synchronized list instead of handling them, then replays them
 * in arrival order to another listener through replayTo. entryAdded and entryRemoved both funnel
 * into entryChanged with a null on the missing side, and replayTo turns that null pattern back
 * into the matching callback. Each queued change holds shallow copies of the entry maps, so later
 * edits to the caller's maps do not alter what is replayed. Replaying does not empty the queue, so
 * each call delivers every change recorded so far.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.search;

namespace cytanor.search.index
{
	[SourceFile("SourceFile")]
	[Signature("<ID:Ljava/lang/Object;>Ljava/lang/Object;Lcom/solrivik/search/SearchDataCacheChangeListener<TID;>;")]
	public class QueuedSearchDataCacheChangeListener : global::java.lang.Object, SearchDataCacheChangeListener
	{
		/// <summary>
		/// QueuedChange records in insertion order. The synchronized wrapper guards each single
		/// call with the list's own lock.
		/// </summary>
		[Signature("Ljava/util/List<Lcom/solrivik/search/index/QueuedSearchDataCacheChangeListener$a<TID;>;>;")]
		private global::java.util.List queue;

		[LineNumberTable(new byte[]
		{
			159,
			139,
			162,
			137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public QueuedSearchDataCacheChangeListener()
		{
			this.queue = global::java.util.Collections.synchronizedList(new global::java.util.ArrayList());
		}

		[LineNumberTable(new byte[]
		{
			159,
			129,
			66,
			110,
			127,
			5,
			105,
			117,
			105,
			149,
			153,
			102,
			112
		})]
		[Signature("(Lcom/solrivik/search/SearchDataCacheChangeListener<TID;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void replayTo(SearchDataCacheChangeListener sdccl)
		{
			// Iterating a synchronizedList requires holding the list's own lock by hand. Holding
			// it also makes concurrent entryChanged calls wait until the replay ends.
			lock (this.queue)
			{
				global::java.util.Iterator iterator = this.queue.iterator();
				while (iterator.hasNext())
				{
					QueuedSearchDataCacheChangeListener.QueuedChange change = (QueuedSearchDataCacheChangeListener.QueuedChange)iterator.next();
					// A null old entry means an add, even if the new entry is also null. A null
					// new entry with a non-null old one means a removal, and anything else is a
					// change.
					if (QueuedSearchDataCacheChangeListener.QueuedChange.getOldEntry(change) == null)
					{
						sdccl.entryAdded(QueuedSearchDataCacheChangeListener.QueuedChange.getCacheId(change), QueuedSearchDataCacheChangeListener.QueuedChange.getNewEntry(change));
					}
					else
					{
						if (QueuedSearchDataCacheChangeListener.QueuedChange.getNewEntry(change) == null)
						{
							sdccl.entryRemoved(QueuedSearchDataCacheChangeListener.QueuedChange.getCacheId(change), QueuedSearchDataCacheChangeListener.QueuedChange.getOldEntry(change));
						}
						else
						{
							sdccl.entryChanged(QueuedSearchDataCacheChangeListener.QueuedChange.getCacheId(change), QueuedSearchDataCacheChangeListener.QueuedChange.getOldEntry(change), QueuedSearchDataCacheChangeListener.QueuedChange.getNewEntry(change));
						}
					}
				}
			}
		}

		[LineNumberTable(71)]
		[Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static global::java.util.Map copy(global::java.util.Map m)
		{
			// Makes a shallow HashMap copy: keys and values are shared and only the map itself is
			// new. Null stays null.
			if (m == null)
			{
				return null;
			}
			return new global::java.util.HashMap(m);
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			66,
			104,
			105,
			110,
			110,
			110
		})]
		[Signature("(TID;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void entryChanged(object cacheId, global::java.util.Map oldEntry, global::java.util.Map newEntry)
		{
			// Every event, adds and removes included, is queued through this method, so it is the
			// one place that builds a QueuedChange.
			QueuedSearchDataCacheChangeListener.QueuedChange change = new QueuedSearchDataCacheChangeListener.QueuedChange();
			QueuedSearchDataCacheChangeListener.QueuedChange.setCacheId(change, cacheId);
			QueuedSearchDataCacheChangeListener.QueuedChange.setOldEntry(change, QueuedSearchDataCacheChangeListener.copy(oldEntry));
			QueuedSearchDataCacheChangeListener.QueuedChange.setNewEntry(change, QueuedSearchDataCacheChangeListener.copy(newEntry));
			this.queue.add(change);
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			66,
			108
		})]
		[Signature("(TID;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void entryAdded(object cacheId, global::java.util.Map newEntry)
		{
			// Queued with a null old entry, which replayTo turns back into entryAdded.
			this.entryChanged(cacheId, null, newEntry);
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			66,
			108
		})]
		[Signature("(TID;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void entryRemoved(object cacheId, global::java.util.Map oldEntry)
		{
			// Queued with a null new entry, which replayTo replays as entryRemoved as long as the
			// old entry is not null.
			this.entryChanged(cacheId, oldEntry, null);
		}

		/// <summary>
		/// One queued event: the cache id plus the old and new entry maps, either of which may be
		/// null. It has no behavior beyond the static accessors the outer class uses.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static), Signature("<ID:Ljava/lang/Object;>Ljava/lang/Object;")]
		internal class QueuedChange : global::java.lang.Object
		{
			[Signature("TID;")]
			private object cacheId;

			[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
			private global::java.util.Map oldEntry;

			[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
			private global::java.util.Map newEntry;

			/// <summary>
			/// The static accessors take the record as their first argument, and each one reads or
			/// writes a single field.
			/// </summary>
			[LineNumberTable(79)]
			[Modifiers(Modifiers.Static | Modifiers.Synthetic), Signature("(Lcom/solrivik/search/index/QueuedSearchDataCacheChangeListener$a<TID;>;)Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
			internal static global::java.util.Map getOldEntry(QueuedSearchDataCacheChangeListener.QueuedChange change)
			{
				return change.oldEntry;
			}

			[LineNumberTable(79)]
			[Modifiers(Modifiers.Static | Modifiers.Synthetic), Signature("<ID:Ljava/lang/Object;>(Lcom/solrivik/search/index/QueuedSearchDataCacheChangeListener$a<TID;>;Ljava/lang/Object;)TID;")]
			internal static object setCacheId(QueuedSearchDataCacheChangeListener.QueuedChange change, object obj)
			{
				return change.cacheId = obj;
			}

			[LineNumberTable(79)]
			[Modifiers(Modifiers.Static | Modifiers.Synthetic), Signature("<ID:Ljava/lang/Object;>(Lcom/solrivik/search/index/QueuedSearchDataCacheChangeListener$a<TID;>;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
			internal static global::java.util.Map setOldEntry(QueuedSearchDataCacheChangeListener.QueuedChange change, global::java.util.Map m)
			{
				return change.oldEntry = m;
			}

			[LineNumberTable(79)]
			[Modifiers(Modifiers.Static | Modifiers.Synthetic), Signature("<ID:Ljava/lang/Object;>(Lcom/solrivik/search/index/QueuedSearchDataCacheChangeListener$a<TID;>;)TID;")]
			internal static object getCacheId(QueuedSearchDataCacheChangeListener.QueuedChange change)
			{
				return change.cacheId;
			}

			[LineNumberTable(79)]
			[Modifiers(Modifiers.Static | Modifiers.Synthetic), Signature("<ID:Ljava/lang/Object;>(Lcom/solrivik/search/index/QueuedSearchDataCacheChangeListener$a<TID;>;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
			internal static global::java.util.Map setNewEntry(QueuedSearchDataCacheChangeListener.QueuedChange change, global::java.util.Map m)
			{
				return change.newEntry = m;
			}

			[LineNumberTable(79)]
			[Modifiers(Modifiers.Static | Modifiers.Synthetic), Signature("<ID:Ljava/lang/Object;>(Lcom/solrivik/search/index/QueuedSearchDataCacheChangeListener$a<TID;>;)Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
			internal static global::java.util.Map getNewEntry(QueuedSearchDataCacheChangeListener.QueuedChange change)
			{
				return change.newEntry;
			}

			[LineNumberTable(79)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal QueuedChange()
			{
			}
		}
	}
}
