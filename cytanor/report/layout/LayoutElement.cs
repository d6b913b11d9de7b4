/*
 * Abstract, serializable base for elements placed on a layout line, holding a width, an offset and
 * flags that mark the element as first or last. Width and both flags have public setters, so a
 * pass over a line such as justification can resize an element in place, while offset can only be
 * read through GetOffset. Serialization goes through the IKVM runtime helper for both the .NET
 * ISerializable path and the Java Serializable contract, and each subclass must supply toString.
 */
namespace cytanor.report.layout
{
    using global::ikvm.@internal;
    using global::ikvm.runtime;
    using global::java.io;
    using global::System.Runtime.Serialization;

    [global::IKVM.Attributes.SourceFile("SourceFile")]
    [global::IKVM.Attributes.Implements(new string[] { "java.io.Serializable" })]
    [global::System.Serializable]
    public abstract class LayoutElement : global::java.lang.Object, Serializable.__Interface, ISerializable
    {
        internal int width;
        // Has no setter here; only subclasses or code in the same assembly assign it.
        protected internal int offset;
        private bool first;
        private bool last;

        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 66, 233, 77, 232, 74 })]
        public LayoutElement()
        {
            // Both flags start false, so an element counts as neither first nor last until
            // SetFirst or SetLast is called.
            LayoutElement element = this;
            element.first = false;
            element.last = false;
        }

        [global::IKVM.Attributes.LineNumberTable(36)]
        public virtual bool isFirst()
        {
            return this.first;
        }

        [global::IKVM.Attributes.LineNumberTable(59)]
        public virtual int GetOffset()
        {
            return this.offset;
        }

        [global::IKVM.Attributes.LineNumberTable(56)]
        public virtual int getWidth()
        {
            return this.width;
        }

        [global::IKVM.Attributes.LineNumberTable(47)]
        public virtual bool IsLast()
        {
            return this.last;
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 129, 66, 104 })]
        public virtual void setWidth(int width)
        {
            this.width = width;
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 132, 161, 67, 104 })]
        public virtual void SetLast(bool last)
        {
            this.last = last;
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 65, 67, 104 })]
        public virtual void SetFirst(bool first)
        {
            this.first = first;
        }

        // Deserialization constructor: restores the fields from the serialization info through the
        // IKVM helper instead of running the normal constructor body.
        [global::IKVM.Attributes.HideFromJava]
        protected LayoutElement(SerializationInfo info, StreamingContext context)
        {
            Serialization.readObject(this, info);
        }

        [global::System.Security.SecurityCritical]
        [global::IKVM.Attributes.HideFromJava]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Serialization.writeObject(this, info);
        }

        // Explicit interface member forwards to the protected virtual method so subclasses can
        // extend what gets written.
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        public abstract override string toString();
    }
}
