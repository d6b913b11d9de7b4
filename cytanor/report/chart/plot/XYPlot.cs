/*
 * Holds everything an XY chart needs: a continuous number axis for each direction, an XY style, an
 * optional dataset and a bubble size coefficient. The two axes are created at construction and
 * cannot be set to null, whereas the dataset stays null until setDataset or readProperties
 * supplies one. The style decides the item label pattern and the automatic titles: scatter and
 * bubble get their own patterns and header texts, and every other style gets no label generator.
 * For saving, BuildPropertyText writes the coefficient and SaveExtraProperties writes the dataset
 * and both axes as child elements. readProperties reads those same element names back into the
 * existing axes, the coefficient and a newly read dataset.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.jfree.chart.labels;
using cytanor.report.chart.axis;
using cytanor.report.chart.dataset;
using cytanor.report.chart.format;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.text;
using java.util;
using org.w3c.dom;

namespace cytanor.report.chart.plot
{
	[System.Serializable]
	[SourceFile("SourceFile")]
	public partial class XYPlot : AbstractPlot
	{
		/// <summary>The bubble size coefficient of a new plot (sizes are 0 to 1).</summary>
		public const double DEFAULT_SIZE_COEFFICIENT = 0.2;
		/// <summary>
		/// Category axis, created by the constructor and never null afterwards, because
		/// setCategoryAxis rejects null; save, read and title code use it without a check.
		/// </summary>
		private ContinuousNumberAxis anp;
		/// <summary>
		/// Data axis, under the same non-null rule as the category axis.
		/// </summary>
		private ContinuousNumberAxis anm;
		/// <summary>
		/// Current style, never null; getStyle returns it and the label and title code branch on
		/// it.
		/// </summary>
		private XYStyle ann;
		/// <summary>
		/// Dataset, null until one is set, which is why refreshAutoTitles and SaveExtraProperties
		/// test it first.
		/// </summary>
		private XYDataset ano;
		/// <summary>
		/// Size coefficient; setSizeCoefficient keeps it within 0 to 1, and the constructor starts
		/// it at 0.2.
		/// </summary>
		private double anq;
		/// <summary>
		/// Assigned the scatter instance by the static constructor and exposed through
		/// DEFAULT_STYLE.
		/// </summary>
		private static XYStyle defaultStyle;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static XYStyle DEFAULT_STYLE
		{
			[HideFromJava]
			get
			{
				return defaultStyle;
			}
		}

		/// <summary>
		/// The empty body still makes the static constructor run, because calling a static member
		/// of a class with a static constructor triggers it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureInitialized()
		{
		}

		/// <summary>
		/// The plot holds its own axis fields, typed as ContinuousNumberAxis, instead of passing
		/// them to a base setter.
		/// </summary>
		[LineNumberTable(122)]
		public virtual ContinuousNumberAxis getCategoryAxis()
		{
			return anp;
		}

		[LineNumberTable(147)]
		public virtual ContinuousNumberAxis getDataAxis()
		{
			return anm;
		}

		[LineNumberTable(169)]
		public override ChartStyle getStyle()
		{
			return ann;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 109, 98, 100, 145, 104 })]
		public virtual void setCategoryAxis(ContinuousNumberAxis categoryAxis)
		{
			if (categoryAxis == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("categoryAxis");
			}
			this.anp = categoryAxis;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 103, 130, 100, 145, 104 })]
		public virtual void setDataAxis(ContinuousNumberAxis dataAxis)
		{
			if (dataAxis == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("dataAxis");
			}
			this.anm = dataAxis;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 116, 162, 100, 145, 104, 110 })]
		public virtual void setDataset(XYDataset dataset)
		{
			if (dataset == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("dataset");
			}
			this.ano = dataset;
			// updateReferences runs each time a dataset is set, including the one readProperties
			// reads.
			ano.updateReferences();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 91, 130, 115, 145, 106 })]
		public virtual void setSizeCoefficient(double sizeCoefficient)
		{
			// Only 0 to 1 inclusive is accepted; for example, 1.5 throws.
			if (sizeCoefficient < 0.0 || sizeCoefficient > 1.0)
			{
				string reason = "Coefficient is out of range (0-1).";
				throw new IllegalArgumentException(reason);
			}
			this.anq = sizeCoefficient;
		}

		[LineNumberTable(193)]
		public virtual double getSizeCoefficient()
		{
			return anq;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 83, 98, 99, 104, 104, 105, 115, 136, 118, 103, 105, 109, 105, 173, 105, 141, 106, 143, 123, 104, 105, 110, 105, 174, 105, 142, 107, 177 })]
		internal virtual XYItemLabelGenerator CreateItemLabelGenerator(Locale locale)
		{
			// The result is null when the style is neither scatter nor bubble, or when both show
			// flags are off.
			AbstractXYItemLabelGenerator generator = null;
			// This locale default format serves every value slot unless a user format replaces it.
			NumberFormat format = NumberFormat.getInstance(locale);
			// A user NumberFormat replaces the locale default and gets the default time zone and
			// the given locale before use.
			ChartFormat userFormat = getItemLabelFormat();
			// A ChartFormat of any other kind is ignored, and the locale format stays.
			if (userFormat is NumberFormat)
			{
				userFormat.setFormatingProperties(new FormatingProperties(TimeZone.getDefault(), locale, -1));
				format = (NumberFormat)userFormat;
			}
			// Styles are compared with equals here; any other style skips both branches, leaving
			// the generator null.
			if (getStyle().equals(XYStyle.ScatterInstance))
			{
				// Scatter pattern: {0} is the series label, {1} and {2} are x and y. With both
				// flags the result is "{0}  ({1}, {2})".
				StringBuilder pattern = new StringBuilder();
				if (isShowLabel())
				{
					pattern.append("{0}");
					if (isShowValue())
					{
						pattern.append("  ");
					}
				}
				if (isShowValue())
				{
					pattern.append("({1}, {2})");
				}
				// With both flags off the pattern is empty and no generator is made.
				if (pattern.length() > 0)
				{
					// The same format object serves both x and y.
					generator = new StandardXYItemLabelGenerator(pattern.toString(), format, format);
				}
			}
			else if (getStyle().equals(XYStyle.BubbleInstance))
			{
				// Bubble pattern adds {3}, the bubble size, so both flags give "{0}  ({1}, {2},
				// {3})".
				StringBuilder pattern = new StringBuilder();
				if (isShowLabel())
				{
					pattern.append("{0}");
					if (isShowValue())
					{
						pattern.append("  ");
					}
				}
				if (isShowValue())
				{
					pattern.append("({1}, {2}, {3})");
				}
				if (pattern.length() > 0)
				{
					// One format object is reused for x, y and the size.
					generator = new BubbleXYItemLabelGenerator(pattern.toString(), format, format, format);
				}
			}
			if (generator == null)
			{
				return null;
			}
			return (XYItemLabelGenerator)generator;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 124, 66, 105, 100, 145, 104, 108, 108, 113 })]
		public XYPlot(XYStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			this.ann = style;
			// The plot's own setters run here, so their null checks apply.
			setCategoryAxis(new ContinuousNumberAxis());
			setDataAxis(new ContinuousNumberAxis());
			// The dataset is left null; only the coefficient gets a starting value.
			anq = DEFAULT_SIZE_COEFFICIENT;
		}

		[LineNumberTable(93)]
		public override XYDataset getDataset()
		{
			return ano;
		}

		/// <summary>
		/// Uses the scatter default through the main constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 127, 162, 110 })]
		public XYPlot()
			: this(DEFAULT_STYLE)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 97, 66, 100, 145, 104 })]
		public virtual void setStyle(XYStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			// A style switch changes neither the axes nor the coefficient.
			this.ann = style;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 88, 98, 108, 109, 110, 124, 117, 110, 124,
			159, 34, 120, 154
		})]
		public override void refreshAutoTitles(Chart2 chart)
		{
			// Without a dataset no title is touched.
			if (ano != null)
			{
				LabelProvider labelProvider = ano.getLabelProvider();
				// Compared by reference, unlike the equals check used for labels.
				if (getStyle() == XYStyle.ScatterInstance)
				{
					// The header gets the localized name of the chart type, and the footnote gets
					// label index 1.
					cytanor.report.DChartUtilities.setAutoTitle(chart.getHeaderTitle(), ChartAxisUtil.getMsg("ScatterChart", chart.getLocalizationResources()));
					cytanor.report.DChartUtilities.setAutoTitle(chart.getFootnote(), labelProvider.getLabel(1));
				}
				else if (getStyle() == XYStyle.BubbleInstance)
				{
					cytanor.report.DChartUtilities.setAutoTitle(chart.getHeaderTitle(), ChartAxisUtil.getMsg("BubbleChart", chart.getLocalizationResources()));
					// The footnote is the localized size word, a space, then label 1; with label 1
					// "Revenue" it reads "<size word> Revenue".
					cytanor.report.DChartUtilities.setAutoTitle(chart.getFootnote(), new StringBuilder().append(ChartAxisUtil.getMsg("BubbleSize", chart.getLocalizationResources())).append(" ").append(labelProvider.getLabel(1)).toString());
				}
				// Axis titles are set for every style, from label indexes 2 and 4; index 3 is not
				// used in this method.
				cytanor.report.DChartUtilities.setAutoTitle(getCategoryAxis().getTitle(), labelProvider.getLabel(2));
				cytanor.report.DChartUtilities.setAutoTitle(getDataAxis().getTitle(), labelProvider.getLabel(4));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 72, 162, 105, 120 })]
		protected internal override StringBuilder BuildPropertyText(int n)
		{
			StringBuilder text = base.BuildPropertyText(n);
			// The coefficient is written with String.valueOf, so the default becomes "0.2".
			ChartXmlWriter.WriteValueElement(text, n, "SizeCoefficient", String.valueOf(getSizeCoefficient()));
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 69, 98, 105, 102, 105, 142, 115, 117 })]
		protected internal override void SaveExtraProperties(PrintWriter @out, int depth)
		{
			base.SaveExtraProperties(@out, depth);
			// Child elements are written one level deeper than the plot element. A null dataset is
			// left out, but both axes are always written.
			depth++;
			if (ano != null)
			{
				DatasetHelper.SaveProperties(ano, @out, depth);
			}
			// These element names are the ones readProperties matches.
			anp.saveProperties(@out, depth, "CategoryAxis");
			anm.saveProperties(@out, depth, "DataAxis");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 66, 162, 137, 104, 111, 114, 110, 115, 110,
			134, 115, 110, 166, 115, 109, 106, 111, 115, 137,
			195, 115, 243, 40, 234, 92
		})]
		public override void readProperties(org.w3c.dom.Element element, Chart2 chart)
		{
			// Base properties are read first; then each direct child element is matched by name,
			// and unknown names and non-element nodes are skipped.
			base.readProperties(element, chart);
			NodeList list = element.getChildNodes();
			int i = 0;
			while (true)
			{
				if (i < list.getLength())
				{
					if (list.item(i) is org.w3c.dom.Element)
					{
						org.w3c.dom.Element el = (org.w3c.dom.Element)list.item(i);
						string configValue;
						if (String.instancehelper_equals(el.getNodeName(), "CategoryAxis"))
						{
							// Axis settings are read into the existing axis objects, so the same
							// instances stay in place.
							anp.readProperties(el, chart);
						}
						else if (String.instancehelper_equals(el.getNodeName(), "DataAxis"))
						{
							anm.readProperties(el, chart);
						}
						else if (String.instancehelper_equals(el.getNodeName(), "SizeCoefficient"))
						{
							configValue = el.getAttribute("value");
							// An empty value keeps the current coefficient. Text that is not a
							// number makes Double.valueOf throw. A value outside 0 to 1, such as
							// "1.5", is dropped without an exception, so the current value stays.
							if (String.instancehelper_length(configValue) > 0)
							{
								double x = Double.valueOf(configValue).doubleValue();
								if (x >= 0.0 && x <= 1.0)
								{
									setSizeCoefficient(x);
								}
							}
						}
						else if (String.instancehelper_equals(el.getNodeName(), "Dataset"))
						{
							// setDataset also runs updateReferences on the new dataset.
							setDataset((XYDataset)DatasetHelper.ReadDataset(el, chart));
						}
					}
					// The index advances for every node, whether or not it is an element.
					i++;
					continue;
				}
				break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 56, 130, 104, 115, 115 })]
		public override List getReferencedObject()
		{
			// The base list is extended in place and returned.
			List coll = base.getReferencedObject();
			// Adds the objects referenced by both axes to those collected by the base class.
			coll.addAll(anp.getReferencedObjects());
			coll.addAll(anm.getReferencedObjects());
			return coll;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(37)]
		public virtual BaseDataset GetBaseDataset()
		{
			// Returns the same XYDataset as getDataset, typed as BaseDataset.
			return getDataset();
		}

		[LineNumberTable(43)]
		static XYPlot()
		{
			// Base defaults are initialized before the scatter default is assigned.
			AbstractPlot.InitializeDefaults();
			defaultStyle = XYStyle.ScatterInstance;
		}

		/// <summary>
		/// Only the base part is restored here; none of this class's fields are assigned.
		/// </summary>
		[HideFromJava]
		protected XYPlot(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
