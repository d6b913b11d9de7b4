/*
 * Holds the two line-drawing settings that line-style plots share, whether points are joined by
 * lines and how values outside the scale are drawn, and carries both through the plot's XML
 * property text. BuildPropertyText appends both settings after the base properties, and
 * readProperties reads the same element names back. The two methods must therefore keep matching
 * element names and value formats.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using org.w3c.dom;

namespace cytanor.report.chart.plot
{
	[SourceFile("SourceFile")]
	[Serializable]
	public abstract class AbstractLinePlot : StandardPlot
	{
		/// <summary>
		/// False by default. It is written as "true" or "false" and read back with Boolean.valueOf,
		/// which yields true only for "true" in any letter case.
		/// </summary>
		private bool drawConnectedLines;

		/// <summary>
		/// Starts as DRAW_OUT_OF_SCALE and is never null after construction or a setter call,
		/// because setDrawOutOfScale rejects null.
		/// </summary>
		private DrawOutOfScale drawOutOfScale;

		public abstract override ChartStyle getStyle();

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected internal static void InitializeStatics()
		{
		}

		[LineNumberTable(new byte[] { 159, 123, 129, 67, 104 })]
		public virtual void setDrawConnectedLines(bool drawConnectedLines)
		{
			this.drawConnectedLines = drawConnectedLines;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 129, 162, 100, 145, 104 })]
		public virtual void setDrawOutOfScale(DrawOutOfScale drawOutOfScale)
		{
			if (drawOutOfScale == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("drawOutOfScale");
			}
			this.drawOutOfScale = drawOutOfScale;
		}

		[LineNumberTable(43)]
		public virtual DrawOutOfScale getDrawOutOfScale()
		{
			return drawOutOfScale;
		}

		[LineNumberTable(68)]
		public virtual bool isDrawConnectedLines()
		{
			return drawConnectedLines;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 130, 105, 108, 104 })]
		protected internal AbstractLinePlot()
		{
			drawOutOfScale = DrawOutOfScale.DrawOutOfScaleInstance;
			drawConnectedLines = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 119, 130, 105, 120, 120 })]
		protected internal override StringBuilder BuildPropertyText(int i)
		{
			// Base properties come first, and the two line settings follow at the same indent
			// level i. DrawOutOfScale is written as its full name, such as
			// "DrawOutOfScale.DRAW_ON_MAX".
			StringBuilder stringBuilder = base.BuildPropertyText(i);
			ChartXmlWriter.WriteValueElement(stringBuilder, i, "DrawConnectedLines", java.lang.String.valueOf(isDrawConnectedLines()));
			ChartXmlWriter.WriteValueElement(stringBuilder, i, "DrawOutOfScale", getDrawOutOfScale().toString());
			return stringBuilder;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 116, 98, 137, 104, 111, 114, 110, 115, 109,
			106, 210, 115, 105, 101, 233, 51, 234, 82 })]
		public override void readProperties(org.w3c.dom.Element element, Chart2 chart)
		{
			base.readProperties(element, chart);
			NodeList childNodes = element.getChildNodes();
			for (int i = 0; i < childNodes.getLength(); i++)
			{
				// Text, comment and other non-element children are skipped. A later element with
				// the same name overwrites an earlier one.
				if (!(childNodes.item(i) is org.w3c.dom.Element))
				{
					continue;
				}
				org.w3c.dom.Element element2 = (org.w3c.dom.Element)childNodes.item(i);
				if (java.lang.String.instancehelper_equals(element2.getNodeName(), "DrawConnectedLines"))
				{
					string attribute = element2.getAttribute("value");
					// An empty value attribute leaves the current setting unchanged; DOM also
					// returns an empty value for a missing attribute.
					if (java.lang.String.instancehelper_length(attribute) > 0)
					{
						setDrawConnectedLines(java.lang.Boolean.valueOf(attribute).booleanValue());
					}
				}
				if (!java.lang.String.instancehelper_equals(element2.getNodeName(), "DrawOutOfScale"))
				{
					continue;
				}
				// Null comes back for an empty or unknown name, so such an element keeps the
				// current setting rather than reaching the null check in setDrawOutOfScale.
				DrawOutOfScale drawOutOfScale = DrawOutOfScale.getDrawOutOfScale(element2);
				if (drawOutOfScale != null)
				{
					setDrawOutOfScale(drawOutOfScale);
				}
			}
		}

		[HideFromJava]
		static AbstractLinePlot()
		{
			StandardPlot.InitializeDefaults4();
		}

		[HideFromJava]
		protected AbstractLinePlot(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
