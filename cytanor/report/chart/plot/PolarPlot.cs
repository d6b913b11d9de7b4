/*
 * Configures a standard plot for polar charts. Construction stores a polar style and installs a
 * plain BaseAxis as the category axis and a DiscreteNumberAxis as the data axis. The style can
 * later be swapped without touching either axis. When a dataset is present, the chart's header
 * title is filled automatically from the dataset's first label.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report.chart.axis;
using cytanor.report.chart.dataset;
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
	public partial class PolarPlot : StandardPlot
	{
		/// <summary>
		/// Current style, returned by getStyle; the constructor and setStyle reject null, so it is
		/// set once the plot exists.
		/// </summary>
		private PolarStyle anf;
		/// <summary>
		/// Assigned the polar instance by the static constructor and exposed through DEFAULT_STYLE.
		/// </summary>
		private static PolarStyle defaultStyle;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static PolarStyle DEFAULT_STYLE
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

		[LineNumberTable(56)]
		public override ChartStyle getStyle()
		{
			return anf;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 132, 130, 105, 100, 145, 104, 108, 110 })]
		public PolarPlot(PolarStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			this.anf = style;
			// Base setters are used so no style-specific axis check runs during construction.
			base.setCategoryAxis(new BaseAxis());
			// A DiscreteNumberAxis is installed here, whereas the area plots install a
			// ContinuousNumberAxis as the data axis.
			base.setDataAxis(new DiscreteNumberAxis());
		}

		[LineNumberTable(23)]
		static PolarPlot()
		{
			StandardPlot.InitializeDefaults4();
			// Runs after the base defaults are initialized, so the polar default is in place
			// before any instance is built.
			defaultStyle = PolarStyle.PolarInstance;
		}

		/// <summary>
		/// Chains to the main constructor with the polar default, so the null check and axis setup
		/// are shared.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 134, 66, 110 })]
		public PolarPlot()
			: this(DEFAULT_STYLE)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 126, 162, 100, 145, 104 })]
		public virtual void setStyle(PolarStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			// Unlike ContinuousAreaPlot, changing the style here leaves the axes as they are.
			this.anf = style;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 123, 130, 105, 109, 181 })]
		public override void refreshAutoTitles(Chart2 chart)
		{
			// With no dataset nothing is called, so the header title stays as it was.
			if (getDataset() != null)
			{
				LabelProvider labelProvider = getDataset().getLabelProvider();
				// Label index 0 becomes the header's auto title; this override sets no axis or
				// footnote titles.
				cytanor.report.DChartUtilities.setAutoTitle(chart.getHeaderTitle(), labelProvider.getLabel(0));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 120, 130, 107 })]
		public override void readProperties(org.w3c.dom.Element element, Chart2 chart)
		{
			// Adds nothing to the base reading of the element.
			base.readProperties(element, chart);
		}

		/// <summary>
		/// Only the base part is restored here; this constructor assigns no style.
		/// </summary>
		[HideFromJava]
		protected PolarPlot(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
