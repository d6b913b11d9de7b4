/*
 * Holds a chart plot for continuous area charts, where the allowed category axis type depends on
 * the chosen area style. The style is kept in amz. The constructors and setStyle install that
 * style's default axis as the category axis, and setCategoryAxis rejects axes of the wrong kind
 * for the date and number styles. Property reading and serialization are passed on to
 * StandardPlot.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report.chart.axis;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using org.w3c.dom;

namespace cytanor.report.chart.plot
{
	[Serializable]
	[SourceFile("SourceFile")]
	public partial class ContinuousAreaPlot : StandardPlot
	{
		/// <summary>
		/// Current area style, returned by getStyle; setCategoryAxis reads it to decide which axis
		/// type is accepted.
		/// </summary>
		private ContinuousAreaStyle amz;
		private static ContinuousAreaStyle defaultStyle;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static ContinuousAreaStyle DEFAULT_AREA_STYLE
		{
			[HideFromJava]
			get
			{
				return defaultStyle;
			}
		}

		/// <summary>
		/// Calling this empty static method makes the runtime run the static constructor, so
		/// defaultStyle is set before use.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureInitialized()
		{
		}

		[LineNumberTable(94)]
		public override ChartStyle getStyle()
		{
			return amz;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 132, 130, 105, 100, 145, 104, 114, 110 })]
		public ContinuousAreaPlot(ContinuousAreaStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			this.amz = style;
			// Calls the base setter directly, so the style's default axis is stored without the
			// type check or automatic-scale switch of setCategoryAxis below.
			base.setCategoryAxis((BaseAxis)(object)style.getDefaultAxis());
			base.setDataAxis(new ContinuousNumberAxis());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 127, 130, 115, 105, 145, 115, 105, 177, 105, 141, 111 })]
		public virtual void setCategoryAxis(ChartAxis categoryAxis)
		{
			// With DateAreaStyle, passing a ContinuousNumberAxis throws; with NumberAreaStyle the
			// same axis is accepted. Any other style accepts any axis type.
			if (getStyle().equals(ContinuousAreaStyle.DateAreaStyle))
			{
				if (!(categoryAxis is ContinuousDateAxis))
				{
					string reason = "This chart type supports only ContinuousDateAxis";
					throw new IllegalArgumentException(reason);
				}
			}
			else if (getStyle().equals(ContinuousAreaStyle.NumberAreaStyle) && !(categoryAxis is ContinuousNumberAxis))
			{
				string reason2 = "This chart type supports only ContinuousNumberAxis";
				throw new IllegalArgumentException(reason2);
			}
			// Automatic scaling is switched on for every number axis that gets past the checks,
			// whatever the style.
			if (categoryAxis is ContinuousNumberAxis)
			{
				((ContinuousNumberAxis)(object)categoryAxis).setAutomaticScale(true);
			}
			base.setCategoryAxis((BaseAxis)(object)categoryAxis);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 134, 66, 110 })]
		public ContinuousAreaPlot()
			: this(DEFAULT_AREA_STYLE)
		{
		}

		[LineNumberTable(23)]
		static ContinuousAreaPlot()
		{
			StandardPlot.InitializeDefaults4();
			// The parameterless constructor passes this value on, so it must be set here before
			// any plot is built.
			defaultStyle = ContinuousAreaStyle.NumberAreaStyle;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 121, 130, 106 })]
		public virtual void setDataAxis(ContinuousNumberAxis dataAxis)
		{
			base.setDataAxis(dataAxis);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 116, 162, 100, 145, 111, 104, 114, 136, 104 })]
		public virtual void setStyle(ContinuousAreaStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			// On a real style change the old axis settings are copied onto the new style's default
			// axis, so that the axis type matches. The check runs against the current style, so the
			// new style must be stored before the axis swap.
			if (!getStyle().equals(style))
			{
				ChartAxis axis = style.getDefaultAxis();
				getCategoryAxis().copyTo((BaseAxis)(object)axis);
				this.amz = style;
				setCategoryAxis(axis);
			}
			// Also runs when the new style equals the current one, so the passed instance is
			// stored even though the axis is left unchanged.
			this.amz = style;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 112, 162, 107 })]
		public override void readProperties(org.w3c.dom.Element element, Chart2 chart)
		{
			base.readProperties(element, chart);
		}

		/// <summary>
		/// Sets no fields itself; all restored state comes from the base serialization constructor.
		/// </summary>
		[HideFromJava]
		protected ContinuousAreaPlot(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
