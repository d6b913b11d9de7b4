/*
 * Adds a whole-number sort position to a LocalizedKey and orders instances by that number alone.
 * Key and label go to the LocalizedKey constructor. Two instances with the same sort number
 * compare as equal even when their keys differ. Besides the typed compareTo there is an object
 * overload for java.lang.Comparable and an explicit System.IComparable implementation that routes
 * to it, so .NET sorting gives the same order.
 */
namespace cytanor.config.structure.model
{
    using Modifiers = global::IKVM.Attributes.Modifiers;

    [global::IKVM.Attributes.Implements(new[]
    {
        "java.lang.Comparable"
    })]
    [global::IKVM.Attributes.Signature("Lcom/solrivik/config/structure/model/LocalizedKey;Ljava/lang/Comparable<Lcom/solrivik/config/structure/model/SortID;>;")]
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    [global::cytanor.annotations.JsonData(new object[]
    {
        (byte) 64,
        "Lcom/solrivik/annotations/JsonData;"
    })]
    public abstract class SortID : global::cytanor.config.structure.model.LocalizedKey, global::java.lang.Comparable
    {
        // Sort position, used only by compareTo. It is marked NonSerialized, so .NET serialization
        // of the type skips it.
        [global::System.NonSerialized]
        private int sortid;

        // Integer.compare returns negative, zero or positive without subtracting, so sortid 3
        // against 7 gives a negative result, and int.MinValue against 1 does not overflow. A null
        // other fails when other.sortid is read.
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(34)]
        public virtual int compareTo(global::cytanor.config.structure.model.SortID other)
        {
            return global::java.lang.Integer.compare(sortid, other.sortid);
        }

        // Internal, so only code in this assembly can derive from it; the label may be null.
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 136, 98, 107, 104
        })]
        internal SortID(int sortid,
            [global::IKVM.Attributes.DynamicAnnotation(new object[]
            {
                (byte) 64,
                "Ljavax/annotation/Nonnull;"
            })]
            string key,
            [global::IKVM.Attributes.DynamicAnnotation(new object[]
            {
                (byte) 64,
                "Ljavax/annotation/Nullable;"
            })]
            string label)
            : base(key, label)
        {
            this.sortid = sortid;
        }

        // Casts, then calls the typed overload; an argument that is not a SortID throws
        // InvalidCastException.
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(11)]
        [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        public virtual int compareTo(object obj)
        {
            return compareTo((global::cytanor.config.structure.model.SortID) obj);
        }

        // Lets .NET sorting such as Array.Sort use the same order as compareTo.
        int global::System.IComparable.CompareTo(object a) => compareTo(a);
    }
}
