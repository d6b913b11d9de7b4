/*
 * Holds the settings of a bar chart plot: a bar style, a bar margin, a bar width, an item label
 * alignment and a show-total flag, over a group category axis and a continuous numeric data axis.
 * The constructor starts the four bar settings at the same values that BuildPropertyText treats as
 * defaults. Only changed settings are therefore written as XML value elements. readProperties
 * restores them by element name and keeps the constructor value for anything absent.
 * CreateLabelGenerator picks the item label generator from the current style.
 */
using cytanor.jfree.chart.labels;
using cytanor.report.chart.axis;
using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using StreamingContext = System.Runtime.Serialization.StreamingContext;

namespace cytanor.report.chart.plot
{
	[System.Serializable]
	public partial class BarPlot : StandardPlot
	{
		/// <summary>The default bar margin: the chart library's default item margin (20 %).</summary>
		public const double DEFAULT_BAR_MARGIN_PERCENT = 0.2;
		/// <summary>
		/// Current style, returned by getStyle; both the constructor and setStyle throw on null, so
		/// it is set whenever a plot exists.
		/// </summary>
		private BarStyle amp;
		private int amq;
		private bool amr;
		private double ams;
		private double amt;
		private static BarStyle defaultStyle;

		public static BarStyle DEFAULT_STYLE => defaultStyle;

		public virtual void setBarMarginPercent(double barMarginPercent)
		{
			ams = barMarginPercent;
		}

		public override ChartStyle getStyle()
		{
			return amp;
		}

		public BarPlot(BarStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			amp = style;
			// Calling through base makes these calls non-virtual, so no subclass override of the
			// axis setters runs while the object is still being constructed.
			base.setCategoryAxis(new GroupAxis());
			base.setDataAxis(new ContinuousNumberAxis());
			// These starting values match what BuildPropertyText compares against, so a new plot
			// writes none of the four bar settings; the 1f literal widens to 1.0.
			amq = 0;
			amr = false;
			ams = DEFAULT_BAR_MARGIN_PERCENT;
			amt = 1f;
		}

		public virtual double getBarMarginPercent()
		{
			return ams;
		}

		public virtual double getBarWidth()
		{
			return amt;
		}

		public virtual int getItemLabelAlignment()
		{
			return amq;
		}

		public virtual bool isShowTotal()
		{
			return amr;
		}

		public virtual void setBarWidth(double barWidth)
		{
			amt = barWidth;
		}

		public virtual void setItemLabelAlignment(int itemLabelAlignment)
		{
			// The value is stored only after ChartUtil.CheckItemLabelAlignment returns.
			ChartUtil.CheckItemLabelAlignment(itemLabelAlignment);
			amq = itemLabelAlignment;
		}

		public virtual void setShowTotal(bool showTotal)
		{
			amr = showTotal;
		}

		/// <summary>
		/// Uses the static default style, which the static constructor has assigned before any
		/// instance can be created.
		/// </summary>
		public BarPlot()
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

		public virtual void setStyle(BarStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			amp = style;
		}

		internal virtual CategoryItemLabelGenerator CreateLabelGenerator(java.util.Locale locale)
		{
			// getStyle here returns the BarStyle field, so the cast matches what the constructor
			// and setStyle store.
			BarStyle style = (BarStyle)getStyle();
			// Simple bars get the plain generator; other styles also pass whether the style is a
			// percent bar and whether cumulative values are shown.
			if (style.isSimpleBar())
			{
				return ChartUtil.CreateItemLabelGenerator(this, locale);
			}
			return ChartUtil.CreateItemLabelGenerator(this, style.isPercentBar(), isShowCumulativeValues(), locale);
		}

		protected internal override java.lang.StringBuilder BuildPropertyText(int indent)
		{
			java.lang.StringBuilder stringBuilder = base.BuildPropertyText(indent);
			// Each setting is written only when it differs from its constructor value; for
			// example, a margin of 0.2 is omitted, while 0.35 becomes a BarMarginPercent element
			// with the text 0.35 from String.valueOf.
			if (getBarMarginPercent() != DEFAULT_BAR_MARGIN_PERCENT)
			{
				ChartXmlWriter.WriteValueElement(stringBuilder, indent, "BarMarginPercent", java.lang.String.valueOf(getBarMarginPercent()));
			}
			if (getBarWidth() != 1f)
			{
				ChartXmlWriter.WriteValueElement(stringBuilder, indent, "BarWidth", java.lang.String.valueOf(getBarWidth()));
			}
			if (getItemLabelAlignment() != 0)
			{
				ChartXmlWriter.WriteValueElement(stringBuilder, indent, "ItemLabelAlignment", java.lang.String.valueOf(getItemLabelAlignment()));
			}
			if (isShowTotal())
			{
				ChartXmlWriter.WriteValueElement(stringBuilder, indent, "ShowTotal", java.lang.String.valueOf(isShowTotal()));
			}
			return stringBuilder;
		}

		public override void readProperties(org.w3c.dom.Element element, cytanor.report.Chart2 chart)
		{
			base.readProperties(element, chart);
			org.w3c.dom.NodeList childNodes = element.getChildNodes();
			for (int i = 0; i < childNodes.getLength(); i++)
			{
				if (childNodes.item(i) is org.w3c.dom.Element)
				{
					org.w3c.dom.Element child = (org.w3c.dom.Element)childNodes.item(i);
					string nodeName = child.getNodeName();
					if ("BarMarginPercent".Equals(nodeName))
					{
						// getAttribute yields an empty string when the attribute is absent, so
						// such elements leave the current value; negative numbers are skipped, and
						// text that is not a number makes parseDouble throw.
						string str = child.getAttribute("value");
						if (str.Length > 0)
						{
							double val = java.lang.Double.parseDouble(str);
							if (val >= 0f)
							{
								setBarMarginPercent(val);
							}
						}
					}
					else if ("BarWidth".Equals(nodeName))
					{
						string str2 = child.getAttribute("value");
						if (str2.Length > 0)
						{
							double val2 = java.lang.Double.parseDouble(str2);
							if (val2 >= 0f)
							{
								setBarWidth(val2);
							}
						}
					}
					else if ("ItemLabelAlignment".Equals(nodeName))
					{
						string str3 = child.getAttribute("value");
						if (str3.Length > 0)
						{
							int num = java.lang.Integer.parseInt(str3);
							// Only 0, 1 and 2 are applied; any other number is skipped here and
							// never reaches the check in setItemLabelAlignment.
							switch (num)
							{
							case 0:
							case 2:
							case 1:
								setItemLabelAlignment(num);
								break;
							}
						}
					}
					else if ("ShowTotal".Equals(nodeName))
					{
						string str4 = child.getAttribute("value");
						if (str4.Length > 0)
						{
							// Boolean.valueOf is true only for "true" ignoring case, so any other
							// non-empty text sets the flag to false.
							setShowTotal(java.lang.Boolean.valueOf(str4).booleanValue());
						}
					}
				}
			}
		}

		static BarPlot()
		{
			// Base plot defaults are initialized before the default style is assigned.
			StandardPlot.InitializeDefaults4();
			defaultStyle = BarStyle.Bar2D;
		}

		/// <summary>
		/// Calling this empty method triggers the static constructor if it has not run yet.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void EnsureStaticInit()
		{
		}

		[IKVM.Attributes.HideFromJava]
		protected BarPlot(SerializationInfo objInfo, StreamingContext context)
			: base(objInfo, context)
		{
		}
	}
}
