/*
 * Holds the settings of a stock plot: a style, a StockDataset, a GroupAxis for categories, a
 * ContinuousNumberAxis for values, and where item labels are placed. The public constructors
 * install fresh axes through the null-checking setters, and readProperties fills the plot from XML
 * child elements. SaveExtraProperties and BuildPropertyText write the axes, dataset and label
 * placement back out. Changing the style with setStyle leaves the axes as they are.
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
using ikvm.@internal;
using org.w3c.dom;

namespace cytanor.report.chart.plot
{
	
	[Serializable]
	public class StockPlot : AbstractPlot
	{
		private static readonly StockStyle defaultStyle;
		
		private StockStyle style;
		
		private StockDataset dataset;
		
		private GroupAxis categoryAxis;
		
		private ContinuousNumberAxis dataAxis;
		
		private int itemLabelAlignment;
		
		private int itemLabelPosition;
		
		/// <summary>
		/// The body is empty, but a call still runs the static constructor first, which initializes
		/// the shared defaults and defaultStyle.
		/// </summary>
		public static void TouchStatics()
		{
		}
		
		public static StockStyle DEFAULT_STYLE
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
		
		public virtual ContinuousNumberAxis getDataAxis()
		{
			return dataAxis;
		}
		
		public override ChartStyle getStyle()
		{
			return style;
		}
		
		public virtual void setCategoryAxis(GroupAxis categoryAxis)
		{
			if (categoryAxis == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("categoryAxis");
			}
			this.categoryAxis = categoryAxis;
		}
		
		public virtual void setDataAxis(ContinuousNumberAxis dataAxis)
		{
			if (dataAxis == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("dataAxis");
			}
			this.dataAxis = dataAxis;
		}
		
		public virtual void setDataset(StockDataset dataset)
		{
			if (dataset == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("dataset");
			}
			this.dataset = dataset;
			this.dataset.updateReferences();
		}
		
		public StockPlot(StockStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			this.style = style;
			// A plot built here has non-null axes, since the setters reject null; alignment 0 and
			// position 10 lie within the ranges readProperties accepts.
			setCategoryAxis(new GroupAxis());
			setDataAxis(new ContinuousNumberAxis());
			itemLabelAlignment = 0;
			itemLabelPosition = 10;
		}
		
		public override StockDataset getDataset()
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
		
		public StockPlot() : this(defaultStyle)
		{
		}
		
		public virtual void setStyle(StockStyle style)
		{
			// Only null is rejected; the axes are neither replaced nor checked against the new
			// style.
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			this.style = style;
		}
		
		internal virtual CategoryItemLabelGenerator CreateDefaultLabelGenerator(java.util.Locale locale)
		{
			// The label generator is built by ChartUtil from this plot's settings and the given
			// locale.
			return ChartUtil.CreateItemLabelGenerator(this, locale);
		}
		
		public override void refreshAutoTitles(Chart2 chart)
		{
			// Without a dataset nothing changes; otherwise the dataset's label at index 0 becomes
			// the automatic header title.
			if (dataset != null)
			{
				LabelProvider labelProvider = dataset.getLabelProvider();
				cytanor.report.DChartUtilities.setAutoTitle(chart.getHeaderTitle(), labelProvider.getLabel(0));
			}
		}
		
		protected internal override void SaveExtraProperties(java.io.PrintWriter pw, int i)
		{
			base.SaveExtraProperties(pw, i);
			// Axis and dataset properties are saved with i one higher than the base call received.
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
			// CategoryAxis and DataAxis update the existing axes in place, while Dataset replaces
			// the dataset.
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
						// Empty value attributes are skipped and non-numeric ones make parseInt
						// throw; only 10 to 13 are applied, so value="9" leaves the position
						// unchanged.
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
						// Only 0, 1 and 2 are applied; any other number is ignored.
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
						// StockDataset.
						setDataset((StockDataset)DatasetHelper.ReadDataset(element2, chart));
					}
				}
			}
		}
		
		public override java.util.List getReferencedObject()
		{
			java.util.List referencedObject = base.getReferencedObject();
			// Category axis objects come before data axis objects, after the base list's entries;
			// both axes must be non-null here.
			referencedObject.addAll(categoryAxis.getReferencedObjects());
			// The data axis's referenced objects are read directly from the continuous axis.
			referencedObject.addAll(dataAxis.getReferencedObjects());
			return referencedObject;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual BaseDataset GetBaseDataset()
		{
			return getDataset();
		}
		
		static StockPlot()
		{
			AbstractPlot.InitializeDefaults();
			// Base defaults are initialized first; the parameterless constructor then uses
			// StockHighLowInstance.
			defaultStyle = StockStyle.StockHighLowInstance;
		}
		
		protected StockPlot(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
