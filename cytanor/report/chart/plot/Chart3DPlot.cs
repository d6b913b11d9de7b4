/*
 * Holds the settings of a 3D chart plot: its style, a category axis, an extra series axis, a
 * discrete numeric data axis, a wall background color and view parameters. The constructor
 * installs fresh axes, the static base and wall colors and a default ViewParams. Saving is split
 * in two. BuildPropertyText adds the wall color and view parameters only when they differ from
 * their defaults, and SaveExtraProperties writes the series axis under a SeriesAxis element.
 * readProperties reads both back by element name into the existing objects, and refreshAutoTitles
 * fills the header and axis titles from the dataset's label provider.
 */
using cytanor.chart3d.geom;
using cytanor.report.chart.axis;
using cytanor.report.chart.dataset;
using java.io;
using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using StreamingContext = System.Runtime.Serialization.StreamingContext;

namespace cytanor.report.chart.plot
{
	[System.Serializable]
	public partial class Chart3DPlot : StandardPlot
	{
		private Chart3DStyle amu;
		/// <summary>
		/// Series axis; setSeriesAxis rejects null, and SaveExtraProperties and readProperties use
		/// it without a null check.
		/// </summary>
		private BaseAxis amv;
		/// <summary>
		/// Wall background color, in the int form that ColorUtils.toCcColor produces for the
		/// defaults.
		/// </summary>
		private int amw;
		/// <summary>
		/// View parameters; setViewParams rejects null.
		/// </summary>
		private ViewParams at;
		private static Chart3DStyle defaultStyle;
		private static int defaultWallColor;
		private static int defaultBaseColor;

		public static Chart3DStyle DEFAULT_STYLE => defaultStyle;

		public static int DEFAULT_WALL_COLOR => defaultWallColor;

		public static int DEFAULT_BASE_COLOR => defaultBaseColor;

		public virtual BaseAxis getSeriesAxis()
		{
			return amv;
		}

		public virtual void setSeriesAxis(BaseAxis seriesAxis)
		{
			if (seriesAxis == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("seriesAxis");
			}
			amv = seriesAxis;
		}

		public override ChartStyle getStyle()
		{
			return amu;
		}

		public Chart3DPlot(Chart3DStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			amu = style;
			// The plot background takes the base color and the wall its own default; both statics
			// are assigned in the static constructor before any instance exists.
			setCategoryAxis(new BaseAxis());
			setSeriesAxis(new BaseAxis());
			setDataAxis(new DiscreteNumberAxis());
			setBackColor(defaultBaseColor);
			setWallBackColor(defaultWallColor);
			at = ViewParams.createDefault();
		}

		public virtual ViewParams getViewParams()
		{
			return at;
		}

		public virtual int getWallBackColor()
		{
			return amw;
		}

		public virtual void setWallBackColor(int wallBackgroundColor)
		{
			amw = wallBackgroundColor;
		}

		public Chart3DPlot()
			: this(defaultStyle)
		{
		}

		public virtual void setStyle(Chart3DStyle style)
		{
			if (style == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
			}
			amu = style;
		}

		public virtual void setViewParams(ViewParams viewParams)
		{
			if (viewParams == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("viewParams");
			}
			at = viewParams;
		}

		public override void refreshAutoTitles(cytanor.report.Chart2 chart)
		{
			// With no dataset no title is touched; otherwise label indices 0, 2, 3 and 4 go to the
			// header, category axis, series axis and data axis titles through
			// DChartUtilities.setAutoTitle.
			if (getDataset() != null)
			{
				LabelProvider labelProvider = getDataset().getLabelProvider();
				cytanor.report.DChartUtilities.setAutoTitle(chart.getHeaderTitle(), labelProvider.getLabel(0));
				cytanor.report.DChartUtilities.setAutoTitle(getCategoryAxis().getTitle(), labelProvider.getLabel(2));
				cytanor.report.DChartUtilities.setAutoTitle(getSeriesAxis().getTitle(), labelProvider.getLabel(3));
				cytanor.report.DChartUtilities.setAutoTitle(getDataAxis().getTitle(), labelProvider.getLabel(4));
			}
		}

		protected internal override java.lang.StringBuilder BuildPropertyText(int indent)
		{
			java.lang.StringBuilder stringBuilder = base.BuildPropertyText(indent);
			// Compared with the static default, so an unchanged wall color produces no
			// WallBackground element.
			if (getWallBackColor() != defaultWallColor)
			{
				ChartXmlWriter.WriteEmptyElement(stringBuilder, indent, "WallBackground", "color", java.lang.String.valueOf(getWallBackColor()));
			}
			// The current view parameters are compared via equals with a freshly created default
			// instance and are saved only when they differ.
			if (!getViewParams().equals(ViewParams.createDefault()))
			{
				getViewParams().saveProperties(stringBuilder, indent);
			}
			return stringBuilder;
		}

		protected internal override void SaveExtraProperties(PrintWriter pw, int indent)
		{
			base.SaveExtraProperties(pw, indent);
			// The series axis is written one indentation level deeper than the indent passed in,
			// under the element name SeriesAxis that readProperties matches.
			indent++;
			amv.saveProperties(pw, indent, "SeriesAxis");
		}

		public override void readProperties(org.w3c.dom.Element element, cytanor.report.Chart2 chart)
		{
			base.readProperties(element, chart);
			org.w3c.dom.NodeList childNodes = element.getChildNodes();
			for (int i = 0; i < childNodes.getLength(); i++)
			{
				if (childNodes.item(i) is org.w3c.dom.Element)
				{
					org.w3c.dom.Element element2 = (org.w3c.dom.Element)childNodes.item(i);
					string nodeName = element2.getNodeName();
					if ("SeriesAxis".Equals(nodeName))
					{
						// Settings are read into the existing series axis rather than replacing
						// it.
						amv.readProperties(element2, chart);
					}
					else if ("WallBackground".Equals(nodeName))
					{
						string str = element2.getAttribute("color");
						// An absent color attribute leaves the current color; text that is not an
						// integer makes parseInt throw.
						if (str.Length > 0)
						{
							int wallBackColor = java.lang.Integer.parseInt(str);
							setWallBackColor(wallBackColor);
						}
					}
					else if ("ViewParam".Equals(nodeName))
					{
						// Reads into the existing ViewParams object in place.
						getViewParams().readProperties(element2);
					}
				}
			}
		}

		static Chart3DPlot()
		{
			StandardPlot.InitializeDefaults4();
			defaultStyle = Chart3DStyle.BarInstance;
			// The defaults are built from java.awt.Color RGB components and converted to the
			// stored int form; BuildPropertyText compares the wall color against defaultWallColor.
			defaultWallColor = cytanor.lib.util.ColorUtils.toCcColor(new java.awt.Color(230, 230, 230));
			defaultBaseColor = cytanor.lib.util.ColorUtils.toCcColor(new java.awt.Color(180, 180, 180));
		}

		/// <summary>
		/// Calling this empty method triggers the static constructor if it has not run yet.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void EnsureStaticInit()
		{
		}

		[IKVM.Attributes.HideFromJava]
		protected Chart3DPlot(SerializationInfo objInfo, StreamingContext context)
			: base(objInfo, context)
		{
		}
	}
}
