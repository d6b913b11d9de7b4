/*
 * Defines the two polar chart styles, plain and stacked, as shared instances that create a
 * PolarPlot by default and accept four dataset kinds. equals adds a toString comparison to the
 * ChartStyle check, and deserialization swaps a copy of the exact type for the matching shared
 * instance.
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
	public class PolarStyle : ChartStyle, IObjectReference
	{
		/// <summary>
		/// Created once in the static constructor and exposed through POLAR and POLAR_STACKED.
		/// </summary>
		internal static PolarStyle PolarInstance;

		internal static PolarStyle PolarStackedInstance;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(64)]
		public override AbstractPlot getDefaultPlot()
		{
			// Passes this style to the new plot, so a plot made from POLAR_STACKED carries the
			// stacked style.
			return new PolarPlot(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 131, 66, 106, 131, 105, 131, 104, 116,
			131 })]
		public override bool equals(object obj)
		{
			if (!base.equals(obj))
			{
				return false;
			}
			if (!(obj is PolarStyle))
			{
				return false;
			}
			PolarStyle polarStyle = (PolarStyle)obj;
			if (!java.lang.String.instancehelper_equals(toString(), polarStyle.toString()))
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 133, 66, 106 })]
		private PolarStyle(string name)
			: base(name)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.ObjectStreamException" })]
		[LineNumberTable(new byte[] { 159, 121, 130, 99, 110, 105, 110, 135 })]
		private object readResolve()
		{
			PolarStyle result = null;
			// Returns whichever of the two instances equals this deserialized object, so reference
			// comparisons with the constants stay valid.
			if (equals(PolarInstance))
			{
				result = PolarInstance;
			}
			else if (equals(PolarStackedInstance))
			{
				result = PolarStackedInstance;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 124, 66, 104, 110, 110, 110, 110 })]
		public override List getAllowedDatasets(Chart2 chart)
		{
			// Returns a new list on each call; the dataset objects are bound to the given chart
			// and listed in a fixed order.
			ArrayList arrayList = new ArrayList(4);
			arrayList.add(new ForAllRecordsDataset(chart));
			arrayList.add(new ForEachRecordDataset(chart));
			arrayList.add(new OneGroupDataset(chart));
			arrayList.add(new TwoGroupsDataset(chart));
			return arrayList;
		}

		[LineNumberTable(new byte[] { 159, 136, 162, 144 })]
		static PolarStyle()
		{
			PolarInstance = new PolarStyle("PolarStyle.POLAR");
			PolarStackedInstance = new PolarStyle("PolarStyle.POLAR_STACKED");
		}

		[HideFromJava]
		protected PolarStyle(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		[HideFromJava]
		[SecurityCritical]
		object IObjectReference.GetRealObject(StreamingContext context)
		{
			Type type = GetType();
			// Subclass objects stay as deserialized; only exact PolarStyle objects go through
			// readResolve.
			if (type != typeof(PolarStyle))
				return this;
			return readResolve();
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static PolarStyle POLAR
		{
			[HideFromJava]
			get { return PolarInstance; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static PolarStyle POLAR_STACKED
		{
			[HideFromJava]
			get { return PolarStackedInstance; }
		}
	}
}
