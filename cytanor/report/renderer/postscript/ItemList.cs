namespace cytanor.report.renderer.postscript
{
    /// <summary>
    /// Growable list of PathSegment references, where count is the number of live entries and
    /// items.Length is the capacity; slots at or above count are ignored by every read, write, copy
    /// and print.
    /// </summary>
    internal sealed class ItemList : global::java.lang.Object, global::java.io.Externalizable, global::java.io.Serializable.__Interface, global::java.lang.Cloneable.__Interface
    {
        private readonly global::java.lang.Object lockObject = new global::java.lang.Object();

        private PathSegment[] items;

        private int count;

        private int capacityIncrement = 0;

        /// <summary>
        /// Starts full rather than empty: i fresh segments are created and count equals i, so the
        /// first Add must already grow the array.
        /// </summary>
        internal ItemList(int i)
        {
            this.items = new PathSegment[i];
            for (int j = 0; j < i; j++)
            {
                this.items[j] = new PathSegment();
            }

            this.count = i;
        }

        internal void Add(global::cytanor.report.renderer.postscript.PathSegment obj)
        {
            // A full array is grown to hold at least one more slot before the store.
            if (this.count >= this.items.Length)
            {
                this.EnsureCapacity(this.count + 1);
            }

            this.items[this.count] = obj;
            this.count++;
        }

        internal global::cytanor.report.renderer.postscript.PathSegment ElementAt(int index)
        {
            // Only the upper bound is checked here, and a negative index fails at the array access
            // instead.
            if (index < this.count)
            {
                return this.items[index];
            }

            throw new global::java.lang.ArrayIndexOutOfBoundsException(index);
        }

        internal int Size()
        {
            return this.count;
        }

        /// <summary>
        /// Sets the capacity to exactly i, dropping entries past i when it is below count; count
        /// never increases here.
        /// </summary>
        internal void SetSize(int i)
        {
            if (i < this.count)
            {
                this.count = i;
            }

            if (i != this.items.Length)
            {
                PathSegment[] objArray = new PathSegment[i];
                // Copies just the live prefix, so any stale references beyond count are not
                // carried into the new array.
                global::IKVM.Runtime.ByteCodeHelper.arraycopy(this.items, 0, objArray, 0, this.count);
                this.items = objArray;
            }
        }

        /// <summary>
        /// Computes a new capacity for at least i entries and applies it through SetSize.
        /// </summary>
        private void EnsureCapacity(int i)
        {
            int num = this.items.Length;
            if (i > num)
            {
                if (this.capacityIncrement > 0)
                {
                    do
                    {
                        num += this.capacityIncrement;
                    } while (num < i);
                }
                else
                {
                    // Doubling from zero would stay at zero, so an empty array is bumped to 1
                    // first and grows to 2 when i is 1.
                    if (num == 0)
                    {
                        num = 1;
                    }

                    do
                    {
                        // For example, length 3 with i = 4 doubles once to 6.
                        num = (2 * num);
                    } while (num < i);
                }
            }
            else if (num > 100000 && num > (2 * i))
            {
                if (this.capacityIncrement > 0)
                {
                    num = i + this.capacityIncrement;
                }
                else
                {
                    num = (i * 2);
                }
            }

            int num2 = num;
            if (num2 != this.items.Length)
            {
                this.SetSize(num2);
            }
        }

        public void writeExternal(global::java.io.ObjectOutput @out)
        {
            // Writes the count followed by each live entry, the layout readExternal expects.
            @out.writeInt(this.count);
            for (int i = 0; i < this.count; i++)
            {
                @out.writeObject(this.items[i]);
            }
        }

        public void readExternal(global::java.io.ObjectInput @in)
        {
            this.count = @in.readInt();
            // The existing array is reused when large enough; otherwise it is allocated with
            // exactly count slots.
            if (this.items.Length < this.count)
            {
                this.items = new PathSegment[this.count];
            }

            for (int i = 0; i < this.count; i++)
            {
                this.items[i] = (PathSegment)@in.readObject();
            }
        }

        public sealed override object clone()
        {
            global::cytanor.report.renderer.postscript.ItemList obj;
            try
            {
                obj = (global::cytanor.report.renderer.postscript.ItemList)base.clone();
            }
            catch (global::java.lang.CloneNotSupportedException)
            {
                // The class implements Cloneable, so the base clone is expected to succeed and a
                // failure is reported as an unchecked exception.
                throw new global::java.lang.IllegalStateException();
            }

            // The clone gets its own array of equal capacity, but the PathSegment objects
            // themselves are shared with the original.
            obj.items = new global::cytanor.report.renderer.postscript.PathSegment[this.items.Length];
            global::IKVM.Runtime.ByteCodeHelper.arraycopy(this.items, 0, obj.items, 0, this.count);
            return obj;
        }

        /// <summary>
        /// Formats the live entries as "(a, b, c)", giving "()" when count is zero.
        /// </summary>
        public sealed override string toString()
        {
            global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
            stringBuilder.append('(');
            for (int i = 0; i < this.count; i++)
            {
                if (i > 0)
                {
                    stringBuilder.append(',').append(' ');
                }

                stringBuilder.append(this.items[i]);
            }

            stringBuilder.append(')');
            return stringBuilder.toString();
        }
    }
}
