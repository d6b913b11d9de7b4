/*
 * Defines the one multiple-pie chart style, held in a single static instance named
 * "PieStyle.PIE3D_MULTIPLE" and exposed through PIE3D_MULTIPLE. The private constructor keeps code
 * from building other instances. On .NET deserialization, GetRealObject passes through
 * readResolve, so a restored copy equal to the static instance is swapped for it. The style hands
 * out a new MultiplePiePlot bound to itself and a new list of the four dataset kinds this style
 * allows.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report.chart.dataset;
using ikvm.@internal;
using java.io;
using java.util;
using System;
using System.Collections.Generic;
using IKVM.Attributes;

namespace cytanor.report.chart.plot
{
    [System.Serializable]
    [SourceFile("SourceFile")]
    public class MultiplePieStyle : ChartStyle, IObjectReference
    {
        internal static MultiplePieStyle Pie3DMultipleInstance;

        /// <summary>
        /// The body is empty: calling it touches the type, which runs the static constructor and so
        /// creates the shared instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void InitializeStyles()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(61)]
        public override AbstractPlot getDefaultPlot()
        {
            return new MultiplePiePlot(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 134, 98, 106 })]
        private MultiplePieStyle(string name)
            : base(name)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 132, 98, 106, 131, 105, 131, 104, 116, 131 })]
        public override bool equals(object obj)
        {
            // The base comparison must pass first. Then the other object must also be a
            // MultiplePieStyle whose toString() text matches, so two distinct objects with the
            // same text compare equal.
            if (!base.equals(obj))
            {
                return false;
            }
            if (!(obj is MultiplePieStyle))
            {
                return false;
            }
            MultiplePieStyle multiplePieStyle = (MultiplePieStyle)obj;
            if (!java.lang.String.instancehelper_equals(this.toString(), multiplePieStyle.toString()))
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 125, 98, 104, 110, 110, 110, 110 })]
        public override java.util.List getAllowedDatasets(Chart2 chart)
        {
            // A new list is built on each call, and each of the four datasets is tied to the given
            // chart.
            ArrayList arrayList = new ArrayList(4);
            arrayList.add(new ForAllRecordsDataset(chart));
            arrayList.add(new ForEachRecordDataset(chart));
            arrayList.add(new OneGroupDataset(chart));
            arrayList.add(new TwoGroupsDataset(chart));
            return arrayList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.io.ObjectStreamException" })]
        [LineNumberTable(new byte[] { 159, 122, 162, 99, 110, 135 })]
        private object readResolve()
        {
            MultiplePieStyle result = null;
            if (equals(Pie3DMultipleInstance))
            {
                return Pie3DMultipleInstance;
            }
            return result;
        }

        [LineNumberTable(26)]
        static MultiplePieStyle()
        {
            Pie3DMultipleInstance = new MultiplePieStyle("PieStyle.PIE3D_MULTIPLE");
        }

        [System.Security.SecurityCritical]
        [HideFromJava]
        object IObjectReference.GetRealObject(StreamingContext context)
        {
            // Subclasses keep the deserialized object; only an exact MultiplePieStyle is mapped
            // back to the shared instance.
            if (GetType() != typeof(MultiplePieStyle)) return this;
            return readResolve();
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static MultiplePieStyle PIE3D_MULTIPLE
        {
            [HideFromJava]
            get { return Pie3DMultipleInstance; }
        }

        [HideFromJava]
        protected MultiplePieStyle(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
