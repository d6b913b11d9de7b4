/*
 * Keeps an ordered list of strings in an array whose first elementCount slots are the live
 * entries, and grows that array on demand. The add and insert methods call ensureCapacity, which
 * grows by the fixed step incr or by doubling and can also shrink a very oversized array.
 * setCapacity does the actual reallocation and copy. Lookups come in exact and case-insensitive
 * forms, and removals shift later entries down and clear the freed slot. The list can be copied to
 * and from arrays and Vectors, written to and read from object streams and text files, cloned, and
 * sorted in place.
 */
using System;

using IKVM.Attributes;

using j = java;
using ms = java.lang;
using System.Runtime.CompilerServices;



#pragma warning disable 109, 1591

namespace cytanor.lib.list
{
    [Implements(new string[] {
        "java.io.Externalizable",
        "java.lang.Cloneable"})]
    [Serializable]
    [SourceFile("SourceFile")]
    public sealed class StringList : global::java.lang.Object, global::java.io.Externalizable, global::java.io.Serializable.__Interface, global::java.lang.Cloneable.__Interface, global::System.Runtime.Serialization.ISerializable
    {
        // An increment of 0 means ensureCapacity doubles the array when it has to grow.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 130, 98, 107})]
        public StringList(int capacity)
            : this(capacity, 0)
        {
        }
        
        
        // capacity sets the starting array length, and a negative value fails at allocation. A
        // capacityIncrement above 0 makes growth add that many slots at a time; otherwise growth
        // doubles. Each instance gets a fresh id object.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 129, 66, 233, 32, 236, 
            97, 109, 104})]
        public StringList(int capacity,
                          int capacityIncrement)
        {
            this.id = new global::java.lang.Object();
            this.stringArray = new String[capacity];
            this.incr = capacityIncrement;
        }
        
        // Adjusts the array so it can hold i entries, growing it when it is too small and possibly
        // shrinking it when it is far too large. setCapacity is called only when the computed
        // length differs from the current one.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 122, 162, 105, 101, 138, 
            106, 135, 100, 131, 101, 135, 
            111, 106, 140, 165, 99, 107, 
            138})]
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private void ensureCapacity(int i)
        {
            int j = stringArray.Length;
            if (i > j)
            {
                // With a fixed step, the method adds incr until the length reaches i. Example:
                // length 10, incr 5 and i 23 give 15, 20, then 25.
                if (incr > 0)
                {
                    do
                    {
                        j = j + incr;
                    } while (j < i);
                }
                else
                {
                    // Doubling from zero would stay at zero, so a zero-length array starts from 1.
                    // Example: length 0 and i 3 give 2, then 4; length 10 and i 11 give 20.
                    if (j == 0)
                        j = 1;
                    do
                    {
                        j = 2 * j;
                    } while (j < i);
                }
            }
            else if (j > 100000 && j > 2 * i)
            {
                if (incr > 0)
                    j = i + incr;
                else
                    j = i * 2;
            }
            int k = j;
            if (k != stringArray.Length)
                setCapacity(k);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 79, 162, 100, 108, 112, 118, 
            112})]
        public void addAll(String[] o)
        {
            // A null array is rejected before any state changes.
            if (o == null)
            {
                throw new java.lang.RuntimeException();
            }
            else
            {
                // Capacity for the combined length is ensured first, so the copy below fits after
                // the current entries.
                ensureCapacity(elementCount + o.Length);
                Array.Copy(o, 0, stringArray, elementCount, o.Length);
                elementCount = elementCount + o.Length;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 115, 130, 112, 143, 111, 
            111})]
        public void addElement(String o)
        {
            // Grows only when every slot is in use. With room left, the string goes straight into
            // the next free slot.
            if (elementCount >= stringArray.Length)
                ensureCapacity(elementCount + 1);
            stringArray[elementCount] = o;
            elementCount = elementCount + 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 128, 130, 106, 138})]
        public String elementAt(int idx)
        {
            // Only the upper bound is checked against the live count. A negative index fails at
            // the array access itself.
            if (idx < elementCount)
            {
                return stringArray[idx];
            }
            else
            {
                throw new java.lang.ArrayIndexOutOfBoundsException(idx);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 100, 162, 100, 131, 108, 
            113, 3, 231, 69})]
        public int indexOf(String o)
        {
            // A null argument returns -1 before the scan, so stored null entries cannot be located
            // this way.
            if (o == null)
                return -1;
            // Scans the live entries in order, and the first match wins.
            for (int i = 0; i < elementCount; i++)
            {
                if (ms.String.instancehelper_equals(o, stringArray[i]))
                    return i;
            }
            return -1;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 97, 162, 100, 131, 108, 
            113, 3, 231, 69})]
        public int indexOfIgnoreCase(String o)
        {
            if (o == null)
                return -1;
            // Runs the same scan as indexOf but ignores case, so "Abc" finds "ABC".
            for (int i = 0; i < elementCount; i++)
            {
                if (ms.String.instancehelper_equalsIgnoreCase(o, stringArray[i]))
                    return i;
            }
            return -1;
        }
        
        // Precondition: 0 <= idx < size(). Example: for [a, b, c, d] with idx 1, c and d are
        // copied to slots 1 and 2, slot 3 is cleared, the count becomes 3 and b is returned.
        [LineNumberTable(new byte[] {
            159, 110, 66, 106, 108, 159, 1, 
            124})]
        public String removeElementAt(int idx)
        {
            String s = stringArray[idx];
            if (idx < elementCount - 1)
                Array.Copy(stringArray, idx + 1, stringArray, idx, elementCount - idx - 1);
            // The pre-decrement makes the count the new size, and clearing the vacated slot drops
            // the array's reference to the moved-out entry.
            stringArray[--elementCount] = null;
            return s;
        }
        
        [LineNumberTable(new byte[] {
            159, 125, 98, 106, 104, 107, 
            104, 117, 136})]
        public void setCapacity(int capacity)
        {
            // A capacity below the count truncates the list, and the entries past it are not
            // copied.
            if (capacity < elementCount)
                elementCount = capacity;
            // Reallocates only when the length changes, and only the live entries are carried into
            // the new array.
            if (capacity != stringArray.Length)
            {
                String[] @as = new String[capacity];
                Array.Copy(stringArray, 0, @as, 0, elementCount);
                stringArray = @as;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 107, 98, 108, 42, 167, 104, 
            104})]
        public void setSize(int size)
        {
            // Slots from size up to the old count are cleared before the count drops, so no stale
            // references remain. ensureCapacity then grows the array for a larger size or may
            // shrink an oversized one.
            for (int j = size; j < elementCount; j++)
                stringArray[j] = null;
            ensureCapacity(size);
            elementCount = size;
        }

        [LineNumberTable(137)]
        public int size()
        {
            return elementCount;
        }
        
        [LineNumberTable(new byte[] {
            159, 82, 66, 110, 142, 117})]
        public String[] toArray(String[] o)
        {
            // The caller's array is reused only when its length equals the count exactly;
            // otherwise a new array is allocated. Callers must therefore use the return value.
            if (o == null || o.Length != elementCount)
                o = new String[elementCount];
            Array.Copy(stringArray, 0, o, 0, elementCount);
            return o;
        }
        
        // Starts with 10 slots and doubling growth.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 136, 162, 107})]
        public StringList()
            : this(10)
        {
        }
        
        // The array is sized to the Vector's size, so copyInto fills it exactly, and the count is
        // then set from the same size.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 135, 162, 111, 109, 109})]
        public StringList(j.util.Vector v)
            : this(v.size())
        {
            v.copyInto(stringArray);
            elementCount = v.size();
        }
        
        // The array is sized to s, then addAll copies s in without growing. A null s fails on
        // s.Length before addAll's own null check is reached.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 133, 98, 107, 138})]
        public StringList(String[] s)
            : this(s.Length)
        {
            addAll(s);
        }
        
        // Copies the other list's live entries into a fresh array of its size. The strings are
        // shared, but the array and the id are not.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 132, 162, 111, 122, 109})]
        public StringList(StringList o)
            : this(o.size())
        {
            Array.Copy(o.stringArray, 0, stringArray, 0, o.elementCount);
            elementCount = o.elementCount;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 113, 130, 106, 141, 111, 126, 
            106, 111})]
        public void insertElementAt(String o,
                                    int index)
        {
            // An index equal to the count appends. Larger values throw, and negative ones are not
            // checked here.
            if (index > elementCount)
            {
                throw new java.lang.ArrayIndexOutOfBoundsException(index);
            }
            else
            {
                // Room for one more entry is ensured before the shift, so the last entry has a
                // slot to move into. Example: inserting x at 1 into [a, b, c] copies b and c to
                // slots 2 and 3, then stores x at slot 1.
                ensureCapacity(elementCount + 1);
                Array.Copy(stringArray, index, stringArray, index + 1, elementCount - index);
                stringArray[index] = o;
                elementCount = elementCount + 1;
                return;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 105, 98, 106})]
        public void clear()
        {
            // Goes through setSize, so references are cleared and a very large array may be
            // shrunk.
            setSize(0);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.io.IOException"
        })]
        [LineNumberTable(new byte[] {
            159, 104, 130, 109, 108, 47, 167})]
        public void writeExternal(j.io.ObjectOutput @out)
        {
            // Writes the count first and then each live string, and readExternal reads them back
            // in exactly this order.
            @out.writeInt(elementCount);
            for (int i = 0; i < elementCount; i++)
                @out.writeObject(stringArray[i]);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.io.IOException",
            "java.lang.ClassNotFoundException"
        })]
        [LineNumberTable(new byte[] {
            159, 102, 130, 109, 112, 114, 108, 
            52, 167})]
        public void readExternal(j.io.ObjectInput @in)
        {
            // The count read here drives both the sizing and the loop. The existing array is kept
            // when it is big enough, and slots past the new count keep whatever they held.
            elementCount = @in.readInt();
            if (stringArray.Length < elementCount)
                stringArray = new String[elementCount];
            for (int i = 0; i < elementCount; i++)
                stringArray[i] = (String) @in.readObject();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 94, 162, 105, 101, 130, 105})]
        public void removeElement(String o)
        {
            // Removes only the first exact match. A missing string or null leaves the list
            // unchanged.
            int i = indexOf(o);
            if (i < 0)
                return;
            removeElementAt(i);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 92, 162, 109, 108, 47, 167})]
        public j.util.Vector toVector()
        {
            // The Vector is pre-sized to the count, so filling it needs no growth.
            j.util.Vector vector = new j.util.Vector(elementCount);
            for (int i = 0; i < elementCount; i++)
                vector.addElement(stringArray[i]);
            return vector;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(211)]
        public bool contains(String o)
        {
            return indexOf(o) >= 0;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(215)]
        public bool containsIgnoreCase(String o)
        {
            return indexOfIgnoreCase(o) >= 0;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 86, 66, 108, 106, 110, 113, 
            3, 7, 231, 71})]
        public String containsDuplicates()
        {
            // Compares every pair i < j while ignoring case, with work that grows with the square
            // of the count. It returns the earlier string of the first matching pair, so [A, b, a]
            // returns A. When no pair matches, the value after the loop is returned.
            for (int i = 0; i < elementCount; i++)
            {
                String s = stringArray[i];
                for (int j = i + 1; j < elementCount; j++)
                {
                    if (ms.String.instancehelper_equalsIgnoreCase(s, stringArray[j]))
                        return s;
                }
            }
            return "";
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(236)]
        public String[] toArray()
        {
            // The array is allocated at exactly the count, so toArray(String[]) fills it instead
            // of making another.
            return toArray(new String[elementCount]);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 80, 66, 110, 140, 119})]
        public void copyInto(String[] o)
        {
            // Unlike toArray, this requires the target to already have exactly the count as its
            // length. Anything else throws without copying.
            if (o == null || o.Length != elementCount)
            {
                throw new java.lang.RuntimeException();
            }
            else
            {
                Array.Copy(stringArray, 0, o, 0, elementCount);
                return;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 77, 162, 116, 127, 0, 116})]
        public void addAll(StringList o)
        {
            // o may be this list. Its count n is read before this count changes, and the source
            // range [0, n) does not overlap the target [n, 2n), so the entries are appended once
            // more intact.
            ensureCapacity(elementCount + o.elementCount);
            Array.Copy(o.stringArray, 0, stringArray, elementCount, o.elementCount);
            elementCount = elementCount + o.elementCount;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 75, 98, 106, 140, 141})]
        public void setElementAt(String o,
                                 int index)
        {
            // Only replaces an existing entry. An index equal to or beyond the count throws rather
            // than appending.
            if (index < elementCount)
            {
                stringArray[index] = o;
            }
            else
            {
                throw new java.lang.ArrayIndexOutOfBoundsException(index);
            }
        }
        
        [LineNumberTable(277)]
        public String lastElement()
        {
            // On an empty list the index is -1, and the array access fails.
            return stringArray[elementCount - 1];
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 72, 130, 131, 191, 0, 3, 98, 
            140, 115, 122})]
        public sealed override object clone()
        {
            // The base clone copies fields shallowly, so the array is replaced. Otherwise both
            // copies would share storage, and edits to one would show in the other. id is still
            // shared.
            StringList stringlist;
            try
            {
                stringlist = (StringList) base.clone();
            }
            catch (j.lang.CloneNotSupportedException)
            {
                // The class implements Cloneable, so base.clone is not expected to throw. The
                // catch turns the checked exception into an unchecked one.
                throw new java.lang.IllegalStateException();
            }
            // The copy keeps the same capacity and the live entries, while the strings themselves
            // are shared.
            stringlist.stringArray = new String[stringArray.Length];
            Array.Copy(stringArray, 0, stringlist.stringArray, 0, elementCount);
            return stringlist;
        }
        
        [LineNumberTable(294)]
        public bool isEmpty()
        {
            return elementCount == 0;
        }

        [LineNumberTable(298)]
        public object getID()
        {
            // The constructors each create a new id, whereas a clone reports its source's id.
            return id;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 66, 98, 103, 106, 108, 101, 
            113, 240, 61, 231, 69, 106})]
        public sealed override string toString()
        {
            // Builds text like "(a, b, c)", with entries separated by a comma and a space inside
            // parentheses. An empty list gives "()".
            ms.StringBuffer stringbuffer = new ms.StringBuffer();
            stringbuffer.append('(');
            for (int i = 0; i < elementCount; i++)
            {
                if (i > 0)
                    stringbuffer.append(',').append(' ');
                stringbuffer.append(stringArray[i]);
            }
            stringbuffer.append(')');
            return stringbuffer.toString();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(320)]
        public object getObjectAt(int i)
        {
            // Has the same bounds as elementAt, and returns the string typed as object.
            return elementAt(i);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.io.IOException"
        })]
        [LineNumberTable(new byte[] {
            159, 61, 66, 109, 108, 47, 167, 
            105})]
        public void save(j.io.File f)
        {
            // Writes one line per live entry, each ended by the platform line separator.
            j.io.PrintWriter printwriter = new j.io.PrintWriter(new j.io.FileWriter(f));
            for (int i = 0; i < elementCount; i++)
                printwriter.println(stringArray[i]);
            printwriter.close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.io.IOException"
        })]
        [LineNumberTable(new byte[] {
            159, 59, 66, 109, 107, 45, 170, 
            105})]
        public void load(j.io.File f)
        {
            // Each line read is appended after the current entries, and the list is not cleared
            // first, so loading the same file twice doubles its content. readLine strips the line
            // terminators.
            j.io.BufferedReader bufferedreader = new j.io.BufferedReader(new j.io.FileReader(f));
            for (String s = bufferedreader.readLine(); s != null; s = bufferedreader.readLine())
                addElement(ms.String.newhelper(s));
            bufferedreader.close();
        }

        internal class StringComparator
            : global::java.lang.Object
            , global::java.util.Comparator
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(347)]
            public virtual new int compare(object o1, 
                                           object o2)
            {
                // Uses plain lexicographic compareTo, so case matters and uppercase ASCII letters
                // sort before lowercase ones.
                return ms.String.instancehelper_compareTo((String)o1, (String)o2);
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(343)]
            internal StringComparator(StringList sl)
            {
                this.owner = sl;
            }
            
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal StringList owner;
#pragma warning disable 109
            [HideFromJava]
            public virtual java.util.Comparator thenComparing(java.util.function.Function p0,
                                                                java.util.Comparator p1)
            {
                // These forward the interface's default combinators to their shared
                // implementations, with this comparator as the base.
                return java.util.Comparator.__DefaultMethods.thenComparing(this, p0, p1);
            }

            [HideFromJava]
            public virtual java.util.Comparator thenComparing(java.util.function.Function p0)
            {
                return java.util.Comparator.__DefaultMethods.thenComparing(this, p0);
            }

            [HideFromJava]
            public virtual java.util.Comparator reversed()
            {
                return java.util.Comparator.__DefaultMethods.reversed(this);
            }

            [HideFromJava]
            public virtual java.util.Comparator thenComparing(java.util.Comparator p0)
            {
                return java.util.Comparator.__DefaultMethods.thenComparing(this, p0);
            }

            [HideFromJava]
            public virtual java.util.Comparator thenComparingInt(java.util.function.ToIntFunction p0)
            {
                return java.util.Comparator.__DefaultMethods.thenComparingInt(this, p0);
            }

            [HideFromJava]
            public virtual java.util.Comparator thenComparingLong(java.util.function.ToLongFunction p0)
            {
                return java.util.Comparator.__DefaultMethods.thenComparingLong(this, p0);
            }

            [HideFromJava]
            public virtual java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction p0)
            {
                return java.util.Comparator.__DefaultMethods.thenComparingDouble(this, p0);
            }


            bool java.util.Comparator.equals(object p0)
            {
                // Comparator equality is object identity, taken from the base class.
                return base.equals(p0);
            }

#pragma warning restore 109
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 57, 162, 251, 72})]
        public void sort()
        {
            // Sorts only the live range [0, count), leaving the spare slots untouched.
            j.util.Arrays.sort(stringArray, 0, elementCount, new StringList.StringComparator(this));
        }
        
        [HideFromJava]
        public static implicit operator global::java.io.Serializable(StringList value)
        {
            return global::java.io.Serializable.Cast(value);
        }
        
        [HideFromJava]
        public static implicit operator global::java.lang.Cloneable(StringList value)
        {
            return global::java.lang.Cloneable.Cast(value);
        }

        [HideFromJava]
        protected StringList(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
            : this() {
               // Deserialization first runs the default constructor, so the array and id exist
               // before the stored fields are read in.
               ikvm.@internal.Serialization.readObject(this, info);
        }

        [global::System.Security.SecurityCritical, HideFromJava]
        void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
            ikvm.@internal.Serialization.writeObject(this, info);
        }
        
        // This is the Java serialization version stamp, and streams written under a different
        // value fail to read back.
        private const long serialVersionUID = 8534014732794122033L;
        
        // The identity token returned by getID.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private object id;
        
        // The backing storage. Slots from elementCount to the end are spare capacity.
        private String[] stringArray;
        
        // The number of live entries, which the growth paths keep no larger than
        // stringArray.Length.
        private int elementCount;
        
        // The growth step for ensureCapacity. A value of 0 or less selects doubling.
        private new int incr;
    }
}
