/*
 * Base for chart styles with a continuous axis, where the kind of axis comes from the end of the
 * style's toString() text: a trailing "_DATE" marks a date style and "_NUMBER" a number style.
 * Subclasses still supply the allowed datasets and the default plot. This class adds only the two
 * suffix tests and the default axis chosen from them.
 */
using cytanor.report.chart.axis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using java.io;
using java.lang;
using IKVM.Attributes;
using System;

namespace cytanor.report.chart.plot
{
    
    [System.Serializable]
    [SourceFile("SourceFile")]
    public abstract class ContinuousStyle : ChartStyle
    {
        public abstract override java.util.List getAllowedDatasets(Chart2 chart);
        public abstract override AbstractPlot getDefaultPlot();

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(66)]
        public virtual bool isDate()
        {
            return java.lang.String.instancehelper_endsWith(this.toString(), "_DATE");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 137, 98, 106 })]
        protected internal ContinuousStyle(string name)
            : base(name)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 131, 66, 115, 105, 115, 137 })]
        public virtual ChartAxis getDefaultAxis()
        {
            // Date is tested before number, so text ending in "_DATE" yields a ContinuousDateAxis.
            // Text with neither suffix gets null, so callers must handle a missing default axis.
            if (java.lang.String.instancehelper_endsWith(this.toString(), "_DATE"))
            {
                return new ContinuousDateAxis();
            }
            if (java.lang.String.instancehelper_endsWith(this.toString(), "_NUMBER"))
            {
                return new ContinuousNumberAxis();
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(58)]
        public virtual bool isNumber()
        {
            return java.lang.String.instancehelper_endsWith(this.toString(), "_NUMBER");
        }

        [HideFromJava]
        protected ContinuousStyle(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
