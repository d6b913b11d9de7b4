/*
 * Holds one classified span of formula text for highlighting: where it starts, how long it is,
 * which line it is on, and which category it belongs to. The nested TYPE class is a closed set of
 * fourteen category objects, all built once in its static constructor and never changed after
 * that. TYPE exposes these objects through static fields and properties, through values() as a
 * fresh array, and through valueOf by name. A plain C# enum repeats the same ordinals. Descriptor
 * objects are immutable, and toString renders them as type(start:end).
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
namespace cytanor.report.formula.highlighter
{
    /// <summary>
    /// Has no setters, so moving or retyping a span means building a new Descriptor; no argument is
    /// checked, so negative or out-of-range positions are stored as given.
    /// </summary>
    [SourceFile("SourceFile")]
    public class Descriptor : java.lang.Object
    {
        /// <summary>
        /// Offset where the span begins; toString adds length to it to report the end position.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int start;

        /// <summary>
        /// Stored independently of start; nothing here derives one from the other or checks that
        /// they agree.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int line;

        /// <summary>
        /// Added to start in toString with ordinary int arithmetic, which wraps silently in an
        /// unchecked context if the sum exceeds int.MaxValue.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int length;

        /// <summary>
        /// May be null because the constructor does not check it; toString then appends the text
        /// "null" through java.lang.StringBuilder.append(Object).
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private Descriptor.TYPE type;

        [LineNumberTable(new byte[]
        {
            159, 131, 130, 105, 104, 104,
            105, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Descriptor(int start, int length, int line, Descriptor.TYPE type) 
        {
            // The four assignments are independent, so their order has no effect.
            this.start = start;
            this.length = length;
            this.type = type;
            this.line = line;
        }

        /// <summary>
        /// Like the other getters, it is virtual, so a subclass could return a value other than the
        /// stored field.
        /// </summary>
        [LineNumberTable(66)]
        public virtual int getLength() 
        {
            return this.length;
        }

        /// <summary>
        /// Returns the offset exactly as given to the constructor, with no adjustment.
        /// </summary>
        [LineNumberTable(58)]
        public virtual int getStart() 
        {
            return this.start;
        }

        /// <summary>
        /// Returns the line exactly as given to the constructor, with no adjustment.
        /// </summary>
        [LineNumberTable(74)]
        public virtual int getLine() 
        {
            return this.line;
        }

        /// <summary>
        /// Returns the shared TYPE instance, so callers can compare the result by reference against
        /// the static members.
        /// </summary>
        [LineNumberTable(82)]
        public virtual Descriptor.TYPE getType() 
        {
            return this.type;
        }

        /// <summary>
        /// TYPE does not override toString, so the category prints as the name given to its
        /// constructor. For example, type number with start 4 and length 3 yields "number(4:7)",
        /// where 7 is start + length.
        /// </summary>
        [LineNumberTable(90)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            // The leading append("") starts the builder with an empty string, so the first visible
            // text is the category name.
            return new global::java.lang.StringBuilder().append("").append(this.type).append("(").
            append(this.start).append(":").append(this.start + this.length).append(")").toString();
        }

        /// <summary>
        /// Works as a Java-style enum on top of java.lang.Enum. Its constructor is private and it
        /// is sealed, so the fourteen objects created in the static constructor are the only
        /// instances that can exist.
        /// </summary>
        [Serializable]
        [InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        [Signature("Ljava/lang/Enum<Lcom/solrivik/report/formula/highlighter/Descriptor$TYPE;>;")]
        [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
        public sealed class TYPE : global::java.lang.Enum
        {
            /// <summary>
            /// This field and its siblings are internal, so code outside the assembly reaches the
            /// same objects through the matching public properties below.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Descriptor.TYPE ReservedWordValue;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Descriptor.TYPE NumberValue;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Descriptor.TYPE StringValue;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Descriptor.TYPE DateTimeValue;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Descriptor.TYPE OperatorValue;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Descriptor.TYPE VariableValue;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Descriptor.TYPE ReturnVariableValue;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Descriptor.TYPE ConstantValue;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Descriptor.TYPE FunctionValue;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Descriptor.TYPE UserFunctionValue;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Descriptor.TYPE UserJavaFunctionValue;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Descriptor.TYPE FieldReferenceValue;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Descriptor.TYPE CommentValue;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Descriptor.TYPE UnknownValue;

            /// <summary>
            /// Holds the instances in declaration order, so each instance's index equals the
            /// ordinal passed to its constructor.
            /// </summary>
            [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            private static Descriptor.TYPE[] allValues;

            /// <summary>
            /// The method body is empty; because TYPE has an explicit static constructor, calling
            /// any static member forces that constructor to run first, so this call guarantees
            /// every field is populated.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public static void EnsureInitialized()
            {
            }

            /// <summary>
            /// Clone returns a new array each time, so callers can reorder or overwrite their copy
            /// without affecting allValues. The copy is shallow, so it holds the same shared
            /// instances.
            /// </summary>
            [LineNumberTable(14)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static Descriptor.TYPE[] values()
            {
                return (Descriptor.TYPE[])Descriptor.TYPE.allValues.Clone();
            }

            /// <summary>
            /// Passes the lower-camel name and the ordinal to java.lang.Enum, which keeps them for
            /// name(), ordinal() and the default toString.
            /// </summary>
            [LineNumberTable(14)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private TYPE(string str, int i) : base(str, i)
            {
                GC.KeepAlive(this);
                return;
            }

            /// <summary>
            /// Ordinals run from 0 through 13 with no gaps. They must stay aligned with both the
            /// allValues positions and the __Enum constants.
            /// </summary>
            [LineNumberTable(new byte[]
            {
                159, 138, 66, 145, 145, 113, 113, 113, 145, 113, 145,
                145, 146, 114, 114, 146, 242, 42
            })]
            static TYPE()
            {
                Descriptor.TYPE.ReservedWordValue = new Descriptor.TYPE("reservedWord", 0);
                Descriptor.TYPE.NumberValue = new Descriptor.TYPE("number", 1);
                Descriptor.TYPE.StringValue = new Descriptor.TYPE("string", 2);
                Descriptor.TYPE.DateTimeValue = new Descriptor.TYPE("dateTime", 3);
                Descriptor.TYPE.OperatorValue = new Descriptor.TYPE("operator", 4);
                Descriptor.TYPE.VariableValue = new Descriptor.TYPE("variable", 5);
                Descriptor.TYPE.ReturnVariableValue = new Descriptor.TYPE("returnVariable", 6);
                Descriptor.TYPE.ConstantValue = new Descriptor.TYPE("constant", 7);
                Descriptor.TYPE.FunctionValue = new Descriptor.TYPE("function", 8);
                Descriptor.TYPE.UserFunctionValue = new Descriptor.TYPE("userFunction", 9);
                Descriptor.TYPE.UserJavaFunctionValue = new Descriptor.TYPE("userJavaFunction", 10);
                Descriptor.TYPE.FieldReferenceValue = new Descriptor.TYPE("fieldReference", 11);
                Descriptor.TYPE.CommentValue = new Descriptor.TYPE("comment", 12);
                Descriptor.TYPE.UnknownValue = new Descriptor.TYPE("unknown", 13);
                // This array is built only after all fourteen fields are assigned, so it never
                // holds a null entry.
                Descriptor.TYPE.allValues = new Descriptor.TYPE[]
                {
                    Descriptor.TYPE.ReservedWordValue, Descriptor.TYPE.NumberValue, Descriptor.TYPE.StringValue, Descriptor.TYPE.DateTimeValue, Descriptor.TYPE.OperatorValue, Descriptor.TYPE.VariableValue, Descriptor.TYPE.ReturnVariableValue, Descriptor.TYPE.ConstantValue, Descriptor.TYPE.FunctionValue, Descriptor.TYPE.UserFunctionValue,
                    Descriptor.TYPE.UserJavaFunctionValue, Descriptor.TYPE.FieldReferenceValue, Descriptor.TYPE.CommentValue, Descriptor.TYPE.UnknownValue
                };
            }

            /// <summary>
            /// Matches against the names passed to the constructor, such as "dateTime", and not the
            /// field names such as "DateTimeValue". java.lang.Enum.valueOf throws
            /// IllegalArgumentException for a name it does not know and NullPointerException for
            /// null.
            /// </summary>
            [LineNumberTable(14)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static Descriptor.TYPE valueOf(string name)
            {
                // The class literal tells java.lang.Enum which enum type's constants to search.
                return (Descriptor.TYPE)(object)global::java.lang.Enum.valueOf(ClassLiteral<Descriptor.TYPE>.Value, name);
            }

            /// <summary>
            /// Returns the same instance as the field; HideFromJava keeps this accessor invisible
            /// to callers on the Java side.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Descriptor.TYPE reservedWord
            {
                [HideFromJava]
                get { return ReservedWordValue; }
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Descriptor.TYPE number
            {
                [HideFromJava]
                get { return NumberValue; }
            }

            /// <summary>
            /// The @ prefix is needed because string is a C# keyword; the property name itself is
            /// string.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Descriptor.TYPE @string
            {
                [HideFromJava]
                get { return StringValue; }
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Descriptor.TYPE dateTime
            {
                [HideFromJava]
                get { return DateTimeValue; }
            }

            /// <summary>
            /// The @ prefix is needed because operator is a C# keyword.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Descriptor.TYPE @operator
            {
                [HideFromJava]
                get { return OperatorValue; }
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Descriptor.TYPE variable
            {
                [HideFromJava]
                get { return VariableValue; }
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Descriptor.TYPE returnVariable
            {
                [HideFromJava]
                get { return ReturnVariableValue; }
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Descriptor.TYPE constant
            {
                [HideFromJava]
                get { return ConstantValue; }
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Descriptor.TYPE function
            {
                [HideFromJava]
                get { return FunctionValue; }
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Descriptor.TYPE userFunction
            {
                [HideFromJava]
                get { return UserFunctionValue; }
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Descriptor.TYPE userJavaFunction
            {
                [HideFromJava]
                get { return UserJavaFunctionValue; }
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Descriptor.TYPE fieldReference
            {
                [HideFromJava]
                get { return FieldReferenceValue; }
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Descriptor.TYPE comment
            {
                [HideFromJava]
                get { return CommentValue; }
            }

            /// <summary>
            /// This category is the last one, with ordinal 13.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Descriptor.TYPE unknown
            {
                [HideFromJava]
                get { return UnknownValue; }
            }

            /// <summary>
            /// Each integer matches the ordinal of the TYPE instance with the same name. Adding,
            /// removing or reordering a TYPE instance means changing this enum, the static
            /// constructor and allValues together.
            /// </summary>
            [Serializable]
            [HideFromJava]
            public enum __Enum : int
            {
                reservedWord = 0,
                number = 1,
                @string = 2,
                dateTime = 3,
                @operator = 4,
                variable = 5,
                returnVariable = 6,
                constant = 7,
                function = 8,
                userFunction = 9,
                userJavaFunction = 10,
                fieldReference = 11,
                comment = 12,
                /// <summary>
                /// As the highest value, 13 is also the last valid index into allValues.
                /// </summary>
                unknown = 13
            }
        }
    }
}
