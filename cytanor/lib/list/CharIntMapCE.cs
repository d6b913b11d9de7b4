using System;

using java.io;
using java.lang;
using java.util;
namespace cytanor.lib.list
{

	using Externalizable = java.io.Externalizable;
	using ObjectInput = java.io.ObjectInput;
	using ObjectOutput = java.io.ObjectOutput;

	/// <summary>
	/// Simple lightway map that supports unicode char as key.
	/// Thread is not synchronized!
	/// </summary>
	[System.Serializable]
	public class CharIntMapCE : java.lang.Object, Externalizable
	{
		/// <summary>
		/// Here a slot counts as free when its value equals emptyValue, so emptyValue can never be
		/// stored as a real value; storing it makes the slot look unused.
		/// </summary>
		private const long serialVersionUID = -3952263210728105416L;

		private int emptyValue;
		internal char[] keys;
		internal int count;
		internal int[] values;

		/// <summary>
		/// Creates a new instance of CharIntMapCE
		/// </summary>
		public CharIntMapCE(int initialSize, int emptyValue)
		{
			if(initialSize < 1)
			{
				throw new IllegalArgumentException("initial size out of range");
			}

			// Setting the low four bits gives at least 15 slots and an odd length.
			initialSize |= 0xF; // or 15 is important to secure that newly created tables are off size prim numbers

			keys = new char[initialSize];
			values = new int[initialSize];
			this.emptyValue = emptyValue;
			// Every slot starts out free, because freeness is judged by value, not by key.
			Arrays.fill(values, emptyValue);

		}

		private void rehash()
		{
			char[] oldKeys = keys;
			int[] oldValues = values;
			int newSize = keys.Length * 2 | 0xF;
			keys = new char[newSize];
			values = new int[newSize];
			count = 0;
			Arrays.fill(values, emptyValue);
			putAll(oldKeys, oldValues);
		}

		private void putAll(char[] aiKey, int[] aValue)
		{
			for(int i = 0; i < aiKey.Length; i++)
			{
				int value = aValue[i];
				if(value != emptyValue)
				{
					put(aiKey[i], value);
				}
			}
		}

		/// <summary>
		/// Return the value for the key or <code>getEmptyValue()</code> if not set.
		/// </summary>
		public int get(int key)
		{
			int i, pos;

			int hash = key % keys.Length;
			for(i = keys.Length, pos = hash; i > 0; i--)
			{
				// The key is compared before the free check, so a free slot whose key is '\0'
				// matches key 0 and returns emptyValue.
				if(keys[pos] == key)
				{
					return values[pos];
				}
				else if(values[pos] == emptyValue)
				{
					return emptyValue;
				}
				pos++;
				if(pos >= keys.Length)
				{
					pos = 0;
				}
			}
			// should never happen if maxLoad is lower than 1.0
			return emptyValue;
		}

		/// <summary>
		/// Set (insert or overwrite) the new value.
		/// </summary>
		/// <returns> the previous set value. Or <code>getEmptyValue()</code> if the key does not exists. </returns>
		public int put(char key, int value)
		{
			int ik = key;
			// The load factor is fixed at 0.75 here.
			if(count >= (int)(0.75f * keys.Length))
			{
				rehash();
			}
			int hash = ik % keys.Length;
			int i, pos;

			for(i = 0, pos = hash; i < keys.Length; i++)
			{
				int current = values[pos];
				if(current == emptyValue)
				{
					keys[pos] = (char) ik;
					values[pos] = value;
					count++;
					return emptyValue;
				}
				else if(keys[pos] == ik)
				{
					int old = current;
					values[pos] = value;
					return old;
				}
				pos = (pos + 1) % keys.Length;
			}

			throw new IllegalStateException();
		}

                /// <summary>
                /// Leaves the tables null, so only readExternal should follow this constructor.
                /// </summary>
                public CharIntMapCE()
                {
                }

                public CharIntMapCE(int emptyValue):this(15, emptyValue)
                {
                }

		/// <summary>
		/// Removes all entries.
		/// </summary>
		public void clear()
		{
			count = 0;
			// Clearing values alone is enough to free slots; keys are zeroed as well.
			Arrays.fill(keys, '\0');
			Arrays.fill(values, emptyValue);
		}

		/// <summary>
		/// Returns <code>true</code> if no key/value is set.
		/// </summary>
		public bool isEmpty()
		{
			return (count == 0);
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
				int value = values[i];
				if(value != emptyValue)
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
		/// Save the state of the <tt>CharIntMapCE</tt> instance to a stream (that
		/// is, serialize it).
		/// </summary>
		/// <param name="out"> the output stream.
		/// @serialData      The empty value of the map plus the size (number of elements in the map),
		/// the keys and all values. </param>
		public void writeExternal(ObjectOutput @out)
		{
			@out.writeInt(emptyValue);
			@out.writeInt(count);
			for(int i = 0; i < keys.Length; i++)
			{
				char key = keys[i];
				int value = values[i];
				if(value != emptyValue)
				{
					@out.writeChar(key);
					@out.writeInt(value);
				}
			}
		}

		/// <summary>
		/// Load the state of the <tt>CharIntMapCE</tt> instance from a stream (that
		/// is, deserialize it).
		/// </summary>
		/// <param name="in"> the input stream </param>
		public void readExternal(ObjectInput @in)
		{
			emptyValue = @in.readInt();
			int size = @in.readInt();
			// 12 entries give 16 | 15 = 31 slots, which stays under the fixed 0.75 load.
			int newsize = (int)(size / 0.75f) | 0xF;
			keys = new char[newsize];
			values = new int[newsize];
			Arrays.fill(values, emptyValue);
			for(int i = 0; i < size; i++)
			{
				put(@in.readChar(), @in.readInt());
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
		public char[] getKeys()
		{
			return (keys);
		}

		/// <summary>
		/// Returns an array with only the set keys. Do not use thread timing sensitive.
		/// </summary>
		public char[] getKeysArray()
		{
			// Counts on count matching the live slots; if they differ during the loop, the check
			// below throws instead of overrunning the array.
			char[] ret = new char[count];
			int n = 0;
			for (int i = 0; i < keys.Length; i++)
			{
				// Reads the slot's own value, so a free slot is never taken as live.
				int value = values[i];
				if (value != emptyValue)
				{
					if (n == count)
					{
						throw new RuntimeException("out of bounds " + n + " : " + count);
					}
					ret[n++] = keys[i];
				}
			}
			return (ret);
		}
	}

}
