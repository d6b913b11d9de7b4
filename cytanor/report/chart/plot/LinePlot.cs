/*
 * Holds a line plot over a group category axis and a continuous numeric data axis, with a line
 * style that must not be null. CreateLabelGenerator picks the item label generator from the style.
 * The static constructor sets the style that the parameterless constructor uses.
 */
using cytanor.jfree.chart.labels;
using cytanor.report.chart.axis;
using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using StreamingContext = System.Runtime.Serialization.StreamingContext;

namespace cytanor.report.chart.plot
{
	[System.Serializable]
	public partial class LinePlot : AbstractLinePlot
	{
		private LineStyle amK;
		private static LineStyle defaultStyle;

		public static LineStyle DEFAULT_STYLE => defaultStyle;

		public override ChartStyle getStyle()
		{
			return amK;
		}

		public LinePlot(LineStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			amK = style;
			// Calling through base makes these calls non-virtual, so no subclass override runs
			// during construction.
			base.setCategoryAxis(new GroupAxis());
			base.setDataAxis(new ContinuousNumberAxis());
		}

		public LinePlot()
			: this(defaultStyle)
		{
		}

		public virtual void setCategoryAxis(GroupAxis categoryAxis)
		{
			base.setCategoryAxis(categoryAxis);
		}

		public virtual void setDataAxis(ContinuousNumberAxis dataAxis)
		{
			base.setDataAxis(dataAxis);
		}

		public virtual void setStyle(LineStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			amK = style;
		}

		internal virtual CategoryItemLabelGenerator CreateLabelGenerator(java.util.Locale locale)
		{
			// Simple lines get the plain generator; other styles also pass whether the style is a
			// percent line and whether cumulative values are shown.
			LineStyle style = (LineStyle)getStyle();
			if (style.isSimpleLine())
			{
				return ChartUtil.CreateItemLabelGenerator(this, locale);
			}
			return ChartUtil.CreateItemLabelGenerator(this, style.isPercentLine(), isShowCumulativeValues(), locale);
		}

		static LinePlot()
		{
			// Shared line plot statics are initialized before the default style is set.
			AbstractLinePlot.InitializeStatics();
			defaultStyle = LineStyle.LineInstance;
		}

		/// <summary>
		/// Calling this empty method triggers the static constructor if it has not run yet.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void EnsureStaticInit()
		{
		}

		[IKVM.Attributes.HideFromJava]
		protected LinePlot(SerializationInfo objInfo, StreamingContext context)
			: base(objInfo, context)
		{
		}
	}
}
