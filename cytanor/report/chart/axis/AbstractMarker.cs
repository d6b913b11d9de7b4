/*
 * Holds the outline settings (color, line style, line width) shared by chart axis markers and
 * moves them to and from chart XML. Writing goes through saveProperties, which wraps the text from
 * BuildPropertyText in a LineMarker or IntervalMarker tag. Reading goes through readProperties,
 * which parses an Outline child and passes each value through the checking setters. A static
 * helper gathers the value formulas of the line and interval markers held by any number of axes.
 */
using System;

namespace cytanor.report.chart.axis
{

	[Serializable]
	public abstract class AbstractMarker : java.lang.Object, java.io.Serializable.__Interface
	{
		public const int DEFAULT_COLOR = 255;

		public const int DEFAULT_LINE_STYLE = 1;

		public const int DEFAULT_LINE_WIDTH = 20;

		public const float DEFAULT_ALPHA = 1f;

		public const double DEFAULT_VALUE = 0d;

		private int color;

		private int lineStyle;

		private int lineWidth;

		/// <summary>
		/// Starts with the same values as DEFAULT_COLOR, DEFAULT_LINE_STYLE and DEFAULT_LINE_WIDTH,
		/// which BuildPropertyText treats as values not worth writing.
		/// </summary>
		protected internal AbstractMarker()
		{
			this.color = 255;
			this.lineStyle = 1;
			this.lineWidth = 20;
		}

		/// <summary>Restores the marker's fields through the Java serialization bridge.</summary>
		protected AbstractMarker(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		public virtual int getColor()
		{
			return this.color;
		}

		public virtual int getLineStyle()
		{
			return this.lineStyle;
		}

		public virtual int getLineWidth()
		{
			return this.lineWidth;
		}

		/// <summary>
		/// Walks every axis in order and every marker by index. It adds one formula per LineMarker
		/// and up to two per IntervalMarker, and skips null formulas, null axes and other marker
		/// types. A null or empty argument gives an empty list. For example, one axis holding a
		/// line marker with a formula and an interval marker with only a first formula yields a
		/// list of two.
		/// </summary>
		public static java.util.List getMarkerReferencesIfExist(params IAxisMarkers[] axis)
		{
			java.util.ArrayList array = new java.util.ArrayList();
			if (axis != null)
			{
				for (int i = 0; i < axis.Length; i++)
				{
					IAxisMarkers axisMarkers = axis[i];
					if (axisMarkers != null)
					{
						for (int j = 0; j < axisMarkers.getMarkersCount(); j++)
						{
							AbstractMarker marker = axisMarkers.getMarker(j);
							if (marker is LineMarker)
							{
								LineMarker lineMarker = (LineMarker)marker;
								if (lineMarker.getValueFormula() != null)
								{
									array.add(lineMarker.getValueFormula());
								}
							}
							else if (marker is IntervalMarker)
							{
								IntervalMarker intervalMarker = (IntervalMarker)marker;
								if (intervalMarker.getFirstValueFormula() != null)
								{
									array.add(intervalMarker.getFirstValueFormula());
								}
								if (intervalMarker.getSecondValueFormula() != null)
								{
									array.add(intervalMarker.getSecondValueFormula());
								}
							}
						}
					}
				}
			}
			return array;
		}

		protected internal virtual java.lang.StringBuilder BuildPropertyText(int depth)
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			// An Outline element is written only when at least one value differs from its default,
			// so a marker left at 255, 1 and 20 contributes no text.
			if (this.getColor() != 255 || this.getLineStyle() != 1 || this.getLineWidth() != 20)
			{
				ChartXmlWriter.WriteOutlineElement(stringBuilder, null, depth, this.getColor(), this.getLineStyle(), this.getLineWidth());
			}
			return stringBuilder;
		}

		public virtual void readProperties(org.w3c.dom.Element element, Chart2 chart)
		{
			org.w3c.dom.NodeList childNodes = element.getChildNodes();
			for (int i = 0; i < childNodes.getLength(); i++)
			{
				if (childNodes.item(i) is org.w3c.dom.Element)
				{
					org.w3c.dom.Element child = (org.w3c.dom.Element)childNodes.item(i);
					if (java.lang.String.instancehelper_equals(child.getNodeName(), "Outline"))
					{
						string colorText = child.getAttribute("color");
						// An empty attribute leaves the current value unchanged, and non-numeric
						// text makes parseInt throw. A color of -1 is skipped here because
						// setColor rejects it.
						if (java.lang.String.instancehelper_length(colorText) > 0)
						{
							int colorValue = java.lang.Integer.parseInt(colorText);
							if (colorValue != -1)
							{
								this.setColor(colorValue);
							}
						}
						string styleText = child.getAttribute("style");
						if (java.lang.String.instancehelper_length(styleText) > 0)
						{
							int style = java.lang.Integer.parseInt(styleText);
							// Only styles 0, 1, 3 and 4 are kept as read. Any other number falls
							// back to style 1 instead of reaching the setter's check.
							switch (style)
							{
								case 0:
								case 1:
								case 3:
								case 4:
								{
									this.setLineStyle(style);
									break;
								}
								default:
								{
									this.setLineStyle(1);
									break;
								}
							}
						}
						string widthText = child.getAttribute("width");
						if (java.lang.String.instancehelper_length(widthText) > 0)
						{
							int width = java.lang.Integer.parseInt(widthText);
							// Widths below 1 are replaced by 20 instead of being passed to
							// setLineWidth, which would throw.
							if (width >= 1)
							{
								this.setLineWidth(width);
							}
							else
							{
								this.setLineWidth(20);
							}
						}
					}
				}
			}
		}

		public virtual void setColor(int markerColor)
		{
			if (markerColor == -1)
			{
				throw ArgumentChecks.CreateInvalidValueException("markerColor");
			}
			this.color = markerColor;
		}

		public virtual void setLineStyle(int lineStyle)
		{
			ArgumentChecks.CheckLineStyle(lineStyle);
			this.lineStyle = lineStyle;
		}

		public virtual void setLineWidth(int lineWidth)
		{
			if (lineWidth < 1)
			{
				string str = "The parameter 'lineWidth' should be greater zero.";
				throw new java.lang.IllegalArgumentException(str);
			}
			this.lineWidth = lineWidth;
		}

		internal virtual void saveProperties(java.io.PrintWriter printWriter, int depth)
		{
			string indentation = BaseUtils.getIndent(depth);
			// Child elements go one level deeper than the marker tag itself.
			depth = depth + 1;
			java.lang.StringBuilder stringBuilder = this.BuildPropertyText(depth);
			string tagName;
			if (this is LineMarker)
			{
				tagName = "LineMarker";
			}
			else if (this is IntervalMarker)
			{
				tagName = "IntervalMarker";
			}
			else
			{
				// Subclasses other than LineMarker and IntervalMarker produce no output at all.
				return;
			}
			ChartXmlWriter.WriteTagToWriter(printWriter, indentation, tagName, null, false);
			if (stringBuilder.length() > 0)
			{
				printWriter.print(stringBuilder.toString());
			}
			ChartXmlWriter.WriteTagToWriter(printWriter, indentation, tagName, null, true);
		}
	}
}
