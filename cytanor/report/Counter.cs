/*
 * Holds a mutable integer count that callers can read, raise or lower by one, and lets it be
 * serialized both as a Java object and through .NET's ISerializable. Both serialization paths go
 * through the runtime's Serialization helpers.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Security;
using java.lang;

namespace cytanor.report
{
    [Serializable]
    [SourceFile("SourceFile")]
    [Implements(new string[] {"java.io.Serializable"})]
    public class Counter : java.lang.Object, java.io.Serializable.__Interface, ISerializable
    {
        // There is no locking or range check, so in the default unchecked context incrementing
        // past int.MaxValue wraps to int.MinValue.
        private int value;

        [LineNumberTable(new byte[] {159, 136, 66, 105, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Counter(int initialValue)
        {
            this.value = initialValue;
        }

        [LineNumberTable(33)]
        public virtual int getValue()
        {
            return this.value;
        }

        [LineNumberTable(40)]
        public virtual int Increment()
        {
            // The new count is stored before it is returned: a value of 5 becomes 6 and 6 is
            // returned.
            this.value = this.value + 1;
            return this.value;
        }

        [LineNumberTable(48)]
        public virtual int Decrement()
        {
            this.value = this.value - 1;
            return this.value;
        }

        [HideFromJava]
        public static implicit operator java.io.Serializable(Counter counter)
        {
            java.io.Serializable serializable;
            serializable.__ref__ = counter;
            return serializable;
        }

        [HideFromJava]
        [SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Serialization.writeObject(this, info);
        }

        [HideFromJava]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Forwards to the virtual method so that subclasses can override what is written.
            GetObjectData(info, context);
        }

        [HideFromJava]
        protected Counter(SerializationInfo info, StreamingContext context)
        {
            // State is restored by readObject rather than by the public constructor, so
            // initialValue plays no part here.
            Serialization.readObject(this, info);
        }
    }
}
