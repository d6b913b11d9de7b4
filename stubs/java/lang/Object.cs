// Stand-in for java.lang.Object as IKVM maps it: a base class with Java equality, plus static helpers for any receiver.
using global::System.Runtime.CompilerServices;
using global::System.Threading;

namespace java.lang
{
    public partial class Object
    {
        public Object() { }

        public virtual bool equals(object obj) => ReferenceEquals(this, obj);
        public virtual int hashCode() => RuntimeHelpers.GetHashCode(this);
        public virtual string toString() => getClass().getName() + "@" + Integer.toHexString(hashCode());
        public virtual object clone()
        {
            if (!(this is Cloneable.__Interface)) throw new CloneNotSupportedException(getClass().getName());
            return MemberwiseClone();
        }
        protected virtual void finalize() { }

        public Class getClass() => Class.forType(GetType());
        /// <summary>
        /// Without the lock held, Monitor.Pulse throws SynchronizationLockException in this stub,
        /// where Java's notify throws IllegalMonitorStateException. The same holds for notifyAll
        /// and the notify helpers below.
        /// </summary>
        public void notify() => Monitor.Pulse(this);
        public void notifyAll() => Monitor.PulseAll(this);
        public void wait() => instancehelper_wait(this);
        public void wait(long millis) => instancehelper_wait(this, millis);

        public override bool Equals(object obj) => equals(obj);
        public override int GetHashCode() => hashCode();
        public override string ToString() => toString();

        // IKVM's trigger for a class's static initialiser, called before the code touches the class; the .NET runtime does this itself.
        public static void __clinit__() { }

        public static bool instancehelper_equals(object o, object other) => o is Object j ? j.equals(other) : o.Equals(other);
        public static int instancehelper_hashCode(object o) => o is Object j ? j.hashCode() : o is string s ? String.instancehelper_hashCode(s) : o.GetHashCode();
        public static string instancehelper_toString(object o) => o is Object j ? j.toString() : o is global::System.Exception e ? Throwable.instancehelper_toString(e) : o.ToString();
        public static Class instancehelper_getClass(object o) => Class.forType(o.GetType());
        public static object instancehelper_clone(object o) => o is Object j ? j.clone() : o is global::System.Array a ? a.Clone() : throw new CloneNotSupportedException();
        public static void instancehelper_notify(object o) => Monitor.Pulse(o);
        public static void instancehelper_notifyAll(object o) => Monitor.PulseAll(o);
        public static void instancehelper_wait(object o) => instancehelper_wait(o, 0);
        public static void instancehelper_wait(object o, long millis)
        {
            try
            {
                if (millis == 0) Monitor.Wait(o); else Monitor.Wait(o, global::System.TimeSpan.FromMilliseconds(millis));
            }
            catch (ThreadInterruptedException) { throw new InterruptedException(); }
            catch (SynchronizationLockException) { throw new IllegalMonitorStateException(); }
        }
        /// <summary>
        /// nanos is ignored in this stub. Java's Object.wait throws IllegalArgumentException for
        /// nanos outside 0 to 999999.
        /// </summary>
        public static void instancehelper_wait(object o, long millis, int nanos) => instancehelper_wait(o, millis);
    }
}
