/*
 * Defines the fixed set of area chart styles: four shared instances covering 2D and 3D, each
 * either stacked or percent. equals compares styles by their toString texts, and deserialization
 * maps a copy back to the matching shared instance, so the same four objects are reused. Each
 * style creates an AreaPlot as its default plot and offers the same four dataset kinds.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using cytanor.report.chart.dataset;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace cytanor.report.chart.plot
{
	[SourceFile("SourceFile")]
	[Serializable]
	public class AreaStyle : ChartStyle, IObjectReference
	{
		/// <summary>
		/// All four instances are created once in the static constructor and exposed through the
		/// read-only properties at the end of the class.
		/// </summary>
		internal static AreaStyle Area2DStackedInstance;

		internal static AreaStyle Area2DPercentInstance;

		internal static AreaStyle Area3DStackedInstance;

		internal static AreaStyle Area3DPercentInstance;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(93)]
		public virtual bool isPercentArea()
		{
			// True for AREA2D_PERCENT and AREA3D_PERCENT; the two stacked styles give false.
			return equals(Area2DPercentInstance) || equals(Area3DPercentInstance);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(71)]
		public override AbstractPlot getDefaultPlot()
		{
			return new AreaPlot(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 130, 162, 106, 131, 105, 131, 104, 116,
			131 })]
		public override bool equals(object obj)
		{
			// ChartStyle's own check runs first, and the text comparison below only adds to it, so
			// both must pass.
			if (!base.equals(obj))
			{
				return false;
			}
			if (!(obj is AreaStyle))
			{
				return false;
			}
			AreaStyle areaStyle = (AreaStyle)obj;
			if (!java.lang.String.instancehelper_equals(toString(), areaStyle.toString()))
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 132, 162, 106 })]
		private AreaStyle(string name)
			: base(name)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 123, 162, 104, 110, 110, 110, 110 })]
		public override List getAllowedDatasets(Chart2 chart)
		{
			// Returns a fresh list on each call, holding four dataset kinds bound to the given
			// chart in a fixed order.
			ArrayList arrayList = new ArrayList(4);
			arrayList.add(new ForAllRecordsDataset(chart));
			arrayList.add(new ForEachRecordDataset(chart));
			arrayList.add(new OneGroupDataset(chart));
			arrayList.add(new TwoGroupsDataset(chart));
			return arrayList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(102)]
		public virtual bool isStackedArea()
		{
			// Defined as the opposite of isPercentArea. With only four instances, AREA2D_STACKED
			// and AREA3D_STACKED give true and both percent styles give false.
			return !isPercentArea();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.ObjectStreamException" })]
		[LineNumberTable(new byte[] { 159, 115, 162, 99, 110, 105, 110, 105, 110, 105,
			110, 135 })]
		private object readResolve()
		{
			// Picks the shared instance equal to this deserialized object, so later reference
			// comparisons against the constants still hold.
			AreaStyle result = null;
			if (equals(Area2DPercentInstance))
			{
				result = Area2DPercentInstance;
			}
			else if (equals(Area2DStackedInstance))
			{
				result = Area2DStackedInstance;
			}
			else if (equals(Area3DPercentInstance))
			{
				result = Area3DPercentInstance;
			}
			else if (equals(Area3DStackedInstance))
			{
				result = Area3DStackedInstance;
			}
			return result;
		}

		[LineNumberTable(new byte[] { 159, 135, 130, 144, 144, 144 })]
		static AreaStyle()
		{
			Area2DStackedInstance = new AreaStyle("AreaStyle.AREA2D_STACKED");
			Area2DPercentInstance = new AreaStyle("AreaStyle.AREA2D_PERCENT");
			Area3DStackedInstance = new AreaStyle("AreaStyle.AREA3D_STACKED");
			Area3DPercentInstance = new AreaStyle("AreaStyle.AREA3D_PERCENT");
		}

		[HideFromJava]
		protected AreaStyle(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		[HideFromJava]
		[SecurityCritical]
		object IObjectReference.GetRealObject(StreamingContext context)
		{
			Type type = GetType();
			// Subclass objects are returned unchanged; only exact AreaStyle objects are swapped
			// for a shared instance.
			if (type != typeof(AreaStyle))
				return this;
			return readResolve();
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static AreaStyle AREA2D_STACKED
		{
			[HideFromJava]
			get { return Area2DStackedInstance; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static AreaStyle AREA2D_PERCENT
		{
			[HideFromJava]
			get { return Area2DPercentInstance; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static AreaStyle AREA3D_STACKED
		{
			[HideFromJava]
			get { return Area3DStackedInstance; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static AreaStyle AREA3D_PERCENT
		{
			[HideFromJava]
			get { return Area3DPercentInstance; }
		}
	}
}
