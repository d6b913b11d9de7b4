/*
 * Holds one node of a sorted index tree: an entries array kept in order with nulls last, which
 * subclasses extend as inner layers with children or as leaf layers with values. Key lookups go
 * through indexOf, whose binary search yields a slot or an encoded insertion point. search turns a
 * condition's operator into a half-open range of slots and hands it to the subclass's searchRange.
 * EntryIterator walks the tree depth first with a stack of Cursors, one per layer on the current
 * path, and yields keys or values from leaves. insertAt and removeAt replace the entries array
 * with a new copy, and write and the stream constructor store and load that array through Bon.
 */
using System.Runtime.CompilerServices;
using cytanor.lib.json;
using cytanor.search.command;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.lang.reflect;
using java.util;
using java.util.function;

namespace cytanor.search.index
{
	[SourceFile("SourceFile")]
	internal abstract class AbstractBasicLayer : Object
	{
		/// <summary>
		/// Position over one layer's slots that moves one step on each next call and returns -1
		/// once it passes limit. index starts one step before the first slot it returns, and limit
		/// is exclusive in both directions.
		/// </summary>
		internal class Cursor : Object
		{
			private AbstractBasicLayer layer;

			private int index;

			private int limit;

			[LineNumberTable(new byte[]
			{
				158, 254, 161, 67, 105, 104,
				100, 104, 143, 109, 136
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal Cursor(AbstractBasicLayer layer, bool forward)
			{
				this.layer = layer;
				// Full traversal: forward starts before slot 0 and stops at size(); backward
				// starts at size() and stops at -1. For size() 3, forward yields 0,1,2 and
				// backward yields 2,1,0.
				if (forward)
				{
					index = -1;
					limit = layer.size();
				}
				else
				{
					index = layer.size();
					limit = -1;
				}
			}

			[LineNumberTable(new byte[]
			{
				158, 249, 66, 105, 104, 106,
				104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal Cursor(AbstractBasicLayer layer, int from, int to)
			{
				this.layer = layer;
				// Covers from..to-1 going forward, or from-2 down to to+1 going backward
				// (next(false)).
				index = from - 1;
				limit = to;
			}

			[LineNumberTable(new byte[]
			{
				158, 246, 65, 67, 100, 124,
				163, 124, 163
			})]
			internal virtual int next(bool forward)
			{
				// Steps first and checks afterwards, so the starting index set by a constructor is
				// never itself returned.
				if (forward)
				{
					index++;
					if (index < limit)
					{
						return index;
					}
					return -1;
				}
				index--;
				if (index <= limit)
				{
					return -1;
				}
				return index;
			}

			/// <summary>
			/// Static accessor for the private layer field, used by EntryIterator.hasNext to find
			/// which layer the top cursor walks.
			/// </summary>
			[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
			[LineNumberTable(569)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static AbstractBasicLayer getLayer(Cursor cursor)
			{
				return cursor.layer;
			}
		}

		/// <summary>
		/// Depth-first iterator over the tree below one layer. stack holds one Cursor per layer on
		/// the current path with the deepest on top; when a cursor runs out it is popped and its
		/// parent resumes. The next element is computed ahead into nextEntry and flagged by
		/// hasNextEntry, so repeated hasNext calls don't advance.
		/// </summary>
		internal class EntryIterator : Object, Iterator
		{
			[Modifiers(Modifiers.Final | Modifiers.Private)]
			[Signature("Ljava/util/ArrayDeque<Lcom/solrivik/search/index/a$b;>;")]
			private ArrayDeque stack;

			[Modifiers(Modifiers.Final | Modifiers.Private)]
			private bool forward;

			[Modifiers(Modifiers.Final | Modifiers.Private)]
			private bool keys;

			/// <summary>
			/// Consulted only in keys mode through matches; value iteration does not apply it.
			/// </summary>
			[Modifiers(Modifiers.Final | Modifiers.Private)]
			[Signature("Ljava/util/function/Predicate<Ljava/lang/Object;>;")]
			private Predicate filter;

			private bool hasNextEntry;

			private object nextEntry;

			/// <summary>
			/// Items of an IdSet value still to be returned, read from pendingIndex on; null while
			/// no IdSet is being expanded.
			/// </summary>
			private object[] pending;

			private int pendingIndex;

			/// <summary>
			/// Key that narrows the cursor of every layer entered; null means the whole tree is
			/// walked.
			/// </summary>
			[Signature("Ljava/lang/Comparable<*>;")]
			private System.IComparable start;

			[LineNumberTable(new byte[]
			{
				159, 35, 161, 69, 233, 47, 236,
				82, 104, 104, 101, 127, 4, 169, 115,
				105
			})]
			[Signature("(Lcom/solrivik/search/index/a;ZZLjava/lang/Comparable<*>;Ljava/util/function/Predicate<Ljava/lang/Object;>;)V")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal EntryIterator(AbstractBasicLayer layer, bool forward, bool keys, System.IComparable start, Predicate filter)
			{
				stack = new ArrayDeque();
				this.forward = forward;
				this.keys = keys;
				// A null or empty-string start leaves this field null, so the iterator covers
				// every entry.
				if (start != null)
				{
					if ((object)start.GetType() != typeof(string) || !String.instancehelper_isEmpty((string)(object)start))
					{
						this.start = start;
					}
				}
				// forward and start must already be assigned here, since createCursor reads both
				// to build the root cursor.
				stack.push(createCursor(layer));
				this.filter = filter;
			}

			[LineNumberTable(new byte[]
			{
				159, 7, 98, 104, 112, 127, 2,
				105, 104, 162, 104
			})]
			private void nextPending()
			{
				// Skips null items up to the next non-null one and sets hasNextEntry. When the
				// array runs out it clears pending and leaves hasNextEntry unchanged, which is
				// false on every call path in this class.
				nextEntry = null;
				while (pendingIndex < pending.Length)
				{
					nextEntry = pending[pendingIndex++];
					if (nextEntry != null)
					{
						hasNextEntry = true;
						return;
					}
				}
				pending = null;
			}

			[LineNumberTable(new byte[]
			{
				159, 11, 98, 105, 144, 110, 101,
				134, 127, 17
			})]
			[Signature("(Lcom/solrivik/search/index/a;)Lcom/solrivik/search/index/a$b;")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private Cursor createCursor(AbstractBasicLayer layer)
			{
				// Called for the root and again for each child entered, so start narrows every
				// level in the same way.
				if (start == null)
				{
					return new Cursor(layer, forward);
				}
				int index = layer.indexOf(start);
				// A negative binarySearch result encodes -(insertion point)-1; for example -3
				// becomes 2.
				if (index < 0)
				{
					index = -index - 1;
				}
				// A string start is treated as a prefix that runs up to prefixEnd. Any other start
				// spans only the single slot index, so one slot per layer is visited.
				int end = ((object)start.GetType() != typeof(string)) ? (index + 1) : AbstractBasicLayer.accessPrefixEnd(layer, (string)(object)start);
				// A backward range cursor starts at end and stops below index.
				return forward ? new Cursor(layer, index, end) : new Cursor(layer, end + 1, index - 1);
			}

			[LineNumberTable(new byte[]
			{
				159, 16, 98, 116, 109, 113, 116,
				3, 231, 69, 99, 144
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool matches(object value)
			{
				// For a value of type IdSet, it matches if any non-null item passes the filter.
				if ((object)value.GetType() == typeof(IdSet))
				{
					// toIdArray may hold nulls, which are skipped rather than passed to filter.
					object[] items = ((IdSet)value).toIdArray();
					int count = items.Length;
					for (int i = 0; i < count; i++)
					{
						object item = items[i];
						if (item != null && filter.test(item))
						{
							return true;
						}
					}
				}
				else
				{
					return filter.test(value);
				}
				return false;
			}

			[LineNumberTable(new byte[]
			{
				159, 31, 98, 105, 131, 105, 103,
				105, 227, 70, 114, 100, 165, 104,
				110, 101, 127, 16, 134, 105, 111,
				107, 127, 15, 134, 105, 117, 159,
				22, 166, 115, 121, 119, 104, 103,
				127, 7, 198, 159, 17, 131
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool hasNext()
			{
				// A value found by an earlier hasNext call is kept until next consumes it.
				if (hasNextEntry)
				{
					return true;
				}
				// Finishes expanding the current IdSet before taking another step through the
				// tree.
				if (pending != null)
				{
					nextPending();
					if (hasNextEntry)
					{
						return true;
					}
				}
				while (true)
				{
					try
					{
						// peek returns null only once the root cursor has been popped, which ends
						// the iteration.
						Cursor cursor = (Cursor)stack.peek();
						if (cursor == null)
						{
							return false;
						}
						AbstractBasicLayer layer = Cursor.getLayer(cursor);
						int index = cursor.next(forward);
						// This layer is exhausted; popping it lets the loop resume the parent
						// cursor at its next child.
						if (index < 0)
						{
							stack.pop();
							continue;
						}
						// Inner layer: descends by pushing a cursor for the child at index, built
						// with the same start, before anything is read.
						if (layer.isInnerLayer())
						{
							stack.push(createCursor(((BranchLayer)layer).getChild(index)));
							continue;
						}
						// Keys mode yields the leaf's key at index but decides on its value,
						// skipping keys whose value fails filter.
						if (keys)
						{
							if (!matches(((LeafLayer)layer).getValue(index)))
							{
								continue;
							}
							nextEntry = layer.getEntry(index);
						}
						else
						{
							nextEntry = ((LeafLayer)layer).getValue(index);
							// A value of type IdSet is expanded, and its non-null items are returned
							// one by one through pending. If it has no non-null items, it is
							// skipped.
							if ((object)nextEntry.GetType() == typeof(IdSet))
							{
								pending = ((IdSet)nextEntry).toIdArray();
								pendingIndex = 0;
								nextPending();
								if (!hasNextEntry)
								{
									continue;
								}
							}
						}
						hasNextEntry = true;
						return true;
					}
					catch (System.Exception ex)
					{
						// An ArrayIndexOutOfBoundsException raised during a step is swallowed and
						// the loop takes the next step; any other exception is rethrown.
						if (ByteCodeHelper.MapException<ArrayIndexOutOfBoundsException>(ex, ByteCodeHelper.MapFlags.None) == null)
						{
							throw;
						}
					}
				}
			}

			[LineNumberTable(new byte[]
			{
				159, 4, 162, 113, 104, 104, 104,
				131
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual object next()
			{
				// Uses the cached entry if hasNext already found one, otherwise computes it.
				// Clearing both fields afterwards makes the following hasNext search again, and
				// NoSuchElementException is thrown once the walk is done.
				if (hasNextEntry || hasNext())
				{
					object result = nextEntry;
					nextEntry = null;
					hasNextEntry = false;
					return result;
				}
				throw new NoSuchElementException();
			}

			[HideFromJava]
			public virtual void remove()
			{
				Iterator.__nac35fe882b61d97940b80ac3(this);
			}

			[HideFromJava]
			public virtual void forEachRemaining(Consumer action)
			{
				Iterator.__n8279145ba2c93ffdad0b098d(this, action);
			}
		}

		/// <summary>
		/// Maps each SearchTermOperator ordinal to a case number from 1 to 10 for the switch in
		/// search. An ordinal not set here stays 0 and reaches that switch's default branch, which
		/// throws IllegalStateException.
		/// </summary>
		internal class OperatorSwitch : Object
		{
			[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			internal static int[] operatorCases;

			[LineNumberTable(186)]
			static OperatorSwitch()
			{
				operatorCases = new int[SearchCondition.SearchTermOperator.values().Length];
				// Each assignment has its own try, so a constant that fails with NoSuchFieldError
				// leaves only its own slot at 0 while the others are still filled.
				try
				{
					operatorCases[SearchCondition.SearchTermOperator.StartsWith.ordinal()] = 1;
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					operatorCases[SearchCondition.SearchTermOperator.Equals.ordinal()] = 2;
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					operatorCases[SearchCondition.SearchTermOperator.KeyEquals.ordinal()] = 3;
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					operatorCases[SearchCondition.SearchTermOperator.Contains.ordinal()] = 4;
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					operatorCases[SearchCondition.SearchTermOperator.GE.ordinal()] = 5;
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					operatorCases[SearchCondition.SearchTermOperator.GT.ordinal()] = 6;
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					operatorCases[SearchCondition.SearchTermOperator.LT.ordinal()] = 7;
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					operatorCases[SearchCondition.SearchTermOperator.LE.ordinal()] = 8;
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					operatorCases[SearchCondition.SearchTermOperator.BETWEEN.ordinal()] = 9;
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					operatorCases[SearchCondition.SearchTermOperator.NOT_BETWEEN.ordinal()] = 10;
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Natural order with null after every non-null value. entries must stay sorted by it for
		/// the binary search in indexOf to hold, and its non-null entries must be comparable with
		/// each other.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/Comparator<Ljava/lang/Object;>;")]
		private static Comparator comparator;

		/// <summary>
		/// Sorted keys of this layer. Never resized in place: insertEntry and removeEntry assign a
		/// new array, so a reference to the old array keeps the old contents.
		/// </summary>
		private object[] entries;

		internal const int MAX_ENTRIES = 511;

		[Signature("(Ljava/lang/Object;Ljava/lang/Comparable<*>;)Z")]
		internal abstract bool add(object key, System.IComparable value);

		[Signature("(Lcom/solrivik/search/index/SearchResultHolder<**>;Ljava/lang/String;Lcom/solrivik/search/command/SearchCondition;)Z")]
		internal abstract bool search(SearchResultHolder holder, string name, SearchCondition condition);

		internal abstract int size();

		[Signature("(Ljava/lang/Object;Ljava/lang/Comparable<*>;)Z")]
		internal abstract bool remove(object key, System.IComparable value);

		internal abstract LayerSplit split();

		internal abstract bool isInnerLayer();

		/// <summary>
		/// Subclass hook given the half-open slot range from..to; a false result makes
		/// searchContains stop and return false.
		/// </summary>
		[Signature("(IILjava/lang/Object;Lcom/solrivik/search/command/SearchCondition;Lcom/solrivik/search/index/SearchResultHolder<**>;Ljava/lang/String;Ljava/lang/String;)Z")]
		internal abstract bool searchRange(int from, int to, object value, SearchCondition condition, SearchResultHolder holder, string name, string secondaryName);

		[LineNumberTable(new byte[]
		{
			159, 125, 130, 112
		})]
		[Throws(new string[] { "java.io.IOException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void write(Bon bon, OutputStream output)
		{
			bon.toBinary(entries, output);
		}

		[LineNumberTable(new byte[]
		{
			159, 96, 130, 159, 39, 116, 105,
			101, 99, 147, 102, 142, 230, 69, 105,
			101, 112, 138, 105, 102, 138, 165, 134,
			116, 150, 101, 134, 106, 102, 134, 135,
			104, 134, 106, 102, 136, 135, 104, 134,
			106, 99, 102, 137, 103, 108, 234, 69,
			106, 99, 102, 139, 103, 108, 234, 69,
			110, 109, 102, 134, 135, 109, 102, 139,
			103, 108, 234, 69, 110, 109, 102, 135,
			104, 105, 167, 109, 102, 136, 135, 114,
			104, 163, 159, 12
		})]
		[Signature("(Ljava/lang/Object;Lcom/solrivik/search/command/SearchCondition;Lcom/solrivik/search/index/SearchResultHolder<**>;Ljava/lang/String;Ljava/lang/String;)Z")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool search(object value, SearchCondition condition, SearchResultHolder holder, string name, string secondaryName)
		{
			// Computes from and to, then passes them to searchRange. indexOf gives pos >= 0 on an
			// exact match or -(insertion point)-1 otherwise; several cases add 1 when this is an
			// inner layer.
			int from;
			int to;
			int operatorCase = OperatorSwitch.operatorCases[condition.getOperator().ordinal()];
			switch (operatorCase)
			{
				default:
				{
					string message = new StringBuilder().append("Unknown operator: ").append(condition.getOperator())
						.toString();
					throw new IllegalStateException(message);
				}

				case 1:
				case 2:
				case 3:
				{
					int pos = indexOf(value);
					// StartsWith on a string runs from the first key at or after the prefix up to
					// prefixEnd; leaf keys [ab, abc, abz, b] with prefix abc give 1..2. A
					// non-string StartsWith is handled like equality below.
					if (operatorCase == 1 && (object)value.GetType() == typeof(string))
					{
						if (pos >= 0)
						{
							from = pos;
							to = prefixEnd((string)value);
						}
						else
						{
							from = -pos - 1;
							to = prefixEnd((string)value);
						}
					}
					else if (pos >= 0)
					{
						// Exact match: a leaf takes that slot, an inner layer the slot after it.
						// With keys [10,20,30] and value 20, a leaf gets 1..2 and an inner layer
						// 2..3.
						from = ((!isInnerLayer()) ? pos : (pos + 1));
						to = from + 1;
					}
					else if (isInnerLayer())
					{
						from = -pos - 1;
						to = from + 1;
					}
					else
					{
						from = (to = 0);
					}
					break;
				}

				case 4:
				{
					// Contains is answered only for a string value; any other value yields the
					// empty range 0..0.
					if ((object)value.GetType() == typeof(string))
					{
						return searchContains((string)value, condition, holder, name, secondaryName);
					}
					from = (to = 0);
					break;
				}

				case 5:
				{
					// Keys at or above value, up to size(): over [10,20,30], value 20 starts at 1
					// and 25 at 2.
					int pos = indexOf(value);
					from = (pos < 0) ? (-pos - 1) : pos;
					to = size();
					break;
				}

				case 6:
				{
					// Keys above value: an exact match skips its own slot, so 20 starts at 2, and
					// 25 also starts at 2.
					int pos = indexOf(value);
					from = (pos >= 0) ? (pos + 1) : (-pos - 1);
					to = size();
					break;
				}

				case 7:
				{
					// Keys below value: a match at pos ends just before it; without a match an
					// inner layer reaches one slot further. Over [10,20,30], value 25 gives to 2
					// in a leaf and 3 in an inner layer.
					int pos = indexOf(value);
					from = 0;
					if (pos >= 0)
					{
						to = pos;
					}
					else
					{
						to = -pos - 1;
						if (isInnerLayer())
						{
							to++;
						}
					}
					break;
				}

				case 8:
				{
					// Like LT, but an exact match includes its own slot, so 20 over [10,20,30]
					// gives 0..2.
					int pos = indexOf(value);
					from = 0;
					if (pos >= 0)
					{
						to = pos + 1;
					}
					else
					{
						to = -pos - 1;
						if (isInnerLayer())
						{
							to++;
						}
					}
					break;
				}

				case 9:
				{
					// value holds the two bounds as an array; the lower end is found as for GE and
					// the upper as for LE, so both bounds count. Bounds 15 and 20 over leaf
					// [10,20,30] give 1..2.
					object[] bounds = (object[])value;
					int lower = indexOf(bounds[0]);
					if (lower >= 0)
					{
						from = lower;
					}
					else
					{
						from = -lower - 1;
					}
					int upper = indexOf(bounds[1]);
					if (upper >= 0)
					{
						to = upper + 1;
					}
					else
					{
						to = -upper - 1;
						if (isInnerLayer())
						{
							to++;
						}
					}
					break;
				}

				case 10:
				{
					// Two ranges: below the lower bound, found as for LT and searched here with
					// its result ignored, then above the upper bound, found as for GT and searched
					// by the final call whose result is returned. Bounds 15 and 20 over leaf
					// [10,20,30] search 0..1, then 2..3.
					object[] bounds = (object[])value;
					int lower = indexOf(bounds[0]);
					int lowerEnd;
					if (lower >= 0)
					{
						lowerEnd = lower;
					}
					else
					{
						lowerEnd = -lower - 1;
						if (isInnerLayer())
						{
							lowerEnd++;
						}
					}
					int upper = indexOf(bounds[1]);
					if (upper >= 0)
					{
						from = upper + 1;
					}
					else
					{
						from = -upper - 1;
					}
					searchRange(0, lowerEnd, value, condition, holder, name, secondaryName);
					to = size();
					break;
				}
			}
			return searchRange(from, to, value, condition, holder, name, secondaryName);
		}

		[LineNumberTable(new byte[]
		{
			159, 109, 97, 69
		})]
		[Signature("(ZZLjava/lang/Comparable<*>;Ljava/util/function/Predicate<Ljava/lang/Object;>;)Ljava/util/Iterator;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual Iterator iterator(bool forward, bool keys, System.IComparable start, Predicate filter)
		{
			return new EntryIterator(this, forward, keys, start, filter);
		}

		/// <summary>
		/// Binary search with comparator: returns the key's slot, or -(insertion point)-1 if it is
		/// absent, so over [10,20,30] key 20 gives 1 and key 25 gives -3.
		/// </summary>
		[LineNumberTable(151)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int indexOf(object key)
		{
			return Arrays.binarySearch(entries, key, comparator);
		}

		/// <summary>
		/// Raises the prefix's last character by one to get a bound above every string with that
		/// prefix (abc becomes abd) and finds where the bound falls. A leaf returns the first slot
		/// not below it, an inner layer one more; over [ab, abc, abz, b], abd would insert at 2,
		/// giving 2 or 3.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 57, 162, 127, 23, 105, 101,
			144
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int prefixEnd(string prefix)
		{
			string upperBound = new StringBuilder().append(String.instancehelper_substring(prefix, 0, String.instancehelper_length(prefix) - 1)).append((char)(String.instancehelper_charAt(prefix, String.instancehelper_length(prefix) - 1) + 1))
				.toString();
			int pos = indexOf(upperBound);
			if (pos >= 0)
			{
				return (!isInnerLayer()) ? pos : (pos + 1);
			}
			return (!isInnerLayer()) ? (-pos - 1) : (-pos);
		}

		[LineNumberTable(new byte[]
		{
			159, 63, 162, 105, 152, 112, 106,
			119, 127, 0, 116, 227, 59, 234, 75
		})]
		[Signature("(Ljava/lang/String;Lcom/solrivik/search/command/SearchCondition;Lcom/solrivik/search/index/SearchResultHolder<**>;Ljava/lang/String;Ljava/lang/String;)Z")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool searchContains(string text, SearchCondition condition, SearchResultHolder holder, string name, string secondaryName)
		{
			// Substring matching can't use the sort order. An inner layer passes its whole range
			// 0..size() to searchRange, while a leaf tests each non-null string entry with
			// contains and searches just the slot of each match.
			if (isInnerLayer())
			{
				return searchRange(0, size(), text, condition, holder, name, secondaryName);
			}
			for (int i = 0; i < entries.Length; i++)
			{
				object entry = entries[i];
				if (entry != null && (object)entry.GetType() == typeof(string))
				{
					string entryText = (string)entry;
					object searched = text;
					// Stops at the first searchRange that returns false and reports false;
					// otherwise returns true, including when nothing matched.
					if (String.instancehelper_contains(entryText, CharSequence.Cast(searched)) && !searchRange(i, i + 1, text, condition, holder, name, secondaryName))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// New array one shorter without the element at index, made with the source's own component
		/// type so a String[] stays a String[]. index must be within 0..Length-1; [a,b,c] with
		/// index 1 gives [a,c].
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 41, 66, 127, 1, 107, 112
		})]
		[Signature("<T:Ljava/lang/Object;>([TT;I)[TT;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object[] removeAt(object[] source, int index)
		{
			object[] array = (object[])Array.newInstance(Object.instancehelper_getClass(source).getComponentType(), source.Length - 1);
			ByteCodeHelper.arraycopy(source, 0, array, 0, index);
			ByteCodeHelper.arraycopy(source, index + 1, array, index, array.Length - index);
			return array;
		}

		/// <summary>
		/// New array one longer with value at index and later elements shifted right, keeping the
		/// source's component type. index may run from 0 to Length, where Length appends; [a,c]
		/// with index 1 and b gives [a,b,c].
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 46, 162, 127, 1, 107, 112,
			101
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<T:Ljava/lang/Object;>([TT;ITT;)[TT;")]
		internal static object[] insertAt(object[] source, int index, object value)
		{
			object[] array = (object[])Array.newInstance(Object.instancehelper_getClass(source).getComponentType(), source.Length + 1);
			ByteCodeHelper.arraycopy(source, 0, array, 0, index);
			ByteCodeHelper.arraycopy(source, index, array, index + 1, source.Length - index);
			array[index] = value;
			return array;
		}

		[LineNumberTable(new byte[]
		{
			159, 133, 162, 105, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal AbstractBasicLayer(object[] entries)
		{
			this.entries = entries;
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 162, 105, 124, 114
		})]
		[Throws(new string[] { "java.io.IOException" })]
		[Signature("(Lcom/solrivik/lib/json/Bon;Ljava/io/InputStream;Ljava/lang/Class<*>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal AbstractBasicLayer(Bon bon, InputStream input, Class type)
		{
			// A zero-length array of type is created only to get its array class, so Bon reads the
			// stream as an array of that element type; a null result raises NullPointerException
			// through requireNonNull.
			object[] loaded =
				(object[])bon.fromBinary(input, Object.instancehelper_getClass(Array.newInstance(type, 0)), null, null);
			entries = (object[])Objects.requireNonNull(loaded);
		}

		[LineNumberTable(new byte[]
		{
			159, 102, 98, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void insertEntry(int index, object key)
		{
			// No order check is made here; entries stays searchable only if index keeps it sorted
			// by comparator.
			entries = insertAt(entries, index, key);
		}

		[LineNumberTable(new byte[]
		{
			159, 100, 130, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void removeEntry(int index)
		{
			entries = removeAt(entries, index);
		}

		[LineNumberTable(362)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual object[] getEntries(int from, int to)
		{
			// Returns a copy of slots from..to-1, so changes to the result don't reach entries.
			return Arrays.copyOfRange(entries, from, to);
		}

		[LineNumberTable(373)]
		internal virtual object getEntry(int index)
		{
			return entries[index];
		}

		/// <summary>
		/// Static accessor that lets EntryIterator.createCursor call the private prefixEnd.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(25)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int accessPrefixEnd(AbstractBasicLayer layer, string prefix)
		{
			return layer.prefixEnd(prefix);
		}

		[LineNumberTable(27)]
		static AbstractBasicLayer()
		{
			comparator = Comparator.nullsLast(Comparator.naturalOrder());
		}
	}
}
