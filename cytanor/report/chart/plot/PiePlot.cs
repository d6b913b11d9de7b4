using System.Runtime.CompilerServices;
using cytanor.jfree.chart.labels;
using cytanor.lib.list;
using cytanor.lib.util;
using cytanor.report.chart.dataset;
using cytanor.report.chart.format;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.text;
using java.util;
using org.w3c.dom;

namespace cytanor.report.chart.plot
{
	/// <summary>
	/// Customizable pie plot.<br>
	/// You can specify several parameters for pie plot.
	/// To create a Pie Plot, use the {cytanor.report.chart.plot.PiePlot#PiePlot(PieStyle)} constructor.
	/// @see cytanor.report.chart.dataset.PieDataset
	/// </summary>
	[System.Serializable]
	[SourceFile("SourceFile")]
	public class PiePlot : AbstractPlot
    {
		internal static PieStyle DefaultPieStyle;

		internal static int DefaultItemLabelBackColor;

		/// <summary>
		/// Default pie circle style
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static PieStyle DEFAULT_STYLE
		{
    		[HideFromJava] get
			{
				return PiePlot.DefaultPieStyle;
			}
		}

		/// <summary>
		/// Default rotation angle - 90 degrees
		/// </summary>
		public const double DEFAULT_ROTATION_ANGLE = 90d;

		/// <summary>
		/// Default pie section item label gap, occupied by section's height.<br>
		/// 0.05 is equal to 5% of section's height.
		/// </summary>
		public const double DEFAULT_ITEM_LABEL_GAP = 0.05;

		/// <summary>
		/// Default background color for item label - pale yellow color
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static int DEFAULT_ITEM_LABEL_BACKGROUND_COLOR
		{
    		[HideFromJava] get
			{
				return PiePlot.DefaultItemLabelBackColor;
			}
		}

		/// <summary>
		/// Default item label outline color.
		/// </summary>
		public const int DEFAULT_ITEM_LABEL_OUTLINE_COLOR = 0;

		/// <summary>
		/// Default item label outline style.
		/// </summary>
		public const int DEFAULT_ITEM_LABEL_OUTLINE_STYLE = 1;

		/// <summary>
		/// Default item label outline width.
		/// </summary>
		public const int DEFAULT_ITEM_LABEL_OUTLINE_WIDTH = 20;

		/// <summary>
		/// Default expand percent - 0.1 that is 10%.
		/// </summary>
		public const double DEFAULT_EXPAND_PERCENT = 0.1;

		/// <summary>
		/// Pie circle style.
		/// </summary>
		private PieStyle pieStyle;

		/// <summary>
		/// Pie dataset.
		/// </summary>
		private PieDataset pieDataset;

		/// <summary>
		/// Indicates whether at the moment of pie building all zero values should be ignored or not.
		/// </summary>
		private bool ignoreZeroValues;

		/// <summary>
		/// Indicates pie circle rotation angle.
		/// </summary>
		private double rotationAngle;

		/// <summary>
		/// Indicates item labels gap, occupied by section's height.
		/// </summary>
		private double itemLabelGap;

		/// <summary>
		/// Background color for item labels.
		/// </summary>
		private int itemLabelBackColor;

		/// <summary>
		/// Color of item label outlines.
		/// </summary>
		private int itemLabelOutlineColor;

		/// <summary>
		/// Style of item label outlines.
		/// </summary>
		private int itemLabelOutlineStyle;

		/// <summary>
		/// Width of item label outlines.
		/// </summary>
		private int itemLabelOutlineWidth;

		/// <summary>
		/// Indicates whether to draw, or not, item label outline.
		/// </summary>
		private bool drawItemLabelOutline;

		/// <summary>
		/// Indicates the way of pie legend items layout.
		/// </summary>
		private PieLegendLayout legendLayout;

		/// <summary>
		/// Indexes of sections to expand.
		/// </summary>
		private int[] sectionIndexes;

		/// <summary>
		/// Expand percent, that is the value <c>scale = 1 + this.expandPercent</c>.
		/// </summary>
		private double expandPercent;

		/// <summary>
		/// AbstractPlot defaults are initialized first, so AbstractPlot.DefaultOutlineColorValue is
		/// set before any constructor copies it.
		/// </summary>
		static PiePlot()
		{
			AbstractPlot.InitializeDefaults();
			PiePlot.DefaultPieStyle = PieStyle.Pie2D;
			// The default label background is stored in the chart's int color form via ColorUtils,
			// so it can be compared directly with getItemLabelBackColor when writing XML.
			PiePlot.DefaultItemLabelBackColor = ColorUtils.toCcColor(new java.awt.Color(255, 255, 192));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Initialize()
		{
		}

		/// <summary>
		/// Standard constructor for pie plots - default pie circle style is using.<br />
		///       The dataset might be set later by using the method
		/// {cytanor.report.chart.plot.PiePlot#setDataset(PieDataset)}.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PiePlot()
		: this(PiePlot.DefaultPieStyle)
		{
		}

        /// <summary>
        /// Constructor that allows to set  pie circle style in case of custom pie circle style
        /// implementation.<br />
        /// The dataset might be set later by using the method
        /// {cytanor.report.chart.plot.PiePlot#setDataset(PieDataset)}.
        /// </summary>
        /// <param name="style">the pie circle style.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public PiePlot(PieStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			// Every field is set to its default here. BuildPropertyText omits any value equal to
			// these, so the two must stay in step.
			this.pieStyle = style;
			this.setOutlineColor(AbstractPlot.DefaultOutlineColorValue);
			this.rotationAngle = DEFAULT_ROTATION_ANGLE;
			this.itemLabelGap = DEFAULT_ITEM_LABEL_GAP;
			this.itemLabelBackColor = PiePlot.DefaultItemLabelBackColor;
			this.itemLabelOutlineColor = 0;
			this.itemLabelOutlineStyle = 1;
			this.itemLabelOutlineWidth = 20;
			this.drawItemLabelOutline = true;
			this.ignoreZeroValues = false;
			this.legendLayout = PieLegendLayout.ShowLabelOnly;
			this.sectionIndexes = new int[0];
			this.expandPercent = DEFAULT_EXPAND_PERCENT;
		}

		/// <summary>
		/// The serialization constructor sets none of the pie fields here; they get only what the
		/// runtime or the base restores.
		/// </summary>
		[HideFromJava]
		protected PiePlot(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		: base(info, context)
		{
		}

		/// <summary>
		/// Gets pie plot dataset.
		/// @return pie plot dataset.
		/// </summary>
		public override BaseDataset getDataset()
		{
			return this.pieDataset;
		}

		/// <summary>
		/// Sets new pie dataset to be using in plot.
		/// </summary>
		/// <param name="dataset">
		/// new pie dataset.
		/// @exception java.lang.IllegalArgumentException when <tt>dataset</tt> is null.
		/// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setDataset(PieDataset dataset)
		{
			if (dataset == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("dataset");
			}
			// updateReferences runs on every dataset set here, including the one read from XML.
			this.pieDataset = dataset;
			this.pieDataset.updateReferences();
		}

		/// <summary>
		/// Sets whether to remove zero values before actual pie creation.
		/// </summary>
		/// <param name="ignoreZeroValues">
		/// <c>true</c> - zero values should be ignored;
		/// <c>false</c> - zero values will be taken into account.
		/// </param>
		public virtual void setIgnoreZeroValues(bool ignoreZeroValues)
		{
			this.ignoreZeroValues = ignoreZeroValues;
		}

		/// <summary>
		/// Returns whether at the moment of plot building all zero values should be considered or not.
		/// </summary>
		/// <returns>
		/// <c>true</c> - zero values should be ignored;
		/// <c>false</c> - zero values will be taken into account.
		///
		/// </returns>
		public virtual bool isIgnoreZeroValues()
		{
			return this.ignoreZeroValues;
		}

		/// <summary>
		/// Gets pie circle rotation angle in degrees.
		/// @return
		///       pie circle rotation angle in degrees.
		/// </summary>
		public virtual double getRotationAngle()
		{
			return this.rotationAngle;
		}

		/// <summary>
		/// Sets pie circle rotation angle in degrees.
		/// </summary>
		/// <param name="rotationAngle">
		/// angle in degrees.
		/// </param>
		public virtual void setRotationAngle(double rotationAngle)
		{
			this.rotationAngle = rotationAngle;
		}

		/// <summary>
		/// Gets item label's gap occupied by section's height.<br>
		///       This means that 0.1 is equal to 10% of section height.
		/// @return item label's gap occupied by section height.
		/// </summary>
		public virtual double getItemLabelGap()
		{
			return this.itemLabelGap;
		}

		/// <summary>
		/// Sets item label's gap occupied by section's height.<br>
		///       This means that 0.1 is equal to 10% of section height.
		/// </summary>
		/// <param name="itemLabelGap">
		/// gap occupied by section height.
		/// @exception java.lang.IllegalArgumentException when <tt>itemLabelGap</tt> is less than zero
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setItemLabelGap(double itemLabelGap)
		{
			if (itemLabelGap < 0.0)
			{
				string text = "The gap is less than zero.";
				throw new IllegalArgumentException(text);
			}
			// Gaps above 0.49 are clamped rather than rejected, so the gap stays under half the
			// section height; for example, 0.7 is stored as 0.49.
			if (itemLabelGap > 0.49)
			{
				itemLabelGap = 0.49;
			}
			this.itemLabelGap = itemLabelGap;
		}

		/// <summary>
		/// Gets background color used for item labels.
		/// @return background color for item labels.
		/// </summary>
		public virtual int getItemLabelBackColor()
		{
			return this.itemLabelBackColor;
		}

		/// <summary>
		/// Sets background color for item labels.
		/// </summary>
		/// <param name="backgroundColor">
		/// color for item labels background.
		/// </param>
		public virtual void setItemLabelBackColor(int backgroundColor)
		{
			this.itemLabelBackColor = backgroundColor;
		}

		/// <summary>
		/// Returns outlines drawing state.
		/// @return
		///       <tt>true</tt> - item label outlines are drawing;
		///       <tt>false</tt> - item label outlines are not drawing.
		/// </summary>
		public virtual bool isDrawItemLabelOutline()
		{
			return this.drawItemLabelOutline;
		}

		/// <summary>
		/// Sets whether to show, or not, item label outline.
		/// </summary>
		/// <param name="drawOutline">
		/// <c>true</c> - outline is showing;
		/// <c>false</c> - outline isn't showing.
		/// </param>
		public virtual void setDrawItemLabelOutline(bool drawOutline)
		{
			this.drawItemLabelOutline = drawOutline;
		}

		/// <summary>
		/// Gets color of item label outline.
		/// @return
		///       color of item label outline.
		/// </summary>
		public virtual int getItemLabelOutlineColor()
		{
			return this.itemLabelOutlineColor;
		}

		/// <summary>
		/// Sets color of item label outline.
		/// </summary>
		/// <param name="outlineColor">
		/// new outline color.
		/// @exception java.lang.IllegalArgumentException when <tt>outlineColor</tt> is -1.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setItemLabelOutlineColor(int outlineColor)
		{
			// -1 is rejected as an outline color; every other int is stored as given.
			if (outlineColor == -1)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateInvalidValueException("outlineColor");
			}
			this.itemLabelOutlineColor = outlineColor;
		}

		/// <summary>
		/// Gets style of item label outline.
		/// @return
		///       style of item label outline.
		/// </summary>
		public virtual int getItemLabelOutlineStyle()
		{
			return this.itemLabelOutlineStyle;
		}

		/// <summary>
		/// Sets style of item label outline.
		/// </summary>
		/// <param name="itemLabelOutlineStyle">
		/// new outline style.
		/// </param>
		public virtual void setItemLabelOutlineStyle(int itemLabelOutlineStyle)
		{
			this.itemLabelOutlineStyle = itemLabelOutlineStyle;
		}

		/// <summary>
		/// Gets width of item label outline.
		/// @return
		///       item label outline's width.
		/// </summary>
		public virtual int getItemLabelOutlineWidth()
		{
			return this.itemLabelOutlineWidth;
		}

		/// <summary>
		/// Sets width of item label outline.
		/// </summary>
		/// <param name="itemLabelOutlineWidth">
		/// new outline width.
		/// @exception java.lang.IllegalArgumentException when <tt>itemLabelOutlineWidth</tt> is less than one.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setItemLabelOutlineWidth(int itemLabelOutlineWidth)
		{
			if (itemLabelOutlineWidth < 1)
			{
				string text = "The parameter 'itemLabelOutlineWidth' should be greater zero.";
				throw new IllegalArgumentException(text);
			}
			this.itemLabelOutlineWidth = itemLabelOutlineWidth;
		}

		/// <summary>
		/// Indicates the way of pie legend items layout.
		/// @return way of pie legend items layout.
		/// </summary>
		public virtual PieLegendLayout getLegendLayout()
		{
			return this.legendLayout;
		}

		/// <summary>
		/// Sets the way of pie legend items layout.
		/// </summary>
		/// <param name="legendLayout">
		/// way of layout.
		/// @exception java.lang.IllegalArgumentException when the <tt>legendLayout</tt> is null.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLegendLayout(PieLegendLayout legendLayout)
		{
			if (legendLayout == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("legendLayout");
			}
			this.legendLayout = legendLayout;
		}

		/// <summary>
		/// Gets indexes of sections to expand in a copy of sections indexes array.
		/// @return indexes of sections to expand.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int[] getSectionIndexes()
		{
			return (int[])this.sectionIndexes.Clone();
		}

		/// <summary>
		/// Sets indexes of sections to expand.<br>
		/// If the <tt>sectionIndexes</tt> is zero sized array, than no section have been expanded.
		/// </summary>
		/// <param name="sectionIndexes">
		/// indexes to expand.
		/// @exception java.lang.IllegalArgumentException when <tt>sectionIndexes</tt> is null.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setSectionIndexes(int[] sectionIndexes)
		{
			if (sectionIndexes == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("sectionIndexes");
			}
			// The array is cloned in and cloned out in getSectionIndexes, so callers can't change
			// the stored indexes through a reference they hold. Index values are not checked
			// against the dataset here.
			this.sectionIndexes = (int[])sectionIndexes.Clone();
		}

		/// <summary>
		/// Gets percent, that indicates the actual scale of section instance.
		/// @return
		///       percent, that indicates the actual scale of expanded section instance.
		/// @see #setExpandPercent(double)
		/// </summary>
		public virtual double getExpandPercent()
		{
			return this.expandPercent;
		}

		/// <summary>
		/// Sets percent, that indicates the actual scale of section instance. At that
		/// value 0 is equal to 0% that is the expanded section has the same value as the usual section. 0.1 is equal to
		/// 10%, it means, that expanded section will take 10% out from normal scale. Greater <tt>expandPercent</tt>
		/// values will create greater sections expand. If this percent value is less than
		/// <c>DEFAULT_EXPAND_PERCENT</c> than <c>DEFAULT_EXPAND_PERCENT</c> will be using.
		/// </summary>
		/// <param name="expandPercent">
		/// percent, that indicates the actual scale of expanded section.
		/// @exception java.lang.IllegalArgumentException when the expandPercent is less than zero.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setExpandPercent(double expandPercent)
		{
			if (expandPercent < 0.0)
			{
				string text = "Parameter 'expandPercent' less than zero.";
				throw new IllegalArgumentException(text);
			}
			// Values from 0 up to below 0.1 are raised to DEFAULT_EXPAND_PERCENT, so the stored
			// percent is never below 0.1; for example, 0.05 becomes 0.1 and 0.25 stays.
			if (expandPercent < PiePlot.DEFAULT_EXPAND_PERCENT)
			{
				expandPercent = PiePlot.DEFAULT_EXPAND_PERCENT;
			}
			this.expandPercent = expandPercent;
		}

		/// <summary>
		/// Gets pie circle style.<br>
		/// Returns chart pie style.
		/// @return
		///       pie circle style
		/// @see #setStyle(PieStyle)
		/// </summary>
		public override ChartStyle getStyle()
		{
			return this.pieStyle;
		}

		/// <summary>
		/// Sets new pie circle style.<br>
		/// Sets chart pie style.
		/// </summary>
		/// <param name="style">
		/// new pie circle style.
		/// @exception java.lang.IllegalArgumentException when the <tt>style</tt> is null.
		/// @see #DEFAULT_STYLE
		/// @see #getStyle()
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setStyle(PieStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			this.pieStyle = style;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void ReadDataset(org.w3c.dom.Element element, Chart2 chart)
		{
			this.setDataset((PieDataset)(object)DatasetHelper.ReadDataset(element, chart));
		}

		/// <summary>
		/// Refreshes autotitles of the plot
		/// </summary>
		/// <param name="chart">Chart containing plot</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public override void refreshAutoTitles(Chart2 chart)
		{
			// With no dataset the header auto title is left as it is. Otherwise it takes the
			// provider's label at index 0.
			if (this.getDataset() != null)
			{
				LabelProvider labelProvider = this.getDataset().getLabelProvider();
				cytanor.report.DChartUtilities.setAutoTitle(chart.getHeaderTitle(), labelProvider.getLabel(0));
			}

		}

		/// <summary>
		/// Gets pie section label generator.<br>
		///       Additionally it formats all values using item label format.
		/// </summary>
		/// <param name="locale">
		/// to use by pie section label generator.
		/// @return pie section label generator.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual PieSectionLabelGenerator CreateLabelGenerator(Locale locale)
		{
			NumberFormat numberFormat = NumberFormat.getInstance(locale);
			// A NumberFormat item label format is given the locale and default time zone and then
			// used for both values and percentages. Any other format falls back to the locale's
			// plain number format.
			if (getItemLabelFormat() is NumberFormat)
			{
				ChartFormat format = getItemLabelFormat();
				// This changes the shared item label format object itself, not a copy, so the
				// locale set here stays on it afterwards.
				format.setFormatingProperties(new FormatingProperties(TimeZone.getDefault(), locale, -1));
				numberFormat = (NumberFormat)(object)format;
			}
			StandardPieSectionLabelGenerator result = null;
			// When ChartAxisUtil.a returns true for the item label format, the value part is
			// "{2}", otherwise "{1}". In StandardPieSectionLabelGenerator, {0} is the section key,
			// {1} the value and {2} the percentage.
			bool flag = ChartAxisUtil.IsPercentFormat(getItemLabelFormat());
			StringBuilder stringBuilder = new StringBuilder();
			if (flag)
			{
				stringBuilder.append("{2}");
			}
			else
			{
				stringBuilder.append("{1}");
			}
			// With both value and label shown, the pattern is "{0}   {1}" (or "{0}   {2}"). With
			// only the label it is "{0}". With neither, null is returned and no section label text
			// is built.
			if (isShowValue())
			{
				if (isShowLabel())
				{
					stringBuilder = new StringBuilder("{0}   ").append((object)stringBuilder);
				}
				result = new StandardPieSectionLabelGenerator(stringBuilder.toString(), numberFormat, numberFormat);
			}
			else
			{
				if (isShowLabel())
				{
					result = new StandardPieSectionLabelGenerator("{0}", numberFormat, numberFormat);
				}
			}
			return result;
		}

        /// <summary>
        /// Creates a StringBuilder that contains all properties of Plot Instance.
        /// </summary>
        /// <param name="indent">
        /// Indentation level
        /// </param>
        /// <returns>
        /// Properties of Instance in StringBuilder Instance.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override StringBuilder BuildPropertyText(int indent)
		{
			StringBuilder stringBuilder = base.BuildPropertyText(indent);
			// Every property is written only when it differs from the constructor default.
			// readProperties leaves unlisted elements unchanged, so a fresh plot that reads the
			// output gets the same values back.
			if (this.getItemLabelBackColor() != PiePlot.DEFAULT_ITEM_LABEL_BACKGROUND_COLOR)
			{
				ChartXmlWriter.WriteEmptyElement(stringBuilder, indent, "ItemLabelBackground", "value", Integer.valueOf(this.getItemLabelBackColor()).ToString());
			}
			if (this.getItemLabelGap() != 0.05)
			{
				ChartXmlWriter.WriteValueElement(stringBuilder, indent, "ItemLabelGap", Double.valueOf(this.getItemLabelGap()).ToString());
			}
			if (!this.isDrawItemLabelOutline())
			{
				ChartXmlWriter.WriteValueElement(stringBuilder, indent, "DrawItemLabelOutline", Boolean.valueOf(this.isDrawItemLabelOutline()).ToString());
			}
			// The three outline values go into one element if any of them is not the default
			// (color 0, style 1, width 20). The reader applies each attribute separately.
			if (this.getItemLabelOutlineColor() != 0 || this.getItemLabelOutlineStyle() != 1 || this.getItemLabelOutlineWidth() != 20)
			{
				ChartXmlWriter.WriteOutlineElement(stringBuilder, "ItemLabelOutline", indent, this.getItemLabelOutlineColor(), this.getItemLabelOutlineStyle(), this.getItemLabelOutlineWidth());
			}
			if (this.isIgnoreZeroValues())
			{
				ChartXmlWriter.WriteValueElement(stringBuilder, indent, "IgnoreZeroValues", Boolean.valueOf(this.isIgnoreZeroValues()).ToString());
			}
			// The legend layout writes its own XML through BuildDumpText; ShowLabelOnly is the
			// default and is omitted.
			if (!this.getLegendLayout().equals(PieLegendLayout.ShowLabelOnly))
			{
				object legendText = this.getLegendLayout().BuildDumpText(indent);
				stringBuilder.append(legendText);
			}
			if (this.getRotationAngle() != 90.0)
			{
				ChartXmlWriter.WriteValueElement(stringBuilder, indent, "RotationAngle", Double.valueOf(this.getRotationAngle()).ToString());
			}
			// getSectionIndexes returns a clone, so this test and the next call each copy the
			// array. The loop writes one SectionIndex child per entry, in stored order.
			if (this.getSectionIndexes().Length > 0)
			{
				int[] sectionIndexes = this.getSectionIndexes();
				ChartXmlWriter.WriteElementTag(stringBuilder, indent, "SectionIndexes", null, false);
				int[] array = sectionIndexes;
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					int value = array[i];
					ChartXmlWriter.WriteValueElement(stringBuilder, indent + 1, "SectionIndex", Integer.valueOf(value).ToString());
				}
				ChartXmlWriter.WriteElementTag(stringBuilder, indent, "SectionIndexes", null, true);
				// ExpandPercent is written only when at least one section index exists. With no
				// expanded sections the percent is not saved, and on reload it keeps the
				// constructor default of 0.1.
				ChartXmlWriter.WriteValueElement(stringBuilder, indent, "ExpandPercent", Double.valueOf(this.getExpandPercent()).ToString());
			}
			return stringBuilder;
		}

		/// <summary>
		/// Writes chart's characteristics into the PrintWriter.
		///       For testing purposes only.
		/// </summary>
		/// <param name="pw">
		/// PrintWriter to use.
		/// @exception java.io.IOException when write error has been occurred.
		/// </param>
		/// <param name="indent">The indent to write on the text stream</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void SaveExtraProperties(PrintWriter pw, int indent)
		{
			// Indent is raised only for the dataset dump, after the base properties are written at
			// the caller's level.
			base.SaveExtraProperties(pw, indent);
			indent++;
			if (this.getDataset() != null)
			{
				DatasetHelper.SaveProperties(this.getDataset(), pw, indent);
			}
		}

		/// <summary>
		/// Reads plot's properties from an XML DOM Element
		/// </summary>
		/// <param name="element">element to read from</param>
		/// <param name="chart">current chart</param>
		/// @throws cytanor.report.chart.ChartException when there are problems with the element's format
		[MethodImpl(MethodImplOptions.NoInlining)]
        public override void readProperties(org.w3c.dom.Element element, Chart2 chart)
		{
			base.readProperties(element, chart);
			NodeList childNodes = element.getChildNodes();
			int num = 0;
			// Only element children are examined, and they are matched by node name. Unknown names
			// are ignored, and later elements of the same name overwrite earlier ones.
			while (num < childNodes.getLength())
			{
				if (childNodes.item(num) is org.w3c.dom.Element)
				{
					org.w3c.dom.Element element2 = (org.w3c.dom.Element)childNodes.item(num);
					if (String.instancehelper_equals(element2.getNodeName(), "ItemLabelBackground"))
					{
						// The background color is read from "color" first and then from "value".
						// The writer above emits only "value", so both forms load.
						string text = element2.getAttribute("color");
						if (String.instancehelper_length(text) == 0)
						{
							text = element2.getAttribute("value");
						}
						if (String.instancehelper_length(text) > 0)
						{
							int backColor = Integer.parseInt(text);
							this.setItemLabelBackColor(backColor);
						}
					}
					else
					{
						if (String.instancehelper_equals(element2.getNodeName(), "ItemLabelGap"))
						{
							string text2 = element2.getAttribute("value");
							if (String.instancehelper_length(text2) > 0)
							{
								Double double2 = Double.valueOf(text2);
								double num2 = double2.doubleValue();
								// A negative gap is skipped here rather than passed on, because
								// setItemLabelGap throws below zero. A gap above 0.49 is still
								// clamped by the setter.
								if (num2 >= 0.0)
								{
									this.setItemLabelGap(num2);
								}
							}
						}
						else
						{
							if (String.instancehelper_equals(element2.getNodeName(), "DrawItemLabelOutline"))
							{
								string text3 = element2.getAttribute("value");
								if (String.instancehelper_length(text3) > 0)
								{
									this.setDrawItemLabelOutline(Boolean.valueOf(text3).booleanValue());
								}
							}
							else
							{
								// Both spellings of the outline element name are accepted, so
								// layouts stored under either name load. The writer above emits
								// only "ItemLabelOutline".
								if (String.instancehelper_equals(element2.getNodeName(), "ItemLabeOutline") || String.instancehelper_equals(element2.getNodeName(), "ItemLabelOutline"))
								{
									string text4 = element2.getAttribute("color");
									if (String.instancehelper_length(text4) > 0)
									{
										int outlineColor = Integer.parseInt(text4);
										this.setItemLabelOutlineColor(outlineColor);
									}
									string text5 = element2.getAttribute("style");
									if (String.instancehelper_length(text5) > 0)
									{
										int itemLabelOutlineStyle = Integer.parseInt(text5);
										// Styles 0, 1, 3 and 4 are kept as read; any other number
										// becomes style 1, the default outline style.
										switch (itemLabelOutlineStyle)
										{
											case 0:
											case 1:
											case 3:
											case 4:
												this.setItemLabelOutlineStyle(itemLabelOutlineStyle);
												break;
											default:
												this.setItemLabelOutlineStyle(1);
												break;
										}
									}
									string text6 = element2.getAttribute("width");
									if (String.instancehelper_length(text6) > 0)
									{
										int num3 = Integer.parseInt(text6);
										// A width below 1 would make setItemLabelOutlineWidth
										// throw, so it is replaced with the default width of 20
										// and loading goes on.
										if (num3 < 1)
										{
											this.setItemLabelOutlineWidth(20);
										}
										else
										{
											this.setItemLabelOutlineWidth(num3);
										}
									}
								}
								else
								{
									if (String.instancehelper_equals(element2.getNodeName(), "IgnoreZeroValues"))
									{
										string text7 = element2.getAttribute("value");
										if (String.instancehelper_length(text7) > 0)
										{
											this.setIgnoreZeroValues(Boolean.valueOf(text7).booleanValue());
										}
									}
									else
									{
										if (String.instancehelper_equals(element2.getNodeName(), "LegendLayout"))
										{
											this.setLegendLayout(PieLegendLayout.ParseLayout(element2));
										}
										else
										{
											if (String.instancehelper_equals(element2.getNodeName(), "RotationAngle"))
											{
												string text8 = element2.getAttribute("value");
												if (String.instancehelper_length(text8) > 0)
												{
													Double double3 = Double.valueOf(text8);
													double num4 = double3.doubleValue();
													this.setRotationAngle(num4);
												}
											}
											else
											{
												if (String.instancehelper_equals(element2.getNodeName(), "SectionIndexes"))
												{
													NodeList childNodes2 = element2.getChildNodes();
													if (childNodes2.getLength() > 0)
													{
														IntList sectionList = new IntList();
														for (int i = 0; i < childNodes2.getLength(); i++)
														{
															// Each element child of SectionIndexes is read with
															// its "value" attribute. Text or whitespace children
															// are skipped, so indented and compact markup both
															// read back.
															if (childNodes2.item(i) is org.w3c.dom.Element)
															{
																sectionList.addElement(Integer.valueOf(childNodes2.item(i).getAttributes().getNamedItem("value").getNodeValue()).intValue());
															}
														}
														this.setSectionIndexes(sectionList.toArray());
													}
													else
													{
														// A SectionIndexes element with no children falls
														// back to a comma list in its "value" attribute, for
														// example value="0,2" gives {0, 2}. An empty
														// attribute leaves the current indexes unchanged.
														string attribute = element2.getAttribute("value");
														IntList intList = new IntList();
														if (String.instancehelper_length(attribute) > 0)
														{
															StringTokenizer stringTokenizer = new StringTokenizer(attribute, ",", false);
															while (stringTokenizer.hasMoreTokens())
															{
																int element3 = Integer.valueOf(stringTokenizer.nextToken()).intValue();
																intList.addElement(element3);
															}
															this.setSectionIndexes(intList.toArray());
														}
													}
												}
												else
												{
													if (String.instancehelper_equals(element2.getNodeName(), "ExpandPercent"))
													{
														string text9 = element2.getAttribute("value");
														if (String.instancehelper_length(text9) > 0)
														{
															Double double4 = Double.valueOf(text9);
															double num5 = double4.doubleValue();
															// A stored value below 0.1, such as 0.05, is raised
															// to 0.1 by setExpandPercent. A negative value
															// throws.
															this.setExpandPercent(num5);
														}
													}
													else
													{
														if (String.instancehelper_equals(element2.getNodeName(), "Dataset"))
														{
															// The Dataset element goes through ReadDataset,
															// which casts the result to PieDataset and sets it
															// through setDataset, so a null result throws there.
															this.ReadDataset(element2, chart);
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				num++;
			}
		}

	}
}
