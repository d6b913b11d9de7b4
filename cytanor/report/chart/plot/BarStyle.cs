/*
 * Defines six shared bar chart styles: 2D and 3D, each simple, stacked or percent. Styles are
 * compared by their name text and sorted into those three families by the isSimpleBar,
 * isStackedBar and isPercentBar checks. Each style defaults to a BarPlot and offers four dataset
 * kinds. When an exact BarStyle is deserialized, GetRealObject routes it through readResolve so
 * the restored copy is swapped for the matching shared static instance. The public uppercase
 * properties only expose the internal static fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report.chart.dataset;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;
namespace cytanor.report.chart.plot
{
	[System.Serializable]
	[SourceFile("SourceFile")]
	public class BarStyle : ChartStyle, IObjectReference
	{
		/// <summary>
		/// The constructor is private, so these six are the only name-built BarStyle values, and
		/// readResolve maps restored copies back onto them.
		/// </summary>
		internal static BarStyle Bar2D = new BarStyle("BarStyle.BAR2D");

		internal static BarStyle Bar2DStacked = new BarStyle("BarStyle.BAR2D_STACKED");

		internal static BarStyle Bar2DPercent = new BarStyle("BarStyle.BAR2D_PERCENT");

		internal static BarStyle Bar3D = new BarStyle("BarStyle.BAR3D");

		internal static BarStyle Bar3DStacked = new BarStyle("BarStyle.BAR3D_STACKED");

		internal static BarStyle Bar3DPercent = new BarStyle("BarStyle.BAR3D_PERCENT");

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitBarStyles()
		{
		}

		[LineNumberTable(116)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isPercentBar()
		{
			// Relies on equals rather than reference identity, so a copy with the same name text
			// still counts as a percent bar if the base check accepts it.
			return equals(Bar2DPercent) || equals(Bar3DPercent);
		}

		[LineNumberTable(76)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override AbstractPlot getDefaultPlot()
		{
			return new BarPlot(this);
		}

		[LineNumberTable(98)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSimpleBar()
		{
			return equals(Bar2D) || equals(Bar3D);
		}

		[LineNumberTable(107)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isStackedBar()
		{
			return equals(Bar2DStacked) || equals(Bar3DStacked);
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 66, 106, 131, 105, 131, 104, 116, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			// The base check decides first; after it, the type and then the toString text must
			// match. Two distinct BarStyle objects with the same text are therefore equal unless
			// the base rejects them.
			if (!base.equals(obj))
			{
				return false;
			}
			if (!(obj is BarStyle))
			{
				return false;
			}
			BarStyle chartStyle = (BarStyle)obj;
			if (!String.instancehelper_equals(this.toString(), chartStyle.toString()))
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 66, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private BarStyle(string name)
			: base(name)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 66, 104, 110, 110, 110, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override List getAllowedDatasets(Chart2 chart)
		{
			// Capacity 4 matches the four dataset kinds added. Each dataset is a new instance
			// bound to the given chart, so every call returns a fresh list.
			ArrayList arrayList = new ArrayList(4);
			arrayList.add(new ForAllRecordsDataset(chart));
			arrayList.add(new ForEachRecordDataset(chart));
			arrayList.add(new OneGroupDataset(chart));
			arrayList.add(new TwoGroupsDataset(chart));
			return arrayList;
		}

		[LineNumberTable(new byte[]
		{
			159, 111, 98, 99, 110, 108, 110, 105, 110, 105,
			110, 105, 110, 105, 110, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.ObjectStreamException" })]
		private object readResolve()
		{
			BarStyle result = null;
			// Tests the six styles in a fixed order and returns null when the name matches none of
			// them, for example a stream carrying an unknown style name.
			if (equals(Bar2D))
			{
				result = Bar2D;
			}
			else if (equals(Bar2DPercent))
			{
				result = Bar2DPercent;
			}
			else if (equals(Bar2DStacked))
			{
				result = Bar2DStacked;
			}
			else if (equals(Bar3D))
			{
				result = Bar3D;
			}
			else if (equals(Bar3DPercent))
			{
				result = Bar3DPercent;
			}
			else if (equals(Bar3DStacked))
			{
				result = Bar3DStacked;
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 162, 144, 144, 144, 144, 144
		})]
		static BarStyle()
		{
		}

		[HideFromJava]
		protected BarStyle(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		[HideFromJava]
		[System.Security.SecurityCritical]
		object IObjectReference.GetRealObject(StreamingContext context)
		{
			// Only an exact BarStyle is replaced by its shared instance; a subclass instance is
			// returned as it is and keeps its own type.
			return GetType() == typeof(BarStyle) ? readResolve() : this;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static BarStyle BAR2D
		{
			[HideFromJava]
			get => Bar2D;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static BarStyle BAR2D_STACKED
		{
			[HideFromJava]
			get => Bar2DStacked;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static BarStyle BAR2D_PERCENT
		{
			[HideFromJava]
			get => Bar2DPercent;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static BarStyle BAR3D
		{
			[HideFromJava]
			get => Bar3D;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static BarStyle BAR3D_STACKED
		{
			[HideFromJava]
			get => Bar3DStacked;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static BarStyle BAR3D_PERCENT
		{
			[HideFromJava]
			get => Bar3DPercent;
		}
	}
}
