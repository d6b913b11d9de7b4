/*
 * Defines the four ways a pie chart legend can show each slice: label only, label with amount,
 * label with percentage, or label with both. Each layout is a fixed static instance identified by
 * its name string. toString(), equals and hashCode use that name, BuildDumpText writes it under
 * "LegendLayout", and ParseLayout matches it when reading. ApplyLegendGenerator turns the chosen
 * layout into a PieLegendGenerator, using number and percent formats taken from the locale or from
 * the plot's item label format. Deserialization routes through readResolve, so restored objects
 * are replaced by the matching static instance.
 */
using System;
using cytanor.report.chart;
using cytanor.report.chart.format;
using cytanor.jfree.chart.labels;
using java;
using java.io;
using java.text;
using java.util;
using org.w3c.dom;
using System.Runtime.Serialization;
using ikvm.@internal;
using cytanor.jfree.chart.plot;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.report.chart.plot
{
    
    [System.Serializable]
    [SourceFile("SourceFile")]
    [Implements(new string[] { "java.io.Serializable" })]
    public class PieLegendLayout : java.lang.Object, java.io.Serializable.__Interface, ISerializable, IObjectReference
    {
        internal static PieLegendLayout ShowLabelOnly;
        internal static PieLegendLayout ShowLabelWithAmount;
        internal static PieLegendLayout ShowLabelWithPercentage;
        internal static PieLegendLayout ShowLabelWithAmountAndPercentage;
        // Lists the four layouts in the order ParseLayout scans them; a new layout must be added
        // here to be readable from XML.
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static PieLegendLayout[] allLayouts;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string name;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void Initialize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 109, 162, 103, 115 })]
        internal virtual java.lang.StringBuilder BuildDumpText(int i)
        {
            // The layout name is written as the value of a "LegendLayout" element, with i passed
            // unchanged to ChartXmlWriter.WriteValueElement.
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
            ChartXmlWriter.WriteValueElement(stringBuilder, i, "LegendLayout", toString());
            return stringBuilder;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 128, 130, 101, 131, 105, 131, 104, 116, 131 })]
        public override bool equals(object obj)
        {
            // Equality rests only on the name, matching hashCode, so a deserialized copy equals
            // the static instance with the same name before readResolve swaps it.
            if (this == obj)
            {
                return true;
            }
            if (!(obj is PieLegendLayout))
            {
                return false;
            }
            PieLegendLayout pieLegendLayout = (PieLegendLayout)obj;
            if (!java.lang.String.instancehelper_equals(toString(), pieLegendLayout.toString()))
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 106, 130, 103, 109, 106, 108, 117, 105, 227, 61, 231, 71 })]
        internal static PieLegendLayout ParseLayout(org.w3c.dom.Element element)
        {
            // ShowLabelOnly is the fallback: an empty "value" attribute, or one that matches no
            // layout name, leaves it in place rather than failing. For example,
            // "PieLegendLayout.SHOW_LABEL_AND_AMOUNT" returns ShowLabelWithAmount, while
            // "SHOW_LABEL_AND_AMOUNT" without the prefix returns ShowLabelOnly, because the
            // comparison is exact and case-sensitive.
            PieLegendLayout result = ShowLabelOnly;
            string attribute = element.getAttribute("value");
            if (java.lang.String.instancehelper_length(attribute) > 0)
            {
                for (int i = 0; i < allLayouts.Length; i++)
                {
                    if (java.lang.String.instancehelper_equals(allLayouts[i].toString(), attribute))
                    {
                        result = allLayouts[i];
                        break;
                    }
                }
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 130, 98, 105, 104 })]
        private PieLegendLayout(string name)
        {
            this.name = name;
        }

        [LineNumberTable(84)]
        public override string toString()
        {
            return name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(76)]
        public override int hashCode()
        {
            // Hashes the same name that equals compares, which keeps the two consistent.
            return java.lang.String.instancehelper_hashCode(name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 119, 130, 104, 104, 110, 104, 115, 105, 138, 200, 108, 99, 110, 140, 110, 140, 110, 140, 110, 170, 100, 175 })]
        internal virtual void ApplyLegendGenerator(cytanor.jfree.chart.plot.PiePlot pp1, PiePlot pp2, Locale l)
        {
            // Both formats use the locale defaults unless the plot supplies its own numeric item
            // label format.
            NumberFormat numberInstance = NumberFormat.getInstance(l);
            NumberFormat percentInstance = NumberFormat.getPercentInstance(l);
            // pp2's item label format replaces only one of the two defaults: a percent format
            // takes the percentage slot, and any other number format takes the amount slot. Its
            // formatting properties are set on the plot's own format object, with the default time
            // zone and the given locale, so this call changes that object.
            if (pp2.getItemLabelFormat() is NumberFormat)
            {
                ChartFormat itemLabelFormat = pp2.getItemLabelFormat();
                itemLabelFormat.setFormatingProperties(new FormatingProperties(java.util.TimeZone.getDefault(), l, -1));
                if (ChartAxisUtil.IsPercentFormat(itemLabelFormat))
                {
                    percentInstance = (NumberFormat)(object)itemLabelFormat;
                }
                else
                {
                    numberInstance = (NumberFormat)(object)itemLabelFormat;
                }
            }
            // Only a SolrivikPiePlot accepts a multi-column legend generator; any other plot type
            // is left untouched.
            if (pp1 is SolrivikPiePlot)
            {
                PieLegendGenerator pieLegendGenerator = null;
                // Layouts map to generator mode codes: 0 for label only, 1 for amount, 2 for
                // percentage and 3 for both. For example, SHOW_LABEL_AND_PERCENTAGE yields new
                // PieLegendGenerator(2, ...). The chain compares by name, so a layout equal to
                // none of the four leaves the generator null and the plot keeps its current legend
                // generator.
                if (equals(ShowLabelOnly))
                {
                    pieLegendGenerator = new PieLegendGenerator(0, numberInstance, percentInstance);
                }
                else if (equals(ShowLabelWithAmount))
                {
                    pieLegendGenerator = new PieLegendGenerator(1, numberInstance, percentInstance);
                }
                else if (equals(ShowLabelWithAmountAndPercentage))
                {
                    pieLegendGenerator = new PieLegendGenerator(3, numberInstance, percentInstance);
                }
                else if (equals(ShowLabelWithPercentage))
                {
                    pieLegendGenerator = new PieLegendGenerator(2, numberInstance, percentInstance);
                }
                if (pieLegendGenerator != null)
                {
                    ((SolrivikPiePlot)pp1).setMultiColumnLegendLabelGenerator(pieLegendGenerator);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.io.ObjectStreamException" })]
        [LineNumberTable(new byte[] { 159, 101, 98, 99, 110, 105, 110, 105, 110, 105, 110, 135 })]
        private object readResolve()
        {
            // Swaps a deserialized layout for the static instance with the same name, so reference
            // comparisons, such as the first check in equals, keep working after a round trip.
            PieLegendLayout result = null;
            if (equals(ShowLabelOnly))
            {
                result = ShowLabelOnly;
            }
            else if (equals(ShowLabelWithAmount))
            {
                result = ShowLabelWithAmount;
            }
            else if (equals(ShowLabelWithAmountAndPercentage))
            {
                result = ShowLabelWithAmountAndPercentage;
            }
            else if (equals(ShowLabelWithPercentage))
            {
                result = ShowLabelWithPercentage;
            }
            return result;
        }

        [LineNumberTable(new byte[] { 159, 135, 130, 144, 144, 144, 144 })]
        static PieLegendLayout()
        {
            ShowLabelOnly = new PieLegendLayout("PieLegendLayout.SHOW_LABEL");
            ShowLabelWithAmount = new PieLegendLayout("PieLegendLayout.SHOW_LABEL_AND_AMOUNT");
            ShowLabelWithPercentage = new PieLegendLayout("PieLegendLayout.SHOW_LABEL_AND_PERCENTAGE");
            ShowLabelWithAmountAndPercentage = new PieLegendLayout("PieLegendLayout.SHOW_LABEL_AND_AMOUNT_AND_PERCENTAGE");
            allLayouts = new PieLegendLayout[] { ShowLabelOnly, ShowLabelWithAmount, ShowLabelWithPercentage, ShowLabelWithAmountAndPercentage };
        }

        [System.Security.SecurityCritical]
        [HideFromJava]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes the fields through the IKVM Serialization helper; the serialization
            // constructor reads them back with Serialization.readObject.
            Serialization.writeObject(this, info);
        }
        
        [System.Security.SecurityCritical]
        [HideFromJava]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }

        [System.Security.SecurityCritical]
        [HideFromJava]
        object IObjectReference.GetRealObject(StreamingContext context)
        {
            // Only an exact PieLegendLayout is mapped back through readResolve; a subclass
            // instance is kept as it is.
            if (GetType() != typeof(PieLegendLayout)) return this;
            return readResolve();
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static PieLegendLayout SHOW_LABEL
        {
            [HideFromJava]
            get { return ShowLabelOnly; }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static PieLegendLayout SHOW_LABEL_AND_AMOUNT
        {
            [HideFromJava]
            get { return ShowLabelWithAmount; }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static PieLegendLayout SHOW_LABEL_AND_PERCENTAGE
        {
            [HideFromJava]
            get { return ShowLabelWithPercentage; }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static PieLegendLayout SHOW_LABEL_AND_AMOUNT_AND_PERCENTAGE
        {
            [HideFromJava]
            get { return ShowLabelWithAmountAndPercentage; }
        }

        [HideFromJava]
        protected PieLegendLayout(SerializationInfo info, StreamingContext context)
        {
            Serialization.readObject(this, info);
        }
    }
}
