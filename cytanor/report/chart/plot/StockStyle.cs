/*
 * Defines STOCK_HIGH_LOW and STOCK_HIGH_LOW_OPEN_CLOSE as shared style instances identified by
 * name strings. Each one yields a StockPlot as its default plot and accepts three stock-specific
 * dataset kinds for a chart. Equality compares names, and GetRealObject uses readResolve to map
 * deserialized copies back to the shared instances, so code can keep comparing styles by
 * reference.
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
    [SourceFile("StockStyle.java")]
    public class StockStyle : ChartStyle, global::System.Runtime.Serialization.IObjectReference
    {
        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static StockStyle STOCK_HIGH_LOW
        {
            [HideFromJava]
            get
            {
                return StockHighLowInstance;
            }
			
        }
		
        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static StockStyle STOCK_HIGH_LOW_OPEN_CLOSE
        {
            [HideFromJava]
            get
            {
                return StockHighLowOpenCloseInstance;
            }

        }
		
        /// <summary>
        /// Filled in by the static constructor before any static member is first used; the two
        /// public properties only return these fields.
        /// </summary>
        internal static StockStyle StockHighLowInstance;

        internal static StockStyle StockHighLowOpenCloseInstance;
		
        /// <summary>
        /// Does nothing itself; calling it triggers the static constructor, which creates both
        /// stock styles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void InitializeStockInstances() {
        }
		
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(63)]
        public override AbstractPlot getDefaultPlot()
        {
            // Each call creates a separate StockPlot that receives this style.
            return new StockPlot(this);
        }

        /// <summary>
        /// Private, so the two static instances are the only ones built from a name; the name
        /// becomes the identity for equals and hashCode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 134, 162, 106
        })]
        private StockStyle(string name) : base(name)
        {
        }

        /// <summary>
        /// Requires a StockStyle with the same name, after the base check rejects null and
        /// non-styles. Two distinct objects both named "StockStyle.STOCK_HIGH_LOW" are therefore
        /// equal, while the two shared styles are not equal to each other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 132, 162, 106, 131, 105, 131, 104,
            116, 131
        })]
        public override bool equals(object obj)
        {
            if (!base.equals(obj))
            {
                return false;
            }
            if (!(obj is StockStyle))
            {
                return false;
            }
            var other = (StockStyle)obj;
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
            // A fresh three-item list per call: the stock variants of all records, each record and
            // one group, each built for the given chart; unlike the 3D and continuous bar styles,
            // no two-groups dataset is offered.
            var datasets = new ArrayList(3);
            datasets.add((AbstractDataset)new StockForAllRecordsDataset(chart));
            datasets.add((AbstractDataset)new StockForEachRecordDataset(chart));
            datasets.add((AbstractDataset)new StockOneGroupDataset(chart));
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
            // Picks the shared instance with the same name as this object. If neither name
            // matches, resolved stays null and null is returned.
            StockStyle resolved = null;
            if (this.equals(StockHighLowInstance))
            {
                resolved = StockHighLowInstance;
            }
            else if (this.equals(StockHighLowOpenCloseInstance))
            {
                resolved = StockHighLowOpenCloseInstance;
            }
            return resolved;
        }
		
        [LineNumberTable(new byte[]
        {
            159, 136, 130, 144
        })]
        static StockStyle()
        {
			// The names are the class name plus the constant name, and equals compares these exact
			// strings.
			StockHighLowInstance = new StockStyle("StockStyle.STOCK_HIGH_LOW");
			StockHighLowOpenCloseInstance = new StockStyle("StockStyle.STOCK_HIGH_LOW_OPEN_CLOSE");
        }

        [HideFromJava]
        protected StockStyle(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// An exact StockStyle goes through readResolve and becomes a shared instance; a derived
        /// type is returned unchanged.
        /// </summary>
        [HideFromJava]
        [global::System.Security.SecurityCritical]
        object global::System.Runtime.Serialization.IObjectReference.GetRealObject(global::System.Runtime.Serialization.StreamingContext context)
        {
            StockStyle self = this;
            if (self.GetType() != (object)typeof(StockStyle)) return this; return readResolve(); }
    }
}
