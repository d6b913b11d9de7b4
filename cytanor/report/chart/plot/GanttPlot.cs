/*
 * Holds the settings of a Gantt plot: a style, a GanttDataset, a GroupAxis for categories, a
 * ContinuousDateAxis for values, and where item labels are placed. The public constructors install
 * fresh axes, readProperties fills these objects from XML child elements, and SaveExtraProperties
 * and BuildPropertyText write them back out. CreateItemLabelGenerator turns the show-value and
 * show-label flags and the item label format into a generator that formats values as dates.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.jfree.chart.labels;
using cytanor.jfree.chart.plot;
using cytanor.report.chart;
using cytanor.report.chart.axis;
using cytanor.report.chart.dataset;
using cytanor.report.chart.format;
using ikvm.@internal;
using org.w3c.dom;

namespace cytanor.report.chart.plot
{
	
	[Serializable]
	public class GanttPlot : AbstractPlot
	{
		private static readonly GanttStyle defaultStyle;
		
		private GanttStyle style;
		
		private GanttDataset dataset;
		
		private GroupAxis categoryAxis;
		
		private ContinuousDateAxis dataAxis;
		
		private int itemLabelAlignment;
		
		private int itemLabelPosition;
		
		/// <summary>
		/// The body is empty, but a call still runs the static constructor first, which initializes
		/// the shared defaults and defaultStyle.
		/// </summary>
		public static void TouchStatics()
		{
		}
		
		public static GanttStyle DEFAULT_STYLE
		{
			get
			{
				return defaultStyle;
			}
		}
		
		public virtual GroupAxis getCategoryAxis()
		{
			return categoryAxis;
		}
		
		public virtual ContinuousDateAxis getDataAxis()
		{
			return dataAxis;
		}
		
		public virtual void setCategoryAxis(GroupAxis categoryAxis)
		{
			if (categoryAxis == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("categoryAxis");
			}
			this.categoryAxis = categoryAxis;
		}
		
		public virtual void setDataAxis(ContinuousDateAxis dataAxis)
		{
			if (dataAxis == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("dataAxis");
			}
			this.dataAxis = dataAxis;
		}
		
		public virtual void setDataset(GanttDataset dataset)
		{
			if (dataset == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("dataset");
			}
			this.dataset = dataset;
			this.dataset.updateReferences();
		}
		
		public GanttPlot(GanttStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			// Both axes go through the null-checking setters, so a plot built here has non-null
			// axes; alignment 0 and position 10 lie within the values readProperties accepts.
			this.style = style;
			setCategoryAxis(new GroupAxis());
			setDataAxis(new ContinuousDateAxis());
			itemLabelAlignment = 0;
			itemLabelPosition = 10;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual BaseDataset GetBaseDataset()
		{
			return getDataset();
		}
		
		public override GanttDataset getDataset()
		{
			return dataset;
		}
		
		public virtual int getItemLabelAlignment()
		{
			return itemLabelAlignment;
		}
		
		public virtual int getItemLabelPosition()
		{
			return itemLabelPosition;
		}
		
		public virtual void setItemLabelAlignment(int itemLabelAlignment)
		{
			ChartUtil.CheckItemLabelAlignment(itemLabelAlignment);
			this.itemLabelAlignment = itemLabelAlignment;
		}
		
		public virtual void setItemLabelPosition(int itemLabelPosition)
		{
			ChartUtil.CheckItemLabelPosition(itemLabelPosition);
			this.itemLabelPosition = itemLabelPosition;
		}
		
		public GanttPlot() : this(defaultStyle)
		{
		}
		
		public override ChartStyle getStyle()
		{
			return style;
		}
		
		public override void refreshAutoTitles(Chart2 chart)
		{
			// Without a dataset the header title is left unchanged; otherwise the dataset's label
			// at index 0 becomes the automatic header title.
			if (dataset != null)
			{
				LabelProvider labelProvider = dataset.getLabelProvider();
				cytanor.report.DChartUtilities.setAutoTitle(chart.getHeaderTitle(), labelProvider.getLabel(0));
			}
		}
		
		internal virtual CategoryItemLabelGenerator CreateItemLabelGenerator(FormatingProperties fp)
		{
			CategoryItemLabelGenerator categoryItemLabelGenerator = null;
			// The default is java.text.DateFormat style 3 (SHORT) in the locale from fp; it is
			// replaced when the plot's item label format is itself a DateFormat, and that shared
			// format object is first given fp.
			java.text.DateFormat dateFormat = java.text.DateFormat.getDateInstance(3, fp.getLocale());
			ChartFormat chartFormat;
			if (getItemLabelFormat() is java.text.DateFormat)
			{
				chartFormat = getItemLabelFormat();
				chartFormat.setFormatingProperties(fp);
				dateFormat = (java.text.DateFormat)(object)chartFormat;
			}
			// The time zone from fp is applied to whichever format was chosen.
			java.text.DateFormat dateFormat2 = ChartAxisUtil.WithTimeZone(dateFormat, fp);
			// Show value and label gives "{0}   {2}", value only gives "{2}", label only gives
			// "{0}"; with neither flag set the method returns null.
			if (isShowValue())
			{
				if (isShowLabel())
				{
					categoryItemLabelGenerator = new StandardCategoryItemLabelGenerator("{0}   {2}", dateFormat2);
				}
				else
				{
					categoryItemLabelGenerator = new StandardCategoryItemLabelGenerator("{2}", dateFormat2);
				}
			}
			else if (isShowLabel())
			{
				categoryItemLabelGenerator = new StandardCategoryItemLabelGenerator("{0}", dateFormat2);
			}
			return categoryItemLabelGenerator;
		}
		
		protected internal override void SaveExtraProperties(java.io.PrintWriter pw, int i)
		{
			base.SaveExtraProperties(pw, i);
			// The axis and dataset properties are written with i one higher than the base call
			// received.
			i++;
			AbstractPlot.SaveAxisProperties(pw, i, dataset, categoryAxis, dataAxis);
		}
		
		protected internal override java.lang.StringBuilder BuildPropertyText(int i)
		{
			return AbstractPlot.AppendLabelPlacement(base.BuildPropertyText(i), i, getItemLabelAlignment(), getItemLabelPosition());
		}
		
		public override void readProperties(org.w3c.dom.Element element, Chart2 chart)
		{
			base.readProperties(element, chart);
			NodeList childNodes = element.getChildNodes();
			// Only element children are read, matched by exact node name, and unknown names are
			// ignored; a later element of the same name is applied after an earlier one.
			// CategoryAxis and DataAxis update the existing axis objects in place, while Dataset
			// replaces the dataset.
			for (int i = 0; i < childNodes.getLength(); i++)
			{
				if (childNodes.item(i) is org.w3c.dom.Element)
				{
					org.w3c.dom.Element element2 = (org.w3c.dom.Element)childNodes.item(i);
					if (element2.getNodeName().Equals("CategoryAxis"))
					{
						categoryAxis.readProperties(element2, chart);
					}
					else if (element2.getNodeName().Equals("DataAxis"))
					{
						dataAxis.readProperties(element2, chart);
					}
					else if (element2.getNodeName().Equals("ItemLabelPosition"))
					{
						string attribute = element2.getAttribute("value");
						// An empty value attribute is skipped and a non-numeric one makes parseInt
						// throw; only 10 to 13 are applied, so value="14" leaves the current
						// position as it was.
						if (attribute.Length > 0)
						{
							int num = java.lang.Integer.parseInt(attribute);
							switch (num)
							{
							case 10:
							case 11:
							case 12:
							case 13:
								setItemLabelPosition(num);
								break;
							}
						}
					}
					else if (element2.getNodeName().Equals("ItemLabelAlignment"))
					{
						string attribute2 = element2.getAttribute("value");
						// As with the position, only 0, 1 and 2 are applied and any other number
						// is ignored.
						if (attribute2.Length > 0)
						{
							int num2 = java.lang.Integer.parseInt(attribute2);
							switch (num2)
							{
							case 0:
							case 1:
							case 2:
								setItemLabelAlignment(num2);
								break;
							}
						}
					}
					else if (element2.getNodeName().Equals("Dataset"))
					{
						// The cast throws if ReadDataset returns a dataset that is not a
						// GanttDataset.
						setDataset((GanttDataset)DatasetHelper.ReadDataset(element2, chart));
					}
				}
			}
		}
		
		public override java.util.List getReferencedObject()
		{
			java.util.List referencedObject = base.getReferencedObject();
			// Data axis objects are appended before category axis objects, after the entries the
			// base list already holds.
			referencedObject.addAll(dataAxis.getReferencedObjects());
			referencedObject.addAll(categoryAxis.getReferencedObjects());
			return referencedObject;
		}
		
		static GanttPlot()
		{
			AbstractPlot.InitializeDefaults();
			defaultStyle = GanttStyle.Gantt;
		}
		
		protected GanttPlot(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
