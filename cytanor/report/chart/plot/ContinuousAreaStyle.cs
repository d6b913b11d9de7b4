/*
 * Defines the area style for continuous axes as two shared instances, AREA_NUMBER and AREA_DATE,
 * created by the static constructor under distinct names. The constructor is private, so no other
 * code can create further instances. Equality needs base equality, the same type and the same
 * toString text. readResolve and GetRealObject use that equality to map a deserialized copy back
 * to the matching shared instance. getDefaultPlot gives a ContinuousAreaPlot bound to this style,
 * and getAllowedDatasets lists the four dataset kinds it accepts.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

using cytanor.report.chart.dataset;

using IKVM.Attributes;

using java.lang;
using java.util;

namespace cytanor.report.chart.plot
{
	[SourceFile("SourceFile")]
	[System.Serializable]
	public class ContinuousAreaStyle : ContinuousStyle, IObjectReference
	{
		/// <summary>
		/// Has no body; calling it still runs the static constructor first, which creates the two
		/// shared instances.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeStatics()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			133,
			66,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ContinuousAreaStyle(string name)
		: base(name)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			66,
			106,
			131,
			105,
			131,
			104,
			116,
			131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			// Base equality must hold first; the type and toString checks only narrow it further.
			if (!base.equals(obj))
			{
				return false;
			}
			if (!(obj is ContinuousAreaStyle))
			{
				return false;
			}
			ContinuousAreaStyle continuousAreaStyle = (ContinuousAreaStyle)obj;
			if (!this.toString().Equals(continuousAreaStyle.toString()))
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(64)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override AbstractPlot getDefaultPlot()
		{
			return new ContinuousAreaPlot(this);
		}

		[LineNumberTable(new byte[]
		{
			159,
			124,
			66,
			104,
			110,
			110,
			110,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override List getAllowedDatasets(Chart2 chart)
		{
			// A new list on each call, always with the same four dataset kinds in the same order,
			// each built for the given chart.
			ArrayList arrayList = new ArrayList(4);
			arrayList.add(new ForAllRecordsDataset(chart));
			arrayList.add(new ForEachRecordDataset(chart));
			arrayList.add(new OneGroupDataset(chart));
			arrayList.add(new TwoGroupsDataset(chart));
			return arrayList;
		}

		[Throws(new string[] { "java.io.ObjectStreamException" })]
		[LineNumberTable(new byte[]
		{
			159,
			121,
			130,
			99,
			110,
			105,
			110,
			135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private object readResolve()
		{
			// Returns the shared instance equal to this copy; a copy that matches neither instance
			// yields null.
			ContinuousAreaStyle result = null;
			if (equals(ContinuousAreaStyle.DateAreaStyle))
			{
				result = ContinuousAreaStyle.DateAreaStyle;
			}
			else if (equals(ContinuousAreaStyle.NumberAreaStyle))
			{
				result = ContinuousAreaStyle.NumberAreaStyle;
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			144
		})]
		static ContinuousAreaStyle()
		{
			// The two names differ, so the toString comparison in equals can tell the instances
			// apart.
			ContinuousAreaStyle.NumberAreaStyle = new ContinuousAreaStyle("ContinuousAreaStyle.AREA_NUMBER");
			ContinuousAreaStyle.DateAreaStyle = new ContinuousAreaStyle("ContinuousAreaStyle.AREA_DATE");
		}

		[HideFromJava]
		protected ContinuousAreaStyle(SerializationInfo info, StreamingContext context)
		: base(info, context)
		{
		}

		[SecurityCritical]
		[HideFromJava]
		object IObjectReference.GetRealObject(StreamingContext context)
		{
			object result;
			// Only an object of exactly this type is resolved to a shared instance; a subclass
			// instance is returned unchanged.
			if (GetType() != typeof(ContinuousAreaStyle))
			{
				result = this;
			}
			else
			{
				result = readResolve();
			}
			return result;
		}
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static ContinuousAreaStyle AREA_NUMBER
		{
			[HideFromJava]
			get
			{
				return NumberAreaStyle;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static ContinuousAreaStyle AREA_DATE
		{
			[HideFromJava]
			get
			{
				return DateAreaStyle;
			}
		}

		/// <summary>
		/// Backing fields for AREA_NUMBER and AREA_DATE, assigned once in the static constructor.
		/// </summary>
		internal static ContinuousAreaStyle NumberAreaStyle;
		internal static ContinuousAreaStyle DateAreaStyle;
	}
}
