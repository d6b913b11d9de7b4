using cytanor.lib.list;
using java.awt;
using java.lang;
using java.util;

namespace cytanor.report
{
	/// <summary>
	/// The legacy chart element of old report files. It only carries the chart's settings as
	/// the readers find them (binary blocks in ReportBlockReader, property lines in
	/// ReportParser); before rendering ReportRendererBase hands it to
	/// chart.ChartConverter.replaceChart, which builds a Chart2 from these settings and removes
	/// this element. Colours are packed RGB ints, -1 meaning "not set".
	/// </summary>
	public class ChartElement : Element
	{
		/// <summary>
		/// A number format of the chart (data labels or axis labels). It is a value element, so
		/// the parser can push it on its component stack and apply the value-property lines to it.
		/// </summary>
		public class LegacyFormatSpec : AbstractValueElement
		{
			internal LegacyFormatSpec(ReportRendererBase renderer, Section parentSection)
				: base(CHART, renderer, parentSection)
			{
			}

			public override List getSubComponents()
			{
				return null;
			}
		}

		/// <summary>Token of the first chart property in the parser's symbol table (token = FirstToken + index).</summary>
		private const int FirstToken = 10400;

		/// <summary>The chart property names in token order; the colour names sit at 10440 to 10447, the keys getColor takes.</summary>
		private static readonly string[] PropertyNames = new string[]
		{
			"ChartStyle", "ChartDataType", "GroupSelectionCriteria", "SeriesLabelsDisplayed", "LegendPlacement",
			"PieLegendLayout", "TextDisplayType", "ShapeChoice", "ShapeSize", "DataTextType",
			"LabelType", "NumberOfDivisions", "FixedNumberOfDivisions", "GridlinesStep", "FixedGridlinesStep",
			"RangeMin", "RangeMax", "AutoRange", "AutomaticScale", "ColumnWidth",
			"FixedColumnWidth", "SwapAxes", "ChartTitle", "ChartSubtitle", "ChartFootnote",
			"GroupAxisTitle", "SeriesValueAxisTitle", "AutoTitle", "AutoSubtitle", "AutoFootnote",
			"GroupAutoTitle", "SeriesValueAutoTitle", "LeftVertical", "TopHorizontal", "GroupLeftVertical",
			"GroupTopHorizontal", "SeriesValueAxisGridLines", "GroupAxisGridLines", "InvertSeriesValueAxis", "InvertGroupAxis",
			"TitleColor", "SubtitleColor", "FootnoteColor", "SeriesValueAxisTitleColor", "GroupAxisTitleColor",
			"SeriesValueAxisLabelColor", "GroupAxisLabelColor", "LegendColor", "MixAreColors", "MixAreColorsArray",
			"BlackAndWhite", "ColorByCategory", "ColorSeriesTransparently", "DrawPathOutsideScale", "DrawConnectedLines",
			"SeriesLabelOrientation", "SeriesLabelSizePercent", "SeriesLabelRotationAngle", "TitleFont", "SubtitleFont",
			"FootnoteFont", "LegendFont", "TextFont", "GroupAxisTitleFont", "SeriesValueAxisTitleFont",
			"GroupAxisLabelFont", "HasSummaryFields", "ColorFormula"
		};

		private const int ColorFormulaToken = FirstToken + 67;

		private int style;
		private int dataType = 44;
		private int groupSelectionCriteria = 2;
		private bool seriesLabelsDisplayed = true;
		private int legendPlacement;
		private int pieLegendLayout = 3;
		private int textDisplayType;
		private int shapeChoice;
		private int shapeSize;
		private int dataTextType;
		private int labelType;
		private int numberOfDivisions;
		private bool fixedNumberOfDivisions;
		private double gridlinesStep;
		private bool fixedGridlinesStep;
		private double rangeMin;
		private double rangeMax;
		private bool autoRange = true;
		private bool automaticScale = true;
		private double columnWidth;
		private bool fixedColumnWidth;
		private bool swapAxes;
		private string title = "";
		private string subtitle = "";
		private string footnote = "";
		private string groupAxisTitle = "";
		private string seriesValueAxisTitle = "";
		private bool autoTitle;
		private bool autoSubtitle;
		private bool autoFootnote;
		private bool groupAutoTitle;
		private bool seriesValueAutoTitle;
		private bool leftVertical;
		private bool topHorizontal;
		private bool groupLeftVertical;
		private bool groupTopHorizontal;
		private bool seriesValueAxisGridLines;
		private bool groupAxisGridLines = true;
		private bool invertSeriesValueAxis;
		private bool groupAxisInverted;
		private readonly int[] colors = new int[] { -1, -1, -1, -1, -1, -1, -1, -1 };
		private bool mixAreColors;
		private int[] mixAreColorsArray;
		private bool blackAndWhite;
		private bool colorByCategory;
		private bool colorSeriesTransparently;
		private bool drawPathOutsideScale;
		private bool drawConnectedLines = true;
		private int seriesLabelOrientation;
		private int seriesLabelSizePercent = 100;
		private float seriesLabelRotationAngle;
		private readonly Font[] fonts = new Font[8];
		private bool hasSummaryFieldsFlag;
		private FormulaField colorFormula;

		/// <summary>The summaries the chart shows, by slot (the readers fill them by index).</summary>
		private SummaryField[] summaryFields;

		/// <summary>The fields the chart is built on: group fields, or for data type 43 the summarised field.</summary>
		private readonly ArrayList dbFields = new ArrayList();

		/// <summary>One group per group field in dbFields, in the same order.</summary>
		private readonly ArrayList groups = new ArrayList();

		/// <summary>Further texts of the old format kept by their key (389 to 395).</summary>
		private readonly HashMap texts = new HashMap();

		private LegacyFormatSpec dataTextFormat;
		private LegacyFormatSpec labelFormat;

		internal ChartElement(Section parentSection, Engine engine)
			: base(CHART, engine.ReportModel, parentSection)
		{
		}

		/// <summary>Class initialisation hook the readers call before they create a chart.</summary>
		internal static void InitializeChartElementStatics()
		{
		}

		/// <summary>Registers the chart property names with their tokens in the symbol table of the report parsers.</summary>
		internal static void RegisterPropertyNames(StringIntMap sim)
		{
			for (int i = 0; i < PropertyNames.Length; i++)
			{
				sim.put(PropertyNames[i], FirstToken + i);
			}
		}

		// charts have no sub components like Text or Field
		public override List getSubComponents()
		{
			return null;
		}

		/// <summary>Applies one chart property line of the report XML: key is the property's token, value its text.</summary>
		internal virtual void ApplyXmlProperty(int key, string value)
		{
			if (key >= 389 && key <= 395)
			{
				PutText(value, key);
				return;
			}
			int index = key - FirstToken;
			if (index >= 40 && index < 48)
			{
				colors[index - 40] = Integer.parseInt(value);
				return;
			}
			if (index >= 58 && index < 66)
			{
				fonts[index - 58] = Font.decode(value);
				return;
			}
			switch (index)
			{
				case 0: style = Integer.parseInt(value); break;
				case 1: dataType = Integer.parseInt(value); break;
				case 2: groupSelectionCriteria = Integer.parseInt(value); break;
				case 3: seriesLabelsDisplayed = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 4: legendPlacement = Integer.parseInt(value); break;
				case 5: pieLegendLayout = Integer.parseInt(value); break;
				case 6: textDisplayType = Integer.parseInt(value); break;
				case 7: shapeChoice = Integer.parseInt(value); break;
				case 8: shapeSize = Integer.parseInt(value); break;
				case 9: dataTextType = Integer.parseInt(value); break;
				case 10: labelType = Integer.parseInt(value); break;
				case 11: numberOfDivisions = Integer.parseInt(value); break;
				case 12: fixedNumberOfDivisions = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 13: gridlinesStep = java.lang.Double.parseDouble(value); break;
				case 14: fixedGridlinesStep = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 15: rangeMin = java.lang.Double.parseDouble(value); break;
				case 16: rangeMax = java.lang.Double.parseDouble(value); break;
				case 17: autoRange = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 18: automaticScale = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 19: columnWidth = java.lang.Double.parseDouble(value); break;
				case 20: fixedColumnWidth = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 21: swapAxes = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 22: title = value; break;
				case 23: subtitle = value; break;
				case 24: footnote = value; break;
				case 25: groupAxisTitle = value; break;
				case 26: seriesValueAxisTitle = value; break;
				case 27: autoTitle = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 28: autoSubtitle = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 29: autoFootnote = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 30: groupAutoTitle = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 31: seriesValueAutoTitle = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 32: leftVertical = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 33: topHorizontal = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 34: groupLeftVertical = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 35: groupTopHorizontal = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 36: seriesValueAxisGridLines = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 37: groupAxisGridLines = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 38: invertSeriesValueAxis = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 39: groupAxisInverted = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 48: mixAreColors = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 49:
				{
					// A comma separated list of packed RGB colours.
					string[] parts = java.lang.String.instancehelper_split(value, ",");
					int[] list = new int[parts.Length];
					for (int i = 0; i < parts.Length; i++)
					{
						list[i] = Integer.parseInt(java.lang.String.instancehelper_trim(parts[i]));
					}
					mixAreColorsArray = list;
					break;
				}
				case 50: blackAndWhite = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 51: colorByCategory = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 52: colorSeriesTransparently = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 53: drawPathOutsideScale = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 54: drawConnectedLines = java.lang.Boolean.valueOf(value).booleanValue(); break;
				case 55: seriesLabelOrientation = Integer.parseInt(value); break;
				case 56: seriesLabelSizePercent = Integer.parseInt(value); break;
				case 57: seriesLabelRotationAngle = java.lang.Float.parseFloat(value); break;
				case 66: hasSummaryFieldsFlag = java.lang.Boolean.valueOf(value).booleanValue(); break;
			}
		}

		/// <summary>A formula stored with the colour-formula token becomes the chart's colour formula; others go to the base.</summary>
		internal override void StoreFormulaField(FormulaField ff)
		{
			if (ff.propertyToken == ColorFormulaToken)
			{
				colorFormula = ff;
				return;
			}
			base.StoreFormulaField(ff);
		}

		// ---- style and data ----

		/// <summary>Sets the legacy style code (0 bar, 266 line, 532 area, 798 pie, ...); notify fires a property change.</summary>
		internal virtual void SetStyle(int newStyle, bool notify)
		{
			int old = style;
			style = newStyle;
			if (notify)
			{
				PropertyChangeHelper.firePropertyChange("style", old, newStyle);
			}
		}

		public virtual int getStyle()
		{
			return style;
		}

		/// <summary>Sets the data type: 43 for a summarised field, 44 for a list of summaries.</summary>
		internal virtual void SetDataType(int type)
		{
			dataType = type;
		}

		public virtual int getDataType()
		{
			return dataType;
		}

		/// <summary>Marks the chart as one over a summarised field (data type 43) when on.</summary>
		internal virtual void SetSummarisedField(bool summarisedField)
		{
			dataType = summarisedField ? 43 : 44;
		}

		/// <summary>Sets the group selection: 0 for all records, 1 for each record, 2 by groups.</summary>
		internal virtual void SetGroupSelectionCriteria(int criteria)
		{
			groupSelectionCriteria = criteria;
		}

		public virtual int getGroupSelectionCriteria()
		{
			return groupSelectionCriteria;
		}

		/// <summary>Sets whether the summarised field of a data type 43 chart also has summaries (two groups then).</summary>
		internal virtual void SetHasSummaryFields(bool flag)
		{
			hasSummaryFieldsFlag = flag;
		}

		public virtual bool hasSummaryFields()
		{
			return hasSummaryFieldsFlag;
		}

		/// <summary>Sets the summary slots.</summary>
		internal virtual void SetSummaryFields(SummaryField[] fields)
		{
			summaryFields = fields;
		}

		/// <summary>The summary slots (null until set).</summary>
		internal virtual SummaryField[] GetSummaryFields()
		{
			return summaryFields;
		}

		/// <summary>The number of summary slots.</summary>
		internal virtual int GetSummaryFieldCount()
		{
			return (summaryFields == null) ? 0 : summaryFields.Length;
		}

		internal virtual SummaryField GetSummarySlot(int index)
		{
			return summaryFields[index];
		}

		public virtual SummaryField getSummaryField(int index)
		{
			return summaryFields[index];
		}

		public virtual int getFieldCount()
		{
			return GetSummaryFieldCount();
		}

		/// <summary>Adds a field the chart is built on; a field that is no summary gets its own group.</summary>
		internal virtual void AddField(Field field)
		{
			dbFields.add(field);
			if (field != null && !(field is SummaryField))
			{
				groups.add(new Group(field, Renderer));
			}
		}

		/// <summary>The group of the given field, or null when the chart has none for it.</summary>
		internal virtual Group GetGroupOfField(Field field)
		{
			for (int i = 0; i < groups.size(); i++)
			{
				Group group = (Group)groups.get(i);
				if (group != null && group.getField() == field)
				{
					return group;
				}
			}
			return null;
		}

		public virtual Field getDBField(int index)
		{
			return (Field)dbFields.get(index);
		}

		public virtual Group getGroup(int index)
		{
			if (index < 0 || index >= groups.size())
			{
				return null;
			}
			return (Group)groups.get(index);
		}

		/// <summary>Puts a group in the given slot, growing the list when needed.</summary>
		internal virtual void SetGroup(Group group, int index)
		{
			while (groups.size() <= index)
			{
				groups.add(null);
			}
			groups.set(index, group);
		}

		/// <summary>The field of the group in the given slot, or null.</summary>
		internal virtual Field GetGroupField(int index)
		{
			Group group = getGroup(index);
			return (group == null) ? null : group.getField();
		}

		public virtual int getGroupCount()
		{
			return groups.size();
		}

		// ---- titles ----

		public virtual void setTitle(string text)
		{
			title = text;
		}

		public virtual string getTitle()
		{
			return title;
		}

		internal virtual void SetSubtitle(string text)
		{
			subtitle = text;
		}

		public virtual string getSubtitle()
		{
			return subtitle;
		}

		internal virtual void SetFootnote(string text)
		{
			footnote = text;
		}

		public virtual string getFootnote()
		{
			return footnote;
		}

		internal virtual void SetGroupAxisTitleText(string text)
		{
			groupAxisTitle = text;
		}

		public virtual string getGroupAxisTitleText()
		{
			return groupAxisTitle;
		}

		internal virtual void SetSeriesValueAxisTitleText(string text)
		{
			seriesValueAxisTitle = text;
		}

		public virtual string getSeriesValueAxisTitleText()
		{
			return seriesValueAxisTitle;
		}

		/// <summary>Keeps a further text of the old format under its key.</summary>
		internal virtual void PutText(string text, int key)
		{
			texts.put(Integer.valueOf(key), text);
		}

		internal virtual void SetAutoTitleFlag(bool flag)
		{
			autoTitle = flag;
		}

		public virtual bool getAutoTitleFlag()
		{
			return autoTitle;
		}

		internal virtual void SetAutoSubtitleFlag(bool flag)
		{
			autoSubtitle = flag;
		}

		public virtual bool getAutoSubtitleFlag()
		{
			return autoSubtitle;
		}

		internal virtual void SetAutoFootnoteFlag(bool flag)
		{
			autoFootnote = flag;
		}

		public virtual bool getAutoFootnoteFlag()
		{
			return autoFootnote;
		}

		internal virtual void SetGroupAutoTitleFlag(bool flag)
		{
			groupAutoTitle = flag;
		}

		public virtual bool getGroupAutoTitleFlag()
		{
			return groupAutoTitle;
		}

		internal virtual void SetSeriesValueAutoTitleFlag(bool flag)
		{
			seriesValueAutoTitle = flag;
		}

		public virtual bool getSeriesValueAutoTitleFlag()
		{
			return seriesValueAutoTitle;
		}

		public virtual Font getTitleFont()
		{
			return fonts[0];
		}

		public virtual Font getSubtitleFont()
		{
			return fonts[1];
		}

		public virtual Font getFootnoteFont()
		{
			return fonts[2];
		}

		public virtual Font getLegendFont()
		{
			return fonts[3];
		}

		public virtual Font getTextFont()
		{
			return fonts[4];
		}

		public virtual Font getGroupAxisTitleFont()
		{
			return fonts[5];
		}

		public virtual Font getSeriesValueAxisTitleFont()
		{
			return fonts[6];
		}

		public virtual Font getGroupAxisLabelFont()
		{
			return fonts[7];
		}

		/// <summary>A colour by its key (10440 title to 10447 legend), -1 when not set or for another key.</summary>
		public virtual int getColor(int key)
		{
			int index = key - FirstToken - 40;
			if (index < 0 || index >= colors.Length)
			{
				return -1;
			}
			return colors[index];
		}

		// ---- legend ----

		internal virtual void SetSeriesLabelsDisplayedFlag(bool flag)
		{
			seriesLabelsDisplayed = flag;
		}

		public virtual bool isSeriesLabelsDisplayedFlag()
		{
			return seriesLabelsDisplayed;
		}

		internal virtual void SetLegendPlacement(int placement)
		{
			legendPlacement = placement;
		}

		internal virtual int GetLegendPlacement()
		{
			return legendPlacement;
		}

		public virtual int getLegendPlacement()
		{
			return legendPlacement;
		}

		internal virtual void SetPieLegendLayout(bool notify, int layout)
		{
			int old = pieLegendLayout;
			pieLegendLayout = layout;
			if (notify)
			{
				PropertyChangeHelper.firePropertyChange("pieLegendLayout", old, layout);
			}
		}

		public virtual int getPieLegendLayout()
		{
			return pieLegendLayout;
		}

		// ---- axes ----

		internal virtual void SetSwapAxes(bool flag)
		{
			swapAxes = flag;
		}

		public virtual bool getSwapAxes()
		{
			return swapAxes;
		}

		internal virtual void SetSeriesValueAxisGridLines(bool flag)
		{
			seriesValueAxisGridLines = flag;
		}

		public virtual bool isSeriesValueAxisGridLines()
		{
			return seriesValueAxisGridLines;
		}

		internal virtual void SetGroupAxisGridLines(bool flag)
		{
			groupAxisGridLines = flag;
		}

		public virtual bool isGroupAxisGridLines()
		{
			return groupAxisGridLines;
		}

		internal virtual void SetRangeMin(double min)
		{
			rangeMin = min;
		}

		public virtual double getRangeMin()
		{
			return rangeMin;
		}

		internal virtual void SetRangeMax(double max)
		{
			rangeMax = max;
		}

		public virtual double getRangeMax()
		{
			return rangeMax;
		}

		public virtual void setAutoRange(bool flag)
		{
			autoRange = flag;
		}

		public virtual bool isRangeAuto()
		{
			return autoRange;
		}

		internal virtual void SetAutomaticScale(bool flag)
		{
			automaticScale = flag;
		}

		public virtual bool isAutomaticScale()
		{
			return automaticScale;
		}

		internal virtual void SetNumberOfDivisions(bool notify, int divisions)
		{
			int old = numberOfDivisions;
			numberOfDivisions = divisions;
			if (notify)
			{
				PropertyChangeHelper.firePropertyChange("numberOfDivisions", old, divisions);
			}
		}

		public virtual int getNumberOfDivisions()
		{
			return numberOfDivisions;
		}

		public virtual bool isFixedNumberOfDivisions()
		{
			return fixedNumberOfDivisions;
		}

		public virtual bool isFixedGridlinesStep()
		{
			return fixedGridlinesStep;
		}

		public virtual double getFixedGridlinesStep()
		{
			return gridlinesStep;
		}

		public virtual bool fixedColumnWidthFlag()
		{
			return fixedColumnWidth;
		}

		public virtual double getFixedColumnWidth()
		{
			return columnWidth;
		}

		public virtual bool isLeftVertical()
		{
			return leftVertical;
		}

		public virtual bool isTopHorizontal()
		{
			return topHorizontal;
		}

		public virtual bool isGroupLeftVerticalFlag()
		{
			return groupLeftVertical;
		}

		public virtual bool isGroupTopHorizontalFlag()
		{
			return groupTopHorizontal;
		}

		public virtual bool getInvertSeriesValueAxis()
		{
			return invertSeriesValueAxis;
		}

		public virtual bool isGroupAxisInvertedFlag()
		{
			return groupAxisInverted;
		}

		public virtual int getSeriesLabelOrientation()
		{
			return seriesLabelOrientation;
		}

		public virtual int getSeriesLabelSizePercent()
		{
			return seriesLabelSizePercent;
		}

		public virtual float getSeriesLabelRotationAngle()
		{
			return seriesLabelRotationAngle;
		}

		// ---- data labels and shapes ----

		internal virtual void SetTextDisplayType(int type)
		{
			textDisplayType = type;
		}

		public virtual int getTextDisplayType()
		{
			return textDisplayType;
		}

		internal virtual void SetDataTextType(bool notify, int type)
		{
			int old = dataTextType;
			dataTextType = type;
			if (notify)
			{
				PropertyChangeHelper.firePropertyChange("dataTextType", old, type);
			}
		}

		public virtual int getDataTextType()
		{
			return dataTextType;
		}

		internal virtual void SetLabelType(bool notify, int type)
		{
			int old = labelType;
			labelType = type;
			if (notify)
			{
				PropertyChangeHelper.firePropertyChange("labelType", old, type);
			}
		}

		public virtual int getLabelType()
		{
			return labelType;
		}

		/// <summary>The number format of the data labels, made on first use.</summary>
		internal virtual LegacyFormatSpec GetOrCreateDataTextFormat()
		{
			if (dataTextFormat == null)
			{
				dataTextFormat = new LegacyFormatSpec(Renderer, ParentSection);
			}
			return dataTextFormat;
		}

		/// <summary>The number format of the axis labels, made on first use.</summary>
		internal virtual LegacyFormatSpec GetOrCreateLabelFormat()
		{
			if (labelFormat == null)
			{
				labelFormat = new LegacyFormatSpec(Renderer, ParentSection);
			}
			return labelFormat;
		}

		public virtual LegacyFormatSpec getDataTextFormat()
		{
			return dataTextFormat;
		}

		public virtual LegacyFormatSpec getLabelFormat()
		{
			return labelFormat;
		}

		internal virtual void SetShapeChoice(int choice)
		{
			shapeChoice = choice;
		}

		public virtual int getShapeChoice()
		{
			return shapeChoice;
		}

		internal virtual void SetShapeSize(bool notify, int size)
		{
			int old = shapeSize;
			shapeSize = size;
			if (notify)
			{
				PropertyChangeHelper.firePropertyChange("shapeSize", old, size);
			}
		}

		public virtual int getShapeSize()
		{
			return shapeSize;
		}

		// ---- colours and lines ----

		internal virtual void SetColorSeriesTransparently(bool flag)
		{
			colorSeriesTransparently = flag;
		}

		public virtual bool isColorSeriesTransparently()
		{
			return colorSeriesTransparently;
		}

		internal virtual void SetDrawConnectedLines(bool flag)
		{
			drawConnectedLines = flag;
		}

		public virtual bool isDrawConnectedLines()
		{
			return drawConnectedLines;
		}

		public virtual bool getDrawPathOutsideScale()
		{
			return drawPathOutsideScale;
		}

		public virtual bool isMixAreColorsOnFlag()
		{
			return mixAreColors;
		}

		public virtual int[] getMixAreColorsArray()
		{
			return mixAreColorsArray;
		}

		public virtual bool isBlackAndWhiteFlag()
		{
			return blackAndWhite;
		}

		public virtual bool isColorByCategory()
		{
			return colorByCategory;
		}

		public virtual FormulaField getColorFormula()
		{
			return colorFormula;
		}
	}
}
