/*
 * Provides two shared continuous line chart styles, told apart by their name strings. Each
 * defaults to a ContinuousLinePlot and offers the same four dataset kinds as the bar styles.
 * Equality combines the base check with a comparison of toString text. Deserialization goes
 * through GetRealObject and readResolve, which swap a restored exact instance for the matching
 * static one.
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
	public class ContinuousLineStyle : ContinuousStyle, IObjectReference
	{
		/// <summary>
		/// The constructor is private, so these two are the only name-built instances, and
		/// readResolve resolves restored copies to them.
		/// </summary>
		internal static ContinuousLineStyle LineNumber = new ContinuousLineStyle("ContinuousLineStyle.LINE_NUMBER");

		internal static ContinuousLineStyle LineDate = new ContinuousLineStyle("ContinuousLineStyle.LINE_DATE");

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitContinuousLineStyles()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 133, 66, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ContinuousLineStyle(string name)
			: base(name)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 66, 106, 131, 105, 131, 104, 116, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			// The base check comes first; then the type and the toString text must agree. Distinct
			// objects with the same text therefore compare equal whenever the base allows it.
			if (!base.equals(obj))
			{
				return false;
			}
			if (!(obj is ContinuousLineStyle))
			{
				return false;
			}
			ContinuousLineStyle chartStyle = (ContinuousLineStyle)obj;
			if (!String.instancehelper_equals(this.toString(), chartStyle.toString()))
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(64)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override AbstractPlot getDefaultPlot()
		{
			return new ContinuousLinePlot(this);
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 66, 104, 110, 110, 110, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override List getAllowedDatasets(Chart2 chart)
		{
			// Returns a fresh list on each call, with each dataset bound to the chart passed in;
			// the capacity matches the four entries.
			ArrayList arrayList = new ArrayList(4);
			arrayList.add(new ForAllRecordsDataset(chart));
			arrayList.add(new ForEachRecordDataset(chart));
			arrayList.add(new OneGroupDataset(chart));
			arrayList.add(new TwoGroupsDataset(chart));
			return arrayList;
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 130, 99, 110, 105, 110, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.ObjectStreamException" })]
		private object readResolve()
		{
			ContinuousLineStyle result = null;
			// LineDate is tested before LineNumber; a name that matches neither yields null.
			if (equals(LineDate))
			{
				result = LineDate;
			}
			else if (equals(LineNumber))
			{
				result = LineNumber;
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 162, 144
		})]
		static ContinuousLineStyle()
		{
		}

		[HideFromJava]
		protected ContinuousLineStyle(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		[HideFromJava]
		[System.Security.SecurityCritical]
		object IObjectReference.GetRealObject(StreamingContext context)
		{
			// Only an exact ContinuousLineStyle is resolved; subclass instances keep their
			// identity.
			return GetType() == typeof(ContinuousLineStyle) ? readResolve() : this;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static ContinuousLineStyle LINE_NUMBER
		{
			[HideFromJava]
			get => LineNumber;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static ContinuousLineStyle LINE_DATE
		{
			[HideFromJava]
			get => LineDate;
		}
	}
}
