/*
 * Stores distinct objects in a single array using open addressing with linear probing: each object
 * starts at its hash modulo the array length and moves forward, wrapping around, to the first free
 * or equal slot. The array grows by about half before it would reach three-quarters full, so a
 * free slot is always left for probing to stop at. Removal shifts later members of the probe run
 * back so that none become unreachable.
 */
namespace cytanor.search.index
{
    internal class OpenAddressingSet : java.util.AbstractCollection
    {
        private const float LOAD_FACTOR = 0.75f;
        private const float RESIZE_FACTOR = 1.5f;
        private object[] buckets;
        private int count;

        internal OpenAddressingSet()
        {
            buckets = new object[3];
            count = 0;
        }

        internal virtual object[] getBuckets()
        {
            return buckets;
        }

        public override bool add(object obj)
        {
            int index = indexOf(obj);
            if (buckets[index] != null)
            {
                return false;
            }

            // Example: with 3 buckets the third add sees 3 >= 2.25 and grows to 4 first; with 4
            // buckets the fourth add sees 4 >= 3 and grows to 6. The slot is recomputed because it
            // depends on the array length.
            if (count + 1 >= LOAD_FACTOR * buckets.Length)
            {
                grow();
                index = indexOf(obj);
            }

            buckets[index] = obj;
            count++;
            return true;
        }

        internal virtual object first()
        {
            var elements = buckets;
            int length = elements.Length;
            for (var i = 0; i < length; i++)
            {
                object obj = elements[i];
                if (obj != null)
                {
                    return obj;
                }
            }

            return null;
        }

        public override bool remove(object obj)
        {
            int index = indexOf(obj);
            if (buckets[index] == null)
            {
                return false;
            }

            buckets[index] = null;
            closeGap(index);
            count--;
            return true;
        }

        public override int size()
        {
            return count;
        }

        private void closeGap(int i)
        {
            // Walks the run that follows the emptied slot until it meets a null; indexOf now
            // returns either the element's own slot or an earlier free slot on its probe path, and
            // in the latter case the element is moved there.
            for (int index = nextIndex(i); buckets[index] != null; index = nextIndex(index))
            {
                int target = indexOf(buckets[index]);
                if (target != index)
                {
                    buckets[target] = buckets[index];
                    buckets[index] = null;
                }
            }
        }

        private int indexOf(object obj)
        {
            // Math.abs leaves Integer.MIN_VALUE negative, so the remainder can be negative and is
            // shifted into range below.
            int hash = java.lang.Math.abs(java.lang.Object.instancehelper_hashCode(obj));
            int length = buckets.Length;
            int start = hash % length;
            if (start < 0)
            {
                start += length;
            }

            for (int index = start;; index = nextIndex(index))
            {
                if (buckets[index] == null || java.lang.Object.instancehelper_equals(buckets[index], obj))
                {
                    return index;
                }
            }
        }

        private int nextIndex(int i)
        {
            return (i + 1) % buckets.Length;
        }

        private void grow()
        {
            object[] oldBuckets = buckets;
            // At least one slot is always added even if truncation would not enlarge the array;
            // re-adding the old elements recomputes every slot and rebuilds count.
            int newLength = java.lang.Math.max((int)(RESIZE_FACTOR * buckets.Length), buckets.Length + 1);
            buckets = new object[newLength];
            count = 0;
            for (int i = 0; i < oldBuckets.Length; i++)
            {
                if (oldBuckets[i] != null)
                {
                    add(oldBuckets[i]);
                }
            }
        }

        public override java.util.Iterator iterator()
        {
            // Returns an iterator over a snapshot list, so changing the set while iterating does
            // not affect it, and removing through the iterator leaves the set unchanged.
            var arraylist = new java.util.ArrayList(count);
            var elements = buckets;
            var length = elements.Length;
            for (var i = 0; i < length; i++)
            {
                var obj = elements[i];
                if (obj != null)
                {
                    arraylist.add(obj);
                }
            }

            return arraylist.iterator();
        }
    }
}
