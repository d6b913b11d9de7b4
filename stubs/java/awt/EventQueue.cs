// Stand-in for java.awt.EventQueue and KeyboardFocusManager: invokeLater runs the tasks in order on one worker thread, the stand-in's event dispatch thread.
using global::System.Collections.Concurrent;

namespace java.awt
{
    public partial class EventQueue : java.lang.Object
    {
        /// <summary>
        /// Queued tasks, events and invokeAndWait calls all go into one static blocking queue,
        /// which a single background thread started on first use drains in order. invokeAndWait
        /// blocks on a reset event and rethrows the task's exception wrapped in
        /// InvocationTargetException. Focus handling and image tracking do no more than keep
        /// records.
        /// </summary>
        internal static readonly EventQueue Instance = new EventQueue();
        private static readonly BlockingCollection<(java.lang.Runnable task, global::System.Threading.ManualResetEventSlim done, AWTEvent evt)> queue = new();
        private static global::System.Threading.Thread dispatchThread;
        [global::System.ThreadStatic] private static AWTEvent current;
        private static readonly object startLock = new();

        public EventQueue() { }
        private static void EnsureStarted()
        {
            lock (startLock)
            {
                if (dispatchThread != null) return;
                dispatchThread = new global::System.Threading.Thread(() =>
                {
                    foreach (var item in queue.GetConsumingEnumerable())
                    {
                        current = item.evt;
                        try { item.task.run(); }
                        catch (global::System.Exception e) { global::System.Console.Error.WriteLine("Exception in thread \"AWT-EventQueue-0\" " + e); }
                        finally { current = null; item.done?.Set(); }
                    }
                }) { IsBackground = true, Name = "AWT-EventQueue-0" };
                dispatchThread.Start();
            }
        }
        public static bool isDispatchThread() => dispatchThread != null && global::System.Threading.Thread.CurrentThread == dispatchThread;
        public static void invokeLater(java.lang.Runnable runnable)
        {
            EnsureStarted();
            queue.Add((runnable, null, new @event.InvocationEvent(Toolkit.getDefaultToolkit(), runnable)));
        }
        public static void invokeAndWait(java.lang.Runnable runnable)
        {
            if (isDispatchThread()) throw new java.lang.Error("Cannot call invokeAndWait from the event dispatcher thread");
            EnsureStarted();
            global::System.Exception failure = null;
            var wrapped = new Task(() => { try { runnable.run(); } catch (global::System.Exception e) { failure = e; } });
            using var done = new global::System.Threading.ManualResetEventSlim();
            queue.Add((wrapped, done, new @event.InvocationEvent(Toolkit.getDefaultToolkit(), runnable)));
            done.Wait();
            if (failure != null) throw new java.lang.reflect.InvocationTargetException(failure);
        }
        public static AWTEvent getCurrentEvent() => isDispatchThread() ? current : null;
        /// <summary>
        /// This always returns the current wall-clock time, not the timestamp of the last
        /// dispatched event as AWT does.
        /// </summary>
        public static long getMostRecentEventTime() => global::System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        public virtual void postEvent(AWTEvent e)
        {
            if (e is ActiveEvent ae) { EnsureStarted(); queue.Add((new Task(ae.dispatch), null, e)); }
            else if (e.getSource() is Component c) { EnsureStarted(); queue.Add((new Task(() => c.dispatchEvent(e)), null, e)); }
        }
        private sealed class Task : java.lang.Object, java.lang.Runnable
        {
            private readonly global::System.Action a;
            internal Task(global::System.Action a) { this.a = a; }
            public void run() => a();
        }
    }

    public abstract partial class KeyboardFocusManager : java.lang.Object
    {
        public const int FORWARD_TRAVERSAL_KEYS = 0, BACKWARD_TRAVERSAL_KEYS = 1, UP_CYCLE_TRAVERSAL_KEYS = 2, DOWN_CYCLE_TRAVERSAL_KEYS = 3;
        private static KeyboardFocusManager current;
        private readonly java.beans.PropertyChangeSupport pcs;
        protected KeyboardFocusManager() { pcs = new java.beans.PropertyChangeSupport(this); }
        public static KeyboardFocusManager getCurrentKeyboardFocusManager() { lock (typeof(KeyboardFocusManager)) return current ??= new DefaultKeyboardFocusManager(); }
        public static void setCurrentKeyboardFocusManager(KeyboardFocusManager m) { lock (typeof(KeyboardFocusManager)) current = m; }
        public virtual Component getFocusOwner() => null;
        public virtual Component getPermanentFocusOwner() => null;
        public virtual Window getFocusedWindow() => null;
        public virtual Window getActiveWindow() => null;
        public virtual void clearGlobalFocusOwner() { }
        public virtual void focusNextComponent() { }
        public virtual void focusPreviousComponent() { }
        public virtual void focusNextComponent(Component aComponent) { }
        public virtual void focusPreviousComponent(Component aComponent) { }
        public virtual void addPropertyChangeListener(java.beans.PropertyChangeListener l) => pcs.addPropertyChangeListener(l);
        public virtual void addPropertyChangeListener(string name, java.beans.PropertyChangeListener l) => pcs.addPropertyChangeListener(name, l);
        public virtual void removePropertyChangeListener(java.beans.PropertyChangeListener l) => pcs.removePropertyChangeListener(l);
        public virtual void removePropertyChangeListener(string name, java.beans.PropertyChangeListener l) => pcs.removePropertyChangeListener(name, l);
        /// <summary>
        /// The dispatcher is never registered or called here, unlike AWT, which offers it each key
        /// event first.
        /// </summary>
        public virtual void addKeyEventDispatcher(KeyEventDispatcher d) { }
        public virtual void removeKeyEventDispatcher(KeyEventDispatcher d) { }
    }

    public partial class DefaultKeyboardFocusManager : KeyboardFocusManager { }

    public partial interface KeyEventDispatcher { bool dispatchKeyEvent(@event.KeyEvent e); }

    public partial class MediaTracker : java.lang.Object, java.io.Serializable.__Interface
    {
        public const int LOADING = 1, ABORTED = 2, ERRORED = 4, COMPLETE = 8;
        private readonly Component target;
        private readonly global::System.Collections.Generic.List<(Image img, int id)> images = new();
        public MediaTracker(Component comp) { target = comp; }
        public virtual void addImage(Image image, int id) { lock (images) images.Add((image, id)); }
        public virtual void addImage(Image image, int id, int w, int h) => addImage(image, id);
        public virtual void removeImage(Image image) { lock (images) images.RemoveAll(e => e.img == image); }
        public virtual void removeImage(Image image, int id) { lock (images) images.RemoveAll(e => e.img == image && e.id == id); }
        private static int Status(Image img) => img is ToolkitImage t && t.Failed ? ERRORED | COMPLETE : COMPLETE;
        private int StatusOf(global::System.Func<(Image img, int id), bool> which) { int s = 0; lock (images) foreach (var e in images) if (which(e)) s |= Status(e.img); return s; }
        /// <summary>
        /// Every image counts as finished at once: checks return true and waits return without
        /// blocking, where AWT waits for loading to end.
        /// </summary>
        public virtual bool checkAll() => true;
        public virtual bool checkAll(bool load) => true;
        public virtual bool checkID(int id) => true;
        public virtual bool checkID(int id, bool load) => true;
        public virtual bool isErrorAny() => (StatusOf(_ => true) & ERRORED) != 0;
        public virtual bool isErrorID(int id) => (StatusOf(e => e.id == id) & ERRORED) != 0;
        public virtual object[] getErrorsAny() { var l = new global::System.Collections.Generic.List<object>(); lock (images) foreach (var e in images) if ((Status(e.img) & ERRORED) != 0) l.Add(e.img); return l.Count == 0 ? null : l.ToArray(); }
        public virtual int statusAll(bool load) => StatusOf(_ => true);
        public virtual int statusID(int id, bool load) => StatusOf(e => e.id == id);
        public virtual void waitForAll() { }
        public virtual bool waitForAll(long ms) => true;
        public virtual void waitForID(int id) { }
        public virtual bool waitForID(int id, long ms) => true;
    }
}
