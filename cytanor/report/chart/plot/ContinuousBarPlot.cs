/*
 * Holds the settings of a bar plot whose category axis is continuous and whose data axis is a
 * ContinuousNumberAxis. The current style decides which axis type setCategoryAxis accepts.
 * setStyle copies the current category axis settings onto the new style's default axis before
 * installing that axis, and it assigns the style first so the check runs against the new style.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.jfree.chart.plot;
using cytanor.report.chart;
using cytanor.report.chart.axis;
using cytanor.report.chart.dataset;
using ikvm.@internal;
using org.w3c.dom;

namespace cytanor.report.chart.plot
{
	
	[Serializable]
	public class ContinuousBarPlot : StandardPlot
	{
		private static readonly ContinuousBarStyle defaultBarStyle;
		
		private ContinuousBarStyle style;
		
		public static void TouchStatics()
		{
		}
		
		public static ContinuousBarStyle DEFAULT_BAR_STYLE
		{
			get
			{
				return defaultBarStyle;
			}
		}
		
		public override ChartStyle getStyle()
		{
			return style;
		}
		
		public ContinuousBarPlot(ContinuousBarStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			this.style = style;
			// The base setter is called directly, so the style check in setCategoryAxis is skipped
			// for the style's own default axis.
			base.setCategoryAxis((BaseAxis)style.getDefaultAxis());
			base.setDataAxis(new ContinuousNumberAxis());
		}
		
		public virtual void setCategoryAxis(ChartAxis categoryAxis)
		{
			// A date bar style accepts only ContinuousDateAxis and a number bar style only
			// ContinuousNumberAxis; any other style skips the check, and a rejected axis throws
			// before anything changes.
			if (getStyle().equals(ContinuousBarStyle.BarDateInstance))
			{
				if (!(categoryAxis is ContinuousDateAxis))
				{
					string text = "This chart type supports only ContinuousDateAxis";
					throw new java.lang.IllegalArgumentException(text);
				}
			}
			else if (getStyle().equals(ContinuousBarStyle.BarNumberInstance) && !(categoryAxis is ContinuousNumberAxis))
			{
				string text2 = "This chart type supports only ContinuousNumberAxis";
				throw new java.lang.IllegalArgumentException(text2);
			}
			// Automatic scale is switched on for every number axis passed in, whatever the style.
			if (categoryAxis is ContinuousNumberAxis)
			{
				((ContinuousNumberAxis)categoryAxis).setAutomaticScale(true);
			}
			base.setCategoryAxis((BaseAxis)categoryAxis);
		}
		
		public ContinuousBarPlot() : this(defaultBarStyle)
		{
		}
		
		public virtual void setDataAxis(ContinuousNumberAxis dataAxis)
		{
			base.setDataAxis(dataAxis);
		}
		
		public virtual void setStyle(ContinuousBarStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			// Runs only when the style really changes; the old axis settings are copied onto the
			// new default axis so they survive the switch.
			if (!getStyle().equals(style))
			{
				ChartAxis abstractAxis = style.getDefaultAxis();
				getCategoryAxis().copyTo((BaseAxis)abstractAxis);
				this.style = style;
				setCategoryAxis(abstractAxis);
			}
			// The style is assigned before setCategoryAxis, so the axis is checked against the
			// new style.
			this.style = style;
		}
		
		public override void readProperties(org.w3c.dom.Element element, Chart2 chart)
		{
			base.readProperties(element, chart);
		}
		
		static ContinuousBarPlot()
		{
			StandardPlot.InitializeDefaults4();
			defaultBarStyle = ContinuousBarStyle.BarNumberInstance;
		}
		
		protected ContinuousBarPlot(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
