/*
 * Gives each thread its own value per SessionLocal instance and lets the whole set of these values
 * be copied from one thread and installed on another. Every instance adds itself to a static
 * registry when constructed. Per-thread values sit in a Holder kept in the instance's ThreadLocal,
 * so a thread with no Holder and a Holder holding null both read as null. snapshot walks the
 * registry and copies the current thread's holders into a Snapshot map, restore installs those
 * holders on the current thread, and allRemoveThreadFromSession clears every registered local for
 * the current thread.
 */
using System;
using System.Runtime.InteropServices;

namespace cytanor.thread
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    [global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;")]
    public class SessionLocal : global::java.lang.Object
    {

        /// <summary>
        /// Per-thread Holder for this local; clearInAllThreads replaces the whole ThreadLocal
        /// object.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/lang/ThreadLocal<Lcom/solrivik/thread/SessionLocal$b<TT;>;>;")]
        private global::java.lang.ThreadLocal threadValues;
        
        /// <summary>
        /// Registry of every SessionLocal built so far; being copy-on-write, snapshot and
        /// allRemoveThreadFromSession iterate over a fixed copy, so a local constructed meanwhile
        /// neither breaks the loop nor joins it.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        [global::IKVM.Attributes.Signature("Ljava/util/concurrent/CopyOnWriteArrayList<Lcom/solrivik/thread/SessionLocal<Ljava/lang/Object;>;>;")]
        private static global::java.util.concurrent.CopyOnWriteArrayList allLocals;
        
        /// <summary>
        /// Registration happens here, so a local takes part in every later snapshot and clear as
        /// soon as it exists, even before it has a value.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 98, 233, 57, 236, 72, 109 })]
        public SessionLocal()
        {
            threadValues = new global::java.lang.ThreadLocal();
            global::cytanor.thread.SessionLocal.allLocals.add(this);
        }
        
        /// <summary>
        /// Returns null both when this thread never called set and when it stored null; the two
        /// cases can't be told apart. Unlike set, this does not create a Holder.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 128, 66, 114 })]
        [global::IKVM.Attributes.Signature("()TT;")]
        public object get()
        {
            global::cytanor.thread.SessionLocal.Holder holder = (global::cytanor.thread.SessionLocal.Holder)threadValues.get();
            return holder != null ? global::cytanor.thread.SessionLocal.Holder.getValue(holder) : null;
        }
        
        /// <summary>
        /// Stores null in the slot rather than removing it; a following get returns null and a
        /// following set builds a fresh Holder.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 126, 98, 111 })]
        public virtual void removeThreadFromSession()
        {
            threadValues.set(null);
        }
        
        /// <summary>
        /// getHolder creates the Holder on first use for this thread, so set also works after
        /// removeThreadFromSession.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 130, 110 })]
        [global::IKVM.Attributes.Signature("(TT;)V")]
        public virtual void set(object value)
        {
            global::cytanor.thread.SessionLocal.Holder.setValue(this.getHolder(), value);
        }
        
        /// <summary>
        /// Clears the calling thread's slot in each registered local; other threads keep their
        /// values.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 112, 98, 127, 1, 103, 99 })]
        public static void allRemoveThreadFromSession()
        {
            global::java.util.Iterator iterator_0;
            global::java.util.Iterator iterator = iterator_0 = global::cytanor.thread.SessionLocal.allLocals.iterator();
            while (iterator_0.hasNext())
            {
                global::cytanor.thread.SessionLocal sessionLocal_0 = (global::cytanor.thread.SessionLocal)iterator.next();
                sessionLocal_0.removeThreadFromSession();
            }
        }
        
        /// <summary>
        /// A new ThreadLocal makes every thread read null from now on. restore writes into whatever
        /// ThreadLocal the field holds when it runs, so restoring an older snapshot puts its
        /// holders into the new one for the restoring thread.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 124, 66, 108 })]
        public virtual void clearInAllThreads()
        {
            threadValues = new global::java.lang.ThreadLocal();
        }
        
        /// <summary>
        /// Installs an empty Holder on the current thread when none exists, so the result is
        /// non-null on every call.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 162, 114, 100, 147 })]
        [global::IKVM.Attributes.Signature("()Lcom/solrivik/thread/SessionLocal$b<TT;>;")]
        private global::cytanor.thread.SessionLocal.Holder getHolder()
        {
            global::cytanor.thread.SessionLocal.Holder _ = (global::cytanor.thread.SessionLocal.Holder)this.threadValues.get();
            if (_ == null)
            {
                threadValues.set(_ = new global::cytanor.thread.SessionLocal.Holder());
            }
            return _;
        }
        
        /// <summary>
        /// Copies each value into a fresh Holder, so the snapshot keeps the values as of now even
        /// if this thread later calls set. Because getHolder is used, every local that had no
        /// Holder on this thread gets an empty one as a side effect. Example: local A set to "x"
        /// and local B never set give the map {A: Holder("x"), B: Holder(null)}.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 122, 98, 103, 127, 1, 104, 100, 105, 103,
															138, 106, 99 })]
        [global::IKVM.Attributes.Signature("()Lcom/solrivik/thread/SessionLocal$a;")]
        internal static global::cytanor.thread.SessionLocal.Snapshot snapshot()
        {
            global::java.util.HashMap hashMap_0 = new global::java.util.HashMap();
            global::java.util.Iterator iterator_0;
            global::java.util.Iterator iterator = iterator_0 = global::cytanor.thread.SessionLocal.allLocals.iterator();
            while (iterator_0.hasNext())
            {
                global::cytanor.thread.SessionLocal sessionLocal_0 = (global::cytanor.thread.SessionLocal)iterator.next();
                global::cytanor.thread.SessionLocal.Holder holder = sessionLocal_0.getHolder();
                if (holder != null)
                {
                    object value = global::cytanor.thread.SessionLocal.Holder.getValue(holder);
                    holder = new global::cytanor.thread.SessionLocal.Holder();
                    global::cytanor.thread.SessionLocal.Holder.setValue(holder, value);
                }
                hashMap_0.put(sessionLocal_0, holder);
            }
            return new global::cytanor.thread.SessionLocal.Snapshot(hashMap_0, null);
        }
        
        /// <summary>
        /// Installs the snapshot's Holder objects themselves, not copies, so a set on this thread
        /// writes into the snapshot and is seen by Snapshot.getValue and by any other thread
        /// restored from the same snapshot. Locals constructed after the snapshot are absent from
        /// the map and keep what this thread already had.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 118, 162, 127, 7, 124, 99 })]
        [global::IKVM.Attributes.Signature("(Lcom/solrivik/thread/SessionLocal$a;)V")]
        internal static void restore(global::cytanor.thread.SessionLocal.Snapshot sl)
        {
            global::java.util.Iterator iterator_0;
            global::java.util.Iterator iterator = iterator_0 = global::cytanor.thread.SessionLocal.Snapshot.getValues(sl).entrySet().iterator();
            while (iterator_0.hasNext())
            {
                global::java.util.Map.Entry entry_0 = (global::java.util.Map.Entry)iterator.next();
                ((global::cytanor.thread.SessionLocal)entry_0.getKey()).threadValues.set(entry_0.getValue());
            }
        }
        
        [global::IKVM.Attributes.LineNumberTable(15)]
        static SessionLocal()
        {
            allLocals = new global::java.util.concurrent.CopyOnWriteArrayList();
        }
        
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.EnclosingMethod(null, null, null)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Synthetic)]
        internal class SnapshotMarker : global::java.lang.Object
        {
        }
        
        /// <summary>
        /// Wraps the local-to-Holder map built by snapshot; the map reference is fixed, but holders
        /// inside can change after restore as described there.
        /// </summary>
        internal class Snapshot : global::java.lang.Object
        {
            
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
            [global::IKVM.Attributes.Signature("Ljava/util/Map<Lcom/solrivik/thread/SessionLocal<Ljava/lang/Object;>;Lcom/solrivik/thread/SessionLocal$b<Ljava/lang/Object;>;>;")]
            private global::java.util.Map values;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 105, 98, 115 })]
            [global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Lcom/solrivik/thread/SessionLocal<TT;>;)TT;")]
            [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
            internal virtual object getValue(global::cytanor.thread.SessionLocal sl)
            {
                // Returns null for a local missing from the map, such as one constructed after the
                // snapshot, as well as for a stored null.
                global::cytanor.thread.SessionLocal.Holder _ = (global::cytanor.thread.SessionLocal.Holder)this.values.get(sl);
                return _ != null ? global::cytanor.thread.SessionLocal.Holder.getValue(_) : null;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.Signature("(Ljava/util/Map<Lcom/solrivik/thread/SessionLocal<Ljava/lang/Object;>;Lcom/solrivik/thread/SessionLocal$b<Ljava/lang/Object;>;>;)V")]
            [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 108, 66, 105, 104 })]
            private Snapshot(global::java.util.Map m)
            {
                this.values = m;
            }

            /// <summary>
            /// snapshot passes null for the second parameter; the body only chains to the
            /// one-argument constructor.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
            [global::IKVM.Attributes.LineNumberTable(129)]
            internal Snapshot(global::java.util.Map m, global::cytanor.thread.SessionLocal.SnapshotMarker sl)
                : this(m)
            {
            }
            
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
            [global::IKVM.Attributes.LineNumberTable(129)]
            internal static global::java.util.Map getValues(global::cytanor.thread.SessionLocal.Snapshot sl)
            {
                return sl.values;
            }
        }
        
        /// <summary>
        /// Mutable box for one thread's value; boxing lets a snapshot copy or share the value
        /// separately from the ThreadLocal slot.
        /// </summary>
        [global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;")]
        internal class Holder : global::java.lang.Object
        {
            
            [global::IKVM.Attributes.Signature("TT;")]
            private object value;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(160)]
            internal Holder()
            {
            }

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
            [global::IKVM.Attributes.LineNumberTable(160)]
            internal static object getValue(global::cytanor.thread.SessionLocal.Holder sl)
            {
                return sl.value;
            }

            /// <summary>
            /// Returns the value it just stored.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
            [global::IKVM.Attributes.LineNumberTable(160)]
            internal static object setValue(global::cytanor.thread.SessionLocal.Holder sl, object obj)
            {
                sl.value = obj;
                return obj;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(165)]
            public override string toString()
            {
                // An empty box prints as "<null>"; otherwise the value's own toString is used.
                return this.value == null ? "<null>" : global::java.lang.Object.instancehelper_toString(this.value);
            }
        }
    }
}
