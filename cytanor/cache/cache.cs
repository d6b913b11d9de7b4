/*
 * Defines a fixed set of three cache strategies as Java-style enum constants built on
 * java.lang.Enum, plus a map type that is preset to use one of them. Each constant is a single
 * shared instance with a name and an ordinal. The type's static constructor creates all of them
 * once, and every getter, values() and valueOf hand out those same instances. MemoryStoreMap
 * passes a fresh memory writer factory and the FrequentlyChanged constant to its AbstractMap base,
 * so that base class decides what the strategy does.
 */
namespace cytanor.cache
{
    [global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lcom/solrivik/cache/CacheStrategy;>;")]
    [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    [global::System.Serializable]
    public sealed class CacheStrategy : global::java.lang.Enum
    {
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::cytanor.cache.CacheStrategy frequentlyChanged;

        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::cytanor.cache.CacheStrategy normal;

        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::cytanor.cache.CacheStrategy rarelyUsed;

        [global::System.Serializable]
        [global::IKVM.Attributes.HideFromJavaAttribute]
        public enum __Enum
        {
            FrequentlyChanged = 0,
            Normal = 1,
            RarelyUsed = 2
        }
        
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::cytanor.cache.CacheStrategy FrequentlyChanged
        {
            [global::IKVM.Attributes.HideFromJavaAttribute]
            get
            {
                return global::cytanor.cache.CacheStrategy.frequentlyChanged;
            }
        }

        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::cytanor.cache.CacheStrategy Normal
        {
            [global::IKVM.Attributes.HideFromJavaAttribute]
            get
            {
                return global::cytanor.cache.CacheStrategy.normal;
            }
        }

        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::cytanor.cache.CacheStrategy RarelyUsed
        {
            [global::IKVM.Attributes.HideFromJavaAttribute]
            get
            {
                return global::cytanor.cache.CacheStrategy.rarelyUsed;
            }
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.SignatureAttribute("()V")]
        [global::IKVM.Attributes.LineNumberTableAttribute(6)]
        private CacheStrategy(string str, int i)
            : base(str, i)
        {
            global::System.GC.KeepAlive(this);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(6)]
        public static global::cytanor.cache.CacheStrategy[] values()
        {
            return (cytanor.cache.CacheStrategy[])cytanor.cache.CacheStrategy.allValues.Clone();
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(6)]
        public static global::cytanor.cache.CacheStrategy valueOf(string name)
        {
            return (cytanor.cache.CacheStrategy)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<cytanor.cache.CacheStrategy>.Value, name);
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 140, 162, 241, 69, 209, 241, 50 })]
        static CacheStrategy()
        {
            // The creation order fixes each constant's ordinal, so reordering these lines would
            // change what ordinal() and the __Enum values mean.
            cytanor.cache.CacheStrategy.frequentlyChanged = new cytanor.cache.CacheStrategy("FrequentlyChanged", 0);
            cytanor.cache.CacheStrategy.normal = new cytanor.cache.CacheStrategy("Normal", 1);
            cytanor.cache.CacheStrategy.rarelyUsed = new cytanor.cache.CacheStrategy("RarelyUsed", 2);
            // Built only after all three constants exist, so the array holds no null entries.
            cytanor.cache.CacheStrategy.allValues = new cytanor.cache.CacheStrategy[]{cytanor.cache.CacheStrategy.frequentlyChanged, cytanor.cache.CacheStrategy.normal, cytanor.cache.CacheStrategy.rarelyUsed};
        }
        
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static global::cytanor.cache.CacheStrategy[] allValues;
    }

    [global::IKVM.Attributes.SignatureAttribute("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Lcom/solrivik/cache/internal/AbstractMap<TK;TV;>;")]
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    public class MemoryStoreMap : global::cytanor.cache.@internal.AbstractMap
    {
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 138, 162, 113 })]
        public MemoryStoreMap()
            : base(new global::cytanor.cache.@internal.MemoryExternalDataWriterFactory(), global::cytanor.cache.CacheStrategy.frequentlyChanged)
        {
            global::System.GC.KeepAlive(this);
        }
    }
}
