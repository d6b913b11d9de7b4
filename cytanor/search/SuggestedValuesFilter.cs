/*
 * Default filter for suggested values that places no restriction: its condition accepts every
 * value, it caps suggestions at a fixed count, and it supplies neither search tags nor token
 * matchers. Each getter is virtual, so a subclass narrows the filter by overriding only the parts
 * it needs. A null from either collection getter means none are given, which the Nullable
 * annotations allow.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using java.util.function;

namespace cytanor.search
{
    [SourceFile("SourceFile")]
    [Signature("<ID:Ljava/lang/Object;>Ljava/lang/Object;")]
    public class SuggestedValuesFilter : Object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(17)]
        public SuggestedValuesFilter()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/function/Predicate<TID;>;")]
        [LineNumberTable(53)]
        public virtual java.util.function.Predicate getCondition()
        {
            java.util.function.Predicate predicate;
            // A new predicate object is created on each call, and its test forwards to acceptAll.
            predicate = new SuggestedValuesFilter.AcceptAllCondition();
            return predicate;
        }

        [LineNumberTable(25)]
        public virtual int getMaxValues()
        {
            // Fixed limit of 13 unless a subclass overrides it.
            return 13;
        }

        [Signature("()Ljava/util/Collection<Lcom/solrivik/search/SearchTag;>;")]
        [LineNumberTable(35)]
        [DynamicAnnotation(new object[] {
            (byte)64, "Ljavax/annotation/Nullable;"
        })]
        public virtual Collection getSearchTags()
        {
            // Returns null rather than an empty collection, as the Nullable annotation permits;
            // getTokenMatchers does the same.
            return null;
        }

        [Signature("()Ljava/util/Collection<Lcom/solrivik/search/command/TokenMatcher;>;")]
        [LineNumberTable(44)]
        [DynamicAnnotation(new object[] {
            (byte)64, "Ljavax/annotation/Nullable;"
        })]
        public virtual Collection getTokenMatchers()
        {
            return null;
        }

        [Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Static)]
        [LineNumberTable(53)]
        private static bool acceptAll(object value)
        {
            // Ignores its argument, so null and every other value pass.
            return true;
        }

        [SpecialName]
        private sealed class AcceptAllCondition : java.util.function.Predicate
        {
            internal AcceptAllCondition()
            {
            }

            public bool test(object p0)
            {
                return SuggestedValuesFilter.acceptAll(p0);
            }

            [SpecialName]
            public java.util.function.Predicate and(java.util.function.Predicate other)
            {
                return java.util.function.Predicate.__n25bf7eae7cd432260432898c(this, other);
            }

            [SpecialName]
            public java.util.function.Predicate negate()
            {
                return java.util.function.Predicate.__nb80c15481f5b7b3aabb3d495(this);
            }

            [SpecialName]
            public java.util.function.Predicate or(java.util.function.Predicate other)
            {
                return java.util.function.Predicate.__n5ac97d0c1e6e613eb5ff74ff(this, other);
            }
        }
    }
}
