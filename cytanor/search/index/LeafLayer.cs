/*
 * Stores one leaf of a sorted index, where the keys kept by the base layer map by position to the
 * values array. A key with one id stores the bare id, and a key with more stores an IdSet. add and
 * remove locate the key through indexOf and insert or remove at the same index in both keys and
 * values, so the two stay aligned. write wraps every entry in an IdSet and the stream constructor
 * unwraps single-id sets, so a saved leaf loads back into the same shape. search and searchRange
 * feed each entry's ids to a SearchResultHolder and stop as soon as the holder's add returns
 * false.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;

namespace cytanor.search.index
{
	/// <summary>
	/// Node that maps sorted keys to ids. values[i] belongs to key i and holds either a single id
	/// or an IdSet that collects several ids.
	/// </summary>
	internal class LeafLayer : AbstractBasicLayer
	{
		/// <summary>
		/// An empty leaf starts with no keys and no values.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 134, 98, 117 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LeafLayer()
			: this(new object[0], new object[0])
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 116, 66, 105, 101, 102, 105, 116, 
			131, 106, 116, 144, 103, 105, 105, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override bool add(object id, [DynamicAnnotation(new object[]
		{
			(byte)64, 
			"Ljavax/annotation/Nonnull;"
		})] System.IComparable key)
		{
			int index = indexOf(key);
			if (index < 0)
			{
				// A negative index is treated as -(insertion point)-1, so for -3 the new key and
				// its id go in at position 2.
				int insertAt = -index - 1;
				// The key and its id are inserted at the same position so values[i] stays paired
				// with key i.
				insertEntry(insertAt, key);
				values = AbstractBasicLayer.insertAt(values, insertAt, id);
				return true;
			}
			object existing = values[index];
			if (existing.GetType() == typeof(IdSet))
			{
				// Returns whatever IdSet.add reports for the id.
				return ((IdSet)existing).add(id);
			}
			// The second id for a key turns the single stored id into an IdSet holding both.
			IdSet ids = new IdSet();
			ids.add(existing);
			ids.add(id);
			values[index] = ids;
			return true;
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 98, 141, 159, 24, 120, 106, 
			112, 26, 201
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		internal LeafLayer(global::cytanor.lib.json.Bon bon, global::java.io.InputStream input, global::java.lang.Class elementClass, global::java.lang.Class keyClass)
			: base(bon, input, keyClass)
		{
			// The stored form is read as a List of IdSet whose element type is elementClass,
			// matching what write produced.
			List stored = (List)bon.fromBinary(input, new global::cytanor.lib.json.JsonParameterizedType(global::ikvm.@internal.ClassLiteral<List>.Value, new global::java.lang.reflect.Type[]
			{
				new global::cytanor.lib.json.JsonParameterizedType(global::ikvm.@internal.ClassLiteral<IdSet>.Value, new global::java.lang.reflect.Type[] { elementClass })
			}), null, null);
			// values gets one slot per stored set, in stored order.
			values = new object[stored.size()];
			for (int index = 0; index < values.Length; index++)
			{
				IdSet ids = (IdSet)stored.get(index);
				// An IdSet with exactly one id is unwrapped back to the bare id, restoring the
				// in-memory form.
				values[index] = ids.size() != 1 ? ids : ids.firstId();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 132, 162, 106, 104 })]
		internal LeafLayer(
			[DynamicAnnotation(new object[]
			{
				(byte)64, 
				"Ljavax/annotation/Nonnull;"
			})] object[] keys, 
			[DynamicAnnotation(new object[]
			{
				(byte)64, 
				"Ljavax/annotation/Nonnull;"
			})] object[] entries)
			: base(keys)
		{
			// entries is kept as given, without copying, and must line up index by index with
			// keys.
			values = entries;
		}

		[LineNumberTable(new byte[]
		{
			159, 98, 65, 67, 103, 116, 99, 126, 
			101, 18, 233, 69, 131, 177
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool addValues(SearchResultHolder holder, object value, bool equals, string tag, string token, global::cytanor.search.command.SearchCondition condition)
		{
			// A null value adds nothing and counts as success.
			if (value != null)
			{
				if (value.GetType() == typeof(IdSet))
				{
					bool result = true;
					// Null ids are skipped, and every other id is still offered after the holder
					// rejects one; the result is false if any add returned false.
					object[] ids = ((IdSet)value).toIdArray();
					for (int index = 0; index < ids.Length; index++)
					{
						object id = ids[index];
						if (id != null)
						{
							result &= holder.add(id, equals, tag, token, condition);
						}
					}
					return result;
				}
				return holder.add(value, equals, tag, token, condition);
			}
			return true;
		}

		[LineNumberTable(73)]
		internal override bool isInnerLayer()
		{
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159, 122, 98, 137, 104, 105, 104, 101, 
			116, 135, 104, 106, 230, 57, 231, 75, 
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		internal override void write(global::cytanor.lib.json.Bon bon, global::java.io.OutputStream output)
		{
			// The base layer is written first, and the stream constructor reads in the same order:
			// base data, then the list of IdSets.
			base.write(bon, output);
			// Every entry is wrapped in an IdSet on save, so the stored list has one uniform element
			// type for loading.
			object[] stored = new object[values.Length];
			for (int index = 0; index < stored.Length; index++)
			{
				object value = values[index];
				if (value.GetType() == typeof(IdSet))
				{
					stored[index] = value;
				}
				else
				{
					IdSet ids = new IdSet();
					ids.add(value);
					stored[index] = ids;
				}
			}
			bon.toBinary(stored, output);
		}

		[LineNumberTable(new byte[]
		{
			159, 110, 98, 105, 104, 106, 116, 104, 
			105, 106, 131, 104, 115, 108, 104, 147, 
			131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override bool remove(object id, [DynamicAnnotation(new object[]
		{
			(byte)64, 
			"Ljavax/annotation/Nullable;"
		})] System.IComparable key)
		{
			int index = indexOf(key);
			if (index >= 0)
			{
				object value = values[index];
				// For a set the id is removed, and the whole entry goes only when the set has
				// become empty.
				if (value.GetType() == typeof(IdSet))
				{
					IdSet ids = (IdSet)value;
					ids.remove(id);
					if (ids.size() > 0)
					{
						return true;
					}
					removeEntry(index);
					values = AbstractBasicLayer.removeAt(values, index);
				}
				else if (value.Equals(id))
				{
					// A bare value is removed only when it equals id.
					removeEntry(index);
					values = AbstractBasicLayer.removeAt(values, index);
				}
				// true means the key was present, even if id was not stored under it; false means
				// the key was missing.
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(IILjava/lang/Object;Lcom/solrivik/search/command/SearchCondition;Lcom/solrivik/search/index/SearchResultHolder<**>;Ljava/lang/String;Ljava/lang/String;)Z")]
		[LineNumberTable(new byte[]
		{
			159, 104, 162, 101, 111, 121, 227, 61, 
			232, 70
		})]
		internal override bool searchRange(int from, int to, object key, global::cytanor.search.command.SearchCondition condition, SearchResultHolder holder, string tag, string token)
		{
			// from is inclusive and to is exclusive; equals marks entries whose key matches key
			// exactly, and Objects.equals also covers a null key.
			for (; from < to; from++)
			{
				bool equals = Objects.equals(getEntry(from), key);
				if (!addValues(holder, values[from], equals, tag, token, condition))
				{
					return false;
				}
			}
			return true;
		}

		[LineNumberTable(new byte[]
		{
			159, 93, 98, 109, 105, 127, 10, 227, 
			61, 231, 70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override bool search(SearchResultHolder holder, string tag, global::cytanor.search.command.SearchCondition condition)
		{
			for (int index = 0; index < values.Length; index++)
			{
				object key = getEntry(index);
				// Entries whose key is null or the empty string are skipped; every other entry is
				// reported as an exact match with an empty token.
				if (key != null && !"".Equals(key) && !addValues(holder, values[index], true, tag, "", condition))
				{
					return false;
				}
			}
			return true;
		}

		[LineNumberTable(211)]
		internal override int size()
		{
			return values.Length;
		}

		[LineNumberTable(new byte[]
		{
			159, 88, 162, 103, 107, 127, 2, 112, 
			127, 1, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override LayerSplit split()
		{
			LayerSplit split = new LayerSplit();
			// With 5 values middle is 2: the lower leaf gets entries 0 and 1, the upper gets 2 to
			// 4, and the upper leaf's first key becomes the separator.
			int middle = values.Length / 2;
			split.lower = new LeafLayer(getEntries(0, middle), Arrays.copyOfRange(values, 0, middle));
			object[] upperKeys = getEntries(middle, values.Length);
			split.upper = new LeafLayer(upperKeys, Arrays.copyOfRange(values, middle, values.Length));
			split.separatorKey = upperKeys[0];
			return split;
		}

		[LineNumberTable(234)]
		internal virtual object getValue(int index)
		{
			return values[index];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ensureInitialized()
		{
		}

		[HideFromJava]
		static LeafLayer()
		{
			// Runs the base class static constructor before this class is used.
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AbstractBasicLayer).TypeHandle);
		}

		/// <summary>
		/// Parallel to the base layer's keys: one entry per key, either a bare id or an IdSet.
		/// </summary>
		[DynamicAnnotation(new object[]
		{
			(byte)64, 
			"Ljavax/annotation/Nonnull;"
		})]
		private object[] values;
	}
}
