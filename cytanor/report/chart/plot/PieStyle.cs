/*
 * Defines four shared pie chart styles: 2D and 3D pies, and 2D and 3D rings. Each defaults to a
 * PiePlot and offers three dataset kinds. Equality requires the base check, the PieStyle type and
 * matching toString text. GetRealObject routes deserialization of an exact PieStyle through
 * readResolve, which returns the matching shared instance. The constructor is protected internal,
 * so subclasses can create further named styles, and these are kept as they are on
 * deserialization.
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
	public class PieStyle : ChartStyle, IObjectReference
	{
		/// <summary>
		/// These are the four canonical instances that readResolve returns in place of restored
		/// copies.
		/// </summary>
		internal static PieStyle Pie2D = new PieStyle("PieStyle.PIE2D");

		internal static PieStyle Pie3D = new PieStyle("PieStyle.PIE3D");

		internal static PieStyle Ring2D = new PieStyle("PieStyle.RING2D");

		internal static PieStyle Ring3D = new PieStyle("PieStyle.RING3D");

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitPieStyles()
		{
		}

		[LineNumberTable(70)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override AbstractPlot getDefaultPlot()
		{
			return new PiePlot(this);
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 130, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal PieStyle(string name)
			: base(name)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 130, 106, 131, 105, 131, 104, 116, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			// Runs the base check, then the type check, then the toString text comparison; all
			// three must hold.
			if (!base.equals(obj))
			{
				return false;
			}
			if (!(obj is PieStyle))
			{
				return false;
			}
			PieStyle chartStyle = (PieStyle)obj;
			if (!String.instancehelper_equals(this.toString(), chartStyle.toString()))
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 130, 104, 110, 110, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override List getAllowedDatasets(Chart2 chart)
		{
			// Offers three dataset kinds only, leaving out the two-group dataset that the bar and
			// line styles add; the list is new on each call.
			ArrayList arrayList = new ArrayList(3);
			arrayList.add(new ForAllRecordsDataset(chart));
			arrayList.add(new ForEachRecordDataset(chart));
			arrayList.add(new OneGroupDataset(chart));
			return arrayList;
		}

		[LineNumberTable(new byte[]
		{
			159, 120, 162, 99, 110, 105, 110, 105, 110, 105,
			110, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.ObjectStreamException" })]
		private object readResolve()
		{
			PieStyle result = null;
			// Tests the styles in declaration order; a name that matches none returns null.
			if (equals(Pie2D))
			{
				result = Pie2D;
			}
			else if (equals(Pie3D))
			{
				result = Pie3D;
			}
			else if (equals(Ring2D))
			{
				result = Ring2D;
			}
			else if (equals(Ring3D))
			{
				result = Ring3D;
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 66, 144, 144, 144
		})]
		static PieStyle()
		{
		}

		[HideFromJava]
		protected PieStyle(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		[HideFromJava]
		[System.Security.SecurityCritical]
		object IObjectReference.GetRealObject(StreamingContext context)
		{
			// A subclass, which the protected internal constructor allows, keeps its own instance
			// on deserialization.
			return GetType() == typeof(PieStyle) ? readResolve() : this;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static PieStyle PIE2D
		{
			[HideFromJava]
			get => Pie2D;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static PieStyle PIE3D
		{
			[HideFromJava]
			get => Pie3D;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static PieStyle RING2D
		{
			[HideFromJava]
			get => Ring2D;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static PieStyle RING3D
		{
			[HideFromJava]
			get => Ring3D;
		}
	}
}
