/*
 * Keeps a growable list of int arrays in a backing array where only the first count slots are live
 * and slots past count are kept null. Every method that grows or shrinks the list goes through
 * adjustCapacity, which picks a new length and hands it to setCapacity to reallocate. Elements are
 * stored by reference and are never copied, including by the copy constructors, clone and the
 * array exports. The list can be written to and read from Java object streams through
 * writeExternal and readExternal, and .NET serialization goes through the IKVM serialization
 * helpers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

using IKVM.Attributes;
using IKVM.Runtime;

using serial = java.io;

#pragma warning disable CS0626
#pragma warning disable CS1591
#pragma warning disable CS1734
#pragma warning disable CS8981
#pragma warning disable IDE1006

namespace cytanor.lib.list
{
	[Implements(new string[] {  
		"java.io.Externalizable",  
		"java.lang.Cloneable" })]
	[Serializable]
	[SourceFile("SourceFile")]
	public sealed class IntArrayList : java.lang.Object, serial::Externalizable, serial::Serializable.__Interface, java.lang.Cloneable.__Interface, ISerializable
	{
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 133, 98, 107 })]
		public IntArrayList(int capacity) : this(capacity, 0)
		{
		}
		
		[LineNumberTable(new byte[] { 
			159, 132, 66, 233, 38, 236, 91, 109, 
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IntArrayList(int capacity, int capacityIncrement)
		{
			this.id = new java.lang.Object();
			// Only the backing array is sized here and count starts at zero, so a capacity of 0 is
			// allowed and the first add grows it.
			this.elements = new int[capacity][];
			// A positive increment makes growth add this step; zero or a negative value makes
			// growth double the length instead.
			this.capacityIncrement = capacityIncrement;
		}
		
		[LineNumberTable(new byte[]  
		{ 
			159, 124, 98, 105, 101, 138, 106, 135, 
			100, 131, 101, 135, 111, 106, 140, 165, 
			99, 107, 138
		})]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void adjustCapacity(int i)
		{
			// Works out a new backing length for a required size i, growing when i exceeds the
			// length and possibly shrinking a large, mostly unused array otherwise.
			int num = this.elements.Length;
			if (i > num)
			{
				if (this.capacityIncrement > 0)
				{
					do
					{
						num += this.capacityIncrement;
					}
					while (num < i);
				}
				else
				{
					// Doubling from zero would stay at zero, so start from 1; for a length of 0
					// and i = 1 the result is 2.
					if (num == 0)
					{
						num = 1;
					}
					do
					{
						// For a length of 10 and i = 11 this gives 20; with an increment of 5
						// instead, i = 23 steps 10 to 15, 20 and 25.
						num *= 2;
					}
					while (num < i);
				}
			}
			else
			{
				// Shrinks only past 100000 slots and when less than half would be used; a length
				// of 200000 with i = 50000 becomes 100000, or 50000 plus the increment when one is
				// set.
				if (num > 100000 && num > 2 * i)
				{
					if (this.capacityIncrement > 0)
					{
						num = i + this.capacityIncrement;
					}
					else
					{
						num = i * 2;
					}
				}
			}
			int num2 = num;
			if (num2 != this.elements.Length)
			{
				this.setCapacity(num2);
			}
		}
		
		[LineNumberTable(new byte[] 
		{ 
			159, 131, 130, 106, 170
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int[] elementAt(int idx)
		{
			// Only the upper bound is checked against count; a negative index fails in the array
			// access itself.
			if (idx < this.count)
			{
				return this.elements[idx];
			}
			throw new java.lang.ArrayIndexOutOfBoundsException(idx);
		}
		
		[LineNumberTable(new byte[] { 
			159, 102, 162, 100, 131, 109, 113, 3, 
			231, 69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int indexOf(int[] o)
		{
			if (o == null)
			{
				return -1;
			}
			// Matching uses Object equality, which for Java arrays is identity, so an
			// equal-content copy is not found; a null argument returns -1 without searching.
			for (int i = 0; i < this.elements.Length; i++)
			{
				if (java.lang.Object.instancehelper_equals(o, this.elements[i]))
				{
					return i;
				}
			}
			return -1;
		}
		
		[LineNumberTable(new byte[] { 
			159, 113, 130, 106, 108, 159, 1, 124
		})]
		public int[] removeElementAt(int idx)
		{
			int[] result = this.elements[idx];
			// Shifts the tail left by one over the removed slot; removing the last element needs
			// no copy.
			if (idx < this.count - 1)
			{
				ByteCodeHelper.arraycopy(this.elements, idx + 1, this.elements, idx, this.count - idx - 1);
			}
			int[][] array = this.elements;
			IntArrayList intArrayList = this;
			int num = intArrayList.count - 1;
			this.count = num;
			// Clears the slot freed at the old end so it stays null like every slot past count.
			array[num] = null;
			return result;
		}
		
		[LineNumberTable(new byte[] { 
			159, 128, 162, 106, 104, 107, 104, 117, 
			136
		})]
		public void setCapacity(int capacity)
		{
			// Shrinking below count drops the trailing elements before the copy, so only the ones
			// that fit are kept.
			if (capacity < this.count)
			{
				this.count = capacity;
			}
			if (capacity != this.elements.Length)
			{
				int[][] array = new int[capacity][];
				ByteCodeHelper.arraycopy(this.elements, 0, array, 0, this.count);
				this.elements = array;
			}
		}
		
		[LineNumberTable(new byte[] { 
			159, 110, 162, 108, 42, 167, 104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setSize(int size)
		{
			// Nulls the slots being cut off before count drops, so stale references do not stay in
			// the array.
			for (int i = size; i < this.count; i++)
			{
				this.elements[i] = null;
			}
			this.adjustCapacity(size);
			this.count = size;
		}
		
		[LineNumberTable(127)]
		public int size()
		{
			return this.count;
		}
		
		[LineNumberTable(new byte[] 
		{ 
			159, 93, 162, 110, 142, 117
		})]
		public int[][] toArray(int[][] o)
		{
			// Reuses the caller's array only when its length is exactly count; otherwise a new
			// array of that size is returned.
			if (o == null || o.Length != this.count)
			{
				o = new int[this.count][];
			}
			ByteCodeHelper.arraycopy(this.elements, 0, o, 0, this.count);
			return o;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 137, 98, 107 })]
		public IntArrayList() : this(10)
		{
		}
		
		[LineNumberTable(new byte[] 
		{ 
			159, 136, 98, 111, 109, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IntArrayList(java.util.Vector v) : this(v.size())
		{
			// The Vector's elements must be int arrays for the copy into the int[][] backing store
			// to succeed.
			v.copyInto(this.elements);
			this.count = v.size();
		}
		
		[LineNumberTable(new byte[] 
		{ 
			159, 135, 162, 111, 122, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IntArrayList(IntArrayList o) : this(o.size())
		{
			ByteCodeHelper.arraycopy(o.elements, 0, this.elements, 0, o.count);
			this.count = o.count;
		}
		
		[LineNumberTable(new byte[] 
		{ 
			159, 117, 66, 112, 143, 111, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void addElement(int[] o)
		{
			// Grows only when the array is full; with the default capacity of 10, the eleventh add
			// doubles it to 20.
			if (this.count >= this.elements.Length)
			{
				this.adjustCapacity(this.count + 1);
			}
			this.elements[this.count] = o;
			this.count++;
		}
		
		[LineNumberTable(new byte[] 
		{ 
			159, 115, 66, 106, 141, 111, 126, 106,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void insertElementAt(int[] o, int index)
		{
			// An index equal to count appends; anything larger is rejected before any change is
			// made.
			if (index > this.count)
			{
				throw new java.lang.ArrayIndexOutOfBoundsException(index);
			}
			this.adjustCapacity(this.count + 1);
			// Shifts the tail right by one to open the slot; adjustCapacity above ensures room for
			// it.
			ByteCodeHelper.arraycopy(this.elements, index, this.elements, index + 1, this.count - index);
			this.elements[index] = o;
			this.count++;
		}
		
		[LineNumberTable(new byte[] { 
			159, 108, 162, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void clear()
		{
			this.setSize(0);
		}
		
		[Throws(new string[] { "java.io.IOException" })]
		[LineNumberTable(new byte[] 
		{ 
			159, 106, 98, 109, 108, 47, 167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void writeExternal(serial::ObjectOutput @out)
		{
			// Writes count followed by each live element as an object, the order readExternal
			// reads them back.
			@out.writeInt(this.count);
			for (int i = 0; i < this.count; i++)
			{
				@out.writeObject(this.elements[i]);
			}
		}
		
		[Throws(new string[] { "java.io.IOException", "java.lang.ClassNotFoundException" })]
		[LineNumberTable(new byte[] 
		{ 
			159, 104, 98, 109, 112, 146, 108, 57, 
			167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void readExternal(serial::ObjectInput @in)
		{
			this.count = @in.readInt();
			// The current array is kept when it is big enough, so its slots past the new count
			// hold whatever they held before.
			if (this.elements.Length < this.count)
			{
				this.elements = new int[this.count][];
			}
			for (int i = 0; i < this.count; i++)
			{
				this.elements[i] = (int[])@in.readObject();
			}
		}
		
		
		[LineNumberTable(new byte[] { 159, 99, 162, 105, 101, 130, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void removeElement(int[] o)
		{
			// Removes only the first identity match and does nothing when the array is absent.
			int num = this.indexOf(o);
			if (num < 0)
			{
				return;
			}
			this.removeElementAt(num);
		}
		
		[LineNumberTable(new byte[] 
		{ 
			159, 97, 162, 109, 108, 47, 167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public java.util.Vector toVector()
		{
			java.util.Vector vector = new java.util.Vector(this.count);
			for (int i = 0; i < this.count; i++)
			{
				vector.addElement(this.elements[i]);
			}
			return vector;
		}
		
		[LineNumberTable(191)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool contains(int[] o)
		{
			return this.indexOf(o) >= 0;
		}
		
		[LineNumberTable(195)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int[][] toArray()
		{
			return this.toArray(new int[this.count][]);
		}
		
		[LineNumberTable(new byte[] 
		{ 
			159, 91, 162, 110, 140, 119
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void copyInto(int[][] o)
		{
			// Unlike toArray, a target of the wrong length is an error rather than being replaced.
			if (o == null || o.Length != this.count)
			{
				throw new java.lang.RuntimeException();
			}
			ByteCodeHelper.arraycopy(this.elements, 0, o, 0, this.count);
		}
		
		[LineNumberTable(new byte[] 
		{ 
			159, 89, 130, 116, 127, 0, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void addAll(IntArrayList o)
		{
			// Grows once for the whole batch, then copies the other list's live slots after this
			// list's last element.
			this.adjustCapacity(this.count + o.count);
			ByteCodeHelper.arraycopy(o.elements, 0, this.elements, this.count, o.count);
			this.count += o.count;
		}
		
		[LineNumberTable(new byte[] 
		{ 
			159, 87, 66, 106, 172, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setElementAt(int[] o, int index)
		{
			if (index < this.count)
			{
				this.elements[index] = o;
				return;
			}
			throw new java.lang.ArrayIndexOutOfBoundsException(index);
		}
		
		[LineNumberTable(229)]
		public int[] lastElement()
		{
			// On an empty list this reads index -1 and fails in the array access.
			return this.elements[this.count - 1];
		}
		
		[LineNumberTable(new byte[] 
		{ 
			159, 84, 130, 131, 223, 0, 3, 98, 
			140, 115, 122
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override sealed object clone()
		{
			IntArrayList intArrayList;
			try
			{
				// The copy made by the base clone shares this list's id and backing array until
				// the next line replaces the array.
				intArrayList = (IntArrayList)base.clone();
			}
			catch (java.lang.CloneNotSupportedException)
			{
				throw new java.lang.IllegalStateException();
			}
			// Keeps the same capacity but copies only the live slots; the int arrays themselves
			// are shared with the original.
			intArrayList.elements = new int[this.elements.Length][];
			ByteCodeHelper.arraycopy(this.elements, 0, intArrayList.elements, 0, this.count);
			return intArrayList;
		}
		
		[LineNumberTable(247)]
		public bool isEmpty()
		{
			return this.count == 0;
		}
		
		[LineNumberTable(251)]
		public object getID()
		{
			// The id object is made in the two-argument constructor and shared by clones, so it is
			// the same for a list and its clones.
			return this.id;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] 
		{ 
			159, 78, 130, 103, 106, 108, 101, 145,
			240, 60, 231, 70, 106
		})]
		public override sealed string toString()
		{
			java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
			stringBuffer.append('(');
			
			for (int i = 0; i < this.count; i++)
			{
				if (i > 0)
				{
					// Gives output such as (a, b, c), with each element written by the buffer's
					// object append.
					stringBuffer.append(',').append(' ');
				}
				stringBuffer.append(this.elements[i]);
			}
			stringBuffer.append(')');
			return stringBuffer.toString();
		}
		
		[LineNumberTable(273)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object getObjectAt(int i)
		{
			return this.elementAt(i);
		}
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private object id;
		
		[HideFromJava]
		protected IntArrayList(SerializationInfo info, StreamingContext context) : this()
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
		
		[SecurityCritical]
		[HideFromJava]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}
		
		private const long serialVersionUID = -1609708610121579826L;
		
		private int[][] elements;
		
		private int count;
		
		// Step used by adjustCapacity; it is set only in the constructor.
		private int capacityIncrement;
	}
}
