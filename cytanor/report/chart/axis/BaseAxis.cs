/*
 * Holds the settings shared by chart axes (title, tick label font, color and format, gridline and
 * axis line colors, gridline visibility, order and position) and moves them to and from XML.
 * saveProperties writes an element named by the caller's axisType, filled first by
 * BuildProperties, which emits only values that differ from the static defaults, and then by the
 * SaveAdditionalProperties hook. readProperties walks the child elements of such an element and
 * applies each recognised one through the same setters, so the null and -1 checks also apply to
 * parsed input. copyTo pushes settings onto another axis through its setters, and
 * getReferencedObjects gathers the title formula and any marker references.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.lib.util;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.io;
using java.lang;
using java.util;
using org.w3c.dom;

namespace cytanor.report.chart.axis
{
	/// <summary>
	/// Subclasses extend saving and loading through the virtual BuildProperties,
	/// SaveAdditionalProperties and readProperties members. The static defaults below are what
	/// BuildProperties compares against to decide which elements it can leave out.
	/// </summary>
	[Implements(new string[]
	{
		"java.io.Serializable"
	})]
	[Serializable]
	[SourceFile("SourceFile")]
	public class BaseAxis : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		// The constructor starts tick labels at 0, and BuildProperties tests against the literal 0
		// rather than this constant, so the two must stay equal.
		public const int DEFAULT_TICK_LABEL_COLOR = 0;

		internal static Font DefaultTickLabelFont;

		// Colors are kept as int values produced by ColorUtils.toCcColor, not as java.awt.Color
		// objects.
		internal static int DefaultGridlineColor;

		internal static int DefaultAxisLineColor;

		internal static ChartTitle DefaultTitle;

		public const string TOKEN_CATEGORY_AXIS = "CategoryAxis";

		public const string TOKEN_SERIES_AXIS = "SeriesAxis";

		public const string TOKEN_DATA_AXIS = "DataAxis";

		private ChartTitle title;

		private Font tickLabelFont;

		private int tickLabelColor;

		// May be null, in which case BuildProperties writes no Format element.
		private cytanor.report.chart.format.ChartFormat tickLabelFormat;

		private bool gridlinesVisible;

		private int gridlineColor;

		private int axisLineColor;

		private bool inverseOrder;

		// The constructor sets this and setAxisPosition rejects null, so saveProperties can call
		// ToAttributeString on it.
		private AxisPosition axisPosition;

		[LineNumberTable(new byte[]
		{
			159,
			130,
			66,
			179,
			176,
			191,
			0
		})]
		static BaseAxis()
		{
			// These values are both the starting state of every new axis and the reference
			// BuildProperties compares with, so changing one changes what gets omitted from saved
			// XML.
			BaseAxis.DefaultTickLabelFont = new Font("SansSerif", Font.PLAIN, 12);
			BaseAxis.DefaultGridlineColor = ColorUtils.toCcColor(Color.lightGray);
			BaseAxis.DefaultAxisLineColor = ColorUtils.toCcColor(new Color(221, 221, 221));
			BaseAxis.DefaultTitle = new ChartTitle(new Font("SansSerif", Font.BOLD, 14), 0);
		}

		// The body is empty, so its only effect is that a call runs the static constructor if it
		// has not run yet.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeDefaults()
		{
		}

		public static Font DEFAULT_TICK_LABEL_FONT
		{
			[HideFromJava]
			get
			{
				return BaseAxis.DefaultTickLabelFont;
			}
		}

		public static int DEFAULT_GRIDLINE_COLOR
		{
			[HideFromJava]
			get
			{
				return BaseAxis.DefaultGridlineColor;
			}
		}

		public static int DEFAULT_AXIS_LINE_COLOR
		{
			[HideFromJava]
			get
			{
				return BaseAxis.DefaultAxisLineColor;
			}
		}

		// Returns the shared static instance; changing it changes the default for every later
		// clone and isEqualToDefault comparison.
		public static ChartTitle DEFAULT_TITLE
		{
			[HideFromJava]
			get
			{
				return BaseAxis.DefaultTitle;
			}
		}

		[LineNumberTable(213)]
		public virtual ChartTitle getTitle()
		{
			return this.title;
		}

		[LineNumberTable(238)]
		public virtual Font getTickLabelFont()
		{
			return this.tickLabelFont;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			92,
			66,
			101,
			145,
			104
		})]
		public virtual void setAxisLineColor(int axisLineColor)
		{
			// Only -1 is rejected; every other int, 0 and other negatives included, is stored as
			// is. setGridlineColor and setTickLabelColor use the same rule.
			if (axisLineColor == -1)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateInvalidValueException("axisLineColor");
			}
			this.axisLineColor = axisLineColor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			57,
			98,
			100,
			145,
			104
		})]
		public virtual void setAxisPosition(AxisPosition position)
		{
			if (position == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("axis position");
			}
			this.axisPosition = position;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			104,
			98,
			101,
			145,
			104
		})]
		public virtual void setGridlineColor(int gridlineColor)
		{
			if (gridlineColor == -1)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateInvalidValueException("gridlineColor");
			}
			this.gridlineColor = gridlineColor;
		}

		[LineNumberTable(new byte[]
		{
			159,
			110,
			97,
			67,
			104
		})]
		public virtual void setGridlinesVisible(bool gridlinesVisible)
		{
			this.gridlinesVisible = gridlinesVisible;
		}

		[LineNumberTable(new byte[]
		{
			159,
			96,
			161,
			67,
			104
		})]
		public virtual void setInverseOrder(bool inverseOrder)
		{
			this.inverseOrder = inverseOrder;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			74,
			130,
			101,
			145,
			104
		})]
		public virtual void setTickLabelColor(int tickLabelColor)
		{
			if (tickLabelColor == -1)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateInvalidValueException("tickLabelColor");
			}
			this.tickLabelColor = tickLabelColor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			80,
			66,
			100,
			145,
			104
		})]
		public virtual void setTickLabelFont(Font tickLabelFont)
		{
			// Rejecting null keeps the equals call on the tick label font in BuildProperties from
			// failing.
			if (tickLabelFont == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("tickLabelFont");
			}
			this.tickLabelFont = tickLabelFont;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			86,
			98,
			100,
			145,
			104
		})]
		public virtual void setTitle(ChartTitle title)
		{
			if (title == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("title");
			}
			this.title = title;
		}

		[LineNumberTable(new byte[]
		{
			159,
			67,
			130,
			104
		})]
		public virtual void setTickLabelFormat(cytanor.report.chart.format.ChartFormat tickLabelFormat)
		{
			// Unlike the other setters this takes null, which means no Format element is saved.
			this.tickLabelFormat = tickLabelFormat;
		}

		[LineNumberTable(167)]
		public virtual int getAxisLineColor()
		{
			return this.axisLineColor;
		}

		[LineNumberTable(325)]
		public virtual AxisPosition getAxisPosition()
		{
			return this.axisPosition;
		}

		[LineNumberTable(140)]
		public virtual int getGridlineColor()
		{
			return this.gridlineColor;
		}

		[LineNumberTable(262)]
		public virtual int getTickLabelColor()
		{
			return this.tickLabelColor;
		}

		[LineNumberTable(119)]
		public virtual bool isGridlinesVisible()
		{
			return this.gridlinesVisible;
		}

		[LineNumberTable(177)]
		public virtual bool isInverseOrder()
		{
			return this.inverseOrder;
		}

		[LineNumberTable(288)]
		public virtual cytanor.report.chart.format.ChartFormat getTickLabelFormat()
		{
			return this.tickLabelFormat;
		}

		[LineNumberTable(425)]
		protected internal virtual void SaveAdditionalProperties(PrintWriter pw, int i)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			44,
			98,
			103,
			120,
			110,
			152,
			110,
			152,
			115,
			147,
			105,
			142,
			123,
			148,
			105,
			152
		})]
		protected internal virtual java.lang.StringBuilder BuildProperties(int i)
		{
			// Each element is indented for depth i. For an axis left at its constructor values the
			// result holds only the GridlinesVisible element, since that one is written whatever
			// its value.
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			ChartXmlWriter.WriteValueElement(stringBuilder, i, "GridlinesVisible", java.lang.String.valueOf(this.isGridlinesVisible()));
			if (this.getGridlineColor() != BaseAxis.DEFAULT_GRIDLINE_COLOR)
			{
				ChartXmlWriter.WriteValueElement(stringBuilder, i, "GridlineColor", java.lang.String.valueOf(this.getGridlineColor()));
			}
			if (this.getAxisLineColor() != BaseAxis.DEFAULT_AXIS_LINE_COLOR)
			{
				ChartXmlWriter.WriteValueElement(stringBuilder, i, "AxisLineColor", java.lang.String.valueOf(this.getAxisLineColor()));
			}
			// The title is written as an AxisTitle element only when isEqualToDefault reports a
			// difference from DEFAULT_TITLE.
			if (!this.title.isEqualToDefault(BaseAxis.DEFAULT_TITLE))
			{
				this.title.saveProperties(stringBuilder, "AxisTitle", i);
			}
			if (this.getTickLabelFormat() != null)
			{
				this.getTickLabelFormat().saveProperties(stringBuilder, i);
			}
			// Font and color share one Label element, so a change to either writes both; a default
			// font with color 0 writes none.
			if (!this.getTickLabelFont().equals(BaseAxis.DEFAULT_TICK_LABEL_FONT) || this.getTickLabelColor() != 0)
			{
				ChartXmlWriter.WriteLabelElement(stringBuilder, i, this.getTickLabelFont(), this.getTickLabelColor());
			}
			// Only true is written; on load a missing InverseOrder element leaves the false set by
			// the constructor.
			if (this.isInverseOrder())
			{
				ChartXmlWriter.WriteValueElement(stringBuilder, i, "InverseOrder", java.lang.String.valueOf(this.isInverseOrder()));
			}
			return stringBuilder;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			117,
			66,
			105,
			108,
			113,
			104,
			140,
			104,
			108,
			108,
			104
		})]
		public BaseAxis()
		{
			// Values here match the static defaults, so a fresh axis saves with almost no child
			// elements.
			this.axisPosition = AxisPosition.OnMinValue;
			// The axis gets DEFAULT_TITLE.clone() rather than the shared static instance, because
			// readProperties changes the axis's title in place.
			this.title = BaseAxis.DEFAULT_TITLE.clone();
			this.tickLabelColor = 0;
			this.tickLabelFont = BaseAxis.DEFAULT_TICK_LABEL_FONT;
			this.gridlinesVisible = true;
			this.gridlineColor = BaseAxis.DEFAULT_GRIDLINE_COLOR;
			this.axisLineColor = BaseAxis.DEFAULT_AXIS_LINE_COLOR;
			this.inverseOrder = false;
		}

		[HideFromJava]
		protected BaseAxis(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Restores the fields through the IKVM serialization helper instead of running the
			// default constructor's assignments.
			ikvm.@internal.Serialization.readObject(this, info);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			54,
			98,
			109,
			109,
			109,
			109,
			109,
			109,
			109,
			111
		})]
		public virtual void copyTo(BaseAxis that)
		{
			// Values go through the target's setters, so their checks apply. setTitle stores the
			// reference it gets, so both axes then hold the same ChartTitle instance and a later
			// change to that title shows on both.
			that.setAxisLineColor(this.getAxisLineColor());
			that.setGridlineColor(this.getGridlineColor());
			that.setGridlinesVisible(this.isGridlinesVisible());
			that.setInverseOrder(this.isInverseOrder());
			that.setAxisPosition(this.getAxisPosition());
			that.setTickLabelColor(this.getTickLabelColor());
			that.setTickLabelFont(this.getTickLabelFont());
			that.setTitle(this.getTitle());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			49,
			98,
			104,
			134,
			137,
			117,
			106,
			141,
			105,
			109
		})]
		public virtual void saveProperties(PrintWriter @out, int depth, string axisType)
		{
			// The body is built at depth + 1 before any output, so child elements come out
			// indented one level deeper than the axis tag.
			string indent = BaseUtils.getIndent(depth);
			depth++;
			java.lang.StringBuilder stringBuilder = this.BuildProperties(depth);
			// The opening tag carries the axis position as its attribute; the same helper writes
			// the closing tag when called with null and true below.
			ChartXmlWriter.WriteTagToWriter(@out, indent, axisType, this.getAxisPosition().ToAttributeString(), false);
			if (stringBuilder.length() > 0)
			{
				@out.print(stringBuilder.toString());
			}
			// Subclass output lands after the base properties and before the closing tag, so it
			// stays inside the axis element.
			this.SaveAdditionalProperties(@out, depth);
			ChartXmlWriter.WriteTagToWriter(@out, indent, axisType, null, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			34,
			162,
			104,
			100,
			136,
			104,
			143,
			114,
			110,
			115,
			110,
			110,
			216,
			115,
			119,
			115,
			105,
			166,
			115,
			119,
			115,
			105,
			198,
			115,
			110,
			166,
			115,
			109,
			108,
			242,
			69,
			118,
			105,
			139,
			121,
			190,
			105,
			114,
			108,
			116,
			111,
			101,
			203,
			116,
			111,
			105,
			227,
			52,
			236,
			79,
			163,
			115,
			110,
			107,
			245,
			159,
			187,
			234,
			160,
			75
		})]
		public virtual void readProperties(org.w3c.dom.Element element, Chart2 chart)
		{
			// FromElement may return null, and then the current position is kept.
			AxisPosition axisPosition = AxisPosition.FromElement(element);
			if (axisPosition != null)
			{
				this.setAxisPosition(axisPosition);
			}
			NodeList childNodes = element.getChildNodes();
			int i = 0;
			while (i < childNodes.getLength())
			{
				// Text, comment and other non-element nodes are skipped, and elements with names
				// not matched below are ignored.
				if (childNodes.item(i) is org.w3c.dom.Element)
				{
					org.w3c.dom.Element element2 = (org.w3c.dom.Element)childNodes.item(i);
					if (java.lang.String.instancehelper_equals(element2.getNodeName(), "GridlinesVisible"))
					{
						string attribute = element2.getAttribute("value");
						if (java.lang.String.instancehelper_length(attribute) > 0)
						{
							// Boolean.valueOf yields true only for "true" in any letter case, so
							// any other non-empty text sets false; an empty value leaves the
							// setting unchanged.
							this.setGridlinesVisible(java.lang.Boolean.valueOf(attribute).booleanValue());
						}
					}
					else if (java.lang.String.instancehelper_equals(element2.getNodeName(), "GridlineColor"))
					{
						if (java.lang.String.instancehelper_length(element2.getAttribute("value")) > 0)
						{
							// Integer.parseInt throws NumberFormatException on non-numeric text,
							// and a value of "-1" parses but is then rejected by setGridlineColor.
							int num = Integer.parseInt(element2.getAttribute("value"));
							this.setGridlineColor(num);
						}
					}
					else if (java.lang.String.instancehelper_equals(element2.getNodeName(), "AxisLineColor"))
					{
						if (java.lang.String.instancehelper_length(element2.getAttribute("value")) > 0)
						{
							int num2 = Integer.parseInt(element2.getAttribute("value"));
							this.setAxisLineColor(num2);
						}
					}
					else if (java.lang.String.instancehelper_equals(element2.getNodeName(), "AxisTitle"))
					{
						// The existing title is updated in place rather than replaced.
						this.title.readProperties(element2, chart);
					}
					else if (java.lang.String.instancehelper_equals(element2.getNodeName(), "Format"))
					{
						// The format is replaced even when ParseFormat returns null, which clears
						// any format set earlier.
						this.tickLabelFormat = cytanor.report.ChartXmlReader.ParseFormat(element2);
						if (this.tickLabelFormat != null)
						{
							this.tickLabelFormat.readProperties(element2);
						}
					}
					else if (java.lang.String.instancehelper_equals(element2.getNodeName(), "Label"))
					{
						NodeList childNodes2 = element2.getChildNodes();
						// Two layouts are accepted: child nodes, where only the first child's
						// children are read, or font and color attributes on the Label element
						// itself.
						if (childNodes2.getLength() > 0)
						{
							// Color is set before font, so a rejected font leaves the new color
							// already applied.
							this.setTickLabelColor(cytanor.report.ChartXmlReader.ParseFontColor(childNodes2.item(0).getChildNodes()));
							this.setTickLabelFont(cytanor.report.ChartXmlReader.ParseFont(childNodes2.item(0).getChildNodes()));
						}
						else
						{
							NamedNodeMap attributes = element2.getAttributes();
							int j = 0;
							while (j < attributes.getLength())
							{
								Node node = attributes.item(j);
								if (java.lang.String.instancehelper_equals(node.getNodeName(), "font"))
								{
									Font font = cytanor.report.chart.ChartXmlWriter.ParseFont(node.getNodeValue());
									if (font != null)
									{
										this.setTickLabelFont(font);
									}
								}
								else if (java.lang.String.instancehelper_equals(node.getNodeName(), "color"))
								{
									// An empty color attribute makes Integer.parseInt throw, since
									// this branch has no length check.
									int num3 = Integer.parseInt(node.getNodeValue());
									this.setTickLabelColor(num3);
								}
								j++;
							}
						}
					}
					else if (java.lang.String.instancehelper_equals(element2.getNodeName(), "InverseOrder"))
					{
						string attribute2 = element2.getAttribute("value");
						if (java.lang.String.instancehelper_length(attribute2) > 0)
						{
							this.setInverseOrder(java.lang.Boolean.valueOf(attribute2).booleanValue());
						}
					}
				}
				i++;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			11,
			66,
			104,
			118,
			179,
			105,
			156
		})]
		public virtual List getReferencedObjects()
		{
			// Capacity 3 is only an initial size; the list grows if the markers add more
			// references.
			ArrayList arrayList = new ArrayList(3);
			if (this.title != null && this.title.getTitleFormula() != null)
			{
				arrayList.add(this.title.getTitleFormula());
			}
			// Marker references are added only for subclasses that implement IAxisMarkers.
			if (this is IAxisMarkers)
			{
				arrayList.addAll(AbstractMarker.getMarkerReferencesIfExist(new IAxisMarkers[]
				{
					(IAxisMarkers)this
				}));
			}
			return arrayList;
		}

		[System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Writes the fields through the IKVM serialization helper; the protected constructor
			// above reads them back.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		// Forwards to the protected virtual method so subclasses can override what is serialized.
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			this.GetObjectData(info, context);
		}
	}
}
