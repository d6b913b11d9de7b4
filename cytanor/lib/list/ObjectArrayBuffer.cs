/*
 * Keeps the most recent rows in a fixed-size ring of object arrays, addressed by row numbers that
 * only increase. first and last hold the oldest and newest row numbers, and index maps a row
 * number onto its slot. Once the ring is full, addElement advances first, so each new row
 * overwrites the oldest one.
 */
using System;
namespace cytanor.lib.list {
public class ObjectArrayBuffer : java.lang.Object
{
    private readonly object[][] rows;

    private readonly int maxSize;

    private int first;

    private int last;

    private int index(int i) {
        // Equals i mod maxSize for non-negative i: with maxSize 3, row 4 goes to slot 1.
        return i - this.maxSize * (i / maxSize);
    }

    public ObjectArrayBuffer(int size)
    {
        last = -1;
        maxSize = size;
        rows = new object[size][];
    }

    public bool isEmpty() {
        // Starts true with first 0 and last -1. Once a row has been added, first never moves past
        // last, so this stays false.
        return last < first;
    }

    public sealed override string toString()
    {
        java.lang.StringBuilder stringbuilder = new java.lang.StringBuilder("(");
        for (int i = first; i < last; i++) {
            if (i > first)
                stringbuilder.append(',').append(' ');
            stringbuilder.append(rows[index(i)]);
        }

        stringbuilder.append(')');
        return stringbuilder.toString();
    }

    public object[] elementAt(int idx)
    {
        if (idx < first || idx > last)
            throw new java.lang.ArrayIndexOutOfBoundsException(idx);
        return rows[index(idx)];
    }

    public virtual void addElement(object[] row) {
        rows[index(++last)] = row;
        // A full ring puts the new row on the oldest slot; with maxSize 3, row 3 reuses slot 0 and
        // first moves to 1. The last != 0 check keeps the very first row.
        if (index(first) == index(last) && last != 0)
            first++;
    }

    public int getFirstRow() {
        return first;
    }

    public int getLastRow() {
        return last;
    }

    public int size() {
        // An empty buffer gives -1 - 0 + 1 = 0.
        return last - first + 1;
    }

    public int getMaximumSize() {
        return maxSize;
    }
}
}
