/*
 * Defines six fixed line chart styles as shared instances, built from two choices: plain line or
 * line with markers, and simple, stacked or percent values. The query methods classify a style by
 * comparing it with equals against the relevant instances, and each of the six is listed in one of
 * isSimpleLine, isStackedLine and isPercentLine. Deserialization maps a copy back to the matching
 * instance. Every style creates a LinePlot as its default plot.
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
	public class LineStyle : ChartStyle, IObjectReference
	{
		/// <summary>
		/// The six instances are created once in the static constructor, with a marker variant for
		/// each of the three value modes.
		/// </summary>
		internal static LineStyle LineInstance;

		internal static LineStyle LineStackedInstance;

		internal static LineStyle LinePercentInstance;

		internal static LineStyle LineMarkerInstance;

		internal static LineStyle LineMarkerStackedInstance;

		internal static LineStyle LineMarkerPercentInstance;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(117)]
		public virtual bool isPercentLine()
		{
			// The percent styles are LINE_PERCENT and LINE_MARKER_PERCENT, with or without
			// markers.
			return equals(LinePercentInstance) || equals(LineMarkerPercentInstance);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(77)]
		public override AbstractPlot getDefaultPlot()
		{
			return new LinePlot(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 128, 66, 106, 131, 105, 131, 104, 116,
			131 })]
		public override bool equals(object obj)
		{
			// ChartStyle's check must pass first; the text comparison then narrows equality to the
			// same style.
			if (!base.equals(obj))
			{
				return false;
			}
			if (!(obj is LineStyle))
			{
				return false;
			}
			LineStyle lineStyle = (LineStyle)obj;
			if (!java.lang.String.instancehelper_equals(toString(), lineStyle.toString()))
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 111, 130, 127, 9, 131 })]
		public virtual bool isMarkerLine()
		{
			// True for the three marker styles. For example, LINE_MARKER_STACKED is both a marker
			// line and a stacked line, while LINE is neither.
			if (equals(LineMarkerInstance) || equals(LineMarkerPercentInstance) || equals(LineMarkerStackedInstance))
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(99)]
		public virtual bool isSimpleLine()
		{
			// Simple means neither stacked nor percent, so LINE and LINE_MARKER both qualify
			// whatever their marker setting.
			return equals(LineInstance) || equals(LineMarkerInstance);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 130, 66, 106 })]
		private LineStyle(string name)
			: base(name)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 121, 98, 104, 110, 110, 110, 110 })]
		public override List getAllowedDatasets(Chart2 chart)
		{
			// Returns a new list on each call, with the four dataset kinds bound to the given
			// chart; this is the same set the area and polar styles offer.
			ArrayList arrayList = new ArrayList(4);
			arrayList.add(new ForAllRecordsDataset(chart));
			arrayList.add(new ForEachRecordDataset(chart));
			arrayList.add(new OneGroupDataset(chart));
			arrayList.add(new TwoGroupsDataset(chart));
			return arrayList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(108)]
		public virtual bool isStackedLine()
		{
			// The stacked styles are LINE_STACKED and LINE_MARKER_STACKED.
			return equals(LineStackedInstance) || equals(LineMarkerStackedInstance);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.ObjectStreamException" })]
		[LineNumberTable(new byte[] { 159, 108, 162, 99, 110, 108, 110, 105, 110, 105,
			110, 105, 110, 105, 110, 135 })]
		private object readResolve()
		{
			// Checks the six shared instances in turn and returns the one equal to this
			// deserialized object, so code that compares against the constants by reference keeps
			// working.
			LineStyle result = null;
			if (equals(LineInstance))
			{
				result = LineInstance;
			}
			else if (equals(LineMarkerInstance))
			{
				result = LineMarkerInstance;
			}
			else if (equals(LineMarkerPercentInstance))
			{
				result = LineMarkerPercentInstance;
			}
			else if (equals(LineMarkerStackedInstance))
			{
				result = LineMarkerStackedInstance;
			}
			else if (equals(LinePercentInstance))
			{
				result = LinePercentInstance;
			}
			else if (equals(LineStackedInstance))
			{
				result = LineStackedInstance;
			}
			return result;
		}

		[LineNumberTable(new byte[] { 159, 135, 162, 144, 144, 144, 144, 144 })]
		static LineStyle()
		{
			LineInstance = new LineStyle("LineStyle.LINE");
			LineStackedInstance = new LineStyle("LineStyle.LINE_STACKED");
			LinePercentInstance = new LineStyle("LineStyle.LINE_PERCENT");
			LineMarkerInstance = new LineStyle("LineStyle.LINE_MARKER");
			LineMarkerStackedInstance = new LineStyle("LineStyle.LINE_MARKER_STACKED");
			LineMarkerPercentInstance = new LineStyle("LineStyle.LINE_MARKER_PERCENT");
		}

		[HideFromJava]
		protected LineStyle(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		[HideFromJava]
		[SecurityCritical]
		object IObjectReference.GetRealObject(StreamingContext context)
		{
			Type type = GetType();
			// Only exact LineStyle objects are replaced through readResolve; subclass objects are
			// kept as deserialized.
			if (type != typeof(LineStyle))
				return this;
			return readResolve();
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static LineStyle LINE
		{
			[HideFromJava]
			get { return LineInstance; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static LineStyle LINE_STACKED
		{
			[HideFromJava]
			get { return LineStackedInstance; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static LineStyle LINE_PERCENT
		{
			[HideFromJava]
			get { return LinePercentInstance; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static LineStyle LINE_MARKER
		{
			[HideFromJava]
			get { return LineMarkerInstance; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static LineStyle LINE_MARKER_STACKED
		{
			[HideFromJava]
			get { return LineMarkerStackedInstance; }
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static LineStyle LINE_MARKER_PERCENT
		{
			[HideFromJava]
			get { return LineMarkerPercentInstance; }
		}
	}
}
