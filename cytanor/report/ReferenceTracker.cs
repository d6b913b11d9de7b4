/*
 * Counts how many times each referenced object has been registered for one reference holder,
 * keeping a map from each object to a counter. addReferencedObject and removeReferencedObject
 * raise and lower a count and drop the entry at zero, and the two count methods report distinct
 * objects versus the sum of all counts. resetReferences asks every tracked object to let go of the
 * holder until its entry disappears. The map is not serialized and is rebuilt empty on first use
 * after deserialization, while the holder is serialized.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.util;

namespace cytanor.report {

    [Serializable]
    public class ReferenceTracker : java.lang.Object, ReferenceHolder, java.io.Serializable.__Interface, ISerializable {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ReferenceTracker (ReferenceHolder rh) {
            references = new HashMap();
            holder = rh;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void addReferencedObject(ReferencedObject reference)
        {
            // The first registration stores a counter of 1 and later ones increment it, so adding
            // A twice and B once leaves A at 2 and B at 1.
            Counter counter = (Counter) GetReferences().get(reference);
            if (counter == null)
            {
                GetReferences().put(reference, new Counter(1));
            }
            else
            {
                counter.Increment();
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int getRealReferencedObjectCount()
        {
            int total = 0;
            // Sums the counts over a snapshot of the keys; with A at 2 and B at 1 this returns 3,
            // where getReferencedObjectCount returns 2.
            ReferencedObject[] objects = getReferencedObjects();
            for (int i = 0; i < objects.Length; i++)
            {
                Counter counter = (Counter) GetReferences().get(objects[i]);
                total += counter.getValue();
            }
            return total;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int getReferencedObjectCount()
        {
            return GetReferences().size();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ReferencedObject[] getReferencedObjects()
        {
            // Returns a copied array of the keys, so callers such as resetReferences can change
            // the map while walking it.
            return (ReferencedObject[]) GetReferences().keySet().toArray(new ReferencedObject[0]);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void removeReferencedObject(ReferencedObject reference)
        {
            Counter counter = (Counter) GetReferences().get(reference);
            // An object that was never added is ignored, and an entry leaves the map only when its
            // count drops to zero.
            if (counter != null && counter.Decrement() == 0)
            {
                GetReferences().remove(reference);
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void resetReferences()
        {
            ReferencedObject[] objects = getReferencedObjects();
            for (int i = 0; i < objects.Length; i++)
            {
                // This loop ends only once the entry is gone from the map, so each
                // removeReferenceHolder call has to reach removeReferencedObject here, once per
                // counted reference.
                while (GetReferences().get(objects[i]) != null)
                {
                    objects[i].removeReferenceHolder(holder);
                }
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private HashMap GetReferences()
        {
            // Also covers a deserialized instance, whose non-serialized map arrives null.
            if (references == null)
            {
                references = new HashMap();
            }
            return references;
        }
        
        public virtual void setReferences()
        {
        }

        [NonSerialized] private HashMap references;
        private ReferenceHolder holder;

        [HideFromJava]
        public static implicit operator java.io.Serializable(ReferenceTracker value)
        {
            return java.io.Serializable.Cast(value);
        }

        [HideFromJava]
        [System.Security.SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) => global::ikvm.@internal.Serialization.writeObject(this, info);
        
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }
        
        [HideFromJava]
        protected ReferenceTracker(SerializationInfo info, StreamingContext context) => global::ikvm.@internal.Serialization.readObject(this, info);
    }
}
