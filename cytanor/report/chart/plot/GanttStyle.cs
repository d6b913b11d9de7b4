/*
 * Defines a single shared Gantt chart style whose default plot is a GanttPlot and whose allowed
 * datasets are three Gantt-specific dataset kinds. Equality checks the base comparison, then the
 * type, then the toString text. Deserialization calls readResolve through GetRealObject, so a
 * restored exact instance becomes the shared Gantt value.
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
	public class GanttStyle : ChartStyle, IObjectReference
	{
		/// <summary>
		/// This is the only instance the private constructor builds; readResolve maps restored
		/// copies onto it.
		/// </summary>
		internal static GanttStyle Gantt = new GanttStyle("GanttStyle.GANTT");

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitGanttStyle()
		{
		}

		[LineNumberTable(60)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override AbstractPlot getDefaultPlot()
		{
			return new GanttPlot(this);
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 66, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private GanttStyle(string name)
			: base(name)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 66, 106, 131, 105, 131, 104, 116, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			// Uses the same three-step test as the other styles: the base check, then the type,
			// then the toString text.
			if (!base.equals(obj))
			{
				return false;
			}
			if (!(obj is GanttStyle))
			{
				return false;
			}
			GanttStyle chartStyle = (GanttStyle)obj;
			if (!String.instancehelper_equals(this.toString(), chartStyle.toString()))
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 66, 104, 110, 110, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override List getAllowedDatasets(Chart2 chart)
		{
			// Unlike the bar, line and pie styles, only Gantt dataset kinds are offered here; the
			// list is new on every call.
			ArrayList arrayList = new ArrayList(3);
			arrayList.add(new GanttForEachRecordDataset(chart));
			arrayList.add(new GanttOneGroupDataset(chart));
			arrayList.add(new GanttTwoGroupsDataset(chart));
			return arrayList;
		}

		[LineNumberTable(new byte[]
		{
			159, 122, 98, 99, 110, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.ObjectStreamException" })]
		private object readResolve()
		{
			GanttStyle result = null;
			// Returns null if the restored name does not match Gantt.
			if (equals(Gantt))
			{
				result = Gantt;
			}
			return result;
		}

		[LineNumberTable(25)]
		static GanttStyle()
		{
		}

		[HideFromJava]
		protected GanttStyle(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		[HideFromJava]
		[System.Security.SecurityCritical]
		object IObjectReference.GetRealObject(StreamingContext context)
		{
			// Subclass instances are returned unchanged.
			return GetType() == typeof(GanttStyle) ? readResolve() : this;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static GanttStyle GANTT
		{
			[HideFromJava]
			get => Gantt;
		}
	}
}
