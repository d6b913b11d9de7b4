using System;

using java.io;
using java.lang;
using java.util;
namespace cytanor.lib.list
{

	using Array = java.lang.reflect.Array;

	using Externalizable = java.io.Externalizable;
	using ObjectInput = java.io.ObjectInput;
	using ObjectOutput = java.io.ObjectOutput;

	/// <summary>
	/// Simple lightway map that supports non-negative int as key.
	/// Thread is not synchronized!
	/// </summary>
	[System.Serializable]
	public class IntObjectMap : java.lang.Object, Externalizable
	{
		/// <summary>
		/// Open-addressing table: a slot is free when its value is null, a tombstone when it holds
		/// REMOVED, and used otherwise; keys[] alone never says which.
		/// </summary>
		private const long serialVersionUID = 8881288025391913849L;
		/// <summary>
		/// Sentinel left in a slot after a removal so later probes keep walking past it; every
		/// reader must treat it as absent.
		/// </summary>
		private static object REMOVED;
		internal int[] keys;
		internal int highestKey;
		internal float maxLoad;
		internal int lowestKey;
		internal int count;
		internal object[] values;

		static IntObjectMap()
		{
			REMOVED = new java.lang.Object();
		}


		/// <summary>
		/// Creates a new instance of IntObjectMap
		/// </summary>
		public IntObjectMap():this(15, 0.75f)
		{
		}

		/// <summary>
		/// Creates a new instance of IntObjectMap
		/// </summary>
		/// <param name="initialSize"> the initial size of the tables, must be positive </param>
		/// <param name="maxLoad"> the load factor, between 0.01 and 1.0 </param>
		public IntObjectMap(int initialSize, float maxLoad)
		{
			if(maxLoad < 0.01f || maxLoad > 1f)
			{
				throw new IllegalArgumentException("maxLoad out of range");
			}
			if(initialSize < 1)
			{
				throw new IllegalArgumentException("initial size out of range");
			}

			// Forces the low four bits on, so the table has at least 15 slots and an odd length;
			// 20 becomes 31.
			initialSize |= 0xF;

			keys = new int[initialSize];
			values = new object[initialSize];
			this.maxLoad = maxLoad;
		}

		/// <summary>
		/// Return the value for the key or <code>null</code> if not set.
		/// </summary>
		public object get(int key)
		{
			// lowestKey and highestKey bound every stored key, so keys outside them are rejected
			// without probing.
			if(key < lowestKey || key > highestKey)
			{
				return null;
			}
			// A negative key gives a negative remainder and a negative index, so keys must be
			// non-negative.
			int hash = key % keys.Length;
			int i, pos;

			for(i = 0, pos = hash; i < keys.Length; i++)
			{
				object value = values[pos];
				if(value == null)
				{
					return null;
				}
				else if(keys[pos] == key)
				{
					return value == REMOVED ? null : value;
				}
				pos = (pos + 1) % keys.Length;
			}
			// should never happen if maxLoad is lower than 1.0
			return null;
		}

		/// <summary>
		/// Set (insert or overwrite) the new value.
		/// </summary>
		/// <param name="key"> key must not be negative </param>
		/// <returns> the previous set value. Or <code>null</code> if the key does not exists. </returns>
		public object put(int key, object value)
		{
			if(value == null)
			{
				throw new IllegalArgumentException("null not allowed, use remove");
			}
			// Grows before inserting, so the table never gets full; with 15 slots and load 0.75
			// the sixteenth... the twelfth put triggers a rehash.
			if(count >= (int)(maxLoad * keys.Length))
			{
				rehash();
			}
			int hash = key % keys.Length;
			// The range is widened before the probe, so it may include a key that the probe then
			// only overwrites.
			if(key < lowestKey)
			{
				lowestKey = key;
			}
			if(key > highestKey)
			{
				highestKey = key;
			}
			int i, pos, free = -1;

			for(i = 0, pos = hash; i < keys.Length; i++)
			{
				object current = values[pos];
				// The first tombstone is reused for a new key once the probe finds no live copy.
				if(current == null)
				{
					if(free < 0)
					{
						free = pos;
					}
					break;
				}
				else if(current == REMOVED)
				{
					if(free < 0)
					{
						free = pos;
					}
				}
				else if(keys[pos] == key)
				{
					object old = current;
					values[pos] = value;
					return old;
				}
				pos = (pos + 1) % keys.Length;
			}
			if(free >= 0)
			{
				keys[free] = key;
				values[free] = value;
				count++;
				return null;
			}

			throw new IllegalStateException();
		}

		/// <summary>
		/// Delete the key from the map.
		/// <b>Thread is not synchronized!</b>
		/// </summary>
		/// <param name="key"> key must not be negative </param>
		/// <returns> the previous set value. Or <code>null</code> if the key does not exists. </returns>
		public object remove(int key)
		{
			if(key < lowestKey || key > highestKey)
			{
				return null;
			}
			int i, pos;

			int hash = key % keys.Length;

			for(i = 0, pos = hash; i < keys.Length; i++)
			{
				object value = values[pos];
				if(value == null)
				{
					// stop searching
					return null;
				}
				else if(keys[pos] == key)
				{
					if(value == REMOVED)
					{
						return null;
					}
					int next = (pos + 1) % keys.Length;
					// If the next slot is empty, the chain ends here and the slot can be freed;
					// otherwise a tombstone keeps later keys reachable.
					values[pos] = values[next] != null ? REMOVED : null;
					count--;
					// Only removing a boundary key can shrink the range, and that needs a full
					// scan.
					if(key == lowestKey || key == highestKey)
					{
						updateMinMax();
					}
					return value == REMOVED ? null : value;
				}
				pos = (pos + 1) % keys.Length;
			}
			return null;
		}

		private void updateMinMax()
		{
			if(count == 0)
			{
				// An empty map resets the range to 0..0.
				lowestKey = highestKey = 0;
			}
			else
			{
				bool first = true;
				for(int i = 0; i < keys.Length; i++)
				{
					int key = keys[i];
					object value = values[i];
					if(value != null && value != REMOVED)
					{
						if(first)
						{
							first = false;
							lowestKey = highestKey = key;
						}
						else
						{
							if(key < lowestKey)
							{
								lowestKey = key;
							}
							if(key > highestKey)
							{
								highestKey = key;
							}
						}
					}
				}

			}
		}

		private void putAll(int[] aiKey, object[] aValue)
		{
			for(int i = 0; i < aiKey.Length; i++)
			{
				int key = aiKey[i];
				object value = aValue[i];
				if(value != null && value != REMOVED)
				{
					put(key, value);
				}
			}
		}

		private void rehash()
		{
			int[] oldKeys = keys;
			object[] oldValues = values;
			// The new size is double the old size with the low four bits set, so 15 becomes 31;
			// count is reset because putAll counts again.
			int newSize = keys.Length * 2 | 0xF;
			count = 0;
			keys = new int[newSize];
			values = new object[newSize];
			putAll(oldKeys, oldValues);
		}

	/// <summary>
	/// Returns an array with the same class as c based on values of this map.
	/// Indexes without values will have null.
	/// </summary>
	/// <param name="c"> Class of the array of return value </param>
	/// <returns> array or null if the map is empty. </returns>
	public object[] getArray(Class c, int start)
	{
		return getArray(c, start, maxKey());
	}

	/// <summary>
	/// Returns an array with the same class as c based on values of this map.
	/// Indexes without values will have null.
	/// </summary>
	/// <param name="c"> Class of the array of return value </param>
	/// <returns> array or null if the map is empty. </returns>
	public object[] getArray(Class c, int start, int end)
	{
		if (start > end)
		{
			throw new IllegalArgumentException(start + " > " + end);
		}
		if (isEmpty())
		{
			return null;
		}
		// One array slot per key from start to end inclusive; missing keys stay null, so a wide
		// key range gives a large array.
		int size = end - start + 1;
		object[] array = (object[])Array.newInstance(c, size);
		for (int i = 0, k = start; k <= end; k++)
		{
			array[i++] = this.get(k);
		}
		return array;
	}

	/// <summary>
	/// Returns <code>true</code> if no key/value is set.
	/// </summary>
	public bool isEmpty()
	{
		return (count == 0);
	}

	/// <summary>
	/// Return the max key that is contained in this map
	/// </summary>
	public int maxKey()
	{
		return (highestKey);
	}

	/// <summary>
	/// Removes all entries.
	/// </summary>
	public void clear()
	{
		// Keys stay in place; null values alone mark every slot free.
		Arrays.fill(values, null);
		lowestKey = highestKey = count = 0;
	}

	/// <summary>
	/// Returns an array with the same class as c based on values of this map.
	/// Indexes without values will have null.
	/// </summary>
	/// <param name="c"> Class of the array of return value </param>
	/// <returns> array or null if the map is empty. </returns>
	public object[] getArray(Class c)
	{
		return getArray(c, 0);
	}

	/// <summary>
	/// Return the min key of all contained keys
	/// </summary>
	public int minKey()
	{
		return (lowestKey);
	}

	/// <summary>
	/// Put all entries into this map
	/// </summary>
	public virtual void put(IntObjectMap map)
	{
		// Reads the other map's raw tables and skips its free slots and tombstones.
		putAll(map.keys, map.values);
	}

	/// <summary>
	/// Prints the content of this map.
	/// </summary>
	public sealed override string toString()
	{
		StringBuffer ret = new StringBuffer();
		ret.append("[");
		bool first = true;
		for(int i = 0; i < keys.Length; i++)
		{
			object value = values[i];
			if(value != null && value != REMOVED)
			{
				if(first)
				{
					first = false;
				}
				else
				{
					ret.append(",\n");
				}
				ret.append(keys[i]).append('=').append(value);
			}
		}
		ret.append("]");
		return ret.ToString();
	}

	/// <summary>
	/// Save the state of the <tt>IntObjectMap</tt> instance to a stream (that
	/// is, serialize it).
	/// </summary>
	/// <param name="out"> the output stream.
	/// @serialData      The load factor of the map plus the size (number of elements in the map),
	/// the keys and all values. </param>
	public void writeExternal(ObjectOutput @out)
	{
		@out.writeFloat(maxLoad);
		@out.writeInt(count);
		// Only live entries are written, so the stream holds exactly count key/value pairs.
		for(int i = 0; i < keys.Length; i++)
		{
			int key = keys[i];
			object value = values[i];
			if(value != null && value != REMOVED)
			{
				@out.writeInt(key);
				@out.writeObject(value);
			}
		}
	}

	/// <summary>
	/// Load the state of the <tt>IntObjectMap</tt> instance from a stream (that
	/// is, deserialize it).
	/// </summary>
	/// <param name="in"> the input stream </param>
	public void readExternal(ObjectInput @in)
	{
		maxLoad = @in.readFloat();
		int size = @in.readInt();
		// Sizes the table so the entries read in stay under maxLoad; 12 entries at 0.75 give 16 |
		// 15 = 31 slots.
		int newsize = (int)(size / maxLoad) | 0xF;
		keys = new int[newsize];
		values = new object[newsize];
		for(int i = 0; i < size; i++)
		{
			put(@in.readInt(), @in.readObject());
		}
	}

	/// <summary>
	/// Returns the count of stored entries
	/// </summary>
	public int size()
	{
		return (count);
	}

	/// <summary>
	/// Returns an array with the keys.
	/// </summary>
	public int[] getKeys()
	{
		// Returns the live internal table, including slots that are free or removed.
		return (keys);
	}

		/// <summary>
		/// Returns <code>true</code> if the key is known.
		/// </summary>
		public virtual bool containsKey(int key)
		{
			if(key < lowestKey || key > highestKey)
			{
				return false;
			}
			int hash = key % keys.Length;
			int i, pos;

			for(i = 0, pos = hash; i < keys.Length; i++)
			{
				object value = values[pos];
				if(value == null)
				{
					return false;
				}
				else if(keys[pos] == key)
				{
					return value != REMOVED;
				}
				pos = (pos + 1) % keys.Length;
			}
			// should never happen if maxLoad is lower than 1.0
			return false;
		}
	}

}
