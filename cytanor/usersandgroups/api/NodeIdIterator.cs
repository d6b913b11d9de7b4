/*
 * Yields GUIDs taken from the parent-directory names of entries that a persistence search finds
 * under a given directory. The constructor runs the search once and keeps its iterator. hasNext
 * pulls entries from it until a parent name parses as a GUID and buffers that value in nextGuid.
 * next hands out the buffered value and clears it. Entries whose parent name does not parse are
 * dropped silently, and the same GUID is returned once for each matching entry that shares a
 * parent.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.id;
using cytanor.persistence;
using IKVM.Attributes;
using java.util.function;

namespace cytanor.usersandgroups.api
{
	[SourceFile("SourceFile")]
	[Signature("Ljava/lang/Object;Ljava/util/Iterator<Lcom/solrivik/id/GUID;>;")]
	public class NodeIdIterator : java.lang.Object, java.util.Iterator
	{
		/// <summary>
		/// Search results from the constructor, consumed lazily by hasNext and never reset.
		/// </summary>
		[Signature("Ljava/util/Iterator<Lcom/solrivik/persistence/PersistenceEntry;>;")]
		private global::java.util.Iterator firstFileIterator;

		/// <summary>
		/// Lookahead slot: null means no GUID is buffered, and any non-null value is the next one
		/// next() will return.
		/// </summary>
		private GUID nextGuid;

		[LineNumberTable(new byte[]
		{
			159, 132, 130, 121,
			114, 141, 223, 0,
			227, 61, 130, 134,
			102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasNext()
		{
			// Calling hasNext again while a value is buffered does not advance the search; the
			// loop runs only when the slot is empty.
			while (this.nextGuid == null && this.firstFileIterator.hasNext())
			{
				PersistenceEntry persistenceEntry = (PersistenceEntry)this.firstFileIterator.next();
				string str = persistenceEntry.getParent().getName();
				try
				{
					// If the GUID constructor throws, nextGuid stays null and the loop moves on to
					// the next entry.
					this.nextGuid = new GUID(str);
				}
				catch (System.Exception)
				{
					// directory names that are no valid id are skipped
				}
			}
			// False only once the search is exhausted with nothing buffered.
			return this.nextGuid != null;
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 66, 105, 
			104, 104, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GUID next()
		{
			// Going through hasNext lets callers use next() without calling hasNext first.
			if (hasNext())
			{
				GUID result = this.nextGuid;
				// Clearing the slot makes the following hasNext call fetch a fresh entry instead
				// of repeating this GUID.
				this.nextGuid = null;
				return result;
			}
			// Raised when no parseable entry remains.
			throw new java.util.NoSuchElementException();
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 162, 137, 
			100, 158, 135, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NodeIdIterator(PersistenceEntry dirWithBranches, [DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nullable;"
		})] string extraFileName)
		{
			string v;
			// A non-null extraFileName replaces the default tail of the search pattern.
			if (extraFileName != null)
			{
				v = new java.lang.StringBuilder().append("_???/?????????????????????????/").append(extraFileName).toString();
			}
			else
			{
				v = "_???/?????????????????????????/?????????????????????????.json";
			}
			// The search runs once here; later changes on disk are not picked up by this iterator.
			this.firstFileIterator = dirWithBranches.search(v).iterator();
		}

		[HideFromJava]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void remove()
		{
			global::java.util.Iterator.__nac35fe882b61d97940b80ac3(this);
		}

		[HideFromJava]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void forEachRemaining(Consumer c)
		{
			global::java.util.Iterator.__n8279145ba2c93ffdad0b098d(this, c);
		}

		/// <summary>
		/// Untyped interface member that forwards to the typed next(), so both paths share the same
		/// lookahead state.
		/// </summary>
		object global::java.util.Iterator.next()
		{
			return this.next();
		}
	}
}
