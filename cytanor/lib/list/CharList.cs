/*
 * A growable list of char values backed by an array, where count marks how many leading slots are
 * in use. Every size change goes through ensureCapacity, which calls setCapacity to reallocate and
 * copy. Growth is by a fixed increment when one is set, and by doubling otherwise. Large, mostly
 * empty arrays are shrunk on the same call. Values go out as int codes: arrays, Integer vectors
 * and boxed objects. writeExternal and readExternal share one stream format: the count, then one
 * int per element.
 */
using System;
using IKVM.Attributes;

namespace cytanor
{
        namespace lib
        {
            namespace list
            {
				[global::IKVM.Attributes.SourceFile("SourceFile")]
                public class CharList : java.lang.Object
                {
					[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final 
					   | global::IKVM.Attributes.Modifiers.Private)]
					private object id;
                    /// <summary>
                    /// Slots from count up to data.Length are spare capacity. Removal, setSize and
                    /// clear reset freed slots to '\0'.
                    /// </summary>
                    private char[] data;
                    private int count;
                    /// <summary>
                    /// Growth step used by ensureCapacity. Zero or negative means the array doubles
                    /// instead of growing by a fixed amount.
                    /// </summary>
                    private int increment;

                    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[] { 159, 133, 162, 107 })]
                    public CharList(int capacity) :
                        this(capacity, 0)
                    {
                    }
					
					[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[] { 159, 132, 130, 233, 37, 236, 92, 109, 104 })]
                    public CharList(int capacity, int capacityIncrement) :
						base()
					{
						// The capacity is used as the exact array length, so a capacity of 0 gives
						// an empty array that ensureCapacity can still grow.
						this.id = new global::java.lang.Object();
						this.data = new char[capacity];
						this.increment = capacityIncrement;
                    }

					[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
					[LineNumberTable(new byte[] { 159, 123, 130, 105, 101, 138, 106, 135, 100, 131, 
						101, 135, 111, 106, 140, 165, 99, 107, 138 })]
                    private void ensureCapacity(int i)
						{
							int j = this.data.Length;
							if (i > j)
							{
								if (this.increment > 0)
								{
									do
									{
										j += this.increment;
									}
									while (j < i);
								}
								else
								{
									if (j == 0)
									{
										j = 1;
									}
									do
									{
										j = 2 * j;
									}
									while (j < i);
								}
							}
							else
							{
								// Shrinks when the array is over 100000 slots and more than twice
								// the request. For example, length 300000 and i = 100000 gives
								// 200000 with no increment, or i + increment when one is set. When
								// i is 0 with no increment, this gives an empty array.
								if (j > 100000 && j > 2 * i)
								{
									if (this.increment > 0)
									{
										j = i + this.increment;
									}
									else
									{
										j = i * 2;
									}
								}
							}
							int k = j;
							if (k != this.data.Length)
							{
								this.setCapacity(k);
							}
						}

					[LineNumberTable(new byte[] { 159, 130, 66, 106, 170 })]
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public int elementAt(int idx)
					{
						// Checks only against count, not the array length, so allocated spare
						// slots are rejected too. The char is returned widened to its int code.
						if (idx < this.count)
						{
							return this.data[idx];
						}
						else
						{
							throw new java.lang.ArrayIndexOutOfBoundsException(idx);
						}
					}
					
					[LineNumberTable(new byte[] { 159, 100, 65, 67, 108, 108, 3, 231, 69 })]
                    public int indexOf(char o)
					{
						int idx = o;
						int i = 0;
						while (true)
						{
							if (i >= this.count)
							{
								break;
							}
							if (idx == this.data[i])
							{
								return i;
							}
							else
							{
								i = i + 1;
							}
						}
						return -1;
					}
					
					[LineNumberTable(new byte[] { 159, 111, 66, 106, 108, 159, 1, 124 })]
                    public int removeElementAt(int idx){
                        int i = this.data[idx];
                        if (idx < this.count - 1)
                        {
                            // Shifts the tail left over the removed slot. For [a,b,c] with idx 0,
                            // two chars move and the list becomes [a→b,c].
                            global::System.Array.Copy(this.data, idx + 1, this.data, idx, this.count - idx - 1);
                        }
						// Clears the last slot, which is now unused, after count is lowered.
						this.data[--this.count] = '\0';
						return i;
					}
					
					[LineNumberTable(new byte[] { 159, 127, 130, 106, 136, 107, 104, 117, 136 })]
                    public void setCapacity(int capacity){
						if (capacity < this.count)
						{
							this.count = capacity;
						}
						if (capacity != this.data.Length)
						{
							char[] arrayOfChar1 = new char[capacity];
							global::System.Array.Copy(this.data, 0, arrayOfChar1, 0, this.count);
							this.data = arrayOfChar1;
						}
					}

					[LineNumberTable(new byte[] { 159, 108, 98, 108, 42, 167, 104, 104 })]
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public void setSize(int size)
					{
						int i = size;
						while (true)
						{
							if (i >= this.count)
							{
								break;
							}
							this.data[i] = '\0';
							i++;
						}
						// Runs while count still holds the old size, so setCapacity copies the old
						// elements before count is overwritten.
						this.ensureCapacity(size);
						this.count = size;
					}

					[LineNumberTable(133)]
					public int size()
					{
						return this.count;
					}

					[LineNumberTable(new byte[] { 159, 92, 98, 110, 142, 117 })]
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public int[] toArray(int[] o)
					{
						if (o == null || o.Length != this.count)
                        {
                            o = new int[this.count];
                        }
                        for (int i = 0; i < this.count; i++)
                        {
                            o[i] = this.data[i];
                        }
                        return o;
                    }

					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[] { 159, 137, 98, 107 })]
					public CharList() :
						this(10)
					{
					}

					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[] { 159, 136, 98, 111, 108, 59, 167, 109 })]
					public CharList(global::java.util.Vector v) :
						this(v.size())
					{
						for (int i = 0; i < v.size(); i++)
						{
							this.data[i] = (char)((global::java.lang.Integer)v.elementAt(i))
								.shortValue();
						}
						this.count = v.size();
					}

					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[] { 159, 134, 98, 111, 122, 109 })]
					public CharList(global::cytanor.lib.list.CharList o) :
						this(o.size())
					{
						// Copies only the source's used slots. The new array is sized to o.size(),
						// which is o.count, so it fits exactly.
						global::System.Array.Copy(o.data, 0, this.data, 0, o.count);
						this.count = o.count;
					}

					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[] { 159, 116, 129, 67, 112, 143, 111, 111 })]
					public void addElement(char o)
					{
						int idx = o;
						// Asks for one more slot only when the array is full. ensureCapacity turns
						// that into a doubling or an increment step, not a growth of one.
						if (this.count >= this.data.Length)
						{
							this.ensureCapacity(this.count + 1);
						}
						this.data[this.count] = (char)idx;
						this.count++;
					}
					
					[LineNumberTable(new byte[] { 159, 114, 129, 67, 106, 141, 111, 126, 106, 111 })]
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public void insertElementAt(char o, int index)
					{
						int idx = o;
						// index may equal count, which appends. Anything larger throws before the
						// array is touched.
						if (index > this.count)
						{
							throw new java.lang.ArrayIndexOutOfBoundsException(index);
						}
						else
						{
							this.ensureCapacity(this.count + 1);
							// Shifts elements from index onward right by one. This must follow
							// ensureCapacity so the last element has room.
							global::System.Array.Copy(this.data, index, this.data, index + 1, this.count - index);
							this.data[index] = (char)idx;
							this.count++;
						}
                    }
					
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[] { 159, 106, 98, 106 })]
                    public void clear()
					{
						// Goes through setSize, so all used slots are zeroed. A very large array
						// may also be shrunk, down to the increment or to length 0.
						this.setSize(0);
						return;
					}

					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[] { 159, 105, 130, 109, 108, 47, 167 })]
					[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
					public void writeExternal(global::java.io.ObjectOutput @out)
					{
						// Stream format: the element count, then each char as an int.
						@out.writeInt(this.count);
						for (int i = 0; i < this.count; i++)
						{
							@out.writeInt(this.data[i]);
						}
					}
					
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[] { 159, 103, 98, 109, 112, 146, 108, 47, 167 })]
					[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
					public void readExternal(global::java.io.ObjectInput @in)
					{
						// Reads the format written by writeExternal and replaces the contents. The
						// existing array is reused and grown as elements arrive.
						int n = @in.readInt();
						if (n < 0)
						{
							throw new global::java.io.StreamCorruptedException("negative element count: " + n);
						}
						this.count = 0;
						for (int i = 0; i < n; i++)
						{
							char c = (char)@in.readInt();
							if (this.count >= this.data.Length)
							{
								this.ensureCapacity(this.count + 1);
							}
							this.data[this.count] = c;
							this.count++;
						}
					}

					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[] { 159, 98, 97, 67, 105, 101, 130, 105 })]
					public void removeElement(char o)
					{
						int idx = o;
						// Removes only the first occurrence. A missing value is silently ignored.
						int pos = this.indexOf((char)idx);
						if (pos < 0)
						{
							return;
						}
						else
						{
							this.removeElementAt(pos);
							return;
						}
					}
					
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[] { 159, 96, 98, 109, 108, 57, 167 })]
					public global::java.util.Vector toVector()
					{
						// Each element becomes an Integer holding its char code, in list order.
						global::java.util.Vector vector = new java.util.Vector(this.count);
						for (int index = 0; index < this.count; ++index)
							vector.addElement(new java.lang.Integer(this.data[index]));
						return vector;
                    }
					
					[LineNumberTable(new byte[] { 159, 94, 97, 67 })]
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public bool contains(char o)
					{
						int idx = o;
						// True when indexOf finds at least one match.
						return this.indexOf((char)idx) >= 0;
					}
					
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					[LineNumberTable(197)]
					public int[] toArray()
					{
						return this.toArray(new int[this.count]);
					}
					
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[] { 159, 90, 98, 110, 140, 119 })]
					public void copyInto(global::java.lang.Integer[] o)
					{
						// Needs an array of exactly count length, or it throws. Unlike toArray, it
						// never allocates a replacement.
						if (o == null || o.Length != this.count)
                        {
                            throw new global::java.lang.RuntimeException();
                        }
                        for (int i = 0; i < this.count; i++)
                        {
                            o[i] = new java.lang.Integer(this.data[i]);
                        }
                    }

					[LineNumberTable(new byte[] { 159, 88, 66, 116, 127, 0, 116 })]
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public void addAll(global::cytanor.lib.list.CharList o)
					{
						// Reserves room for both lists at once, so the copy below fits without
						// growing step by step.
						this.ensureCapacity(this.count + o.count);
						global::System.Array.Copy(o.data, 0, this.data, this.count, o.count);
						this.count += o.count;
					}
					
					[LineNumberTable(new byte[] { 159, 87, 129, 67, 106, 172, 141 })]
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public void setElementAt(char o, int index)
					{
						int idx = o;
						if (index < this.count)
						{
							this.data[index] = (char)idx;
						}
						else
						{
							throw new java.lang.ArrayIndexOutOfBoundsException(index);
						}
					}

					[LineNumberTable(231)]
					public int lastElement()
					{
						// Reads the element at count - 1, returned as its int code.
						return this.data[this.count - 1];
					}
					
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[] { 159, 83, 66, 131, 223, 0, 3, 98, 140, 124 })]
					public sealed override object clone()
					{
						global::cytanor.lib.list.CharList copy;
						try
						{
							copy = (global::cytanor.lib.list.CharList)base.clone();
						}
						catch (global::java.lang.CloneNotSupportedException)
						{
							throw new java.lang.IllegalStateException();
						}
						// Gives the copy its own array so later changes to one list don't show in
						// the other. Every other field, id included, is whatever base.clone()
						// produced.
						copy.data = (char[])this.data.Clone();
						return copy;
					}

					[LineNumberTable(248)]
					public bool isEmpty()
					{
						return this.count == 0;
					}

					[LineNumberTable(253)]
					public object getID()
					{
						return this.id;
					}

					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[] { 159, 78, 162, 103, 106, 108, 101, 145, 240, 60, 
						231, 70, 106 })]
					public sealed override string toString()
					{
						global::java.lang.StringBuffer stringBuffer = new global::java.lang.StringBuffer();
						// Formats as "(a, b, c)", with ", " only between elements. An empty list
						// gives "()".
						stringBuffer.append('(');
						for (int i = 0; i < this.count; i++)
						{
							if (i > 0)
							{
								stringBuffer.append(',')
									.append(' ');
							}
							stringBuffer.append(this.data[i]);
						}
						stringBuffer.append(')');
						return stringBuffer.toString();
					}

					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					[LineNumberTable(275)]
					public object getObjectAt(int i)
					{
						// Goes through elementAt, so the same bounds check applies, and boxes the
						// char code as an Integer.
						return new java.lang.Integer(this.elementAt(i));
					}
				}
			}
		}
	}
