/*
 * Turns a report chart definition into chart-library chart objects and draws them into a
 * Graphics2D area. Draw picks one of two paths by the kind of plot the chart holds. A single plot
 * goes through createPlot, which gets a dataset, then createSinglePlot, which picks a create
 * method by plot type; setCorrectJFreeChartValues then applies background, titles, legend, outline
 * and styling before drawing. A combined plot builds each sub-plot the same way and then either
 * merges the later ones into the first chart as extra dataset slots (combine types 0 and 1) or
 * adds all of them to a new combined domain or range plot (types 2 and 3). createPlot stores the
 * data handler, palette and group names in fields that the styling step reads, so it has to run
 * before setCorrectJFreeChartValues, and SetData has to be called before Draw when prebuilt
 * datasets are used.
 */
using System;
using IKVM.Attributes;
using ikvm.@internal;

using cytanor.chart3d;
using cytanor.chart3d.axis;
using cytanor.jfree.chart;
using cytanor.jfree.chart.axis;
using cytanor.jfree.chart.block;
using cytanor.jfree.chart.labels;
using cytanor.jfree.chart.plot;
using cytanor.jfree.chart.renderer;
using cytanor.jfree.chart.renderer.category;
using cytanor.jfree.chart.renderer.xy;
using cytanor.jfree.chart.title;
using cytanor.jfree.chart.urls;
using cytanor.jfree.data;
using cytanor.jfree.data.category;
using cytanor.jfree.data.general;
using cytanor.jfree.data.xy;

using cytanor.lib.util;
using cytanor.report;
using cytanor.report.chart;
using cytanor.report.chart.axis;
using cytanor.report.chart.plot;
using cytanor.report.chart.jfree;

using cytanor.report.i18n;
using java.awt;
using java.awt.geom;

using org.jfree.ui;
using org.jfree.util;

using XYPlot = cytanor.jfree.chart.plot.XYPlot;

#nullable disable
namespace cytanor.report.chart
{
  /// 
  /// Main class used for creating jfreechart objects based on a
  /// report definition
  [SourceFile("SourceFile")]
  public class ChartBuilder : Object
  {
    /// <summary>
    /// Report-side chart definition. Draw reads its plot kind, the create methods read its
    /// orientation and legend edge, and the styling step reads its colors, titles and legend.
    /// </summary>
    private readonly Chart2 chart;
    /// <summary>
    /// Prebuilt datasets indexed by plot position. createPlot reads them only when isformula is
    /// true, using the sub-plot index from the combined loop, or 0 for a single plot.
    /// </summary>
    private cytanor.jfree.data.general.Dataset[] datasetsarr;
    /// <summary>
    /// Three states: null means the dataset is built from the report plot definition; true means it
    /// is taken from datasetsarr; false means an error is reported and a null dataset is passed on.
    /// </summary>
    private java.lang.Boolean isformula;
    /// <summary>
    /// Set from the data handler each time createPlot builds report data, and handed to PlotStyler.
    /// In formula mode it is not assigned here, so it keeps its previous value, which starts as
    /// null.
    /// </summary>
    private PaintPalette paintPalette;
    private GroupNameValuesContainer groupNameValues;
    /// <summary>
    /// Replaced for every plot that createPlot builds from report data. After a combined chart it
    /// therefore holds the handler of the last sub-plot.
    /// </summary>
    private ReportChartData datahandler;

    /// <summary>
    /// Runs once, before the type is first used, so every create method that applies
    /// ChartFactory.getChartTheme() gets this RendererStyleTheme.
    /// </summary>
    static ChartBuilder()
    {
      ChartFactory.setChartTheme(new RendererStyleTheme());
    }

    /// <summary>
    /// The body is empty. Calling it still touches the type, and the language then runs the static
    /// constructor, so the chart theme is in place before any chart is built.
    /// </summary>
    public static void Initialize()
    {
    }

    public ChartBuilder(Chart2 chart)
    {
      this.chart = chart;
    }

    /// <summary>
    /// Must run before Draw to use prebuilt datasets. Passing null for isformula switches
    /// createPlot back to building data from the report definition.
    /// </summary>
    public virtual void SetData(
      java.lang.Boolean isformula,
      cytanor.jfree.data.general.Dataset[] darr)
    {
      this.datasetsarr = darr;
      this.isformula = isformula;
    }

    /// Returns the data handler of the last created plot
    public virtual ReportChartData GetDataSource()
    {
      // Null until createPlot has built a plot from report data. Formula-mode plots never set it.
      return this.datahandler;
    }

    /// Draws the chart into the given area
    /// graphics object
    /// desired area of drawing
    [Throws(new string[] {"cytanor.report.ReportException"})]
    public virtual void Draw(Graphics2D gd, Rectangle2D rd)
    {
      // Dispatches on the plot kind. A plot that is neither an AbstractPlot nor a CombinedPlot
      // draws nothing and raises no error.
      if (this.chart.getPlot() is cytanor.report.chart.plot.AbstractPlot)
        this.drawSinglePlot(gd, rd, (cytanor.report.chart.plot.AbstractPlot) this.chart.getPlot());
      else if (this.chart.getPlot() is cytanor.report.chart.plot.CombinedPlot)
        this.drawCombinedPlot(gd, rd, (cytanor.report.chart.plot.CombinedPlot) this.chart.getPlot());
    }

    /// Sets the automatic title of the chart
    /// The ChartTitle object.
    /// The value to set
    public static void setAutoTitle(ChartTitle title, string value)
    {
        title.SetAutoTitle(value);
    }

    /// Gets the title string of a chart
    /// the chart title
    /// 
    /// string the title as a string
    /// 
    public static string getTitle(ChartTitle chartTitle)
    {
        // The auto title wins when it is shown. Unlike ResolveTitle, a title formula is not
        // evaluated here and the stored title text is returned as it is.
        if (chartTitle.isShowAutoTitle())
            return chartTitle.GetAutoTitle();
        return chartTitle.getTitle();
    }

    /// 
    /// Resolves the chart title, evaluating the title formula if one is set.
    /// 
    /// chart title
    /// title string
    public static string ResolveTitle(ChartTitle ct)
    {
      // The checks go in order: a shown auto title first, then a title formula, which is evaluated
      // with the stored title passed along, and finally the plain stored title. The create methods
      // use this for every axis title.
      if (ct.isShowAutoTitle())
        return ct.GetAutoTitle();
      if (ct.getTitleFormula() != null)
        return FormulaEvaluator.EvaluateString(ct.getTitleFormula(), ct.getTitle(), null);
      return ct.getTitle();
    }

    /// Adds the plot of the source chart to the combined plot of the
    /// target chart
    /// jreechart target chart
    /// source chart
    private static void addPlot(JFreeChart jfc1, JFreeChart jfc2)
    {
      // jfc1 is the combined master built by getBaseCombinedPlot and jfc2 is one sub-chart. The
      // master's plot type decides whether jfc2's plot is cast to a category or an XY plot.
      Plot plot = jfc1.getPlot();
      if (jfc1.getPlot() is CategoryPlot)
      {
        CategoryPlot plot2 = (CategoryPlot) jfc2.getPlot();
        // A custom-configured drawing supplier is attached to the sub-plot's renderer, so that
        // renderer takes paints from it directly. A default-configured one is set on the combined
        // master plot instead.
        if (plot2.getRenderer() is AbstractCategoryItemRenderer && plot2.getDrawingSupplier() is CustomDrawingSupplier)
        {
          AbstractCategoryItemRenderer renderer = (AbstractCategoryItemRenderer) plot2.getRenderer();
          CustomDrawingSupplier drawingsupplier = (CustomDrawingSupplier) plot2.getDrawingSupplier();
          if (!drawingsupplier.IsDefaultConfiguration())
          {
            renderer.setDrawingSupplier(drawingsupplier);
          }
          else
          {
            plot.setDrawingSupplier(drawingsupplier);
          }
        }
        // The sub-plot is added only when the master is one of the two combined category plot
        // types. Otherwise the drawing-supplier step above still runs but nothing is added.
        if (plot is CombinedDomainCategoryPlot)
        {
          ((CombinedDomainCategoryPlot) plot).add(plot2);
        }
        else if (plot is CombinedRangeCategoryPlot)
        {
          ((CombinedRangeCategoryPlot) plot).add(plot2);
        }
      }
      else if (jfc1.getPlot() is XYPlot)
      {
        // Same drawing-supplier handling as the category branch, applied to an XY sub-plot and the
        // XY renderer.
        XYPlot plot3 = (XYPlot) jfc2.getPlot();
        if (plot3.getRenderer() is AbstractXYItemRenderer && plot3.getDrawingSupplier() is CustomDrawingSupplier)
        {
          AbstractXYItemRenderer renderer2 = (AbstractXYItemRenderer) plot3.getRenderer();
          CustomDrawingSupplier drawingsupplier2 = (CustomDrawingSupplier) plot3.getDrawingSupplier();
          if (!drawingsupplier2.IsDefaultConfiguration())
          {
            renderer2.setDrawingSupplier(drawingsupplier2);
          }
          else
          {
            plot.setDrawingSupplier(drawingsupplier2);
          }
        }
        // The sub-plot is added only when the master is a combined domain or combined range XY
        // plot.
        if (plot is CombinedDomainXYPlot)
        {
          ((CombinedDomainXYPlot) plot).add(plot3);
        }
        else if (plot is CombinedRangeXYPlot)
        {
          ((CombinedRangeXYPlot) plot).add(plot3);
        }
      }
    }

    /// 
    /// Sets up a combined plot based off an existing plot
    /// 
    /// jfreechart baseplot
    /// chart holding the combined plot definition
    /// 
    /// jfreechart combined object
    /// 
    private static JFreeChart getBaseCombinedPlot(JFreeChart jfc, Chart2 c)
    {
      // 1 when the report legend has an edge and 0 otherwise. It decides whether the new combined
      // chart creates a legend of its own.
      int num = ChartAxisUtil.GetLegendEdge(c.getLegend()) != null ? 1 : 0;
      cytanor.report.chart.plot.CombinedPlot combinedPlot = (cytanor.report.chart.plot.CombinedPlot) c.getPlot();
      Plot obj = null;
      Plot plot = jfc.getPlot();
      if (plot is CategoryPlot)
      {
        CategoryPlot catPlot = (CategoryPlot) plot;
        // Combine type 3 builds a range-combined plot that shares the first sub-plot's range axis.
        // Type 2 builds a domain-combined plot that shares its domain axis. The first plot's
        // orientation is copied in both cases.
        if (combinedPlot.getCombineType() == 3)
        {
          obj = new CombinedRangeCategoryPlot(catPlot.getRangeAxis());
        }
        else if (combinedPlot.getCombineType() == 2)
        {
          obj = new CombinedDomainCategoryPlot(catPlot.getDomainAxis());
        }
        ((CategoryPlot) obj).setOrientation(catPlot.getOrientation());
      }
      else if (plot is XYPlot)
      {
        XYPlot xYPlot = (XYPlot) plot;
        if (combinedPlot.getCombineType() == 3)
        {
          obj = new CombinedRangeXYPlot(xYPlot.getRangeAxis());
        }
        else if (combinedPlot.getCombineType() == 2)
        {
          obj = new CombinedDomainXYPlot(xYPlot.getDomainAxis());
        }
        ((XYPlot) obj).setOrientation(xYPlot.getOrientation());
      }
      // Created with an empty title that the next lines replace with the first sub-chart's title.
      // A null background paint leaves the chart background unfilled.
      JFreeChart jfreeChart = new JFreeChart("", new Font("SansSerif", Font.BOLD, 12), obj, num != 0);
      jfreeChart.setBackgroundPaint(null);
      jfreeChart.setTitle(jfc.getTitle());
      java.util.List subtitles = jfc.getSubtitles();
      // Only TextTitle subtitles are copied, which are the subtitle and footnote added by
      // addHeaderFooter. The first chart's LegendTitle is not copied; the constructor above
      // already created a legend when num is 1.
      for (int index = 0; index < subtitles.size(); ++index)
      {
        if (subtitles.get(index) is TextTitle)
          jfreeChart.addSubtitle((Title) subtitles.get(index));
      }
      LegendTitle legend1 = jfc.getLegend();
      LegendTitle legend2 = jfreeChart.getLegend();
      // The first sub-chart's legend has already been styled by setCorrectLegend, because
      // drawCombinedPlot styles each sub-chart before calling this. That styling is copied onto
      // the new chart's legend here.
      if (legend2 != null && legend1 != null)
      {
        legend2.setBackgroundPaint(legend1.getBackgroundPaint());
        legend2.setPosition(legend1.getPosition());
        legend2.setItemFont(legend1.getItemFont());
        legend2.setItemPaint(legend1.getItemPaint());
        legend2.setFrame(legend1.getFrame());
      }
      return jfreeChart;
    }

    /// 
    /// Removes the outline and the markers of the plot if no axis is visible
    /// 
    /// jfreechart plot
    /// report chart plot
    private static void setCorrectCharacterValues(Plot p, ChartPlot cp)
    {
      // Set to 1 when the plot, or for a combined plot any of its sub-plots, has at least one
      // visible axis. The loop stops at the first sub-plot that has one.
      int visible = 0;
      if (cp is cytanor.report.chart.plot.AbstractPlot && ChartBuilder.hasVisibleAxis((cytanor.report.chart.plot.AbstractPlot) cp))
        visible = 1;
      else if (cp is cytanor.report.chart.plot.CombinedPlot)
      {
        cytanor.report.chart.plot.CombinedPlot combinedPlot = (cytanor.report.chart.plot.CombinedPlot) cp;
        for (int index = 0; index < combinedPlot.size(); ++index)
        {
          if (ChartBuilder.hasVisibleAxis(combinedPlot.getPlot(index)))
          {
            visible = 1;
            break;
          }
        }
      }
      if (visible != 0)
        return;
      // With no visible axis the plot outline is removed. Category plots also lose their range and
      // domain markers for dataset index 0.
      p.setOutlinePaint(null);
      p.setOutlineStroke(null);
      if (!(p is CategoryPlot))
        return;
      CategoryPlot categoryPlot = (CategoryPlot) p;
      categoryPlot.clearRangeMarkers(0);
      categoryPlot.clearDomainMarkers(0);
    }

    /// 
    /// Checks whether one of the first three axes of the plot is visible
    /// 
    /// report chart plot
    private static bool hasVisibleAxis(cytanor.report.chart.plot.AbstractPlot ap)
    {
      // Checks axis indices 0, 1 and 2 through ChartAxisUtil.GetAxis. A missing axis, or one whose
      // position is NoneValue, counts as hidden.
      for (int index = 0; index < 3; ++index)
      {
        BaseAxis axis = ChartAxisUtil.GetAxis(ap, index);
        if (axis != null && axis.getAxisPosition() != AxisPosition.NoneValue)
          return true;
      }
      return false;
    }

    /// 
    /// Adds a jfree plot to an existing xyplot
    /// 
    /// xyplot to add
    /// xyplot to add from
    /// index of plot
    /// type of combine
    private static void addXYPlot(XYPlot xyp1, XYPlot xyp2, int index, int combineType)
    {
      // Index 1 marks the first merge. The master plot sits at slot 0 and is never passed as the
      // source, so its rendering order and custom drawing supplier are set up here, once.
      if (index == 1)
      {
        xyp1.setDatasetRenderingOrder(DatasetRenderingOrder.FORWARD);
        if (xyp1.getRenderer() is AbstractXYItemRenderer && xyp1.getDrawingSupplier() is CustomDrawingSupplier)
        {
          AbstractXYItemRenderer renderer = (AbstractXYItemRenderer) xyp1.getRenderer();
          CustomDrawingSupplier drawingsupplier = (CustomDrawingSupplier) xyp1.getDrawingSupplier();
          if (!drawingsupplier.IsDefaultConfiguration())
            renderer.setDrawingSupplier(drawingsupplier);
        }
      }
      // FORWARD renders datasets in ascending index order, so each later sub-plot is drawn over
      // the ones before it.
      xyp2.setDatasetRenderingOrder(DatasetRenderingOrder.FORWARD);
      // A custom supplier stays with the source renderer. A default one is placed on the master
      // plot.
      if (xyp2.getRenderer() is AbstractXYItemRenderer && xyp2.getDrawingSupplier() is CustomDrawingSupplier)
      {
        AbstractXYItemRenderer renderer = (AbstractXYItemRenderer) xyp2.getRenderer();
        CustomDrawingSupplier drawingsupplier = (CustomDrawingSupplier) xyp2.getDrawingSupplier();
        if (!drawingsupplier.IsDefaultConfiguration())
          renderer.setDrawingSupplier(drawingsupplier);
        else
          xyp1.setDrawingSupplier(drawingsupplier);
      }
      // The source's renderer and dataset take slot `index` on the master. For example, the third
      // sub-plot (index 2) lands in renderer and dataset slot 2.
      xyp1.setRenderer(index, xyp2.getRenderer());
      xyp1.setDataset(index, xyp2.getDataset());
      // Combine type 0 gives each slot its own range axis mapped to the same index, and type 1
      // gives each slot its own domain axis. With any other value the slot uses the master's axes.
      if (combineType == 0)
      {
        xyp1.setRangeAxis(index, xyp2.getRangeAxis());
        xyp1.mapDatasetToRangeAxis(index, index);
        xyp1.setRangeAxisLocation(index, xyp2.getRangeAxisLocation());
      }
      else if (combineType == 1)
      {
        xyp1.setDomainAxis(index, xyp2.getDomainAxis());
        xyp1.mapDatasetToDomainAxis(index, index);
        xyp1.setDomainAxisLocation(index, xyp2.getDomainAxisLocation());
      }
      // Only foreground-layer markers are copied. They are keyed to the slot index so that they
      // sit against that dataset's axes.
      java.util.Collection rangeMarkers = xyp2.getRangeMarkers(Layer.FOREGROUND);
      if (rangeMarkers != null)
      {
        java.util.Iterator enumerator = rangeMarkers.iterator();
        while (enumerator.hasNext())
          xyp1.addRangeMarker(index, (Marker) enumerator.next(), Layer.FOREGROUND);
      }
      java.util.Collection domainMarkers = xyp2.getDomainMarkers(Layer.FOREGROUND);
      if (domainMarkers == null)
        return;
      java.util.Iterator enumerator1 = domainMarkers.iterator();
      while (enumerator1.hasNext())
        xyp1.addDomainMarker(index, (Marker) enumerator1.next(), Layer.FOREGROUND);
    }

    /// 
    /// Sets up the title of the legend
    /// 
    /// jfree title
    /// report legend
    private static void setCorrectLegend(LegendTitle lt, Legend l)
    {
      // Does nothing when the report legend has no edge or the chart has no legend object.
      RectangleEdge legendType = ChartAxisUtil.GetLegendEdge(l);
      if (legendType != null && lt != null)
      {
        Color javaColor1 = ColorUtils.toJavaColor(l.getBackColor());
        lt.setBackgroundPaint(javaColor1);
        lt.setPosition(legendType);
        lt.setItemFont(l.getLegendFont());
        Color javaColor2 = ColorUtils.toJavaColor(l.getLegendColor());
        lt.setItemPaint(javaColor2);
        if (l.isDrawOutline())
        {
          Color javaColor3 = ColorUtils.toJavaColor(l.getOutlineColor());
          Stroke strokeFromLineStyle = ChartAxisUtil.GetLineStroke(l.getOutlineStyle(), l.getOutlineWidth());
          // The new border keeps the insets of the legend's current frame and changes only the
          // color and stroke taken from the report outline settings.
          LineBorder lineBorder = new LineBorder(javaColor3, strokeFromLineStyle, ((LineBorder) lt.getFrame()).getInsets());
          lt.setFrame(lineBorder);
        }
        else
          lt.setFrame(BlockBorder.NONE);
      }
    }

    /// 
    /// Returns the item collection of a generic renderer
    /// 
    /// report chart
    /// the plot in question
    /// plot index
    /// the legend item collection
    private static LegendItemCollection getLegendItems(
      Chart2 c,
      CategoryPlot cp,
      int i)
    {
      // Returns the plot's fixed legend items when they are set. Otherwise it asks the renderer
      // for one item per column, or per row when the sub-plot colors by series, and skips null
      // items. `i` selects the sub-plot definition and is also passed to the renderer as the
      // dataset index.
      LegendItemCollection result = cp.getFixedLegendItems();
      if (result == null)
      {
        result = new LegendItemCollection();
        CategoryDataset categoryDataset = cp.getDataset();
        if (categoryDataset != null)
        {
          CategoryItemRenderer renderer = cp.getRenderer();
          if (renderer != null)
          {
            if (!((cytanor.report.chart.plot.CombinedPlot) c.getPlot()).getPlot(i).isColorBySeries())
            {
              for (int column = 0; column < categoryDataset.getColumnCount(); ++column)
              {
                LegendItem legendItem = renderer.getLegendItem(i, column);
                if (legendItem != null)
                  result.add(legendItem);
              }
            }
            else
            {
              for (int row = 0; row < categoryDataset.getRowCount(); ++row)
              {
                LegendItem legendItem = renderer.getLegendItem(i, row);
                if (legendItem != null)
                  result.add(legendItem);
              }
            }
          }
        }
      }
      return result;
    }

    /// 
    /// Returns the legend items of all datasets of the plot up to the given
    /// index
    /// 
    /// report chart
    /// the plot in question
    /// last dataset index
    /// the legend item collection
    private static LegendItemCollection getLegendItemsUpTo(
      Chart2 c,
      CategoryPlot cp,
      int i)
    {
      // Collects items for datasets 0 through i inclusive and skips any slot that has no dataset
      // or no renderer. The color-by-series choice comes from sub-plot i and is used for every
      // slot.
      LegendItemCollection result = cp.getFixedLegendItems();
      if (result == null)
      {
        result = new LegendItemCollection();
        for (int datasetIndex = 0; datasetIndex <= i; ++datasetIndex)
        {
          CategoryDataset categoryDataset = cp.getDataset(datasetIndex);
          if (categoryDataset == null)
            continue;
          CategoryItemRenderer renderer = cp.getRenderer(datasetIndex);
          if (renderer == null)
            continue;
          if (!((cytanor.report.chart.plot.CombinedPlot) c.getPlot()).getPlot(i).isColorBySeries())
          {
            for (int column = 0; column < categoryDataset.getColumnCount(); ++column)
            {
              LegendItem legendItem = renderer.getLegendItem(datasetIndex, column);
              if (legendItem != null)
                result.add(legendItem);
            }
          }
          else
          {
            for (int row = 0; row < categoryDataset.getRowCount(); ++row)
            {
              LegendItem legendItem = renderer.getLegendItem(datasetIndex, row);
              if (legendItem != null)
                result.add(legendItem);
            }
          }
        }
      }
      return result;
    }

    /// 
    /// Adds the second categoryplot as a new category plot to the first one,
    /// copying all relevant markers, datasets and renderers
    /// 
    /// base chart for the report objects
    /// target plot
    /// source plot
    /// map location of the new plot
    /// type of combine
    private static void addCategoryPlot(
      Chart2 c,
      CategoryPlot cp1,
      CategoryPlot cp2,
      int i1,
      int i2)
    {
      // i1 is the slot index the source plot takes on the master, and i2 is the combine type: 0
      // gives separate range axes and 1 gives separate domain axes. Index 1 sets up the master the
      // same way as addXYPlot does.
      if (i1 == 1)
      {
        cp1.setDatasetRenderingOrder(DatasetRenderingOrder.FORWARD);
        if (cp1.getRenderer() is AbstractCategoryItemRenderer && cp1.getDrawingSupplier() is CustomDrawingSupplier)
        {
          AbstractCategoryItemRenderer renderer = (AbstractCategoryItemRenderer) cp1.getRenderer();
          CustomDrawingSupplier drawingsupplier = (CustomDrawingSupplier) cp1.getDrawingSupplier();
          if (!drawingsupplier.IsDefaultConfiguration())
            renderer.setDrawingSupplier(drawingsupplier);
        }
      }
      cp2.setDatasetRenderingOrder(DatasetRenderingOrder.FORWARD);
      if (cp2.getRenderer() is AbstractCategoryItemRenderer && cp2.getDrawingSupplier() is CustomDrawingSupplier)
      {
        AbstractCategoryItemRenderer renderer = (AbstractCategoryItemRenderer) cp2.getRenderer();
        CustomDrawingSupplier drawingsupplier = (CustomDrawingSupplier) cp2.getDrawingSupplier();
        if (!drawingsupplier.IsDefaultConfiguration())
          renderer.setDrawingSupplier(drawingsupplier);
        else
          cp1.setDrawingSupplier(drawingsupplier);
      }
      // The source's dataset and renderer go into slot i1. Axes, foreground markers and legend
      // items follow the same scheme as in addXYPlot.
      cp1.setDataset(i1, cp2.getDataset());
      cp1.setRenderer(i1, cp2.getRenderer());
      if (i2 == 0)
      {
        cp1.setRangeAxis(i1, cp2.getRangeAxis());
        cp1.mapDatasetToRangeAxis(i1, i1);
        cp1.setRangeAxisLocation(i1, cp2.getRangeAxisLocation());
      }
      else if (i2 == 1)
      {
        cp1.setDomainAxis(i1, cp2.getDomainAxis());
        cp1.mapDatasetToDomainAxis(i1, i1);
        cp1.setDomainAxisLocation(i1, cp2.getDomainAxisLocation());
      }
      java.util.Collection rangeMarkers = cp2.getRangeMarkers(Layer.FOREGROUND);
      if (rangeMarkers != null)
      {
        java.util.Iterator enumerator = rangeMarkers.iterator();
        while (enumerator.hasNext())
          cp1.addRangeMarker(i1, (Marker) enumerator.next(), Layer.FOREGROUND);
      }
      java.util.Collection domainMarkers = cp2.getDomainMarkers(Layer.FOREGROUND);
      // Category domain markers are cast to CategoryMarker before they are added to the slot.
      if (domainMarkers != null)
      {
        java.util.Iterator enumerator = domainMarkers.iterator();
        while (enumerator.hasNext())
          cp1.addDomainMarker(i1, (CategoryMarker) enumerator.next(), Layer.FOREGROUND);
      }
      // If neither plot has a fixed legend, nothing is done and the master's legend is computed
      // from all of its slots. Otherwise the result is always a fixed list on the master.
      LegendItemCollection fixedLegendItems1 = cp1.getFixedLegendItems();
      LegendItemCollection fixedLegendItems2 = cp2.getFixedLegendItems();
      if (fixedLegendItems1 == null && fixedLegendItems2 == null)
        return;
      // The master already has a fixed list. The source's fixed items are appended, or, if it has
      // none, the items computed for it at slot i1.
      if (fixedLegendItems1 != null)
      {
        if (fixedLegendItems2 != null)
          fixedLegendItems1.addAll(fixedLegendItems2);
        else
          fixedLegendItems1.addAll(ChartBuilder.getLegendItems(c, cp2, i1));
      }
      else
      {
        // Only the source has a fixed list. A list is built from the master's computed items for
        // its earlier slots, the source's fixed items are added after them, and the list is stored
        // so that later merges take the branch above.
        LegendItemCollection result = new LegendItemCollection();
        for (int index = 0; index < i1; ++index)
          result.addAll(ChartBuilder.getLegendItemsUpTo(c, cp1, index));
        result.addAll(fixedLegendItems2);
        cp1.setFixedLegendItems(result);
      }
    }

    /// Creates the JFreeChart graphics object
    /// the appropriate jfree plot object
    /// dataset of values
    /// the jfreechart generic plot object
    private JFreeChart createSinglePlot(
      cytanor.report.chart.plot.AbstractPlot ap,
      cytanor.jfree.data.general.Dataset d)
    {
      // Picks a create method by report plot type, testing in this order; the first type that
      // matches is used. Each create method casts the general dataset to the kind it needs. An
      // unrecognized plot type yields null, which drawSinglePlot reports as an error.
      if (ap is GanttPlot)
        return this.createGanttPlot((GanttPlot) ap, d);
      if (ap is cytanor.report.chart.plot.PiePlot)
        return this.createPiePlot((cytanor.report.chart.plot.PiePlot) ap, d);
      if (ap is AreaPlot)
        return this.createAreaPlot((AreaPlot) ap, d);
      if (ap is cytanor.report.chart.plot.BarPlot)
        return this.createBarPlot((cytanor.report.chart.plot.BarPlot) ap, d);
      if (ap is Chart3DPlot)
        return this.createChart3DPlot((Chart3DPlot) ap, d);
      if (ap is ContinuousAreaPlot)
        return this.createContinuousAreaPlot((ContinuousAreaPlot) ap, d);
      if (ap is ContinuousBarPlot)
        return this.createContinuousBarPlot((ContinuousBarPlot) ap, d);
      if (ap is ContinuousLinePlot)
        return this.createContinuousLinePlot((ContinuousLinePlot) ap, d);
      if (ap is cytanor.report.chart.plot.LinePlot)
        return this.createLinePlot((cytanor.report.chart.plot.LinePlot) ap, d);
      if (ap is cytanor.report.chart.plot.PolarPlot)
        return this.createPolarPlot((cytanor.report.chart.plot.PolarPlot) ap, d);
      if (ap is StockPlot)
        return this.createStockPlot((StockPlot) ap, d);
      return ap is cytanor.report.chart.plot.XYPlot ? this.createXYPlot((cytanor.report.chart.plot.XYPlot) ap, d) : null;
    }

    /// create an area plot chart with the standard configuration
    /// report area plot
    /// the general dataset
    /// jfreechart object
    private JFreeChart createAreaPlot(AreaPlot ap, cytanor.jfree.data.general.Dataset d)
    {
      // The legend flag is 1 when the report legend has an edge. The category-axis and data-axis
      // titles are resolved, including formulas.
      PlotOrientation plotOrientation = ChartAxisUtil.GetPlotOrientation(this.chart);
      int num = ChartAxisUtil.GetLegendEdge(this.chart.getLegend()) == null ? 0 : 1;
      string title1 = ChartBuilder.ResolveTitle(ap.getCategoryAxis().getTitle());
      string title2 = ChartBuilder.ResolveTitle(ap.getDataAxis().getTitle());
      AreaStyle style = (AreaStyle) ap.getStyle();
      JFreeChart jfreeChart;
      // Four area styles are supported, and any other style throws IllegalStateException. The
      // stacked styles replace the range axis with a LogarithmicAxis that allows negatives when
      // the data axis is logarithmic; the percent styles never do.
      if (style.Equals(AreaStyle.Area2DStackedInstance))
      {
        NumberAxis valueAxis = new NumberAxis(title2);
        CategoryAxis domainAxis = new CategoryAxis(title1);
        StackedAreaRenderer2D stackedAreaRenderer2D = new StackedAreaRenderer2D();
        CategoryPlot catPlot = new CategoryPlot((CategoryDataset) d, domainAxis, valueAxis, stackedAreaRenderer2D);
        catPlot.setOrientation(plotOrientation);
        jfreeChart = new JFreeChart("", JFreeChart.DEFAULT_TITLE_FONT, catPlot, num != 0);
        if (((ContinuousNumberAxis) ap.getDataAxis()).isLogarithmicScale())
        {
          LogarithmicAxis logarithmicAxis = new LogarithmicAxis(title2);
          logarithmicAxis.setAllowNegativesFlag(true);
          catPlot.setRangeAxis(logarithmicAxis);
        }
      }
      else
      {
        if (style.Equals(AreaStyle.Area3DStackedInstance))
        {
          CategoryAxis3D categoryAxis3D = new CategoryAxis3D(title1);
          NumberAxis3D numberAxis3D = new NumberAxis3D(title2);
          StackedAreaRenderer3D stackedAreaRenderer3D = new StackedAreaRenderer3D();
          CategoryPlot catPlot = new CategoryPlot((CategoryDataset) d, categoryAxis3D, numberAxis3D, stackedAreaRenderer3D);
          // In the 3D styles, columns render in descending order when the plot is horizontal and
          // in ascending order otherwise.
          if (plotOrientation == PlotOrientation.HORIZONTAL)
            catPlot.setColumnRenderingOrder(SortOrder.DESCENDING);
          else
            catPlot.setColumnRenderingOrder(SortOrder.ASCENDING);
          catPlot.setOrientation(plotOrientation);
          jfreeChart = new JFreeChart("", JFreeChart.DEFAULT_TITLE_FONT, catPlot, num != 0);
          if (((ContinuousNumberAxis) ap.getDataAxis()).isLogarithmicScale())
          {
            LogarithmicAxis logarithmicAxis = new LogarithmicAxis(title2);
            logarithmicAxis.setAllowNegativesFlag(true);
            catPlot.setRangeAxis(logarithmicAxis);
          }
        }
        else if (style.Equals(AreaStyle.Area2DPercentInstance))
        {
          CategoryAxis domainAxis = new CategoryAxis(title1);
          NumberAxis valueAxis = new NumberAxis(title2);
          StackedAreaRenderer2D stackedAreaRenderer2D = new StackedAreaRenderer2D(true);
          CategoryPlot catPlot = new CategoryPlot((CategoryDataset) d, domainAxis, valueAxis, stackedAreaRenderer2D);
          catPlot.setOrientation(plotOrientation);
          // The percent styles set both range-axis margins to zero, so the axis ends exactly at
          // the data bounds.
          NumberAxis rangeAxis = (NumberAxis) catPlot.getRangeAxis();
          rangeAxis.setLowerMargin(0.0f);
          rangeAxis.setUpperMargin(0.0f);
          catPlot.setRangeAxis(rangeAxis);
          jfreeChart = new JFreeChart("", JFreeChart.DEFAULT_TITLE_FONT, catPlot, num != 0);
        }
        else if (style.Equals(AreaStyle.Area3DPercentInstance))
        {
          CategoryAxis3D catAxis = new CategoryAxis3D(title1);
          NumberAxis3D valueAxis = new NumberAxis3D(title2);
          StackedAreaRenderer3D stackedAreaRenderer3D = new StackedAreaRenderer3D(true);
          CategoryPlot catPlot = new CategoryPlot((CategoryDataset) d, catAxis, valueAxis, stackedAreaRenderer3D);
          NumberAxis rangeAxis = (NumberAxis) catPlot.getRangeAxis();
          rangeAxis.setLowerMargin(0.0f);
          rangeAxis.setUpperMargin(0.0f);
          catPlot.setRangeAxis(rangeAxis);
          if (plotOrientation == PlotOrientation.HORIZONTAL)
            catPlot.setColumnRenderingOrder(SortOrder.DESCENDING);
          else
            catPlot.setColumnRenderingOrder(SortOrder.ASCENDING);
          catPlot.setOrientation(plotOrientation);
          jfreeChart = new JFreeChart("", JFreeChart.DEFAULT_TITLE_FONT, catPlot, num != 0);
        }
        else
        {
          string s = "Unknown chart style";
          throw new java.lang.IllegalStateException(s);
        }
      }
      // For every area style, zero domain margins make the area start and end at the plot edges.
      // The theme is applied after all axes have been replaced, so the final axes are themed too.
      CategoryPlot plot = (CategoryPlot) jfreeChart.getPlot();
      CategoryAxis domainAxis1 = plot.getDomainAxis();
      domainAxis1.setLowerMargin(0.0f);
      domainAxis1.setUpperMargin(0.0f);
      plot.setDomainAxis(domainAxis1);
      ChartFactory.getChartTheme().apply(jfreeChart);
      return jfreeChart;
    }

    /// create a bar plot chart with the standard configuration
    /// report bar plot
    /// the general dataset
    /// jfreechart object
    private JFreeChart createBarPlot(cytanor.report.chart.plot.BarPlot bp, cytanor.jfree.data.general.Dataset d)
    {
      // The plain and stacked styles come from ChartFactory with tooltips and URLs turned off. The
      // two percent styles use the local helpers. Any unknown style throws IllegalStateException.
      PlotOrientation plotOrientation = ChartAxisUtil.GetPlotOrientation(this.chart);
      int num = ChartAxisUtil.GetLegendEdge(this.chart.getLegend()) == null ? 0 : 1;
      string title1 = ChartBuilder.ResolveTitle(bp.getCategoryAxis().getTitle());
      string title2 = ChartBuilder.ResolveTitle(bp.getDataAxis().getTitle());
      BarStyle style = (BarStyle) bp.getStyle();
      JFreeChart jfreeChart;
      if (style.Equals(BarStyle.Bar2D))
        jfreeChart = ChartFactory.createBarChart("", title1, title2, (CategoryDataset) d, plotOrientation, num != 0, false, false);
      else if (style.Equals(BarStyle.Bar2DStacked))
        jfreeChart = ChartFactory.createStackedBarChart("", title1, title2, (CategoryDataset) d, plotOrientation, num != 0, false, false);
      else if (style.Equals(BarStyle.Bar2DPercent))
        jfreeChart = this.createStackedBarChart("", title1, title2, (CategoryDataset) d, plotOrientation, num != 0);
      else if (style.Equals(BarStyle.Bar3D))
        jfreeChart = ChartFactory.createBarChart3D("", title1, title2, (CategoryDataset) d, plotOrientation, num != 0, false, false);
      else if (style.Equals(BarStyle.Bar3DStacked))
      {
        jfreeChart = ChartFactory.createStackedBarChart3D("", title1, title2, (CategoryDataset) d, plotOrientation, num != 0, false, false);
      }
      else
      {
        if (!style.Equals(BarStyle.Bar3DPercent))
        {
          string s = "Unknown chart style";
          throw new java.lang.IllegalStateException(s);
        }
        jfreeChart = this.createStackedBarChart3D("", title1, title2, (CategoryDataset) d, plotOrientation, num != 0);
      }
      // Percent styles keep their linear range. Every other style switches to a LogarithmicAxis
      // that allows negatives when the data axis is logarithmic.
      if (!style.Equals(BarStyle.Bar2DPercent) && !style.Equals(BarStyle.Bar3DPercent) && ((ContinuousNumberAxis) bp.getDataAxis()).isLogarithmicScale())
      {
        LogarithmicAxis logarithmicAxis = new LogarithmicAxis(title2);
        logarithmicAxis.setAllowNegativesFlag(true);
        ((CategoryPlot) jfreeChart.getPlot()).setRangeAxis(logarithmicAxis);
      }
      return jfreeChart;
    }

    /// create a 3d plot chart with the standard configuration
    /// report 3d plot
    /// the general dataset
    /// jfreechart object
    private JFreeChart createChart3DPlot(Chart3DPlot cdp, cytanor.jfree.data.general.Dataset d)
    {
      // Builds a Plot3D with the mapped style. The category-axis title goes on the column axis,
      // the series-axis title on the row axis, and the data-axis title on both summary axes. The
      // chart is created without a legend regardless of the report legend setting.
      Plot3D chart = new Plot3D((CategoryDataset) d);
      chart.setChartStyle(Chart3DHelper.MapStyle(cdp.getStyle()));
      string title1 = ChartBuilder.ResolveTitle(cdp.getCategoryAxis().getTitle());
      chart.setAxis(new TextAxis(title1, Axis3D.ColumnAxisType));
      string title2 = ChartBuilder.ResolveTitle(cdp.getSeriesAxis().getTitle());
      chart.setAxis(new TextAxis(title2, Axis3D.RowAxisType));
      string title3 = ChartBuilder.ResolveTitle(cdp.getDataAxis().getTitle());
      chart.setAxis(new TickLabelAxis(title3, Axis3D.SummaryLeftAxisType));
      chart.setAxis(new TickLabelAxis(title3, Axis3D.SummaryRightAxisType));
      return new JFreeChart("", JFreeChart.DEFAULT_TITLE_FONT, chart, false);
    }

    /// create a continuous area plot chart with the standard configuration
    /// report continuous area plot
    /// the general dataset
    /// jfreechart object
    private JFreeChart createContinuousAreaPlot(
      ContinuousAreaPlot cap,
      cytanor.jfree.data.general.Dataset d)
    {
      PlotOrientation orientation = ChartAxisUtil.GetPlotOrientation(this.chart);
      int num = ChartAxisUtil.GetLegendEdge(this.chart.getLegend()) == null ? 0 : 1;
      string title1 = ChartBuilder.ResolveTitle(cap.getCategoryAxis().getTitle());
      string title2 = ChartBuilder.ResolveTitle(cap.getDataAxis().getTitle());
      // The stacked XY area chart comes from the local helper with tooltips and URLs off. A date
      // style then replaces the numeric domain axis with a DateAxis.
      JFreeChart jfreeChart = this.createXYAreaChart("", title1, title2, (TableXYDataset) d, orientation, num != 0, false, false);
      XYPlot plot = (XYPlot) jfreeChart.getPlot();
      int num1 = ((ContinuousAreaStyle) cap.getStyle()).isDate() ? 1 : 0;
      if (num1 != 0)
      {
        DateAxis dateAxis = new DateAxis(title1);
        plot.setDomainAxis(dateAxis);
      }
      // The renderer is the StackedXYAreaRenderer2D created by createXYAreaChart, so the cast
      // matches, and X coordinates are set to be rounded.
      StackedXYAreaRenderer2D renderer = (StackedXYAreaRenderer2D) plot.getRenderer();
      renderer.setRoundXCoordinates(true);
      if (((ContinuousNumberAxis) cap.getDataAxis()).isLogarithmicScale())
      {
        LogarithmicAxis logarithmicAxis = new LogarithmicAxis(title2);
        logarithmicAxis.setAllowNegativesFlag(true);
        plot.setRangeAxis(logarithmicAxis);
      }
      ValueAxis domainAxis = plot.getDomainAxis();
      plot.setDomainAxis(domainAxis);
      ChartFactory.getChartTheme().apply(jfreeChart);
      return jfreeChart;
    }

    /// Create a continuous bar plot with the specified plot style
    /// report continuous bar plot
    /// dataset of values
    /// the continuous bar plot object
    private JFreeChart createContinuousBarPlot(
      ContinuousBarPlot cbp,
      cytanor.jfree.data.general.Dataset d)
    {
      PlotOrientation orientation = ChartAxisUtil.GetPlotOrientation(this.chart);
      int num = ChartAxisUtil.GetLegendEdge(this.chart.getLegend()) == null ? 0 : 1;
      string title1 = ChartBuilder.ResolveTitle(cbp.getCategoryAxis().getTitle());
      string title2 = ChartBuilder.ResolveTitle(cbp.getDataAxis().getTitle());
      int isdate = ((ContinuousBarStyle) cbp.getStyle()).isDate() ? 1 : 0;
      // The isdate flag tells ChartFactory whether to give the XY bar chart a date domain axis. A
      // logarithmic data axis then replaces the range axis.
      JFreeChart chart = ChartFactory.createXYBarChart("", title1, isdate != 0, title2, (IntervalXYDataset) d, orientation, num != 0, false, false);
      if (((ContinuousNumberAxis) cbp.getDataAxis()).isLogarithmicScale())
      {
        LogarithmicAxis logarithmicAxis = new LogarithmicAxis(title2);
        logarithmicAxis.setAllowNegativesFlag(true);
        ((XYPlot) chart.getPlot()).setRangeAxis(logarithmicAxis);
      }
      return chart;
    }

    /// Create a continuous line plot with the specified plot style
    /// report continuous line plot
    /// dataset of values
    /// the continuous line plot object
    private JFreeChart createContinuousLinePlot(ContinuousLinePlot clp, cytanor.jfree.data.general.Dataset d)
    {
      PlotOrientation orientation = ChartAxisUtil.GetPlotOrientation(this.chart);
      int num = ChartAxisUtil.GetLegendEdge(this.chart.getLegend()) == null ? 0 : 1;
      string title1 = ChartBuilder.ResolveTitle(clp.getCategoryAxis().getTitle());
      string title2 = ChartBuilder.ResolveTitle(clp.getDataAxis().getTitle());
      int isdate = ((ContinuousLineStyle) clp.getStyle()).isDate() ? 1 : 0;
      JFreeChart chart;
      // A date style uses the time series chart, which takes no orientation argument, so the
      // orientation is set afterwards. Other styles use an XY line chart built with the
      // orientation.
      if (isdate != 0)
      {
        chart = ChartFactory.createTimeSeriesChart("", title1, title2, (XYDataset) d, num != 0, false, false);
        ((XYPlot) chart.getPlot()).setOrientation(orientation);
      }
      else
        chart = ChartFactory.createXYLineChart("", title1, title2, (XYDataset) d, orientation, num != 0, false, false);
      if (((ContinuousNumberAxis) clp.getDataAxis()).isLogarithmicScale())
      {
        LogarithmicAxis logarithmicAxis = new LogarithmicAxis(title2);
        logarithmicAxis.setAllowNegativesFlag(true);
        ((XYPlot) chart.getPlot()).setRangeAxis(logarithmicAxis);
      }
      return chart;
    }

    /// <summary>
    /// A Gantt chart is built straight from the interval category dataset, using only the resolved
    /// axis titles and the legend flag. No orientation or logarithmic handling is applied.
    /// </summary>
    private JFreeChart createGanttPlot(GanttPlot gp, cytanor.jfree.data.general.Dataset d)
    {
      IntervalCategoryDataset categoryDataset = (IntervalCategoryDataset) d;
      int num = ChartAxisUtil.GetLegendEdge(this.chart.getLegend()) == null ? 0 : 1;
      string title1 = ChartBuilder.ResolveTitle(gp.getCategoryAxis().getTitle());
      string title2 = ChartBuilder.ResolveTitle(gp.getDataAxis().getTitle());
      return ChartFactory.createGanttChart("", title1, title2, categoryDataset, num != 0, false, false);
    }

    /// Create a line plot with the specified plot style
    /// report line plot
    /// dataset of values
    /// the line plot object
    private JFreeChart createLinePlot(cytanor.report.chart.plot.LinePlot lp, cytanor.jfree.data.general.Dataset d)
    {
      CategoryDataset dataset = (CategoryDataset) d;
      PlotOrientation orientation = ChartAxisUtil.GetPlotOrientation(this.chart);
      int num = ChartAxisUtil.GetLegendEdge(this.chart.getLegend()) == null ? 0 : 1;
      string title1 = ChartBuilder.ResolveTitle(lp.getCategoryAxis().getTitle());
      string title2 = ChartBuilder.ResolveTitle(lp.getDataAxis().getTitle());
      LineStyle style = (LineStyle) lp.getStyle();
      JFreeChart chart = ChartFactory.createLineChart("", title1, title2, dataset, orientation, num != 0, false, false);
      CategoryPlot categoryPlot = chart.getCategoryPlot();
      // Marker-line styles turn on filled shapes at every data point on top of the lines.
      if (style.isMarkerLine())
      {
        LineAndShapeRenderer renderer = (LineAndShapeRenderer) categoryPlot.getRenderer();
        renderer.setBaseShapesVisible(true);
        renderer.setBaseShapesFilled(true);
      }
      // The two percent line styles fix the range to 0.0 to 1.0 and skip the logarithmic setting.
      // Other styles may switch to a LogarithmicAxis.
      if (style.Equals(LineStyle.LinePercentInstance) || style.Equals(LineStyle.LineMarkerPercentInstance))
      {
        NumberAxis rangeAxis = (NumberAxis) categoryPlot.getRangeAxis();
        rangeAxis.setRange(0.0, 1.0);
      }
      else if (((ContinuousNumberAxis) lp.getDataAxis()).isLogarithmicScale())
      {
        LogarithmicAxis logarithmicAxis = new LogarithmicAxis(title2);
        logarithmicAxis.setAllowNegativesFlag(true);
        ((CategoryPlot) chart.getPlot()).setRangeAxis(logarithmicAxis);
      }
      return chart;
    }

    private JFreeChart createPiePlot(cytanor.report.chart.plot.PiePlot pp, cytanor.jfree.data.general.Dataset d)
    {
      int num = ChartAxisUtil.GetLegendEdge(this.chart.getLegend()) == null ? 0 : 1;
      cytanor.report.chart.plot.ChartStyle style = pp.getStyle();
      JFreeChart plotChart;
      // A multiple 3D pie splits the category dataset by column into separate pies. Each pie is
      // drawn from the template chart built here, which holds a SolrivikPiePlot3D, a bold bottom
      // title, no legend and no background.
      if (style.Equals(MultiplePieStyle.Pie3DMultipleInstance))
      {
        cytanor.jfree.chart.plot.MultiplePiePlot multiplePiePlot = new cytanor.jfree.chart.plot.MultiplePiePlot((CategoryDataset) d);
        multiplePiePlot.setDataExtractOrder(TableOrder.BY_COLUMN);
        multiplePiePlot.setBackgroundPaint(null);
        multiplePiePlot.setOutlineStroke(null);
        JFreeChart jFreeChart = new JFreeChart(new SolrivikPiePlot3D(null));
        TextTitle textTitle = new TextTitle("Series Title", new Font("SansSerif", Font.BOLD, 12));
        textTitle.setPosition(RectangleEdge.BOTTOM);
        jFreeChart.setTitle(textTitle);
        jFreeChart.removeLegend();
        jFreeChart.setBackgroundPaint(null);
        multiplePiePlot.setPieChart(jFreeChart);
        plotChart = new JFreeChart("", JFreeChart.DEFAULT_TITLE_FONT, multiplePiePlot, num != 0);
      }
      else if (style.Equals(PieStyle.Pie2D))
      {
        SolrivikPiePlot plot = new SolrivikPiePlot((PieDataset) d);
        // Insets are 0 at the top and 5 on the left, bottom and right.
        plot.setInsets(new RectangleInsets(0.0, 5.0, 5.0, 5.0));
        plotChart = new JFreeChart("", JFreeChart.DEFAULT_TITLE_FONT, plot, num != 0);
      }
      else if (style.Equals(PieStyle.Pie3D))
      {
        SolrivikPiePlot3D plot = new SolrivikPiePlot3D((PieDataset) d);
        plot.setInsets(new RectangleInsets(0.0, 5.0, 5.0, 5.0));
        plotChart = new JFreeChart("", JFreeChart.DEFAULT_TITLE_FONT, plot, num != 0);
      }
      else if (style.Equals(PieStyle.Ring2D))
      {
        SolrivikRingPlot plot = new SolrivikRingPlot((PieDataset) d);
        plot.setInsets(new RectangleInsets(0.0, 5.0, 5.0, 5.0));
        plotChart = new JFreeChart("", JFreeChart.DEFAULT_TITLE_FONT, plot, num != 0);
      }
      else if (style.Equals(PieStyle.Ring3D))
      {
        Doughnut3DPiePlot plot = new Doughnut3DPiePlot((PieDataset) d);
        plot.setInteriorGap(0.2);
        // The 3D ring uses a 0.2 interior gap and a 0.5-wide section outline with the AWT butt cap
        // (0) and round join (1).
        plot.setBaseSectionOutlineStroke(new BasicStroke(0.5f, 0, 1));
        plotChart = new JFreeChart("", JFreeChart.DEFAULT_TITLE_FONT, plot, num != 0);
      }
      else
      {
        string s = "Unknown chart style";
        throw new java.lang.IllegalStateException(s);
      }
      Plot plot1 = plotChart.getPlot();
      // When the plot is a SolrivikPiePlot and a legend is shown, the standard legend is wrapped
      // in a MultiColumnLegendTitle that replaces it.
      if (plot1 is SolrivikPiePlot && num != 0 && plotChart.getLegend() != null)
      {
        MultiColumnLegendTitle itsLegend = new MultiColumnLegendTitle(plotChart.getLegend());
        plotChart.removeLegend();
        plotChart.addLegend(itsLegend);
      }
      cytanor.jfree.chart.plot.PiePlot plot2;
      // For a multiple pie the shared pie settings go to the template chart's pie plot; otherwise
      // they go to the plot itself. This cast means every style's plot has to be a PiePlot.
      if (plot1 is cytanor.jfree.chart.plot.MultiplePiePlot)
      {
        cytanor.jfree.chart.plot.MultiplePiePlot multiplePiePlot = (cytanor.jfree.chart.plot.MultiplePiePlot) plot1;
        plot2 = (cytanor.jfree.chart.plot.PiePlot) multiplePiePlot.getPieChart().getPlot();
      }
      else
        plot2 = (cytanor.jfree.chart.plot.PiePlot) plot1;
      // Circular pies, a 0.02 label gap, and no shadow or outline for every pie style, followed by
      // the theme.
      plot2.setCircular(true);
      plot2.setLabelGap(0.02);
      plot2.setShadowPaint(null);
      plot2.setOutlineStroke(null);
      ChartFactory.getChartTheme().apply(plotChart);
      return plotChart;
    }

    /// Creates a polar plot
    /// report polar plot
    /// dataset to plot
    /// jfreechart polar plot
    private JFreeChart createPolarPlot(cytanor.report.chart.plot.PolarPlot pp, cytanor.jfree.data.general.Dataset d)
    {
      XYDataset dataset = (XYDataset) d;
      int num = ChartAxisUtil.GetLegendEdge(this.chart.getLegend()) == null ? 0 : 1;
      // The radial NumberAxis has no axis line or tick marks and zero tick-label insets, so only
      // the labels show.
      SolrivikPolarPlot solrivikPolarPlot = new SolrivikPolarPlot();
      solrivikPolarPlot.setDataset(dataset);
      NumberAxis numberAxis = new NumberAxis();
      numberAxis.setAxisLineVisible(false);
      numberAxis.setTickMarksVisible(false);
      numberAxis.setTickLabelInsets(new RectangleInsets(0.0, 0.0, 0.0, 0.0));
      solrivikPolarPlot.setAxis(numberAxis);
      PolarStyle style = (PolarStyle) pp.getStyle();
      JFreeChart jfreeChart;
      // The plain polar style uses the default renderer, and the stacked style fills all series.
      // Any other style throws IllegalStateException.
      if (style.Equals(PolarStyle.PolarInstance))
      {
        solrivikPolarPlot.setRenderer(new DefaultPolarItemRenderer());
        jfreeChart = new JFreeChart("", JFreeChart.DEFAULT_TITLE_FONT, solrivikPolarPlot, num != 0);
      }
      else if (style.Equals(PolarStyle.PolarStackedInstance))
      {
        StackedPolarItemRenderer polarItemRenderer = new StackedPolarItemRenderer();
        java.lang.Boolean allseriesfilled = java.lang.Boolean.TRUE;
        polarItemRenderer.setAllSeriesFilled(allseriesfilled);
        solrivikPolarPlot.setRenderer(polarItemRenderer);
        jfreeChart = new JFreeChart("", JFreeChart.DEFAULT_TITLE_FONT, solrivikPolarPlot, num != 0);
      }
      else
      {
        string s = "Unknown chart style";
        throw new java.lang.IllegalStateException(s);
      }
      solrivikPolarPlot.setOutlineStroke(null);
      ChartFactory.getChartTheme().apply(jfreeChart);
      return jfreeChart;
    }

    /// create a stock plot chart with the standard configuration
    /// report stock plot
    /// the general dataset
    /// jfreechart object
    private JFreeChart createStockPlot(StockPlot sp, cytanor.jfree.data.general.Dataset d)
    {
      StockCategoryDataset dataset = (StockCategoryDataset) d;
      int num = ChartAxisUtil.GetLegendEdge(this.chart.getLegend()) == null ? 0 : 1;
      string title1 = ChartBuilder.ResolveTitle(sp.getCategoryAxis().getTitle());
      string title2 = ChartBuilder.ResolveTitle(sp.getDataAxis().getTitle());
      CategoryAxis domainAxis = new CategoryAxis(title1);
      NumberAxis valueAxis = new NumberAxis(title2);
      // The renderer is told true only for the high-low-open-close stock style.
      StockChartRenderer stockChartRenderer = new StockChartRenderer(sp.getStyle().Equals(StockStyle.StockHighLowOpenCloseInstance));
      CategoryPlot catPlot = new CategoryPlot(dataset, domainAxis, valueAxis, stockChartRenderer);
      JFreeChart chart = new JFreeChart("", JFreeChart.DEFAULT_TITLE_FONT, catPlot, num != 0);
      // Only the range axis can become logarithmic; the category axis stays a plain CategoryAxis.
      if (sp.getDataAxis().isLogarithmicScale())
      {
        LogarithmicAxis logarithmicAxis = new LogarithmicAxis(title2);
        logarithmicAxis.setAllowNegativesFlag(true);
        catPlot.setRangeAxis(logarithmicAxis);
      }
      ChartFactory.getChartTheme().apply(chart);
      return chart;
    }

    /// Create a scatter or bubble plot with the specified plot style
    /// report xy plot
    /// dataset of values
    /// the xy plot object
    private JFreeChart createXYPlot(cytanor.report.chart.plot.XYPlot xyp, cytanor.jfree.data.general.Dataset d)
    {
      PlotOrientation orientation = ChartAxisUtil.GetPlotOrientation(this.chart);
      int num = ChartAxisUtil.GetLegendEdge(this.chart.getLegend()) == null ? 0 : 1;
      string title1 = ChartBuilder.ResolveTitle(xyp.getCategoryAxis().getTitle());
      string title2 = ChartBuilder.ResolveTitle(xyp.getDataAxis().getTitle());
      JFreeChart chart;
      // Scatter goes through ChartFactory. Bubble builds its own XYPlot with two NumberAxis
      // objects and a BubbleItemRenderer. Any other style throws IllegalStateException.
      if (xyp.getStyle().Equals(XYStyle.ScatterInstance))
      {
        chart = ChartFactory.createScatterPlot("", title1, title2, (XYDataset) (ScatterXYDataset) d, orientation, num != 0, false, false);
      }
      else
      {
        if (!xyp.getStyle().Equals(XYStyle.BubbleInstance))
        {
          string s = "Unknown chart style";
          throw new java.lang.IllegalStateException(s);
        }
        BubbleXYZDataset data = (BubbleXYZDataset) d;
        NumberAxis numberAxis1 = new NumberAxis(title1);
        NumberAxis numberAxis2 = new NumberAxis(title2);
        int num1 = 0;
        ItemShape itemShape = xyp.getItemShape();
        // Maps the report shape type to the renderer's shape code: 0 and 2 give 1, 3 gives 3, 1
        // gives 0, and 4 gives 2. Any other value keeps 0, so a shape type of 2 is passed on as 1.
        switch (itemShape.getShapeType())
        {
          case 0:
          case 2:
            num1 = 1;
            break;
          case 3:
            num1 = 3;
            break;
          case 1:
            num1 = 0;
            break;
          case 4:
            num1 = 2;
            break;
        }
        BubbleItemRenderer bubbleItemRenderer = new BubbleItemRenderer(num1, xyp.getSizeCoefficient());
        // Neither axis forces zero into its auto range, so the axes fit the bubble data.
        numberAxis1.setAutoRangeIncludesZero(false);
        numberAxis2.setAutoRangeIncludesZero(false);
        XYPlot xyPlot = new XYPlot(data, numberAxis1, numberAxis2, bubbleItemRenderer);
        xyPlot.setOrientation(orientation);
        chart = new JFreeChart("", JFreeChart.DEFAULT_TITLE_FONT, xyPlot, num != 0);
      }
      // Both axes can be made logarithmic independently, for scatter as well as bubble charts,
      // each keeping its resolved title.
      if (xyp.getCategoryAxis().isLogarithmicScale())
      {
        LogarithmicAxis logarithmicAxis = new LogarithmicAxis(title1);
        logarithmicAxis.setAllowNegativesFlag(true);
        ((XYPlot) chart.getPlot()).setDomainAxis(logarithmicAxis);
      }
      if (xyp.getDataAxis().isLogarithmicScale())
      {
        LogarithmicAxis logarithmicAxis = new LogarithmicAxis(title2);
        logarithmicAxis.setAllowNegativesFlag(true);
        ((XYPlot) chart.getPlot()).setRangeAxis(logarithmicAxis);
      }
      ChartFactory.getChartTheme().apply(chart);
      return chart;
    }

    /// Applies the report settings (background, titles, legend, styling) to
    /// the jfreechart object
    /// target chart
    /// the generic plot
    /// desired area of drawing
    private void setCorrectJFreeChartValues(JFreeChart jfc, cytanor.report.chart.plot.AbstractPlot ap, Rectangle2D rd)
    {
      // useFormulaData is 1 only when isformula is set and true. Null and false both count as
      // report data for styling.
      int useFormulaData = 0;
      if (this.isformula != null && this.isformula.booleanValue())
        useFormulaData = 1;
      PlotStyler styler = new PlotStyler(ap, this.chart, this.paintPalette, this.groupNameValues, useFormulaData != 0);
      // Chart-level settings (background, header and footer, legend, outline) are applied first.
      // The plot styler then runs, and the drawing supplier is told whether a legend exists.
      ChartBuilder.setCorrectJFreeChartValues(jfc, this.chart);
      styler.ApplyStyle(jfc.getPlot(), this);
      styler.ApplyDrawingSupplier(jfc.getPlot(), jfc.getLegend() != null);
      LegendTitle legend = jfc.getLegend();
      // The legend may take at most a quarter of the drawing width, so an 800-wide area allows a
      // 200-wide legend.
      if (legend != null)
        legend.setMaxWidth(rd.getWidth() * 0.25);
    }

    /// Draws a single jfreechart object, gathers data, plot type and generic
    /// params from the report paramter and calls the appropriate jfreechart
    /// methods through the createSinglePlot method
    /// graphics object
    /// desired area of drawing
    /// the generic plot
    [Throws(new string[] {"cytanor.report.ReportException"})]
    private void drawSinglePlot(Graphics2D gd, Rectangle2D rd, cytanor.report.chart.plot.AbstractPlot ap)
    {
      // A single plot always uses dataset index 0 when taking data from SetData.
      JFreeChart jfc = this.createPlot(ap, 0);
      if (jfc != null)
      {
        this.setCorrectJFreeChartValues(jfc, ap, rd);
        jfc.draw(gd, rd);
      }
      else
        BaseUtils.error("Could not draw chart, jfreechart is null");
    }

    /// Draws a combined chart using multiple datasets, gathers data, plot type
    /// and generic params from the report paramter and calls the appropriate
    /// jfreechart methods through the createSinglePlot method
    /// graphics object
    /// desired area of drawing
    /// the combined plot object
    [Throws(new string[] {"cytanor.report.ReportException"})]
    private void drawCombinedPlot(Graphics2D gd, Rectangle2D rd, cytanor.report.chart.plot.CombinedPlot cp)
    {
      JFreeChart masterchart = null;
      int combineType = cp.getCombineType();
      // For combine types 0 and 1, the first sub-chart becomes the master and each later one is
      // merged into it as an extra slot with its own index. Whether the category or XY merge is
      // used depends on the master's plot type.
      if (combineType == 1 || combineType == 0)
      {
        for (int index = 0; index < cp.size(); ++index)
        {
          JFreeChart jfc = this.createPlot(cp.getPlot(index), index);
          if (jfc != null)
            this.setCorrectJFreeChartValues(jfc, cp.getPlot(index), rd);
          else
            BaseUtils.error(new java.lang.StringBuilder().append("Could not draw combined chart ").append(index).append(", jfreechart is null").toString());
          if (index == 0)
            masterchart = jfc;
          else if (masterchart.getPlot() is CategoryPlot)
            ChartBuilder.addCategoryPlot(this.chart, (CategoryPlot) masterchart.getPlot(), (CategoryPlot) jfc.getPlot(), index, cp.getCombineType());
          else if (masterchart.getPlot() is XYPlot)
            ChartBuilder.addXYPlot((XYPlot) masterchart.getPlot(), (XYPlot) jfc.getPlot(), index, cp.getCombineType());
        }
      }
      else if (combineType == 3 || combineType == 2)
      {
        // For combine types 2 and 3, a new combined master is built from the first sub-chart.
        // Every sub-chart, the first included, is then added to it as a subplot.
        for (int index = 0; index < cp.size(); ++index)
        {
          JFreeChart jfc = this.createPlot(cp.getPlot(index), index);
          if (jfc != null)
            this.setCorrectJFreeChartValues(jfc, cp.getPlot(index), rd);
          else
            BaseUtils.error(new java.lang.StringBuilder().append("Could not draw combined chart ").append(index).append(", jfreechart is null").toString());
          if (index == 0)
            masterchart = ChartBuilder.getBaseCombinedPlot(jfc, this.chart);
          ChartBuilder.addPlot(masterchart, jfc);
        }
      }
      // Only the master chart is drawn. The sub-charts appear only through what was merged or
      // copied into it.
      masterchart.draw(gd, rd);
    }

    /// Create a 2D percentage stacked bar plot
    /// the title of the chart
    /// the name of the category axis
    /// the name of the dataset axis
    /// dataset of values
    /// plot orientation
    /// should add a legend
    /// the bar plot object
    private JFreeChart createStackedBarChart(
      string title,
      string categoryAxisLabel,
      string valueAxisLabel,
      CategoryDataset dataset,
      PlotOrientation orientation,
      Boolean legend)
    {
      int num = legend ? 1 : 0;
      CategoryAxis domainAxis = new CategoryAxis(categoryAxisLabel);
      NumberAxis valueAxis = new NumberAxis(valueAxisLabel);
      // Passing true makes the stacked bar renderer draw each category as percentages of its
      // total. Zero margins keep the range axis at the data bounds.
      StackedBarRenderer stackedBarRenderer = new StackedBarRenderer(true);
      CategoryPlot catPlot = new CategoryPlot(dataset, domainAxis, valueAxis, stackedBarRenderer);
      catPlot.setOrientation(orientation);
      NumberAxis rangeAxis = (NumberAxis) catPlot.getRangeAxis();
      rangeAxis.setLowerMargin(0.0f);
      rangeAxis.setUpperMargin(0.0f);
      JFreeChart chart = new JFreeChart(title, JFreeChart.DEFAULT_TITLE_FONT, catPlot, num != 0);
      ChartFactory.getChartTheme().apply(chart);
      return chart;
    }

    /// create an xy area type bar
    /// chart title
    /// category name
    /// dataset name
    /// tablexy dataset
    /// chart orientation
    /// is legend showing
    /// create tool tips?
    /// urls to be used?
    /// the jfreechart object
    private JFreeChart createXYAreaChart(
      string title,
      string xAxisLabel,
      string yAxisLabel,
      TableXYDataset data,
      PlotOrientation orientation,
      Boolean legend,
      Boolean tooltips,
      Boolean urls)
    {
      int num1 = tooltips ? 1 : 0;
      int num2 = urls ? 1 : 0;
      int num3 = legend ? 1 : 0;
      // The X axis does not force zero into its range and has no margins, so the areas span the
      // data's X extent exactly.
      NumberAxis valueAxis1 = new NumberAxis(xAxisLabel);
      valueAxis1.setAutoRangeIncludesZero(false);
      valueAxis1.setLowerMargin(0.0f);
      valueAxis1.setUpperMargin(0.0f);
      NumberAxis numberAxis = new NumberAxis(yAxisLabel);
      // Tooltip and URL generators are created only when asked for; the continuous area caller
      // turns both off.
      StandardXYToolTipGenerator toolTipGenerator = null;
      if (num1 != 0)
        toolTipGenerator = new StandardXYToolTipGenerator();
      StandardXYURLGenerator urlGenerator = null;
      if (num2 != 0)
        urlGenerator = new StandardXYURLGenerator();
      StackedXYAreaRenderer2D xyAreaRenderer2D = new StackedXYAreaRenderer2D(toolTipGenerator, urlGenerator);
      XYPlot plot = new XYPlot(data, valueAxis1, numberAxis, xyAreaRenderer2D);
      plot.setOrientation(orientation);
      plot.setRangeAxis(numberAxis);
      return new JFreeChart(title, JFreeChart.DEFAULT_TITLE_FONT, plot, num3 != 0);
    }

    /// Copy in the header and footer from the report chart
    /// target chart
    /// source chart
    private static void addHeaderFooter(JFreeChart jfc, Chart2 c)
    {
      // The report header is applied to the chart's existing main title. The subtitle and footnote
      // become new TextTitles, and the footnote is placed at the bottom, right-aligned.
      // getBaseCombinedPlot later copies these TextTitles onto a combined chart.
      ChartTitle headerTitle = c.getHeaderTitle();
      TextTitle textTitle1 = jfc.getTitle();
      ChartAxisUtil.ApplyTitle(headerTitle, textTitle1);
      TextTitle textTitle2 = new TextTitle();
      ChartAxisUtil.ApplyTitle(c.getSubtitle(), textTitle2);
      jfc.addSubtitle(textTitle2);
      TextTitle textTitle3 = new TextTitle();
      ChartAxisUtil.ApplyTitle(c.getFootnote(), textTitle3);
      textTitle3.setPosition(RectangleEdge.BOTTOM);
      textTitle3.setHorizontalAlignment(HorizontalAlignment.RIGHT);
      jfc.addSubtitle(textTitle3);
    }

    /// Sets the background color, titles, legend and outline of the chart on
    /// the jfc object
    /// target chart
    /// report chart
    private static void setCorrectJFreeChartValues(JFreeChart jfc, Chart2 c)
    {
      // c.getPlot() is the whole report plot, so for a combined chart the outline is kept when any
      // sub-plot has a visible axis.
      Color javaColor = ColorUtils.toJavaColor(c.getBackColor());
      jfc.setBackgroundPaint(javaColor);
      ChartBuilder.addHeaderFooter(jfc, c);
      ChartBuilder.setCorrectLegend(jfc.getLegend(), c.getLegend());
      ChartBuilder.setCorrectCharacterValues(jfc.getPlot(), c.getPlot());
    }

    /// Create a 3D percentage stacked bar plot
    /// the title of the chart
    /// the name of the category axis
    /// the name of the dataset axis
    /// dataset of values
    /// plot orientation
    /// should add a legend
    /// the bar plot object
    private JFreeChart createStackedBarChart3D(
      string title,
      string categoryAxisLabel,
      string valueAxisLabel,
      CategoryDataset dataset,
      PlotOrientation orientation,
      Boolean legend)
    {
      int num = legend ? 1 : 0;
      CategoryAxis3D categoryAxis = new CategoryAxis3D(categoryAxisLabel);
      NumberAxis3D valueAxis = new NumberAxis3D(valueAxisLabel);
      // Passing true makes the 3D stacked bars render as percentages, the same as the 2D helper.
      StackedBarRenderer3D stackedBarRenderer3D = new StackedBarRenderer3D(true);
      CategoryPlot catPlot = new CategoryPlot(dataset, categoryAxis, valueAxis, stackedBarRenderer3D);
      catPlot.setOrientation(orientation);
      // Only a horizontal plot gets descending column order; a vertical plot keeps the plot's
      // default order.
      if (orientation == PlotOrientation.HORIZONTAL)
        catPlot.setColumnRenderingOrder(SortOrder.DESCENDING);
      NumberAxis rangeAxis = (NumberAxis) catPlot.getRangeAxis();
      rangeAxis.setLowerMargin(0.0f);
      rangeAxis.setUpperMargin(0.0f);
      JFreeChart chart = new JFreeChart(title, JFreeChart.DEFAULT_TITLE_FONT, catPlot, num != 0);
      ChartFactory.getChartTheme().apply(chart);
      return chart;
    }

    /// Creates a jfc plot using the generic plot abstraction, taking the data
    /// either from the given datasets or from the report
    /// generic plot
    /// index of the plot (used for combined plots)
    /// the jfreechart object generated
    [Throws(new string[] {"cytanor.report.ReportException"})]
    private JFreeChart createPlot(cytanor.report.chart.plot.AbstractPlot ap, int index)
    {
      cytanor.jfree.data.general.Dataset d = null;
      // In formula mode the dataset comes from datasetsarr at the plot index. When isformula is
      // false, a missing-data message is reported and null is passed to createSinglePlot.
      if (this.isformula != null)
      {
        if (this.isformula.booleanValue())
          d = this.datasetsarr[index];
        else
          BaseUtils.error(Msg.getMsg("ChartDataMissing", new object[0]));
      }
      else
      {
        // In report mode, a missing dataset definition throws a ReportException. A non-empty
        // message from verify for the plot style is logged before the same exception is thrown.
        if (ap.getDataset() == null)
        {
          throw ReportExceptionFactory.createReportException(ReportErrorCode.fsy, new object[0]);
        }
        string verifydata = ap.getDataset().verify(ap.getStyle());
        if (verifydata.Length != 0)
        {
          BaseUtils.error(verifydata);
          throw ReportExceptionFactory.createReportException(ReportErrorCode.fsy, new object[0]);
        }
        // The handler builds the dataset and exposes the color map and group name values, which
        // are kept in fields for setCorrectJFreeChartValues to pass to PlotStyler.
        this.datahandler = new ReportChartData(ap);
        d = this.datahandler.BuildDataset();
        this.paintPalette = this.datahandler.GetColorMap();
        this.groupNameValues = this.datahandler.GetGroupNameValues();
      }
      return this.createSinglePlot(ap, d);
    }
  }
}
