namespace cytanor.lib.list
{

	using java.lang;

	/// <summary>
	/// A simple class that stores key Integer value char pairs in a hashtable 
	/// without creating any objects for(rehash) too.
	/// </summary>
	public class IntCharMap : java.lang.Object
	{

	  /// <summary>
	  /// Marks a free slot that ends a probe chain; get and remove also return it for an absent
	  /// key.
	  /// </summary>
	  public const char NULL_VAL = (char)0xffff;

	  /// <summary>
	  /// Tombstone for a deleted slot: lookups probe past it, while put may reuse it.
	  /// </summary>
	  private const char REMOVED = (char)0xfffe;

	  /// <summary>
	  /// keys of the hashtable
	  /// </summary>
	  internal int[] keys;

	  /// <summary>
	  /// Bounds of the stored keys, so get and remove can return at once for keys outside them;
	  /// both are reset to 0 by clear and when the map empties.
	  /// </summary>
	  internal int max;

	  internal float maxLoad;

	  internal int min;

	  internal int count;

	  internal char[] vals; // REMOVED : deleted marker

	  public IntCharMap(int initialSize, float maxLoad)
	  {
		if (maxLoad < 0.01f || maxLoad > 1.0f)
		{
		  throw new IllegalArgumentException("maxLoad out of range");
		}
		if (initialSize < 1)
		{
		  throw new IllegalArgumentException("initial size out of range");
		}

		// Forces the low four bits on, so the table always has at least 15 slots, e.g. 20 becomes
		// 31.
		initialSize |= 0xf;
		keys = new int[initialSize];
		vals = new char[initialSize];
		// Slots must start as NULL_VAL because the zeroed char array would read as stored values
		// of 0.
		jsutil_init();
		this.maxLoad = maxLoad;
	  }

	  public IntCharMap() : this(15, 0.75f)
	  {
	  }

	  /// <summary>
	  /// initializes  the value array with <seealso cref="#NULL_VAL"/>
	  /// </summary>
	  private void jsutil_init()
	  {
		if (vals != null)
		{
		  for (int i = 0; i < vals.Length; i++)
		  {
			vals[i] = (char)0xffff;
		  }
		}
	  }

	  public void clear()
	  {
		java.util.Arrays.fill(vals, (char)0xffff);
		count = min = max = 0;
	  }

	  public bool isEmpty()
	  {
		return count == 0;
	  }

	  public int maxKey()
	  {
		return max;
	  }

	  /// <summary>
	  /// rehashes the map </summary>
	  private void jsutil_rehash(int[] keys, char[] vals)
	  {
		for (int i = 0; i < keys.Length; i++)
		{
		  int key = keys[i];
		  int val = vals[i];
		  if (val != NULL_VAL && val != REMOVED)
		  {
			this.put(key, (char)val);
		  }
		}
	  }

	  /// <summary>
	  /// rehashes the map in bigger
	  /// 
	  /// </summary>
	  private void jsutil_rehash()
	  {
		int[] tmpKeys = keys;
		char[] tmpVals = vals;
		// Doubles the table and keeps the low bits set, e.g. 15 becomes 31.
		int newSize = keys.Length * 2 | 0xf;
		// count is reset because re-inserting the old entries through put counts them again.
		count = 0;
		keys = new int[newSize];
		vals = new char[newSize];

		jsutil_init();
		jsutil_rehash(tmpKeys, tmpVals);
	  }

	  /// <summary>
	  /// Gets the value for a key. If the key is not present in the map the value
	  /// <seealso cref="#NULL_VAL"/> should be returned.
	  /// </summary>
	  /// <param name="key"> key to lookup </param>
	  /// <returns> value </returns>
	  public char get(int key)
	  {
		if (key < min || key > max)
		{
		  return (char)0xffff;
		}

		// Linear probing starts at key modulo table length; keys are never negative, so the index
		// is valid.
		int h = key % keys.Length;
		for (int i = 0; i < keys.Length; i++)
		{
		  char v = vals[h];
		  // An empty slot ends the chain: the key was never inserted past this point.
		  if (v == (char)0xffff) // EMPTY
		  {
			return (char)0xffff;
		  }
		  if (keys[h] == key)
		  {
			return v == (char)0xfffe ? NULL_VAL : v;
		  }
		  h = (h + 1) % keys.Length;
		}

		return (char)0xffff;
	  }

	  /// <summary>
	  /// inserts a value to the map. Value must be positive!
	  /// </summary>
	  /// <param name="key"> key to be inserted </param>
	  /// <param name="value"> value to be inserted </param>
	  /// <returns> old value or <seealso cref="#NULL_VAL"/> </returns>
	  public int put(int key, char value)
	  {
		int v = value;
		// A char widened to int is never negative, so this check never throws.
		if (v < 0)
		{
		  throw new IllegalArgumentException("negative values are not allowed: " + (char)v);
		}

		// Growth happens before inserting, so at least one free slot stays for the probe below.
		if (this.count >= (int)(maxLoad * keys.Length))
		{
		  jsutil_rehash();
		}

		int h = key % keys.Length;

		// The negative-key check sits inside this branch, so it fires only when the key is below
		// the current min.
		if (key < min)
		{
		  if (key < 0)
		  {
			throw new IllegalArgumentException("negative keys are not allowed: " + key);
		  }
		  min = key;
		}
		if (key > max)
		{
		  max = key;
		}

		int free = -1;
		for (int i = 0; i < keys.Length; i++)
		{
		  char k = vals[h];
		  // The chain is searched up to a free slot; the first deleted slot met on the way is reused.
		  if (k == (char)0xfffe)
		  {
			free = free < 0 ? h : free;
		  }
		  else if (k == (char)0xffff)
		  {
			h = free < 0 ? h : free;
			keys[h] = key;
			vals[h] = (char)v;
			this.count++;
			return 0xffff;
		  }
		  else if (keys[h] == key)
		  {
			int res = k;
			vals[h] = (char)v;
			return res;
		  }
		  h = (h + 1) % keys.Length;
		}
		if (free >= 0)
		{
		  keys[free] = key;
		  vals[free] = (char)v;
		  this.count++;
		  return 0xffff;
		}

		// Reached only if no slot along the whole table is free or matches.
		throw new IllegalStateException("put " + key + ":" + (char)v + " failed");
	  }

	  public virtual void put(IntCharMap map)
	  {
		// Copies every live entry of the other map through put; map.vals is read raw, so
		// tombstones and free slots are skipped.
		jsutil_rehash(map.keys, map.vals);
	  }

	  /// <summary>
	  /// removes an key , value pair.
	  /// </summary>
	  /// <param name="key"> key to be removed. </param>
	  /// <returns> old value or <seealso cref="#NULL_VAL"/> </returns>
	  public int remove(int key)
	  {
		if (key < min || key > max)
		{
		  return 0xffff;
		}

		for (int h = key % keys.Length, i = 0; i < keys.Length; i++)
		{
		  char v = vals[h];
		  if (v == (char)0xffff) // EMPTY
		  {
			return 0xffff;
		  }
		  if (keys[h] == key && v != (char)0xfffe)
		  {
			int next = (h + 1) % keys.Length;
			// If the next slot is empty no chain runs through here, so the slot can become empty;
			// otherwise it must stay a tombstone so later keys stay reachable.
			vals[h] = (vals[next] == (char)0xffff) ? (char)0xffff : (char)0xfffe;
			this.count--;
			// Only removing a boundary key can change min or max, so the full scan runs just then.
			if (key == min || key == max)
			{
			  jsutil_min_max();
			}
			return v == (char)0xfffe ? NULL_VAL : v; // REMOVED
		  }
		  h = (h + 1) % keys.Length;
		}

		return (char)0xffff;
	  }

	  /// <summary>
	  /// computes new min and max
	  /// </summary>
	  private void jsutil_min_max()
	  {
		if (this.count == 0)
		{
		  this.max = this.min = 0;
		}
		else
		{
		  // l flags the first live entry found, which seeds both min and max.
		  int l = 1;
		  for (int i = 0; i < keys.Length; i++)
		  {
			int key = keys[i];
			int val = vals[i];
			if (val != NULL_VAL && val != REMOVED)
			{
			  if (l != '\0')
			  {
				l = 0;
				this.min = this.max = key;
			  }
			  else if (key < min)
			  {
				min = key;
			  }
			  else if (key > max)
			  {
				max = key;
			  }
			}
		  }
		}
	  }

	  /// <summary>
	  /// output the hastable content </summary>
	  /// <returns> content as string </returns>
	  public sealed override string toString()
	  {
		StringBuffer buf = new StringBuffer();
		buf.append('[');
		// f marks the first printed entry so no separator comes before it.
		int f = (char)1;
		for (int i = 0; i < keys.Length; i++)
		{
		  int val = vals[i];
		  if (val != NULL_VAL && val != REMOVED)
		  {
			if (f != '\0')
			{
			  f = (char)0;
			}
			else
			{
			  buf.append(',').append('\n');
			}
			buf.append(keys[i]).append('=').append(val);
		  }
		}
		buf.append(']');
		return buf.toString();
	  }

	  public int size()
	  {
		return count;
	  }

	  public int[] getKeys()
	  {
		// Returns the internal array itself, including slots that hold no live entry.
		return keys;
	  }

	  /// <summary>
	  /// chheck if a key is mapped
	  /// </summary>
	  /// <param name="key"> check existence of that key </param>
	  /// <returns> true if key is there </returns>
	  public bool containsKey(int key)
	  {
		// Absent keys, out-of-range keys and empty slots all read as NULL_VAL.
		return get(key) != (char)0xffff;
	  }
	}

}
