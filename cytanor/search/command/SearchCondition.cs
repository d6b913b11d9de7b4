/*
 * Represents one comparison in a search expression: an optional left operand string, an operator
 * from a fixed set of eleven, a right operand value, and a flag that records whether the condition
 * came from text parsing. The nested operator type is a Java-style enum. Its constants are created
 * once in its static constructor and exposed through C# properties. Every constructor funnels into
 * the internal four-argument one, which requires an operator and, when the left operand is null, a
 * right operand. Equality and hashing use the left operand, the operator and a deep comparison of
 * the right operand, and leave the text flag out.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using javax.annotation;
using Nullable = javax.annotation.NullableAttribute;
using java.io;
using java.lang;
using java.util;
namespace cytanor.search.command
{
    /// <summary>
    /// Instances are immutable: all four fields are final and are set once in the internal
    /// constructor.
    /// </summary>
    [SourceFile("SourceFile")]
	public class SearchCondition : java.lang.Object, SearchExpression
	{
        /// <summary>
        /// The operators a condition can apply. Each constant is a single shared instance, so
        /// operators can be compared by reference as well as with equals, and its name and ordinal
        /// come from the static constructor.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
        [InnerClass(null, Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
        [Signature("Ljava/lang/Enum<Lcom/solrivik/search/command/SearchCondition$SearchTermOperator;>;")]
        [Serializable]
        public sealed class SearchTermOperator : java.lang.Enum
        {
            /// <summary>
            /// Backing fields for the constants, assigned only in the static constructor; the
            /// same-named public properties below return them.
            /// </summary>
            [Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
            internal static SearchCondition.SearchTermOperator equalsValue;
            [Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
            internal static SearchCondition.SearchTermOperator keyEqualsValue;
            [Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
            internal static SearchCondition.SearchTermOperator startsWithValue;
            [Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
            internal static SearchCondition.SearchTermOperator containsValue;
            [Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
            internal static SearchCondition.SearchTermOperator gtValue;
            [Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
            internal static SearchCondition.SearchTermOperator geValue;
            [Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
            internal static SearchCondition.SearchTermOperator ltValue;
            [Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
            internal static SearchCondition.SearchTermOperator leValue;
            [Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
            internal static SearchCondition.SearchTermOperator betweenValue;
            [Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
            internal static SearchCondition.SearchTermOperator notBetweenValue;
            [Modifiers(Modifiers.Static | Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
            internal static SearchCondition.SearchTermOperator inValue;
            /// <summary>
            /// All constants in ordinal order. The array is private so values() can hand out copies
            /// and no caller can change the shared array.
            /// </summary>
            [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            private static SearchCondition.SearchTermOperator[] _values;
            
            /// <summary>
            /// Each of these properties returns its backing field, giving C# callers access to the
            /// constant.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
            public static SearchCondition.SearchTermOperator Equals
            {
                [HideFromJava]
                get { return equalsValue;}
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
            public static SearchCondition.SearchTermOperator KeyEquals
            {
                [HideFromJava]
                get { return keyEqualsValue;}
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
            public static SearchCondition.SearchTermOperator StartsWith
            {
                [HideFromJava]
                get { return startsWithValue;}
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
            public static SearchCondition.SearchTermOperator Contains
            {
                [HideFromJava]
                get { return containsValue;}
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
            public static SearchCondition.SearchTermOperator GT
            {
                [HideFromJava]
                get { return gtValue;}
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
            public static SearchCondition.SearchTermOperator GE
            {
                [HideFromJava]
                get { return geValue;}
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
            public static SearchCondition.SearchTermOperator LT
            {
                [HideFromJava]
                get { return ltValue;}
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
            public static SearchCondition.SearchTermOperator LE
            {
                [HideFromJava]
                get { return leValue;}
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
            public static SearchCondition.SearchTermOperator BETWEEN
            {
                [HideFromJava]
                get { return betweenValue;}
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
            public static SearchCondition.SearchTermOperator NOT_BETWEEN
            {
                [HideFromJava]
                get { return notBetweenValue;}
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
            public static SearchCondition.SearchTermOperator IN
            {
                [HideFromJava]
                get { return inValue;}
            }
            
            /// <summary>
            /// Returns a fresh clone of the eleven constants on every call, ordered by ordinal, so
            /// values()[4] is GT. Changing the returned array does not affect later calls.
            /// </summary>
            [LineNumberTable(19)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static SearchCondition.SearchTermOperator[] values()
            {
                return (SearchCondition.SearchTermOperator[])SearchCondition.SearchTermOperator._values.Clone();
            }
            
            
            /// <summary>
            /// Only the static constructor calls this, so the eleven constants are the only
            /// instances; the name and ordinal are handed to java.lang.Enum.
            /// </summary>
            [Signature("()V")]
            [LineNumberTable(19)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private SearchTermOperator(string str, int i) : 
                base(str, i)
            {
                GC.KeepAlive(this);
            }
            
            /// <summary>
            /// Looks a constant up by its exact name through java.lang.Enum.valueOf, so "BETWEEN"
            /// gives BETWEEN, while an unknown or wrongly cased name such as "between" throws
            /// IllegalArgumentException.
            /// </summary>
            [LineNumberTable(19)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static SearchCondition.SearchTermOperator valueOf(string name)
            {
                return (SearchCondition.SearchTermOperator)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<SearchCondition.SearchTermOperator>.Value, name);
            }
            
            /// <summary>
            /// Ordinals follow declaration order, Equals as 0 through IN as 10. _values lists the
            /// constants in the same order, so the entry at index i has ordinal i.
            /// </summary>
            [LineNumberTable(new byte[] {159, 137, 162, 209, 209, 209, 145, 145, 145, 145, 145, 209, 146, 242, 32})]
            static SearchTermOperator()
            {
                SearchCondition.SearchTermOperator.equalsValue = new SearchCondition.SearchTermOperator("Equals", 0);
                SearchCondition.SearchTermOperator.keyEqualsValue = new SearchCondition.SearchTermOperator("KeyEquals", 1);
                SearchCondition.SearchTermOperator.startsWithValue = new SearchCondition.SearchTermOperator("StartsWith", 2);
                SearchCondition.SearchTermOperator.containsValue = new SearchCondition.SearchTermOperator("Contains", 3);
                SearchCondition.SearchTermOperator.gtValue = new SearchCondition.SearchTermOperator("GT", 4);
                SearchCondition.SearchTermOperator.geValue = new SearchCondition.SearchTermOperator("GE", 5);
                SearchCondition.SearchTermOperator.ltValue = new SearchCondition.SearchTermOperator("LT", 6);
                SearchCondition.SearchTermOperator.leValue = new SearchCondition.SearchTermOperator("LE", 7);
                SearchCondition.SearchTermOperator.betweenValue = new SearchCondition.SearchTermOperator("BETWEEN", 8);
                SearchCondition.SearchTermOperator.notBetweenValue = new SearchCondition.SearchTermOperator("NOT_BETWEEN", 9);
                SearchCondition.SearchTermOperator.inValue = new SearchCondition.SearchTermOperator("IN", 10);
                SearchCondition.SearchTermOperator._values = new SearchCondition.SearchTermOperator[] {SearchCondition.SearchTermOperator.equalsValue, SearchCondition.SearchTermOperator.keyEqualsValue, SearchCondition.SearchTermOperator.startsWithValue, SearchCondition.SearchTermOperator.containsValue, SearchCondition.SearchTermOperator.gtValue, SearchCondition.SearchTermOperator.geValue, SearchCondition.SearchTermOperator.ltValue, SearchCondition.SearchTermOperator.leValue, SearchCondition.SearchTermOperator.betweenValue, SearchCondition.SearchTermOperator.notBetweenValue, SearchCondition.SearchTermOperator.inValue};
            }
            
            /// <summary>
            /// Plain C# enum with the same names in the same order, so its default numeric values 0
            /// to 10 match the ordinals of the constants above.
            /// </summary>
            [Serializable]
            [HideFromJava]
            public enum __Enum
            {
                Equals,
                KeyEquals,
                StartsWith,
                Contains,
                GT,
                GE,
                LT,
                LE,
                BETWEEN,
                NOT_BETWEEN,
                IN
            }
        }
        
        /// <summary>
        /// May be null; the constructor then insists on a non-null right operand.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string leftOperand;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private SearchCondition.SearchTermOperator searchTermOperator;
        /// <summary>
        /// Held as a plain object. equals and hashCode compare it deeply, so two arrays with equal
        /// elements count as the same operand.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private object rightOperand;
        /// <summary>
        /// Only the internal constructor can set this; the public three-argument constructor always
        /// stores false. It takes no part in equals or hashCode.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private bool fromTextExpression;

        /// <summary>
        /// Copies the operands and text flag of an existing condition and swaps in a new operator,
        /// for example turning ("price", GT, 10) into ("price", LE, 10). The copy goes through the
        /// same checks, so a null operator still throws. The source condition must not be null,
        /// because its fields are read before anything else.
        /// </summary>
        [LineNumberTable(new byte[] {159, 117, 66, 124})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SearchCondition(SearchCondition condition, [Nonnull] SearchCondition.SearchTermOperator searchTermOperator) : 
            this(condition.leftOperand, searchTermOperator, condition.rightOperand, condition.fromTextExpression)
        {
        }
        
        [Nonnull]
        [LineNumberTable(120)]
        public virtual SearchCondition.SearchTermOperator getOperator()
        {
            return this.searchTermOperator;
        }
        
        /// <summary>
        /// Null means the condition has no left operand; in that case the right operand was
        /// required to be non-null.
        /// </summary>
        [Nullable]
        [LineNumberTable(110)]
        public virtual string getLeftOperand()
        {
            return this.leftOperand;
        }
        
        [Nonnull]
        [LineNumberTable(130)]
        public virtual object getRightOperand()
        {
            return this.rightOperand;
        }
        
        /// <summary>
        /// True only for conditions built through the internal constructor with its flag set, or
        /// copied from one by the copy constructor.
        /// </summary>
        [LineNumberTable(176)]
        public virtual bool isFromTextExpression()
        {
            return this.fromTextExpression;
        }
        
        /// <summary>
        /// Public entry point for callers outside the parser; it always records the condition as
        /// not coming from text.
        /// </summary>
        [LineNumberTable(new byte[] {159, 125, 162, 109})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SearchCondition([Nullable] string leftOperand, [Nonnull] SearchCondition.SearchTermOperator searchTermOperator, [Nullable] object rightOperand) : 
            this(leftOperand, searchTermOperator, rightOperand, false)
        {
        }
        
        /// <summary>
        /// Checks the operator first, then checks the right operand only when the left one is null.
        /// ("a", Equals, null) and (null, Equals, 5) are accepted, while (null, Equals, null)
        /// throws NullPointerException from requireNonNull.
        /// </summary>
        [LineNumberTable(new byte[] {159, 122, 129, 68, 105, 104, 100, 136, 104, 104, 104, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SearchCondition([Nullable] string leftOperand, [Nonnull] SearchCondition.SearchTermOperator searchTermOperator, [Nullable] object rightOperand, bool fromTextParser)
        {
            java.util.Objects.requireNonNull(searchTermOperator);
            if (leftOperand == null)
            {
                java.util.Objects.requireNonNull(rightOperand);
            }
            this.leftOperand = leftOperand;
            this.searchTermOperator = searchTermOperator;
            this.rightOperand = rightOperand;
            this.fromTextExpression = fromTextParser;
        }
        
        [LineNumberTable(138)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SearchExpression.Type getType()
        {
            return SearchExpression.Type.Condition;
        }
        
        /// <summary>
        /// Always false, since every condition holds an operator and at least one operand.
        /// </summary>
        [LineNumberTable(146)]
        public virtual bool isEmpty()
        {
            return false;
        }
        
        /// <summary>
        /// Combines the three compared fields with Arrays.deepHashCode, so array operands hash by
        /// content, matching the deepEquals check in equals. The text flag is left out here, just
        /// as it is in equals.
        /// </summary>
        [LineNumberTable(154)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode()
        {
            return java.util.Arrays.deepHashCode(new object[]{this.leftOperand, this.searchTermOperator, this.rightOperand});
        }
        
        /// <summary>
        /// Requires the exact same runtime class, so an instance of a subclass never equals a plain
        /// SearchCondition. Two conditions ("a", GT, 5) that differ only in their text flag are
        /// equal.
        /// </summary>
        [LineNumberTable(new byte[] {159, 102, 130, 114, 131, 104, 127, 1, 116, 12})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool equals(object obj)
        {
            if (obj == null || obj.GetType() != this.GetType())
            {
                return false;
            }
            else
            {
                SearchCondition searchCondition = (SearchCondition)obj;
                return java.util.Objects.equals(this.leftOperand, searchCondition.leftOperand) && java.util.Objects.equals(this.searchTermOperator, searchCondition.searchTermOperator) && java.util.Objects.deepEquals(this.rightOperand, searchCondition.rightOperand);
            }
        }
    }
}
