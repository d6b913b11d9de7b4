/*
 * Configures a standard plot for area charts. Construction stores an area style, installs a
 * GroupAxis as the category axis and a ContinuousNumberAxis as the data axis, and the item label
 * generator is built from that style's percent setting and the plot's cumulative-values flag. Both
 * the constructor and setStyle reject a null style, and the parameterless constructor falls back
 * to the static default.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.jfree.chart.labels;
using cytanor.report.chart.axis;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using org.w3c.dom;

namespace cytanor.report.chart.plot
{
	[Serializable]
	[SourceFile("SourceFile")]
	public partial class AreaPlot : StandardPlot
	{
		/// <summary>
		/// Current style, returned by getStyle; the constructor and setStyle only ever store a
		/// non-null value here.
		/// </summary>
		private AreaStyle amo;
		/// <summary>
		/// Assigned the stacked 2D area instance by the static constructor and read through
		/// DEFAULT_STYLE.
		/// </summary>
		private static AreaStyle defaultStyle;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static AreaStyle DEFAULT_STYLE
		{
			[HideFromJava]
			get
			{
				return defaultStyle;
			}
		}

		/// <summary>
		/// The empty body still makes the static constructor run, because calling a static member
		/// of a class with a static constructor triggers it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureInitialized()
		{
		}

		[LineNumberTable(77)]
		public override ChartStyle getStyle()
		{
			return amo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 117, 66, 109 })]
		internal virtual CategoryItemLabelGenerator CreateCategoryLabelGenerator(Locale locale)
		{
			// The cast holds because getStyle returns the stored AreaStyle. Both flags are read at
			// call time, so the generator follows any later setStyle or cumulative-values change.
			AreaStyle areaStyle = (AreaStyle)(object)getStyle();
			return ChartUtil.CreateItemLabelGenerator(this, areaStyle.isPercentArea(), isShowCumulativeValues(), locale);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 132, 98, 105, 100, 145, 104, 108, 110 })]
		public AreaPlot(AreaStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			this.amo = style;
			// New axis objects are created for each plot, so plots built here never share axes.
			base.setCategoryAxis(new GroupAxis());
			base.setDataAxis(new ContinuousNumberAxis());
		}

		/// <summary>
		/// Chains to the main constructor with the stacked 2D area default, so the same null check
		/// and axis setup apply.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 134, 66, 110 })]
		public AreaPlot()
			: this(DEFAULT_STYLE)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 128, 130, 106 })]
		public virtual void setCategoryAxis(GroupAxis categoryAxis)
		{
			// The typed parameter limits the category axis to GroupAxis at compile time; there is
			// no runtime check.
			base.setCategoryAxis(categoryAxis);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 125, 98, 106 })]
		public virtual void setDataAxis(ContinuousNumberAxis dataAxis)
		{
			base.setDataAxis(dataAxis);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 120, 66, 100, 145, 104 })]
		public virtual void setStyle(AreaStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			// Changing the style leaves the axes untouched, since every area style uses the same
			// axis types.
			this.amo = style;
		}

		/// <summary>
		/// Adds nothing to the base reading of the element.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 115, 98, 107 })]
		public override void readProperties(org.w3c.dom.Element element, Chart2 chart)
		{
			base.readProperties(element, chart);
		}

		[LineNumberTable(23)]
		static AreaPlot()
		{
			// Base defaults are initialized before the default style is assigned.
			StandardPlot.InitializeDefaults4();
			defaultStyle = AreaStyle.Area2DStackedInstance;
		}

		/// <summary>
		/// Only the base part is restored here; this constructor assigns no style.
		/// </summary>
		[HideFromJava]
		protected AreaPlot(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
