/*
 * Models a condition as one Operation plus an untyped operand array, so operands of any type can
 * be held. The two constructors differ only in how operands arrive: a params array is stored as it
 * is, while a java.util.List is copied into a new array. TRUE and FALSE are shared instances with
 * no operands. They are built in the static constructor, which reads Operation's constants and so
 * makes Operation initialize first. Operation is a Java-style enum class with nine named instances
 * at ordinals 0 to 8, a values() copy, lookup by name and a matching .NET enum.
 */
namespace cytanor.config.structure.model
{
    using Modifiers = global::IKVM.Attributes.Modifiers;

    [global::IKVM.Attributes.SourceFile("SourceFile")]
    [global::cytanor.annotations.JsonData(new object[]
    {
        (byte) 64,
        "Lcom/solrivik/annotations/JsonData;"
    })]
    public class ConfigCondition : global::java.lang.Object
    {
        // Shared condition with Operation.trueValue and an empty operand array, built by the
        // static constructor, so it is set before any code can read it.
        public static global::cytanor.config.structure.model.ConfigCondition TRUE;
        // Shared condition with Operation.falseValue and an empty operand array; like TRUE, it is
        // assigned once in the static constructor.
        public static global::cytanor.config.structure.model.ConfigCondition FALSE;

        // Has an empty body. Because the class declares an explicit static constructor, C# runs
        // that constructor before any static member is first used, so calling this method is
        // enough to make sure TRUE and FALSE exist. NoInlining keeps the call from being removed.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void EnsureInitialized()
        {
        }

        // The operator of this condition; getOp returns it unchanged, and no code shown here ever
        // reassigns it.
        private global::cytanor.config.structure.model.ConfigCondition.Operation op;

        // Operand array; its length and element types are not checked anywhere here, so a
        // condition with any operator can carry any number of operands, including none.
        private object[] @params;

        // Stores the operand array itself, not a copy. A caller that passes an existing array and
        // later changes it also changes this condition. Passing a single null argument makes the
        // array reference null.
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 128, 66, 105, 104, 104
        })]
        public ConfigCondition(
            global::cytanor.config.structure.model.ConfigCondition.Operation operation,
            params object[] @params)
        {
            op = operation;
            this.@params = @params;
        }

        // Returns the stored array, not a copy, so writes into the result change this condition's
        // operands; TRUE and FALSE return zero-length arrays.
        [global::IKVM.Attributes.LineNumberTable(85)]
        public virtual object[] getParams()
        {
            return @params;
        }

        [global::IKVM.Attributes.LineNumberTable(77)]
        public virtual global::cytanor.config.structure.model.ConfigCondition.Operation getOp()
        {
            return op;
        }

        // Takes a snapshot: java.util.List.toArray returns a new array, so later adds or removes
        // on the list do not reach this condition. A null list fails at the toArray call. For
        // example, a list of 2 and 5 becomes a two-element array.
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 126, 162, 105, 104, 109
        })]
        public ConfigCondition(
            global::cytanor.config.structure.model.ConfigCondition.Operation operation,
            global::java.util.List @params)
        {
            op = operation;
            this.@params = @params.toArray();
        }

        // Runs once, before the first use of any static member; it reads Operation.trueValue and
        // falseValue, which runs Operation's static constructor first.
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 138, 66, 214
        })]
        static ConfigCondition()
        {
            TRUE = new cytanor.config.structure.model.ConfigCondition(
                cytanor.config.structure.model.ConfigCondition.Operation.trueValue,
                new object[]
                {
                });
            FALSE = new cytanor.config.structure.model.ConfigCondition(
                cytanor.config.structure.model.ConfigCondition.Operation.falseValue,
                new object[]
                {
                });
        }

        // A Java-style enum: a sealed class whose only instances are the nine static fields
        // created in its static constructor, each with a name string and an ordinal.
        [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/solrivik/config/structure/model/ConfigCondition$Operation;>;")]
        [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
        [global::IKVM.Attributes.InnerClass(null,
            Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        [global::System.Serializable]
        public sealed class Operation : global::java.lang.Enum
        {
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::cytanor.config.structure.model.ConfigCondition.Operation equalsValue;

            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::cytanor.config.structure.model.ConfigCondition.Operation containsValue;

            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::cytanor.config.structure.model.ConfigCondition.Operation gtValue;

            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::cytanor.config.structure.model.ConfigCondition.Operation ltValue;

            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::cytanor.config.structure.model.ConfigCondition.Operation orValue;

            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::cytanor.config.structure.model.ConfigCondition.Operation andValue;

            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::cytanor.config.structure.model.ConfigCondition.Operation notValue;

            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::cytanor.config.structure.model.ConfigCondition.Operation trueValue;

            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::cytanor.config.structure.model.ConfigCondition.Operation falseValue;

            /// <summary>
            /// Master array of all constants in ordinal order; values() hands out clones so callers
            /// can never reorder or overwrite it.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            private static global::cytanor.config.structure.model.ConfigCondition.Operation[] allValues;

            /// <summary>
            /// Empty on purpose; a call forces the static constructor to run, so all nine constants
            /// and allValues are built.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::System.Runtime.CompilerServices.SpecialName]
            public static void EnsureInitialized()
            {
            }

            /// <summary>
            /// Returns a fresh clone each call, so changing the returned array does not affect
            /// later calls; index i holds the constant with ordinal i.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(29)]
            public static global::cytanor.config.structure.model.ConfigCondition.Operation[] values()
            {
                return (cytanor.config.structure.model.ConfigCondition.Operation[]) allValues.Clone();
            }

            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.Signature("()V")]
            [global::IKVM.Attributes.LineNumberTable(29)]
            private Operation(string str, int i) : base(str, i)
            {
                global::System.GC.KeepAlive(this);
            }

            /// <summary>
            /// Looks up by the name string passed to the constructor, so "GT" finds gtValue, while
            /// "gtValue" or "gt" does not match. java.lang.Enum.valueOf throws
            /// IllegalArgumentException for an unknown name.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(29)]
            public static global::cytanor.config.structure.model.ConfigCondition.Operation valueOf(
                string name)
            {
                return
                    (cytanor.config.structure.model.ConfigCondition.Operation) global::java.lang.Enum.valueOf(
                        global::ikvm.@internal.ClassLiteral
                            <cytanor.config.structure.model.ConfigCondition.Operation>.Value, name);
            }

            /// <summary>
            /// The order of construction fixes the ordinals 0 to 8, and allValues must list the
            /// constants in that same order. Adding a constant means keeping this, allValues and
            /// __Enum in step.
            /// </summary>
            [global::IKVM.Attributes.LineNumberTable(new byte[]
            {
                159, 135, 162, 145, 145, 145, 145, 145, 145, 145, 145, 241, 46
            })]
            static Operation()
            {
                equalsValue = new cytanor.config.structure.model.ConfigCondition.Operation("Equals", 0);
                containsValue = new cytanor.config.structure.model.ConfigCondition.Operation("Contains", 1);
                gtValue = new cytanor.config.structure.model.ConfigCondition.Operation("GT", 2);
                ltValue = new cytanor.config.structure.model.ConfigCondition.Operation("LT", 3);
                orValue = new cytanor.config.structure.model.ConfigCondition.Operation("Or", 4);
                andValue = new cytanor.config.structure.model.ConfigCondition.Operation("And", 5);
                notValue = new cytanor.config.structure.model.ConfigCondition.Operation("Not", 6);
                trueValue = new cytanor.config.structure.model.ConfigCondition.Operation("True", 7);
                falseValue = new cytanor.config.structure.model.ConfigCondition.Operation("False", 8);
                allValues = new cytanor.config.structure.model.ConfigCondition.Operation[]
                {
                    equalsValue, containsValue, gtValue, ltValue, orValue, andValue, notValue, trueValue, falseValue
                };
            }

            /// <summary>
            /// Plain .NET enum whose member names and numbers match each constant's name and
            /// ordinal; for example GT is 2, the same as gtValue's ordinal.
            /// </summary>
            [global::System.Serializable]
            [global::IKVM.Attributes.HideFromJava]
            public enum __Enum
            {
                Equals = 0,
                Contains = 1,
                GT = 2,
                LT = 3,
                Or = 4,
                And = 5,
                Not = 6,
                True = 7,
                False = 8,
            }

            /// <summary>
            /// Each public property returns the matching internal field, so code reads Operation.GT
            /// and gets the same single instance as gtValue.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::cytanor.config.structure.model.ConfigCondition.Operation Equals
            {
                [global::IKVM.Attributes.HideFromJava]
                get => equalsValue;
            }

            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::cytanor.config.structure.model.ConfigCondition.Operation Contains
            {
                [global::IKVM.Attributes.HideFromJava]
                get => containsValue;
            }

            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::cytanor.config.structure.model.ConfigCondition.Operation GT
            {
                [global::IKVM.Attributes.HideFromJava]
                get => gtValue;
            }

            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::cytanor.config.structure.model.ConfigCondition.Operation LT
            {
                [global::IKVM.Attributes.HideFromJava]
                get => ltValue;
            }

            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::cytanor.config.structure.model.ConfigCondition.Operation Or
            {
                [global::IKVM.Attributes.HideFromJava]
                get => orValue;
            }

            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::cytanor.config.structure.model.ConfigCondition.Operation And
            {
                [global::IKVM.Attributes.HideFromJava]
                get => andValue;
            }

            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::cytanor.config.structure.model.ConfigCondition.Operation Not
            {
                [global::IKVM.Attributes.HideFromJava]
                get => notValue;
            }

            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::cytanor.config.structure.model.ConfigCondition.Operation True
            {
                [global::IKVM.Attributes.HideFromJava]
                get => trueValue;
            }

            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::cytanor.config.structure.model.ConfigCondition.Operation False
            {
                [global::IKVM.Attributes.HideFromJava]
                get => falseValue;
            }
        }
    }
}
