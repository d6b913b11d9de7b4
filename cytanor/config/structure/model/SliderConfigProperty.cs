/*
 * Describes a slider config entry whose base type is always "SimpleSlider" and whose value is
 * given as a string. Two SliderBound objects give the ends of the slider, each a java.lang.Number
 * with a display label, and a flag tells whether the current value is shown. RangeValue is a
 * separate holder for two string values. Nothing here checks that the lower bound is below the
 * upper bound, parses the string value, or compares it with the bounds.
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
    public class SliderConfigProperty : global::cytanor.config.structure.model.ConfigProperty
    {
        // Lower end of the slider; the constructor stores whatever it is given, with no null check
        // and no check against upperBound.
        [global::IKVM.Attributes.DynamicAnnotation(new object[]
        {
            (byte) 64,
            "Ljavax/annotation/Nonnull;"
        })]
        private global::cytanor.config.structure.model.SliderConfigProperty.SliderBound lowerBound;

        // Upper end of the slider, stored as given; for example bounds of 0 and 100 are two
        // separate SliderBound objects.
        [global::IKVM.Attributes.DynamicAnnotation(new object[]
        {
            (byte) 64,
            "Ljavax/annotation/Nonnull;"
        })]
        private global::cytanor.config.structure.model.SliderConfigProperty.SliderBound upperBound;

        // Whether the current value is shown; the constructor ends by setting it to the showValue
        // argument.
        private bool showValue;

        // Fixes the base type to "SimpleSlider" and passes a null placeholder. The field is first
        // set to true and then to the argument, so only the argument's value remains.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 135, 161, 68, 246, 50, 232, 79, 105, 105, 104
        })]
        public SliderConfigProperty(int sortid,
            [global::IKVM.Attributes.DynamicAnnotation(new object[]
            {
                (byte) 64,
                "Ljavax/annotation/Nonnull;"
            })]
            string key,
            string label,
            string value,
            string tooltip,
            [global::IKVM.Attributes.DynamicAnnotation(new object[]
            {
                (byte) 64,
                "Ljavax/annotation/Nonnull;"
            })]
            global::cytanor.config.structure.model.SliderConfigProperty.SliderBound lowerBound,
            [global::IKVM.Attributes.DynamicAnnotation(new object[]
            {
                (byte) 64,
                "Ljavax/annotation/Nonnull;"
            })]
            global::cytanor.config.structure.model.SliderConfigProperty.SliderBound upperBound,
            bool showValue)
            : base(sortid, key, "SimpleSlider", label, value, tooltip, null)
        {
            this.showValue = true;
            this.lowerBound = lowerBound;
            this.upperBound = upperBound;
            this.showValue = showValue;
        }

        [global::IKVM.Attributes.LineNumberTable(61)]
        public virtual global::cytanor.config.structure.model.SliderConfigProperty.SliderBound getLowerBound()
        {
            return lowerBound;
        }

        [global::IKVM.Attributes.LineNumberTable(69)]
        public virtual global::cytanor.config.structure.model.SliderConfigProperty.SliderBound getUpperBound()
        {
            return upperBound;
        }

        [global::IKVM.Attributes.LineNumberTable(77)]
        public virtual bool isShowValue()
        {
            return showValue;
        }

        // One end of a slider: a numeric value and the text shown for it. Both are set once and
        // never changed by the code here.
        [global::cytanor.annotations.JsonData(new object[]
        {
            (byte) 64,
            "Lcom/solrivik/annotations/JsonData;"
        })]
        public class SliderBound : global::java.lang.Object
        {
            [global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Final)]
            private global::java.lang.Number value;

            [global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Final)]
            private string label;

            // Any java.lang.Number fits, so an Integer 0 and a Double 0.5 are both allowed; no
            // type or range is checked.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[]
            {
                159, 108, 98, 105, 104, 104
            })]
            public SliderBound(global::java.lang.Number value, string label)
            {
                this.value = value;
                this.label = label;
            }

            [global::IKVM.Attributes.LineNumberTable(147)]
            public virtual string getLabel()
            {
                return label;
            }

            [global::IKVM.Attributes.LineNumberTable(155)]
            public virtual global::java.lang.Number getValue()
            {
                return value;
            }

            // Returns only the label, so a bound with value 100 and label "Max" prints as "Max"; a
            // null label returns null.
            [global::IKVM.Attributes.LineNumberTable(163)]
            public override string toString()
            {
                return label;
            }
        }

        // Holds a pair of string values with no checks on order or format; the code here only
        // stores and returns them.
        [global::cytanor.annotations.JsonData(new object[]
        {
            (byte) 64,
            "Lcom/solrivik/annotations/JsonData;"
        })]
        public class RangeValue : global::java.lang.Object
        {
            [global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Final)]
            private string firstValue;

            [global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Final)]
            private string secondValue;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[]
            {
                159, 119, 130, 105, 104, 104
            })]
            public RangeValue(string firstValue, string secondValue)
            {
                // Both strings are stored as given; either may be null.
                this.firstValue = firstValue;
                this.secondValue = secondValue;
            }

            [global::IKVM.Attributes.LineNumberTable(104)]
            public virtual string getFirstValue()
            {
                return firstValue;
            }

            [global::IKVM.Attributes.LineNumberTable(112)]
            public virtual string getSecondValue()
            {
                return secondValue;
            }
        }
    }
}
