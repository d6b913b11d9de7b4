/*
 * Defines SCATTER and BUBBLE as shared style instances identified by name strings. Each one
 * produces an XYPlot as its default plot and accepts three XY dataset kinds for a chart. Because
 * equals compares names, readResolve can map a deserialized copy to the shared instance of the
 * same name, and GetRealObject applies this when .NET deserializes an exact XYStyle.
 */
namespace cytanor.report.chart.plot
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::IKVM.Attributes;
    using global::java.lang;
    using global::java.util;
    using global::cytanor.report.chart.dataset;

    [Serializable]
    [SourceFile("XYStyle.java")]
    public class XYStyle : ChartStyle, global::System.Runtime.Serialization.IObjectReference
    {
        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static XYStyle SCATTER
        {
            [HideFromJava]
            get
            {
                return ScatterInstance;
            }
        }
        
        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static XYStyle BUBBLE
        {
            [HideFromJava]
            get
            {
                return BubbleInstance;
            }
        }
        
        /// <summary>
        /// Both fields are set by the static constructor, which runs before any static member is
        /// used, so SCATTER and BUBBLE return ready instances.
        /// </summary>
        internal static XYStyle ScatterInstance;

        internal static XYStyle BubbleInstance;
        
        /// <summary>
        /// Its body is empty; the call exists only to make the static constructor run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void InitializeXYInstances() {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(63)]
        public override AbstractPlot getDefaultPlot()
        {
            // A new XYPlot is built on every call and given this style.
            return new XYPlot(this);
        }

        /// <summary>
        /// Private, so only the static constructor builds XY styles from names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 134, 162, 106
        })]
        private XYStyle(string name) : base(name)
        {
        }
        
        /// <summary>
        /// The base check passes any ChartStyle and rejects null, the type check rejects other
        /// families, and the names must match. For example, SCATTER against another XYStyle named
        /// "XYStyle.SCATTER" gives true, and SCATTER against BUBBLE gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 132, 162, 106, 131, 105, 131, 104,
            116, 131
        })]
        public override bool equals(object obj)
        {
            if (!base.equals(obj))
            {
                return false;
            }
            if (!(obj is XYStyle))
            {
                return false;
            }
            var other = (XYStyle)obj;
            if (!global::java.lang.String.instancehelper_equals(this.toString(), other.toString()))
            {
                return false;
            }
            return true;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 125, 162, 104, 110, 110, 110
        })]
        public override List getAllowedDatasets(Chart2 chart)
        {
            // Returns a new list per call with the XY versions of all records, each record and one
            // group, each constructed for the chart.
            var datasets = new ArrayList(3);
            datasets.add((AbstractDataset)new XYForAllRecordsDataset(chart));
            datasets.add((AbstractDataset)new XYForEachRecordDataset(chart));
            datasets.add((AbstractDataset)new XYOneGroupDataset(chart));
            return datasets;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 121, 66, 99, 110, 105, 110, 135
        })]
        [Throws(new string[]
        {
            "java.io.ObjectStreamException"
        })]
        private object readResolve()
        {
            // Returns SCATTER or BUBBLE when the name matches; any other name leaves resolved
            // null, so null is returned.
            XYStyle resolved = null;
            if (this.equals(ScatterInstance))
            {
                resolved = ScatterInstance;
            }
            else if (this.equals(BubbleInstance))
            {
                resolved = BubbleInstance;
            }
            return resolved;
        }
        
        [LineNumberTable(new byte[]
        {
            159, 136, 130, 144
        })]
        static XYStyle()
        {
			// These exact name strings are what equals and readResolve match on.
			ScatterInstance = new XYStyle("XYStyle.SCATTER");
			BubbleInstance = new XYStyle("XYStyle.BUBBLE");
        }

        [HideFromJava]
        protected XYStyle(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Resolves only exact XYStyle objects to their shared instance; an object of a derived
        /// type is returned as built.
        /// </summary>
        [HideFromJava]
        [global::System.Security.SecurityCritical]
        object global::System.Runtime.Serialization.IObjectReference.GetRealObject(global::System.Runtime.Serialization.StreamingContext context)
        {
            XYStyle self = this;
            if (self.GetType() != (object)typeof(XYStyle)) return this; return readResolve(); }
    }
}
