/*
 * Implements an inner node of a tree index whose nodes are stored in a BinaryTagIndex and
 * addressed by integer ids. The keys stay in the AbstractBasicLayer base, and this layer keeps
 * only the child ids. add and remove route a key to one child loaded through getChild, then write
 * the changed child back with storeNode. A child that grows past MAX_ENTRIES is split, its halves
 * are stored via storeSplit, and this layer gains one key and one child id.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.lib.json;

namespace cytanor.search.index
{
	[SourceFile("SourceFile")]
	internal class BranchLayer : AbstractBasicLayer
	{
		/// <summary>
		/// Child ids in key order. There is one more id than there are keys, as the single-key
		/// constructor's two ids show.
		/// </summary>
		private java.lang.Integer[] childIds;

		/// <summary>
		/// Holds the owner weakly, so a layer does not keep the index alive.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final), Signature("Ljava/lang/ref/WeakReference<Lcom/solrivik/search/index/h<*>;>;")]
		private java.lang.@ref.WeakReference ownerRef;

		[LineNumberTable(new byte[]
		{
			159,
			126,
			130,
			109,
			120,
			109
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[Signature("(Lcom/solrivik/search/index/h<*>;Lcom/solrivik/lib/json/Bon;Ljava/io/InputStream;Ljava/lang/Class<*>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BranchLayer(BinaryTagIndex owner, Bon bon, java.io.InputStream input, java.lang.Class type) : base(bon, input, type)
		{
			// Ids are read after the base has read the keys, which matches the order used in
			// write.
			this.childIds = (java.lang.Integer[])bon.fromBinary(input, ikvm.@internal.ClassLiteral<java.lang.Integer[]>.Value);
			this.ownerRef = new java.lang.@ref.WeakReference(owner);
		}

		/// <summary>
		/// Builds a layer with one key: keys below it route to leftId, and keys equal to or above
		/// it route to rightId.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			132,
			66,
			127,
			4
		})]
		[Signature("(Lcom/solrivik/search/index/h<*>;Ljava/lang/Integer;Ljava/lang/Object;Ljava/lang/Integer;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BranchLayer(BinaryTagIndex owner, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] java.lang.Integer leftId, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] object key, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] java.lang.Integer rightId) : this(owner, new object[]
		{
			key
		}, new java.lang.Integer[]
		{
			leftId,
			rightId
		})
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			162,
			106,
			104,
			109
		})]
		[Signature("(Lcom/solrivik/search/index/h<*>;[Ljava/lang/Object;[Ljava/lang/Integer;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BranchLayer(BinaryTagIndex owner, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] object[] keys, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] java.lang.Integer[] ids) : base(keys)
		{
			this.childIds = ids;
			this.ownerRef = new java.lang.@ref.WeakReference(owner);
		}

		[LineNumberTable(104)]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual AbstractBasicLayer getChild(int i)
		{
			// The node is fetched from the owner on each call, so add and remove save their
			// changes back with storeNode.
			return this.getOwner().getNode(this.childIds[i]);
		}

		[LineNumberTable(94)]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		[Signature("()Lcom/solrivik/search/index/h<*>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private BinaryTagIndex getOwner()
		{
			return (BinaryTagIndex)this.ownerRef.get();
		}

		[LineNumberTable(76)]
		internal override bool isInnerLayer()
		{
			return true;
		}

		[LineNumberTable(new byte[]
		{
			159,
			121,
			66,
			105,
			112
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void write(Bon b, java.io.OutputStream os)
		{
			base.write(b, os);
			b.toBinary(this.childIds, os);
		}

		[LineNumberTable(new byte[]
		{
			159,
			114,
			66,
			105,
			101,
			134,
			105,
			106,
			103,
			113,
			104,
			109,
			110,
			127,
			1,
			116,
			111,
			131,
			181
		})]
		[Signature("(Ljava/lang/Object;Ljava/lang/Comparable<*>;)Z")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override bool add(object obj, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] System.IComparable c)
		{
			// A negative result from the key search is decoded as -index - 1. That gives the child
			// whose range the key falls in. For example, -3 selects child 2. An exact key match
			// selects the right child (index+1), where remove and search look for equal keys.
			int index = indexOf(c);
			if (index >= 0)
			{
				index++;
			}
			else
			{
				index = -index - 1;
			}
			AbstractBasicLayer child = this.getChild(index);
			if (child.add(obj, c))
			{
				if (child.size() > AbstractBasicLayer.MAX_ENTRIES)
				{
					LayerSplit split = child.split();
					// split() in this class does not set lowerId or upperId, and they are read
					// only after storeSplit has run.
					this.getOwner().storeSplit(split);
					// With childIds [a,b,c] and b splitting, U is inserted after b, giving
					// [a,b,U,c]. Then b is removed and its slot is set to L, giving [a,L,U,c]. The
					// old id must be removed before its slot is overwritten.
					this.insertEntry(index, split.separatorKey);
					this.childIds = (java.lang.Integer[])AbstractBasicLayer.insertAt(this.childIds, index + 1, split.upperId);
					this.getOwner().removeNode(this.childIds[index]);
					this.childIds[index] = split.lowerId;
					// True tells the parent that this layer gained a child, so the parent checks
					// its size and then stores or splits it.
					return true;
				}
				this.getOwner().storeNode(this.childIds[index], child);
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159,
			108,
			162,
			105,
			101,
			135,
			134,
			105,
			106,
			100,
			149
		})]
		[Signature("(Ljava/lang/Object;Ljava/lang/Comparable<*>;)Z")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override bool remove(object obj, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] System.IComparable c)
		{
			int index = indexOf(c);
			if (index >= 0)
			{
				index++;
			}
			else
			{
				index = -index - 1;
			}
			AbstractBasicLayer child = this.getChild(index);
			if (child.remove(obj, c))
			{
				this.getOwner().storeNode(this.childIds[index], child);
			}
			// Returns false in every case, so a caller never stores or resizes this layer after a
			// removal.
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159,
			103,
			130,
			101,
			120,
			3,
			232,
			69
		})]
		[Signature("(IILjava/lang/Object;Lcom/solrivik/search/command/SearchCondition;Lcom/solrivik/search/index/SearchResultHolder<**>;Ljava/lang/String;Ljava/lang/String;)Z")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override bool searchRange(int i1, int i2, object obj, cytanor.search.command.SearchCondition sc, SearchResultHolder srh, string str1, string str2)
		{
			// Visits children i1 to i2-1 in order and stops at the first search that returns
			// false. An empty range gives true.
			while (i1 < i2)
			{
				if (!this.getChild(i1).search(obj, sc, srh, str1, str2))
				{
					return false;
				}
				i1++;
			}
			return true;
		}

		[LineNumberTable(new byte[]
		{
			159,
			100,
			162,
			109,
			114,
			3,
			231,
			69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override bool search(SearchResultHolder srh, string str, cytanor.search.command.SearchCondition sc)
		{
			for (int i = 0; i < this.childIds.Length; i++)
			{
				if (!this.getChild(i).search(srh, str, sc))
				{
					return false;
				}
			}
			return true;
		}

		[LineNumberTable(184)]
		internal override int size()
		{
			// Counts children, not keys. add compares this count with MAX_ENTRIES when this layer
			// is a child.
			return this.childIds.Length;
		}

		[LineNumberTable(new byte[]
		{
			159,
			94,
			66,
			103,
			139,
			127,
			15,
			114,
			127,
			12,
			112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override LayerSplit split()
		{
			LayerSplit result = new LayerSplit();
			// With 5 children and 4 keys, half is 2. The lower layer takes children 0-1 and the
			// upper takes 2-4. Key 1, which lies between children 1 and 2, becomes the separator
			// for the parent.
			int half = this.childIds.Length / 2;
			result.lower = new BranchLayer(this.getOwner(), this.getEntries(0, half - 1), (java.lang.Integer[])java.util.Arrays.copyOfRange(this.childIds, 0, half));
			object[] array = this.getEntries(half, this.childIds.Length - 1);
			result.upper = new BranchLayer(this.getOwner(), array, (java.lang.Integer[])java.util.Arrays.copyOfRange(this.childIds, half, this.childIds.Length));
			result.separatorKey = this.getEntry(half - 1);
			return result;
		}

		[HideFromJava]
		static BranchLayer()
		{
			// Runs AbstractBasicLayer's static initializer first, so its static values such as
			// MAX_ENTRIES are set.
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AbstractBasicLayer).TypeHandle);
		}
	}
}
