/*
 * Defines twelve fixed 3D chart styles as shared instances, each identified by a name string such
 * as "Chart3DStyle.BAR" that ChartStyle stores and returns from toString. Callers pick a style
 * through the upper-case static properties, then ask it for its default plot, a Chart3DPlot bound
 * to the style, and for the dataset kinds it accepts for a chart. Equality is decided by that
 * name. This lets readResolve and GetRealObject replace a deserialized copy with the matching
 * shared instance, so reference comparisons still hold after a round trip. isSurface groups five
 * of the twelve styles together.
 */
namespace cytanor.report.chart.plot
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::IKVM.Attributes;
    using global::java.lang;
    using global::java.util;
    using global::cytanor.report.chart.dataset;
    
    [ Serializable]
    [SourceFile("Chart3DStyle.java")]
    public class Chart3DStyle : ChartStyle, global::System.Runtime.Serialization.IObjectReference
    {
        /// <summary>
        /// Each public property returns its backing field, which the static constructor fills in;
        /// C# runs that constructor before any static member is first used, so the first read
        /// already sees the created instance.
        /// </summary>
        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static Chart3DStyle BAR
        {
            [HideFromJava]
            get
            {
                return BarInstance;
            }
            
        }
        
        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static Chart3DStyle PYRAMID
        {
            [HideFromJava]
            get
            {
                return PyramidInstance;
            }
            
        }

        
        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static Chart3DStyle CONE
        {
            [HideFromJava]
            get
            {
                return ConeInstance;
            }
            
        }

        
        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static Chart3DStyle CYLINDER
        {
            [HideFromJava]
            get
            {
                return CylinderInstance;
            }
            
        }
        
        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static Chart3DStyle OCTAGON
        {
            [HideFromJava]
            get
            {
                return OctagonInstance;
            }
            
        }
        
        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static Chart3DStyle CUTCORNER
        {
            [HideFromJava]
            get
            {
                return CutCornerInstance;
            }
            
        }
        
        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static Chart3DStyle SURFACE
        {
            [HideFromJava]
            get
            {
                return SurfaceInstance;
            }
            
        }

        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static Chart3DStyle SURFACE_SOLID
        {
            [HideFromJava]
            get
            {
                return SurfaceSolidInstance;
            }
            
        }

        
        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static Chart3DStyle SURFACE_HONEYCOMB
        {
            [HideFromJava]
            get
            {
                return SurfaceHoneycombInstance;
            }
            
        }
        
        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static Chart3DStyle AREA_CONNECTED_SERIES
        {
            [HideFromJava]
            get
            {
                return AreaConnectedSeriesInstance;
            }
            
        }
        
        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static Chart3DStyle AREA_CONNECTED_GROUPS
        {
            [HideFromJava]
            get
            {
                return AreaConnectedGroupsInstance;
            }
            
        }
        
        [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
        public static Chart3DStyle FLOATING_CUBES
        {
            [HideFromJava]
            get
            {
                return FloatingCubesInstance;
            }
            
        }

        /// <summary>
        /// Backing fields for the public properties, one per style. readResolve and isSurface
        /// compare against these, so a new style needs a field, a property, a line in the static
        /// constructor and a branch in readResolve.
        /// </summary>
        internal static Chart3DStyle BarInstance;
        internal static Chart3DStyle PyramidInstance;
        internal static Chart3DStyle ConeInstance;
        internal static Chart3DStyle CylinderInstance;
        internal static Chart3DStyle OctagonInstance;
        internal static Chart3DStyle CutCornerInstance;
        internal static Chart3DStyle SurfaceInstance;
        internal static Chart3DStyle SurfaceSolidInstance;
        internal static Chart3DStyle SurfaceHoneycombInstance;
        internal static Chart3DStyle AreaConnectedSeriesInstance;
        internal static Chart3DStyle AreaConnectedGroupsInstance;
        internal static Chart3DStyle FloatingCubesInstance;

        /// <summary>
        /// The body is empty, but calling it makes the runtime run the static constructor first,
        /// which creates all twelve instances.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void InitializeChart3DInstances() {
        }

        /// <summary>
        /// Returns a new Chart3DPlot on every call, so callers never share a plot object; this
        /// style is passed to the plot's constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(94)]
        public override AbstractPlot getDefaultPlot()
        {
            return new Chart3DPlot(this);
        }

        /// <summary>
        /// Private, so the only instances built from a name are the twelve in the static
        /// constructor; the name is stored by ChartStyle and is the identity used by equals and
        /// hashCode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 126, 130, 106
        })]
        private Chart3DStyle(string name) : base(name)
        {
        }

        /// <summary>
        /// Two Chart3DStyle objects are equal when their names match, even if they are distinct
        /// objects. The base check passes for any ChartStyle and fails for null, the type check
        /// rejects other style families, and the name comparison decides the rest. For example, BAR
        /// against a deserialized object named "Chart3DStyle.BAR" gives true, and BAR against
        /// PYRAMID gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 124, 130, 106, 131, 105, 131, 104,
            116, 131
        })]
        public override bool equals(object obj)
        {
            if (!base.equals(obj))
            {
                return false;
            }
            if (!(obj is Chart3DStyle))
            {
                return false;
            }
            var other = (Chart3DStyle)obj;
            if (!global::java.lang.String.instancehelper_equals(this.toString(), other.toString()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a fresh list on each call with four datasets constructed for the given chart, in
        /// the order all records, each record, one group, two groups; changing the returned list
        /// does not affect later calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 117, 130, 104, 110, 110, 110, 110
        })]
        public override List getAllowedDatasets(Chart2 chart)
        {
            var datasets = new ArrayList(4);
            datasets.add((AbstractDataset)new ForAllRecordsDataset(chart));
            datasets.add((AbstractDataset)new ForEachRecordDataset(chart));
            datasets.add((AbstractDataset)new OneGroupDataset(chart));
            datasets.add((AbstractDataset)new TwoGroupsDataset(chart));
            return datasets;
        }

        /// <summary>
        /// True only for SURFACE, SURFACE_SOLID, SURFACE_HONEYCOMB, AREA_CONNECTED_SERIES and
        /// AREA_CONNECTED_GROUPS. It matches by name through equals, so an unresolved deserialized
        /// copy is classified the same way. The other seven styles give false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 113, 98, 116, 110, 110, 110, 104,
            131
        })]
        public virtual bool isSurface()
        {
            if (!this.equals(SurfaceInstance) && !this.equals(SurfaceSolidInstance) && !this.equals(SurfaceHoneycombInstance) && !this.equals(AreaConnectedSeriesInstance) && !this.equals(AreaConnectedGroupsInstance))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Maps this object to the shared instance with the same name by trying all twelve in turn;
        /// the names are distinct, so at most one branch matches. If the name matches none of them,
        /// resolved stays null and null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 109, 98, 99, 110, 108, 110, 108,
            110, 108, 110, 108, 110, 108, 110, 108,
            110, 108, 110, 105, 110, 105, 110, 105,
            110, 105, 110, 135
        })]
        [Throws(new string[]
        {
            "java.io.ObjectStreamException"
        })]
        private object readResolve()
        {
            Chart3DStyle resolved = null;
            if (this.equals(BarInstance))
            {
                resolved = BarInstance;
            }
            else if (this.equals(PyramidInstance))
            {
                resolved = PyramidInstance;
            }
            else if (this.equals(ConeInstance))
            {
                resolved = ConeInstance;
            }
            else if (this.equals(CylinderInstance))
            {
                resolved = CylinderInstance;
            }
            else if (this.equals(OctagonInstance))
            {
                resolved = OctagonInstance;
            }
            else if (this.equals(CutCornerInstance))
            {
                resolved = CutCornerInstance;
            }
            else if (this.equals(SurfaceInstance))
            {
                resolved = SurfaceInstance;
            }
            else if (this.equals(SurfaceSolidInstance))
            {
                resolved = SurfaceSolidInstance;
            }
            else if (this.equals(SurfaceHoneycombInstance))
            {
                resolved = SurfaceHoneycombInstance;
            }
            else if (this.equals(AreaConnectedSeriesInstance))
            {
                resolved = AreaConnectedSeriesInstance;
            }
            else if (this.equals(AreaConnectedGroupsInstance))
            {
                resolved = AreaConnectedGroupsInstance;
            }
            else if (this.equals(FloatingCubesInstance))
            {
                resolved = FloatingCubesInstance;
            }
            return resolved;
        }

        /// <summary>
        /// Creates the twelve shared instances once, before any static member is used. Each name is
        /// the class name plus the constant name, and equals compares these exact strings, so
        /// renaming one stops objects serialized under the old name from resolving to it.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 133, 98, 144, 144, 144, 144, 144,
            144, 144, 144, 144, 144, 144
        })]
        static Chart3DStyle()
        {
            BarInstance = new Chart3DStyle("Chart3DStyle.BAR");
            PyramidInstance = new Chart3DStyle("Chart3DStyle.PYRAMID");
            ConeInstance = new Chart3DStyle("Chart3DStyle.CONE");
            CylinderInstance = new Chart3DStyle("Chart3DStyle.CYLINDER");
            OctagonInstance = new Chart3DStyle("Chart3DStyle.OCTAGON");
            CutCornerInstance = new Chart3DStyle("Chart3DStyle.CUTCORNER");
            SurfaceInstance = new Chart3DStyle("Chart3DStyle.SURFACE");
            SurfaceSolidInstance = new Chart3DStyle("Chart3DStyle.SURFACE_SOLID");
            SurfaceHoneycombInstance = new Chart3DStyle("Chart3DStyle.SURFACE_HONEYCOMB");
            AreaConnectedSeriesInstance = new Chart3DStyle("Chart3DStyle.AREA_CONNECTED_SERIES");
            AreaConnectedGroupsInstance = new Chart3DStyle("Chart3DStyle.AREA_CONNECTED_GROUPS");
            FloatingCubesInstance = new Chart3DStyle("Chart3DStyle.FLOATING_CUBES");
        }

        /// <summary>
        /// Deserialization constructor; restoring the fields is done by ChartStyle's constructor
        /// with the same parameters.
        /// </summary>
        [HideFromJava]
        protected Chart3DStyle(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// .NET serialization calls this after building the object, to get the object handed to
        /// callers. An exact Chart3DStyle is swapped for its shared instance through readResolve,
        /// while an object of a derived type is returned unchanged.
        /// </summary>
        [HideFromJava]
        [global::System.Security.SecurityCritical]
        object global::System.Runtime.Serialization.IObjectReference.GetRealObject(global::System.Runtime.Serialization.StreamingContext context)
        {
            Chart3DStyle self = this;
            if (self.GetType() != (object)typeof(Chart3DStyle)) return this; return readResolve(); }
    }
}
