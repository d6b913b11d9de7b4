/*
 * A HashMap that also keeps a reverse map from each value to its key. This lets a key be found by
 * its value and makes containsValue a hash lookup instead of a scan. put, remove and clear update
 * both maps together, so the reverse entries follow the forward ones.
 */
namespace cytanor.shared.utils
{
    [global::System.Serializable]
    [global::IKVM.Attributes.Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Ljava/util/HashMap<TK;TV;>;")]
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class HashBiMap : java.util.HashMap
    {
        [global::IKVM.Attributes.Signature("Ljava/util/HashMap<TV;TK;>;")]
        private java.util.HashMap inverse;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            139,
            130,
            137
        })]
        public HashBiMap()
        {
            this.inverse = new java.util.HashMap();
        }

        [global::IKVM.Attributes.Signature("(TK;TV;)TV;")]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            137,
            162,
            111
        })]
        public override object put(object key, object value)
        {
            // Checked before the put because old can be null both when the key was absent and when
            // it held a null value.
            bool had = base.containsKey(key);
            object old = base.put(key, value);
            if (had)
                this.inverse.remove(old);
            // If another key already held the same value, its reverse entry is replaced, and the
            // value now resolves to this key.
            this.inverse.put(value, key);
            return old;
        }

        [global::IKVM.Attributes.Signature("(TV;)TK;")]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(34)]
        public virtual object getKey(object value) => this.inverse.get(value);

        [global::IKVM.Attributes.Signature("(Ljava/lang/Object;)TV;")]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            132,
            130,
            105,
            110
        })]
        public override object remove(object key)
        {
            object o = base.remove(key);
            // Removes the reverse entry for the value the key held.
            this.inverse.remove(o);
            return o;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(52)]
        public override bool containsValue(object value) => this.inverse.containsKey(value);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            127,
            66,
            108,
            105
        })]
        public override void clear()
        {
            // Clears both maps so that no reverse entry outlives its forward entry.
            this.inverse.clear();
            base.clear();
        }

        /// <summary>
        /// Used by .NET serialization to restore the forward entries through HashMap's matching
        /// constructor.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        protected HashBiMap(
          global::System.Runtime.Serialization.SerializationInfo info,
          global::System.Runtime.Serialization.StreamingContext context)
          : base(info, context)
        {
        }
    }
}
