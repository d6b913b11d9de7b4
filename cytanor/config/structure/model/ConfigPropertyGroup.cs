/*
 * Models a group of configuration properties. It builds on SortID by passing the sort number, key
 * and label to the base, and it adds an optional action and a column layout. The three
 * constructors chain from fewest to most arguments, and only the widest one assigns the fields, so
 * every group starts with the none layout. Comparisons arrive as SortID, LocalizedKey or object,
 * and each is forwarded to the comparison inherited from SortID. The nested COLUMN_SET enum
 * creates its three constants in a static constructor and keeps them in a table that values copies
 * and valueOf searches by name. A .NET enum and static properties mirror the same constants.
 */
namespace cytanor.config.structure.model
{
    using Modifiers = global::IKVM.Attributes.Modifiers;

    /// <summary>
    /// A named, sortable group of properties with an optional action and a column layout. Groups
    /// are ordered by their sort number alone.
    /// </summary>
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    [global::cytanor.annotations.JsonData(new object[]
    {
        (byte) 64,
        "Lcom/solrivik/annotations/JsonData;"
    })]
    public class ConfigPropertyGroup : global::cytanor.config.structure.model.SortID
    {
        // Null means the group has no action. Only the widest constructor sets this field, and
        // there is no setter.
        private global::cytanor.config.structure.model.ConfigAction action;

        // Always set to none by the constructors until setColumnSet changes it.
        private global::cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET columnSet;

        // Both shorter constructors lead to the widest one, so there the label and the action both
        // end up null and the columns end up none.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 134, 98, 108
        })]
        public ConfigPropertyGroup(int sortid,
            [global::IKVM.Attributes.DynamicAnnotation(new object[]
            {
                (byte) 64,
                "Ljavax/annotation/Nonnull;"
            })]
            string key) : this(sortid, key, null)
        {
        }

        // The three-argument form passes a null action on to the widest constructor, so a group
        // built this way has a label, but getAction returns null.
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 132, 162, 109
        })]
        public ConfigPropertyGroup(int sortid,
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
            string label) : this(sortid, key, label, null)
        {
        }

        // The action has no setter, but the layout can change after construction. Calling this
        // replaces the none value that the constructor assigned.
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 124, 66, 104
        })]
        public virtual void setColumnSet(
            global::cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET columnSet)
        {
            // Accepts null as well, so after this call getColumnSet-style readers may see null
            // instead of none.
            this.columnSet = columnSet;
        }

        // The base constructor runs before this body, so the sort number, key and label are set
        // before the column set and the action are assigned.
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 129, 130, 236, 34, 236, 95, 105
        })]
        public ConfigPropertyGroup(int sortid,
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
            string label,
            [global::IKVM.Attributes.DynamicAnnotation(new object[]
            {
                (byte) 64,
                "Ljavax/annotation/Nullable;"
            })]
            global::cytanor.config.structure.model.ConfigAction action) : base(sortid, key, label)
        {
            // Default layout. Every constructor ends here, so a new group never starts with a null
            // column set.
            columnSet = cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET.noneValue;
            // The reference is stored as given and is not copied, and null is allowed, as the
            // parameter's annotation says.
            this.action = action;
        }

        [global::IKVM.Attributes.DynamicAnnotation(new object[]
        {
            (byte) 64,
            "Ljavax/annotation/Nullable;"
        })]
        [global::IKVM.Attributes.LineNumberTable(64)]
        public virtual global::cytanor.config.structure.model.ConfigAction getAction()
        {
            // Returns the stored reference, so the caller and this group share one action object.
            return action;
        }

        // This bridge override only forwards to the inherited comparison. The private columnSet
        // and action fields are never consulted, so two groups that differ only in layout or
        // action compare as the base decides.
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(12)]
        [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        public override int compareTo(cytanor.config.structure.model.SortID sid)
        {
            // Only passes the call to the base, so ordering stays by sort number alone.
            return base.compareTo(sid);
        }

        // Takes the argument as a LocalizedKey and casts it to SortID, so an argument that is not
        // a SortID throws.
        [global::IKVM.Attributes.NameSig("compareTo",
            "(Lcytanor.config.structure.model.SortID;)I")]
        [global::IKVM.Attributes.HideFromJava]
        public int compareToStub(global::cytanor.config.structure.model.LocalizedKey a) => compareTo((SortID) a);

        // Sends a comparison typed as object to the compareTo overload that takes object. This
        // class declares no such overload, so the inherited one is used. The stub is hidden from
        // reflection, stack walks and stack traces.
        [global::IKVM.Attributes.NameSig("<accessstub>1|compareTo",
            "(Ljava.lang.Object;)I")]
        [global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection |
                                              global::IKVM.Attributes.HideFromJavaFlags.StackWalk |
                                              global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        public int compareToStub(object a) => compareTo(a);

        // Calls the base class's compareTo(object) directly and skips any override reached by
        // virtual dispatch.
        [global::IKVM.Attributes.HideFromJava]
        protected internal int baseCompareTo(object a) => base.compareTo(a);

        // Column layouts for a group. The names passed to the constructors are the strings valueOf
        // accepts, and "twoColumnsIntended" must be spelled exactly that way.
        [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/solrivik/config/structure/model/ConfigPropertyGroup$COLUMN_SET;>;")]
        [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
        [global::IKVM.Attributes.InnerClass(null,
            Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        [global::System.Serializable]
        public sealed class COLUMN_SET : global::java.lang.Enum
        {
            /// <summary>
            /// The constructors assign this constant to every new group, so it is the default
            /// layout.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET noneValue;

            /// <summary>
            /// Ordinal 1, and second in the values table.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET twoColumnsValue;

            /// <summary>
            /// Ordinal 2, the last constant. It is matched only by its exact constructor name.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET twoColumnsIntendedValue;

            /// <summary>
            /// Holds the canonical order of the constants. values hands out copies and never this
            /// array itself.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            private static global::cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET[] allValues;

            /// <summary>
            /// The body is empty. Because the class has an explicit static constructor, calling
            /// this static method forces that constructor to run first, so the constants are set
            /// afterwards.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::System.Runtime.CompilerServices.SpecialName]
            public static void EnsureInitialized()
            {
            }

            /// <summary>
            /// Private, so only the static constructor below can create instances. The string
            /// becomes the constant's name for valueOf, and the integer becomes its ordinal.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.Signature("()V")]
            [global::IKVM.Attributes.LineNumberTable(18)]
            private COLUMN_SET(string str, int i) : base(str, i)
            {
                global::System.GC.KeepAlive(this);
            }

            /// <summary>
            /// Each call allocates a new three-element array. For example, values()[2] is
            /// twoColumnsIntended, which matches its ordinal 2.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(18)]
            public static global::cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET[] values()
            {
                // Returns a copy so that the shared table cannot be changed by callers.
                return (cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET[]) allValues.Clone();
            }

            /// <summary>
            /// For example, "twoColumns" returns twoColumnsValue, while "TwoColumns" throws. A null
            /// name throws NullPointerException, as in Java's Enum.valueOf.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(18)]
            public static global::cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET valueOf(
                string name)
            {
                // Lookup is by exact, case-sensitive name. An unknown name throws
                // IllegalArgumentException.
                return (cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET) global::java.lang.Enum.valueOf(
                    global::ikvm.@internal.ClassLiteral<cytanor.config.structure.model.ConfigPropertyGroup
                        .COLUMN_SET>.Value, name);
            }

            /// <summary>
            /// Runs once, before the first use of the class. The none field is still null until
            /// this constructor has run.
            /// </summary>
            [global::IKVM.Attributes.LineNumberTable(new byte[]
            {
                159, 138, 162, 63, 18
            })]
            static COLUMN_SET()
            {
                // The ordinals 0 to 2 have to match allValues and the numbers in __Enum.
                noneValue = new cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET("none", 0);
                // The names passed here must stay identical to the member names in __Enum so that
                // both views agree.
                twoColumnsValue = new cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET("twoColumns", 1);
                twoColumnsIntendedValue = new cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET("twoColumnsIntended", 2);
                // The table is built only after all three constants exist, so it never holds a
                // null entry.
                allValues = new cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET[]
                {
                    noneValue, twoColumnsValue, twoColumnsIntendedValue
                };
            }

            /// <summary>
            /// Used from .NET as a plain enum. Converting its integer value back to a constant
            /// relies on each number equaling the matching ordinal.
            /// </summary>
            [global::System.Serializable]
            [global::IKVM.Attributes.HideFromJava]
            public enum __Enum
            {
                /// <summary>
                /// Matches noneValue, ordinal 0.
                /// </summary>
                none = 0,
                /// <summary>
                /// Matches twoColumnsValue, ordinal 1.
                /// </summary>
                twoColumns = 1,
                /// <summary>
                /// Matches twoColumnsIntendedValue, ordinal 2.
                /// </summary>
                twoColumnsIntended = 2,
            }

            /// <summary>
            /// Exposes the constant to .NET callers under its Java name by returning the internal
            /// field.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET none
            {
                // The getter is hidden from Java, so this property is meant for .NET callers.
                [global::IKVM.Attributes.HideFromJava]
                get => noneValue;
            }

            /// <summary>
            /// Returns the same instance every time, so comparing by reference is enough to test
            /// for this layout.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET twoColumns
            {
                [global::IKVM.Attributes.HideFromJava]
                get => twoColumnsValue;
            }

            /// <summary>
            /// Reading this property before the static constructor has run triggers that
            /// constructor first, so the property never returns null.
            /// </summary>
            [global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::cytanor.config.structure.model.ConfigPropertyGroup.COLUMN_SET twoColumnsIntended
            {
                [global::IKVM.Attributes.HideFromJava]
                get => twoColumnsIntendedValue;
            }
        }
    }
}
