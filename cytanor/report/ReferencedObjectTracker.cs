/*
 * Counts how many times each holder has registered the wrapped referenced object, and passes every
 * add or remove on to the holder itself. The per-holder counters live in a map that is not
 * serialized, so after deserialization it is recreated empty on first access and earlier counts
 * are gone.
 */
using System;
using ReferenceHolder = cytanor.report.ReferenceHolder;

namespace cytanor.report {
    [Serializable]
    public class ReferencedObjectTracker : java.lang.Object, ReferencedObject, java.io.Serializable.__Interface {
        [NonSerialized]
        private java.util.HashMap referenceCounts;
        private ReferencedObject referencedObject;

        public ReferencedObjectTracker(ReferencedObject ro) {
            referenceCounts = new java.util.HashMap();
            referencedObject = ro;
        }

        /// <summary>
        /// A repeated add for the same holder bumps its counter instead of adding a second map
        /// entry. Adding holder A twice and B once therefore gives a holder count of 2 and a real
        /// reference count of 3.
        /// </summary>
        public virtual void addReferenceHolder(ReferenceHolder holder) {
            Counter counter = (Counter)GetReferenceCounts().get(holder);
            if (counter == null) {
                GetReferenceCounts().put(holder, new Counter(1));
            } else {
                counter.Increment();
            }
            holder.addReferencedObject(referencedObject);
        }

        public virtual int getRealReferenceCount() {
            int total = 0;
            ReferenceHolder[] holders = getReferenceHolders();
            for (int i = 0; i < holders.Length; i++) {
                // This lookup cannot miss, because the holders are taken from the map's own keys.
                Counter counter = (Counter)GetReferenceCounts().get(holders[i]);
                total += counter.getValue();
            }
            return total;
        }

        public virtual int getReferenceHolderCount() {
            return GetReferenceCounts().size();
        }

        public virtual ReferenceHolder[] getReferenceHolders() {
            java.util.HashMap counts = GetReferenceCounts();
            return (ReferenceHolder[])counts.keySet().toArray(new ReferenceHolder[counts.size()]);
        }

        public virtual void removeReferenceHolder(ReferenceHolder holder) {
            Counter counter = (Counter)GetReferenceCounts().get(holder);
            // The entry is dropped only when its counter reaches zero, so a holder added twice
            // stays listed after one removal.
            if (counter != null && counter.Decrement() == 0) {
                GetReferenceCounts().remove(holder);
            }
            holder.removeReferencedObject(referencedObject);
        }

        private java.util.HashMap GetReferenceCounts() {
            if (referenceCounts == null) {
                referenceCounts = new java.util.HashMap();
            }
            return referenceCounts;
        }
    }
}
