/*
 * Collects search hits as one entry per id in hash maps, merges repeat matches into the existing
 * entry, and stops accepting ids once the result limit is hit. Lookups go to activeContainer,
 * accepted entries are put into workingContainer, and results are read from sealedContainer.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.search;
using cytanor.search.command;

namespace cytanor.search.index
{
	[SourceFile("SourceFile")]
	[Signature("<ID:Ljava/lang/Object;>Lcom/solrivik/search/index/SearchResultHolder<TID;Ljava/util/HashMap<TID;Lcom/solrivik/search/index/e<TID;>;>;>;")]
	internal class EntryResultHolder : SearchResultHolder
	{
		[Signature("Lcom/solrivik/search/index/IndexSearchEngine<TID;>;"), Modifiers(Modifiers.Private | Modifiers.Final)]
		private IndexSearchEngine engine;

		/// <summary>
		/// Set once add refuses an entry because the limit is reached. Nothing in this class clears
		/// it.
		/// </summary>
		private bool limitReached;

		/// <summary>
		/// After freeze, add no longer records extra matches on existing entries, but it can still
		/// create new ones while initial is set.
		/// </summary>
		private bool frozen;

		[LineNumberTable(new byte[]
		{
			159,
			133,
			162,
			105,
			104
		})]
		[Signature("(Lcom/solrivik/search/index/IndexSearchEngine<TID;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal EntryResultHolder([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})] IndexSearchEngine ise)
		{
			// May be null. It is only passed on to each new entry.
			this.engine = ise;
		}

		[LineNumberTable(90)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool isEmpty()
		{
			return ((global::java.util.HashMap)this.activeContainer).isEmpty();
		}

		[LineNumberTable(new byte[]
		{
			159,
			116,
			98,
			127,
			12,
			103,
			99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void incrementHits()
		{
			global::java.util.Iterator iterator = ((global::java.util.HashMap)this.activeContainer).values().iterator();
			while (iterator.hasNext())
			{
				SearchResultEntryImpl entry = (SearchResultEntryImpl)iterator.next();
				entry.incrementHits();
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			113,
			66,
			105,
			145
		})]
		[Signature("()Ljava/util/Collection<Lcom/solrivik/search/index/e<TID;>;>;")]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual global::java.util.Collection getResultEntries()
		{
			// A limit of zero empties the sealed map, so no results are returned. values() is a
			// live view of that map.
			if (this.resultLimit == 0)
			{
				((global::java.util.HashMap)base.sealedContainer).clear();
			}
			return ((global::java.util.HashMap)base.sealedContainer).values();
		}

		[LineNumberTable(127)]
		internal virtual bool isLimitReached()
		{
			return this.limitReached;
		}

		[LineNumberTable(new byte[]
		{
			159,
			109,
			130,
			104
		})]
		internal virtual void freeze()
		{
			this.frozen = true;
		}

		[LineNumberTable(48)]
		[Signature("()Ljava/util/HashMap<TID;Lcom/solrivik/search/index/e<TID;>;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual global::java.util.HashMap createMap()
		{
			return new global::java.util.HashMap();
		}

		/// <summary>
		/// Copies the other holder's active entries into this working map. An id present in both
		/// ends up with the other holder's entry object.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			128,
			98,
			127,
			4
		})]
		[Signature("(Lcom/solrivik/search/index/SearchResultHolder<TID;Ljava/util/HashMap<TID;Lcom/solrivik/search/index/e<TID;>;>;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void mergeFrom([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] SearchResultHolder srh)
		{
			((global::java.util.HashMap)this.workingContainer).putAll((global::java.util.Map)((EntryResultHolder)srh).activeContainer);
		}

		[LineNumberTable(new byte[]
		{
			159,
			126,
			97,
			67,
			120,
			100,
			105,
			182,
			105,
			173,
			100,
			127,
			11,
			104,
			131,
			148
		})]
		[Signature("(TID;ZLjava/lang/String;Ljava/lang/String;Lcom/solrivik/search/command/SearchCondition;)Z")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool add(object id, bool equals, string tag, string token, SearchCondition condition)
		{
			SearchResultEntryImpl entry = (SearchResultEntryImpl)((global::java.util.HashMap)this.activeContainer).get(id);
			// An id seen for the first time becomes an entry only while initial is set. Otherwise
			// it is dropped.
			if (entry == null)
			{
				if (base.initial)
				{
					entry = new SearchResultEntryImpl(id, equals, tag, token, this.engine, condition);
				}
			}
			else
			{
				if (!this.frozen)
				{
					entry.addMatch(equals, tag, token, condition);
				}
			}
			if (entry != null)
			{
				// The limit applies only when flagged is set and counter is at least 2. With
				// resultLimit 10 and 10 entries already in the working map, the next id is
				// refused, even one already present.
				if (base.flagged && base.counter >= 2 && ((global::java.util.HashMap)this.workingContainer).size() >= this.resultLimit)
				{
					this.limitReached = true;
					return false;
				}
				((global::java.util.HashMap)this.workingContainer).put(id, entry);
			}
			// A result limit of zero makes every accepted add return false.
			return this.resultLimit > 0;
		}

		[LineNumberTable(28)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic)]
		internal override object createContainer()
		{
			return this.createMap();
		}
	}
}
