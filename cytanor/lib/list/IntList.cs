namespace cytanor.lib.list
{

	using System;
	using System.Runtime.Serialization;
	using System.Security;
	using IKVM.Attributes;
	using java.io;
	using java.lang;

	/// <summary>
	/// List of Integer class
	/// </summary>
	[Serializable]
	[Implements(new string[]{"java.io.Externalizable","java.lang.Cloneable"})]
	public sealed class IntList : java.lang.Object, Externalizable, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface, ISerializable
	{

	  /// <summary>
	  /// serials </summary>
	  private const long serialVersionUID = -5936565573903823106L;

	  /// <summary>
	  /// unique ID of this object </summary>
	  private readonly object idx = new java.lang.Object();

	  // Slots from elementcount up to the array length are unused capacity.
	  private int[] elementdata;

	  private int elementcount;

	  // Zero or less means capacity doubles on growth; a positive value grows it by that step.
	  private int elementdataIncrement;

	  /// <summary>
	  /// Constructs an empty NumberList with initial size = 10 
	  /// </summary>
	  public IntList() : this(10)
	  {
	  }

	  /// <summary>
	  /// Add a number to the end of the list.
	  /// </summary>
	  /// <param name="o"> number to add </param>
	  public void addElement(int o)
	  {

		if (elementcount >= elementdata.Length)
		{
		  // Capacity is only checked when full, so the shrink branch in jsutil_ensureCapacity is
		  // never reached from here.
		  jsutil_ensureCapacity(elementcount + 1);
		}
		elementdata[elementcount++] = o;
	  }

	  /// <summary>
	  /// Removes all elements in this list.
	  /// </summary>
	  public void clear()
	  {
		setSize(0);
	  }

	  /// <summary>
	  /// Creates a clone of this NumberList.
	  /// </summary>
	  /// <returns> a deep clone of this List. </returns>
	  public sealed override object clone()
	  {
		IntList clone;
		try
		{
		  // The member-wise copy shares elementdata, so the array is cloned below to keep the two
		  // lists apart.
		  clone = (IntList)base.clone();
		}
		catch (CloneNotSupportedException)
		{
		  throw new IllegalStateException();
		}
		clone.elementdata = (int[])elementdata.Clone();
		return clone;
	  }

	  /// <summary>
	  /// return the element at position <tt>idx</tt>
	  /// </summary>
	  /// <param name="idx"> idx position </param>
	  /// <returns> object at position idx </returns>
	  public int elementAt(int idx)
	  {
		// Only the upper bound is checked; a negative index fails on the array access itself.
		if (idx >= elementcount)
		{
		  throw new ArrayIndexOutOfBoundsException(idx);
		}
		return elementdata[idx];
	  }

	  /// <summary>
	  /// Checks if list is empty
	  /// </summary>
	  /// <returns> true if this list has no elements, false otherwise </returns>
	  public bool isEmpty()
	  {
		return elementcount == 0;
	  }

	  /// <summary>
	  /// Returns the last element of the list.
	  /// </summary>
	  /// <returns> the last element of the list.
	  /// </returns>
	  public int lastElement()
	  {
		// On an empty list this reads index -1 and the array access throws.
		return elementdata[elementcount - 1];
	  }

	  /// <summary>
	  /// Deletes an element from the list.
	  /// </summary>
	  /// <param name="idx"> index of number to delete </param>
	  /// <returns> the old element </returns>
	  public int removeElementAt(int idx)
	  {
		int res = elementdata[idx];
		if (idx < elementcount - 1)
		{
		  // Shifts the tail left by one, e.g. removing index 1 of (5, 6, 7) gives (5, 7).
		  Array.Copy(elementdata, idx + 1, elementdata, idx, elementcount - idx - 1);
		}
		// The freed last slot is zeroed so unused capacity always holds 0.
		elementdata[--elementcount] = 0;
		return res;
	  }

	  /// <summary>
	  /// set a number at position index to o
	  /// </summary>
	  /// <param name="o"> number to set </param>
	  /// <param name="index"> position in list. </param>
	  public void setElementAt(int o, int index)
	  {
		if (index < elementcount)
		{
		  elementdata[index] = o;
		}
		else
		{
		  throw new ArrayIndexOutOfBoundsException(index);
		}
	  }

	  /// <summary>
	  /// size of list
	  /// </summary>
	  /// <returns> size of this list. </returns>
	  public int size()
	  {
		return elementcount;
	  }

	  /// <summary>
	  /// Constructs an empty NumberList with initial capacity.
	  /// </summary>
	  /// <param name="capacity"> capacity of this list </param>
	  public IntList(int capacity) : this(capacity, 0)
	  {
	  }

	  /// <summary>
	  /// Constructs an empty NumberList with initial capacity and capacity increments
	  /// </summary>
	  /// <param name="capacity"> capacity of this list </param>
	  /// <param name="capacityIncrement"> capacity increment when this list must be grow </param>
	  public IntList(int capacity, int capacityIncrement)
	  {
		elementdata = new int[capacity];
		this.elementdataIncrement = capacityIncrement;
	  }

	  /// <summary>
	  /// ensure the capacity of this list.
	  /// </summary>
	  /// <param name="mincap"> minimum capacity. </param>
	  private void jsutil_ensureCapacity(int mincap)
	  {
		int oldcap = elementdata.Length;

		if (mincap > oldcap)
		{
		  // With a step of 10, capacity 10 and need 25 grow to 30.
		  if (elementdataIncrement > 0)
		  {
			do
			{
			  oldcap += elementdataIncrement;
			} while (oldcap < mincap);
		  }
		  else
		  {
			// Doubling from zero would stay zero, so it starts from 1.
			if (oldcap == 0)
			{
			  oldcap = 1;
			}
			do
			{
			  oldcap = 2 * oldcap;
			} while (oldcap < mincap);
		  }
		}
		else if (oldcap > 100000 && oldcap > 2 * mincap) // optimise memory when heavy allocation was done before
		{
		  if (elementdataIncrement > 0)
		  {
			oldcap = mincap + elementdataIncrement;
		  }
		  else
		  {
			oldcap = mincap * 2;
		  }
		}

		int newcap = oldcap;

		if (newcap != elementdata.Length)
		{
		  setCapacity(newcap);
		}
	  }

	  /// <summary>
	  /// Searches for the first occurence of the given argument in this list.
	  /// </summary>
	  public int indexOf(int o)
	  {
		for (int i = 0; i < elementcount; i++)
		{
		  if (o == elementdata[i])
		  {
			return i;
		  }
		}
		return -1;
	  }

	  /// <summary>
	  /// Adjusts the capacity of the list
	  /// </summary>
	  /// <param name="capacity"> new capacity </param>
	  public void setCapacity(int capacity)
	  {
		// Shrinking below the count drops the trailing elements.
		if (capacity < elementcount)
		{
		  elementcount = capacity;
		}
		if (capacity != elementdata.Length)
		{
		  int[] newdata = new int[capacity];
		  Array.Copy(elementdata, 0, newdata, 0, elementcount);
		  elementdata = newdata;
		}
	  }

	  /// <summary>
	  /// setSize
	  /// </summary>
	  public void setSize(int size)
	  {
		// Cleared slots are zeroed first so unused capacity holds 0 even when the array is kept.
		for (int i = size; i < elementcount; i++)
		{
		  elementdata[i] = 0;
		}
		// Also lets a large array shrink when the size drops a lot.
		jsutil_ensureCapacity(size); // Capacity < size -> allocate new array if needed
		elementcount = size;
	  }

	  /// <summary>
	  /// Copies the components of this vec into the specified array.
	  /// </summary>
	  /// <param name="o"> array for memory save </param>
	  public int[] toArray(int[] o)
	  {
		// A supplied array is reused only when its length equals the count exactly.
		if (o == null || o.Length != elementcount)
		{
		  o = new int[elementcount];
		}
		Array.Copy(elementdata, 0, o, 0, elementcount);
		return o;
	  }

	  /// <summary>
	  /// Constructs a List from a Vector of Integer.
	  /// </summary>
	  /// <param name="v"> vector to convert to list. Vector must contain only Integers! </param>
	  public IntList(java.util.Vector v) : this(v.size())
	  {
		for (int i = 0; i < v.size(); i++)
		{
		  // Each element must be a java.lang.Integer, or the cast throws.
		  elementdata[i] = ((Integer) v.elementAt(i)).intValue();
		}
		elementcount = v.size();
	  }

	  /// <summary>
	  /// ctor copy </summary>
	  /// <param name="o"> from this source list </param>
	  public IntList(IntList o) : this(o.size())
	  {
		Array.Copy(o.elementdata, 0, elementdata, 0, o.elementcount);
		elementcount = o.elementcount;
	  }

	  /// <summary>
	  /// Inserts an element at a given index
	  /// </summary>
	  /// <param name="o"> element to insert </param>
	  /// <param name="index"> index where to insert the element </param>
	  public void insertElementAt(int o, int index)
	  {
		// index equal to elementcount appends; a negative index fails in the array copy.
		if (index > elementcount)
		{
		  throw new ArrayIndexOutOfBoundsException(index);
		}
		jsutil_ensureCapacity(elementcount + 1);
		// Shifts the tail right by one to open the slot at index.
		Array.Copy(elementdata, index, elementdata, index + 1, elementcount - index);
		elementdata[index] = o;
		elementcount++;
	  }

	  /// <summary>
	  /// Saves the state of this Vector instance to a stream (i.e., serializes it.).
	  /// </summary>
	  /// <param name="out"> the <seealso cref="java.io.DataOutput"/> for saving this Object </param>
	  /// <exception cref="IOException"> if an error occured while saving </exception>
	  public void writeExternal(ObjectOutput @out)
	  {
		// Format: the count, then that many ints.
		@out.writeInt(elementcount);
		for (int i = 0; i < elementcount; i++)
		{
		  @out.writeInt(elementdata[i]);
		}
	  }

	  /// <summary>
	  /// read serialized Object
	  /// </summary>
	  /// <param name="in"> the <seealso cref="java.io.DataInput"/> for reading this Object </param>
	  /// <exception cref="IOException"> if an error occured while reading </exception>
	  public void readExternal(ObjectInput @in)
	  {
		elementcount = @in.readInt();
		// The array is replaced only when too small, so an existing larger one keeps its capacity.
		if (elementdata.Length < elementcount)
		{
		  elementdata = new int[elementcount];
		}
		for (int i = 0; i < elementcount; i++)
		{
		  elementdata[i] = @in.readInt();
		}
	  }

	  /// <summary>
	  /// Deletes element o from this NumberList.
	  /// </summary>
	  public void removeElement(int o)
	  {
		int i = indexOf(o);
		if (i < 0)
		{
		  return;
		}
		removeElementAt(i);
	  }

	  public java.util.Vector toVector()
	  {
		java.util.Vector vec = new java.util.Vector(elementcount);
		for (int i = 0; i < elementcount; i++)
		{
		  vec.addElement(new Integer(elementdata[i]));
		}
		return vec;
	  }

	  /// <returns> true if o is an element of this list. </returns>
	  public bool contains(int o)
	  {
		return indexOf(o) >= 0;
	  }

	  /// <returns> the elements of this list as array </returns>
	  public int[] toArray()
	  {
		return toArray(new int[elementcount]);
	  }

	  /// <summary>
	  /// Copies the components of this list into the specified array.
	  /// </summary>
	  /// <param name="o"> array for memory save </param>
	  public void copyInto(Integer[] o)
	  {
		// The target must have exactly elementcount slots, or a RuntimeException is thrown.
		if (o == null || o.Length != elementcount)
		{
		  throw new RuntimeException();
		}
		for (int i = 0; i < elementcount; i++)
		{
		  o[i] = new Integer(elementdata[i]);
		}
	  }

	  /// <summary>
	  /// Append all elements of o to this </summary>
	  /// <param name="o"> list of element to add. </param>
	  public void addAll(IntList o)
	  {
		// Capacity is reserved before copying so the appended elements fit.
		jsutil_ensureCapacity(elementcount + o.elementcount);
		Array.Copy(o.elementdata, 0, elementdata, elementcount, o.elementcount);
		elementcount += o.elementcount;
	  }

	  /// <returns> unique ID of this object. </returns>
	  public object getID()
	  {
		// The marker is a fresh object per instance; clone shares it with the source list.
		return idx;
	  }

	  /// <returns> a String containing all elements of this list.<p>
	  /// e.g. (1, 2)</returns>
	  public sealed override string toString()
	  {
		StringBuffer s = new StringBuffer();
		s.append('(');
		for (int i = 0; i < elementcount; i++)
		{
		  if (i > 0)
		  {
			s.append(',').append(' ');
		  }
		  s.append(elementdata[i]);
		}
		s.append(')');
		return s.toString();
	  }

	  /// <returns> Object at position i. </returns>
	  public object getObjectAt(int i)
	  {
		return new Integer(elementAt(i));
	  }

	  [HideFromJava]
	  public static implicit operator java.io.Serializable(IntList t)
	  {
		  return java.io.Serializable.Cast(t);
	  }
	  [HideFromJava]
	  public static implicit operator java.lang.Cloneable(IntList t)
	  {
		  return java.lang.Cloneable.Cast(t);
	  }
	  [HideFromJava]
	  protected IntList(SerializationInfo info, StreamingContext context) : this()
	  {
		  // .NET deserialization hands the state to IKVM, which drives readExternal.
		  ikvm.@internal.Serialization.readObject(this, info);
	  }
	  [HideFromJava]
	  [SecurityCritical] void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
	  {
		  ikvm.@internal.Serialization.writeObject(this, info);
	  }
	}

}
