/*
 * Maps char keys to non-negative int values in an open-addressing hash table with linear probing,
 * keeping keys and values in parallel arrays. Slot state lives only in the value array: -1 marks
 * an empty slot and -2 a removed one, so a probe stops at -1 but walks past -2. Once the count
 * reaches the load limit, the table grows by re-inserting every live entry into larger arrays.
 * lowKey and highKey track the live key range, so get and remove can reject keys outside it
 * without probing. Entries can be written to an object stream and read back.
 */
using System;
namespace cytanor.lib.list {
public class CharIntMap : java.lang.Object {
    private const long serialVersionUID = 1444595945391913849L;

    /// <summary>
    /// Returned by get, put and remove when a key has no value; also marks an empty slot.
    /// </summary>
    public const int NULL_VAL = -1;

    /// <summary>
    /// Marks a slot whose entry was removed, so probe chains stay unbroken for keys placed after
    /// it.
    /// </summary>
    private const int REMOVED = -2;

    internal char[] keys;

    internal int highKey;

    internal float loadFactor;

    internal int lowKey;

    internal int count;

    internal int[] values;

    public CharIntMap(int initialSize, float maxLoad) {
        if (maxLoad < 0.01f || maxLoad > 1f)
            throw new java.lang.IllegalArgumentException("maxLoad out of range");
        if (initialSize < 1)
            throw new java.lang.IllegalArgumentException(
                "initial size out of range");
        // OR with 15 sets the low four bits, so capacity is at least 15: a request of 15 stays 15,
        // while 16 or 20 becomes 31.
        initialSize |= 15;
        keys = new char[initialSize];
        values = new int[initialSize];
        // New arrays hold zeros, which would read as live values of 0, so every slot is set to -1
        // first.
        this.initValues();
        loadFactor = maxLoad;
    }

    private void initValues() {
        if (values != null) {
            for (int i = 0; i < values.Length; i++)
                values[i] = -1;

        }
    }

    private void putAll(char[] charr, int[] iarr) {
        for (int i = 0; i < charr.Length; i++) {
            int i1 = charr[i];
            int i2 = iarr[i];
            // Only live entries are re-inserted; empty and removed slots are skipped.
            if (i2 != -1 && i2 != -2)
                put((char) i1, i2);
        }
    }

    /// <summary>
    /// Recomputes the key range by scanning every live slot; remove calls it when the removed key
    /// sat at either end of the range.
    /// </summary>
    private void updateBounds() {
        if (count == 0) {
            lowKey = highKey = 0;
        } else {
            bool flag = true;
            for (int i = 0; i < keys.Length; i++) {
                int i1 = keys[i];
                int i2 = values[i];
                if (i2 != -1 && i2 != -2)
                    if (flag) {
                        flag = false;
                        lowKey = highKey = i1;
                    } else {
                        if (i1 < lowKey)
                            lowKey = i1;
                        if (i1 > highKey)
                            highKey = i1;
                    }
            }

        }
    }

    private void rehash() {
        char[] word0 = keys;
        int[] ai = values;
        // Example: a length of 15 grows to 31, then to 63.
        int i = keys.Length * 2 | 15;
        // count is reset because putAll counts each live entry again as it re-inserts it; REMOVED
        // slots are dropped in the process.
        count = 0;
        keys = new char[i];
        values = new int[i];
        initValues();
        this.putAll(word0, ai);
        return;
    }

    public int get(int key) {
        if (key < lowKey || key > highKey)
            return -1;
        // Probing starts at key mod length and steps one slot at a time, wrapping to index 0.
        int j = key % keys.Length;
        for (int k = 0; k < keys.Length; k++) {
            int i1 = values[j];
            if (i1 == -1)
                return -1;
            if (keys[j] == key)
                return i1 != -2 ? i1 : -1;

            j = (j + 1) % keys.Length;
        }

        return -1;
    }

    public int[] getArray(java.lang.Class c, int start) {
        return getArray(c, start, maxKey());
    }

    public int[] getArray(java.lang.Class c, int start, int end) {
        if (start > end)
            throw new java.lang.IllegalArgumentException((start.ToString()) + " > " +
                                                         end);
        if (isEmpty())
            return null;
        int i1 = end - start + 1;
        // The array is built by reflection from the given class, so c must describe int for the
        // cast to succeed.
        int[] ai = (int[]) java.lang.reflect.Array.newInstance(c, i1);
        int j1 = 0;
        // A key with no value fills its place with -1; for start 2 and end 4 the result has three
        // entries, for keys 2, 3 and 4.
        for (int k1 = start; k1 <= end; k1++)
            ai[j1++] = get(k1);

        return ai;
    }

    public int minKey() {
        return lowKey;
    }

    public int maxKey() {
        return highKey;
    }

    public int put(char key, int value) {
        int j = key;
        // Negative values are rejected because -1 and -2 are reserved as slot markers.
        if (value < 0)
            throw new java.lang.IllegalArgumentException(
                "negative values are not allowed: " + value);
        // With the default 15 slots and a load of 0.75, 11.25 truncates to 11, so a put made while
        // 11 entries are present first grows the table to 31 slots, even when the key already
        // exists.
        if (count >= (int) (loadFactor * keys.Length))
            rehash();
        int k = j % keys.Length;
        if (j < lowKey) {
            if (j < 0)
                throw new java.lang.IllegalArgumentException(
                    "negative keys are not allowed: " + (char) j);
            lowKey = j;
        }
        if (j > highKey)
            highKey = j;
        int free = -1;
        for (int l = 0; l < keys.Length; l++) {
            int i1 = values[k];
            // The first free or REMOVED slot is remembered for reuse. The chain is searched up to
            // a free slot so a later copy of the same key further along is found first.
            if (i1 == -1 || i1 == -2) {
                if (free < 0)
                    free = k;
                if (i1 == -1)
                    break;
            } else if (keys[k] == j) {
                int j1 = i1;
                values[k] = value;
                // An existing key returns its previous value; a new key returns -1 below.
                return j1;
            }
            k = (k + 1) % keys.Length;
        }

        if (free >= 0) {
            keys[free] = (char) j;
            values[free] = value;
            count++;
            return -1;
        }
        throw new java.lang.IllegalStateException();
    }

    public CharIntMap()
		: this(15, 0.75f) { }

    public void clear() {
        // Keys stay in the array, but every slot reads as empty because slot state comes from
        // values alone.
        java.util.Arrays.fill(values, -1);
        highKey = lowKey = count = 0;
    }

    public int[] getArray(java.lang.Class c) {
        return getArray(c, 0);
    }

    public virtual void put(CharIntMap map) {
        // Copies the other map's live entries through put, overwriting values for keys present in
        // both maps.
        this.putAll(map.keys, map.values);
    }

    public int remove(int key) {
        if (key < lowKey || key > highKey)
            return -1;
        int j = 0;
        for (int k = key % keys.Length; j < keys.Length; k = (k + 1) % keys.Length) {
            int i1 = values[k];
            if (i1 == -1)
                return -1;
            if (keys[k] == key && i1 != -2) {
                int j1 = (k + 1) % keys.Length;
                // If the next slot is empty this slot can become empty too; otherwise it becomes
                // REMOVED so that probes for keys further along still pass it.
                values[k] = values[j1] != -1 ? -2 : -1;
                count--;
                // The range is rescanned only when the removed key was at one of its ends.
                if (key == lowKey || key == highKey)
                    updateBounds();
                return i1 != -2 ? i1 : -1;
            }
            j++;
        }

        return -1;
    }

    public sealed override string toString() {
        java.lang.StringBuilder stringbuilder = new java.lang.StringBuilder("[");
        bool flag = true;
        for (int i = 0; i < keys.Length; i++) {
            int i1 = values[i];
            // Live entries are joined as key=value, separated by a comma and a newline.
            if (i1 != -1 && i1 != -2) {
                if (flag)
                    flag = false;
                else
                    stringbuilder.append(",\n");
                stringbuilder.append(keys[i]).append('=').append(i1);
            }
        }

        stringbuilder.append(']');
        return stringbuilder.toString();
    }

    public void writeExternal(java.io.ObjectOutput @out) {
        @out.writeFloat(loadFactor);
        // Stream format: load factor, entry count, then one int pair per live entry, key first and
        // value second.
        @out.writeInt(count);
        for (int i = 0; i < keys.Length; i++) {
            int i1 = keys[i];
            int i2 = values[i];
            if (i2 != -1 && i2 != -2) {
                @out.writeInt(i1);
                @out.writeInt(i2);
            }
        }

    }

    public void readExternal(java.io.ObjectInput @in) {
        loadFactor = @in.readFloat();
        int i = @in.readInt();
        // Capacity is the count divided by the load factor, ORed with 15; for 10 entries at 0.75,
        // 13 | 15 gives 15.
        int j = (int) (i / loadFactor) | 15;
        keys = new char[j];
        values = new int[j];
        this.initValues();
        for (int k = 0; k < i; k++)
            put((char) @in.readInt(), @in.readInt());

    }

    public int size() {
        return count;
    }

    public char[] getKeys() {
        // Returns the internal array itself, including keys left in empty and removed slots.
        return keys;
    }

    public bool isEmpty() {
        return count == 0;
    }
}
}
