/*
 * Describes a config entry whose value goes with a list of measurement units. Each unit pairs a
 * double factor with a display label. The type string is prefixed with "Unit". Unlike the select,
 * slider and tree entries, this one passes its placeholder on to ConfigProperty. The class stores
 * the factors but does no arithmetic with them itself.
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
    public class UnitConfigProperty : global::cytanor.config.structure.model.ConfigProperty
    {
        // List of Unit objects, kept as the caller's own list, so later changes to it show through
        // getUnits.
        [global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/solrivik/config/structure/model/UnitConfigProperty$Unit;>;")]
        [global::IKVM.Attributes.DynamicAnnotation(new object[]
        {
            (byte) 64,
            "Ljavax/annotation/Nonnull;"
        })]
        private global::java.util.List units;

        // A type of "Size" is stored as "UnitSize". The value, tooltip and placeholder go to the
        // base constructor as given, and the units list is stored afterwards.
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Object;Ljava/lang/String;Ljava/util/List<Lcom/solrivik/config/structure/model/UnitConfigProperty$Unit;>;Ljava/lang/String;)V")]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 135, 130, 127, 14, 105
        })]
        public UnitConfigProperty(int sortid,
            [global::IKVM.Attributes.DynamicAnnotation(new object[]
            {
                (byte) 64,
                "Ljavax/annotation/Nonnull;"
            })]
            string key,
            [global::IKVM.Attributes.DynamicAnnotation(new object[]
            {
                (byte) 64,
                "Ljavax/annotation/Nonnull;"
            })]
            string type,
            string label,
            object value,
            string tooltip,
            [global::IKVM.Attributes.DynamicAnnotation(new object[]
            {
                (byte) 64,
                "Ljavax/annotation/Nonnull;"
            })]
            global::java.util.List units,
            string placeholder)
            : base(sortid, key,
                new global::java.lang.StringBuilder().append("Unit").append(type).toString(), label, value,
                tooltip, placeholder)
        {
            this.units = units;
        }

        // Returns the stored list object itself, not a copy.
        [global::IKVM.Attributes.Signature("()Ljava/util/List<Lcom/solrivik/config/structure/model/UnitConfigProperty$Unit;>;")]
        [global::IKVM.Attributes.LineNumberTable(39)]
        public virtual global::java.util.List getUnits()
        {
            return units;
        }

        // One selectable unit: a double factor and the label shown for it. Both are set once in
        // the constructor and cannot change afterwards.
        [global::cytanor.annotations.JsonData(new object[]
        {
            (byte) 64,
            "Lcom/solrivik/annotations/JsonData;"
        })]
        public class Unit : global::java.lang.Object
        {
            [global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Final)]
            private double factor;

            [global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Final)]
            private string label;

            // Stores the factor exactly as passed; zero, negative and NaN values are accepted.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[]
            {
                159, 127, 98, 105, 106, 104
            })]
            public Unit(double factor, string label)
            {
                this.factor = factor;
                this.label = label;
            }

            [global::IKVM.Attributes.LineNumberTable(71)]
            public virtual string getLabel()
            {
                return label;
            }

            [global::IKVM.Attributes.LineNumberTable(79)]
            public virtual double getFactor()
            {
                return factor;
            }

            // Returns only the label, so a unit with factor 1000 and label "km" prints as "km";
            // the factor never appears in the text.
            [global::IKVM.Attributes.LineNumberTable(87)]
            public override string toString()
            {
                return label;
            }
        }
    }
}
