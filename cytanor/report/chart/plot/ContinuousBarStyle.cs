/*
 * Defines two fixed styles, BAR_NUMBER and BAR_DATE, as shared instances identified by name
 * strings. Each one gives a ContinuousBarPlot as its default plot and accepts four dataset kinds
 * for a chart. Equality is by name, so after deserialization GetRealObject and readResolve can
 * swap a copy for the shared instance of the same name. Naming and construction go through
 * ContinuousStyle before reaching ChartStyle.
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
    [SourceFile("ContinuousBarStyle.java")]
	public class ContinuousBarStyle : ContinuousStyle, global::System.Runtime.Serialization.IObjectReference
    {
        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static ContinuousBarStyle BAR_NUMBER
        {
            [HideFromJava]
            get
            {
                return BarNumberInstance;
            }
        }
        
        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static ContinuousBarStyle BAR_DATE
        {
            [HideFromJava]
            get
            {
                return BarDateInstance;
            }
        }
        
        /// <summary>
        /// Set by the static constructor, which C# runs before the first use of any static member,
        /// so BAR_NUMBER and BAR_DATE return these objects.
        /// </summary>
        internal static ContinuousBarStyle BarNumberInstance;

        internal static ContinuousBarStyle BarDateInstance;
        
        /// <summary>
        /// Empty body; calling it only forces the static constructor to run and create both
        /// instances.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void InitializeContinuousBarInstances() {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 133, 66, 106
        })]
        private ContinuousBarStyle(string name) : base(name)
        {
        }
        
        /// <summary>
        /// ContinuousStyle's equals is checked first. If it passes, the argument must also be a
        /// ContinuousBarStyle with the same name. For example, BAR_DATE against a copy named
        /// "ContinuousBarStyle.BAR_DATE" gives true, and BAR_DATE against BAR_NUMBER gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 131, 66, 106, 131, 105, 131, 104,
            116, 131
        })]
        public override bool equals(object obj)
        {
            if (!base.equals(obj))
            {
                return false;
            }
            if (!(obj is ContinuousBarStyle))
            {
                return false;
            }
            var other = (ContinuousBarStyle)obj;
            if (!global::java.lang.String.instancehelper_equals(this.toString(), other.toString()))
            {
                return false;
            }
            return true;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(64)]
        public override AbstractPlot getDefaultPlot()
        {
            // A new plot is created per call, with this style passed in.
            return new ContinuousBarPlot(this);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 124, 66, 104, 110, 110, 110, 110
        })]
        public override List getAllowedDatasets(Chart2 chart)
        {
            // Returns a new list per call holding four datasets built for the chart: all records,
            // each record, one group and two groups, in that order.
            var datasets = new ArrayList(4);
            datasets.add((AbstractDataset)new ForAllRecordsDataset(chart));
            datasets.add((AbstractDataset)new ForEachRecordDataset(chart));
            datasets.add((AbstractDataset)new OneGroupDataset(chart));
            datasets.add((AbstractDataset)new TwoGroupsDataset(chart));
            return datasets;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 121, 130, 99, 110, 105, 110, 135
        })]
        [Throws(new string[]
        {
            "java.io.ObjectStreamException"
        })]
        private object readResolve()
        {
            // Returns the shared instance whose name matches this object. BAR_DATE is checked
            // before BAR_NUMBER, but the names differ, so the order does not change the result;
            // with no match, null is returned.
            ContinuousBarStyle resolved = null;
            if (this.equals(BarDateInstance))
            {
                resolved = BarDateInstance;
            }
            else if (this.equals(BarNumberInstance))
            {
                resolved = BarNumberInstance;
            }
            return resolved;
        }
        
        [LineNumberTable(new byte[]
        {
            159, 136, 162, 144
        })]
        static ContinuousBarStyle()
        {
            // Each name is the class name plus the constant name; equals and readResolve rely on
            // these exact strings.
            BarNumberInstance = new ContinuousBarStyle("ContinuousBarStyle.BAR_NUMBER");
			BarDateInstance = new ContinuousBarStyle("ContinuousBarStyle.BAR_DATE");
        }

        [HideFromJava]
        protected ContinuousBarStyle(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Only an exact ContinuousBarStyle is resolved to a shared instance; an object of a
        /// derived type is handed back as it is.
        /// </summary>
        [HideFromJava]
        [global::System.Security.SecurityCritical]
        object global::System.Runtime.Serialization.IObjectReference.GetRealObject(global::System.Runtime.Serialization.StreamingContext context)
        {
            ContinuousBarStyle self = this;
            if (self.GetType() != (object)typeof(ContinuousBarStyle)) return this; return readResolve(); }
    }
}
