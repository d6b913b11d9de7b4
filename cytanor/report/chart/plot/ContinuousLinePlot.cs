/*
 * Holds a line plot whose category axis is continuous, with a continuous numeric data axis. The
 * style decides which category axis type is allowed. setCategoryAxis enforces that rule. When the
 * style changes, setStyle installs the new style's default axis after copying the current axis
 * settings onto it.
 */
using cytanor.report.chart.axis;
using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using StreamingContext = System.Runtime.Serialization.StreamingContext;

namespace cytanor.report.chart.plot
{
	[System.Serializable]
	public partial class ContinuousLinePlot : AbstractLinePlot
	{
		/// <summary>
		/// Current style; the constructor and setStyle reject null.
		/// </summary>
		private ContinuousLineStyle amB;
		private static ContinuousLineStyle defaultLineStyle;

		public static ContinuousLineStyle DEFAULT_LINE_STYLE => defaultLineStyle;

		public override ChartStyle getStyle()
		{
			return amB;
		}

		public ContinuousLinePlot(ContinuousLineStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			amB = style;
			// The style's default axis is installed through base, which skips the type check and
			// the automatic-scale step in setCategoryAxis.
			base.setCategoryAxis((BaseAxis)style.getDefaultAxis());
			base.setDataAxis(new ContinuousNumberAxis());
		}

		public virtual void setCategoryAxis(ChartAxis categoryAxis)
		{
			// LineDate demands a ContinuousDateAxis and LineNumber a ContinuousNumberAxis; any
			// other style accepts any axis that can be cast to BaseAxis.
			if (getStyle().equals(ContinuousLineStyle.LineDate))
			{
				if (!(categoryAxis is ContinuousDateAxis))
				{
					string message = "This chart type supports only ContinuousDateAxis";
					throw new java.lang.IllegalArgumentException(message);
				}
			}
			else
			{
				if (getStyle().equals(ContinuousLineStyle.LineNumber) && !(categoryAxis is ContinuousNumberAxis))
				{
					string message2 = "This chart type supports only ContinuousNumberAxis";
					throw new java.lang.IllegalArgumentException(message2);
				}
			}
			// A numeric category axis is switched to automatic scaling each time it is installed
			// here.
			if (categoryAxis is ContinuousNumberAxis)
			{
				((ContinuousNumberAxis)categoryAxis).setAutomaticScale(true);
			}
			base.setCategoryAxis((BaseAxis)categoryAxis);
		}

		public ContinuousLinePlot()
			: this(defaultLineStyle)
		{
		}

		public virtual void setDataAxis(ContinuousNumberAxis dataAxis)
		{
			base.setDataAxis(dataAxis);
		}

		public virtual void setStyle(ContinuousLineStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			// When the style changes, the current axis settings are copied onto the new style's
			// default axis before it is installed. The style field is assigned first, so
			// setCategoryAxis checks against the new style.
			if (!getStyle().equals(style))
			{
				ChartAxis defaultAxis = style.getDefaultAxis();
				getCategoryAxis().copyTo((BaseAxis)defaultAxis);
				amB = style;
				setCategoryAxis(defaultAxis);
			}
			// Also reached when the style is equal to the current one, where it only reassigns the
			// field.
			amB = style;
		}

		static ContinuousLinePlot()
		{
			// Shared line plot statics are initialized before the default style is set.
			AbstractLinePlot.InitializeStatics();
			defaultLineStyle = ContinuousLineStyle.LineNumber;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void EnsureStaticInit()
		{
		}

		[IKVM.Attributes.HideFromJava]
		protected ContinuousLinePlot(SerializationInfo objInfo, StreamingContext context)
			: base(objInfo, context)
		{
		}
	}
}
