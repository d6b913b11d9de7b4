// Stand-in for java.lang.ref: weak, soft and phantom references with reference queues, over .NET weak handles.
using global::System.Runtime.CompilerServices;

namespace java.lang.@ref
{
    public abstract partial class Reference : Object
    {
        private readonly global::System.WeakReference<object> weak;
        private readonly ReferenceQueue queue;
        internal Reference next;
        private bool enqueued, cleared;
        private static readonly ConditionalWeakTable<object, Watchers> watched = new ConditionalWeakTable<object, Watchers>();

        protected Reference(object referent) : this(referent, null) { }
        protected Reference(object referent, ReferenceQueue queue)
        {
            this.queue = queue;
            if (referent == null) { cleared = true; return; }
            weak = new global::System.WeakReference<object>(referent);
            // Once the referent is gone the table entry dies with it, and the watcher's finalizer enqueues this reference.
            if (queue != null) watched.GetValue(referent, _ => new Watchers()).add(this);
        }

        public virtual object get()
        {
            if (cleared || weak == null) return null;
            return weak.TryGetTarget(out object t) ? t : null;
        }
        public virtual void clear()
        {
            cleared = true;
            weak?.SetTarget(null);
        }
        /// <summary>
        /// isEnqueued stays true after the reference has been taken off its queue by poll or
        /// remove, because nothing resets enqueued; in Java it returns false once the reference has
        /// been removed.
        /// </summary>
        public virtual bool isEnqueued() { lock (this) return enqueued && queue != null; }
        public virtual bool enqueue()
        {
            clear();
            return enqueueNow();
        }
        internal bool enqueueNow()
        {
            lock (this)
            {
                if (enqueued || queue == null) return false;
                enqueued = true;
            }
            queue.add(this);
            return true;
        }

        private sealed class Watchers
        {
            private readonly global::System.Collections.Generic.List<global::System.WeakReference<Reference>> refs = new global::System.Collections.Generic.List<global::System.WeakReference<Reference>>();
            internal void add(Reference r) { lock (refs) refs.Add(new global::System.WeakReference<Reference>(r)); }
            ~Watchers()
            {
                lock (refs)
                    foreach (var w in refs)
                        if (w.TryGetTarget(out Reference r)) r.enqueueNow();
            }
        }
    }

    public partial class WeakReference : Reference
    {
        public WeakReference(object referent) : base(referent) { }
        public WeakReference(object referent, ReferenceQueue q) : base(referent, q) { }
    }

    public partial class PhantomReference : Reference
    {
        public PhantomReference(object referent, ReferenceQueue q) : base(referent, q) { }
        public override object get() => null;
    }

    // Keeps its referent strongly until the garbage collector reports high memory load, then only weakly.
    public partial class SoftReference : Reference
    {
        private object strong;
        private static readonly global::System.Collections.Generic.List<global::System.WeakReference<SoftReference>> all = new global::System.Collections.Generic.List<global::System.WeakReference<SoftReference>>();
        private static bool watching;

        public SoftReference(object referent) : this(referent, null) { }
        public SoftReference(object referent, ReferenceQueue q) : base(referent, q)
        {
            strong = referent;
            lock (all)
            {
                all.Add(new global::System.WeakReference<SoftReference>(this));
                if (!watching) { watching = true; new PressureWatch(); }
            }
        }
        public override object get() => strong ?? base.get();
        public override void clear() { strong = null; base.clear(); }

        private static void release()
        {
            lock (all)
            {
                all.RemoveAll(w => !w.TryGetTarget(out SoftReference r) || (r.strong = null) == null);
            }
        }

        private sealed class PressureWatch
        {
            ~PressureWatch()
            {
                if (global::System.Environment.HasShutdownStarted) return;
                var info = global::System.GC.GetGCMemoryInfo();
                // Soft referents are given up only when this finalizer runs and sees memory load
                // at or above 90% of the high-load threshold; Java leaves the choice to its
                // collector but clears all softly reachable referents before throwing
                // OutOfMemoryError.
                if (info.HighMemoryLoadThresholdBytes > 0 && info.MemoryLoadBytes >= info.HighMemoryLoadThresholdBytes * 9 / 10) release();
                else lock (all) all.RemoveAll(w => !w.TryGetTarget(out _));
                new PressureWatch();
            }
        }
    }

    public partial class ReferenceQueue : Object
    {
        private readonly global::System.Collections.Generic.Queue<Reference> items = new global::System.Collections.Generic.Queue<Reference>();

        public ReferenceQueue() { }

        internal void add(Reference r)
        {
            lock (items) { items.Enqueue(r); global::System.Threading.Monitor.PulseAll(items); }
        }
        public virtual Reference poll() { lock (items) return items.Count > 0 ? items.Dequeue() : null; }
        public virtual Reference remove() => remove(0);
        public virtual Reference remove(long timeout)
        {
            if (timeout < 0) throw new IllegalArgumentException("Negative timeout value");
            lock (items)
            {
                var deadline = global::System.DateTime.UtcNow.AddMilliseconds(timeout);
                while (items.Count == 0)
                {
                    try
                    {
                        if (timeout == 0) global::System.Threading.Monitor.Wait(items);
                        else
                        {
                            var left = deadline - global::System.DateTime.UtcNow;
                            if (left <= global::System.TimeSpan.Zero) return null;
                            global::System.Threading.Monitor.Wait(items, left);
                        }
                    }
                    catch (global::System.Threading.ThreadInterruptedException) { throw new InterruptedException(); }
                }
                return items.Dequeue();
            }
        }
    }
}
