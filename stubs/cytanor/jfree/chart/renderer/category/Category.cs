// Stand-in for the relocated chart library's category renderers (cytanor.jfree.chart.renderer.category): settings kept, drawing not rebuilt.
using System;
using java.awt;
using Range = cytanor.jfree.data.Range;
using cytanor.jfree.data.category;

namespace cytanor.jfree.chart.renderer.category
{
    public partial interface CategoryItemRenderer
    {
        plot.CategoryPlot getPlot();
        void setPlot(plot.CategoryPlot plot);
        Range findRangeBounds(CategoryDataset dataset);
        LegendItemCollection getLegendItems();
        LegendItem getLegendItem(int datasetIndex, int series);
        Paint getSeriesPaint(int series);
        void setSeriesPaint(int series, Paint paint);
        Paint lookupSeriesPaint(int series);
        Stroke getSeriesStroke(int series);
        void setSeriesStroke(int series, Stroke stroke);
        void setBaseItemLabelsVisible(bool visible);
        void setBaseItemLabelGenerator(labels.CategoryItemLabelGenerator generator);
        labels.CategoryItemLabelGenerator getBaseItemLabelGenerator();
        void setBaseItemLabelFont(Font font);
        void setBaseItemLabelPaint(Paint paint);
        void setBasePositiveItemLabelPosition(labels.ItemLabelPosition position);
        void setBaseNegativeItemLabelPosition(labels.ItemLabelPosition position);
    }

    [Serializable]
    public abstract partial class AbstractCategoryItemRenderer : AbstractRenderer, CategoryItemRenderer
    {
        private plot.CategoryPlot plot;
        private labels.CategoryItemLabelGenerator baseItemLabelGenerator;
        private labels.CategoryToolTipGenerator baseToolTipGenerator;
        private labels.CategorySeriesLabelGenerator legendItemLabelGenerator, legendItemToolTipGenerator;
        private readonly System.Collections.Generic.Dictionary<int, labels.CategoryItemLabelGenerator> itemLabelGenerators = new();
        protected AbstractCategoryItemRenderer() { }
        public virtual plot.CategoryPlot getPlot() => plot;
        public virtual void setPlot(plot.CategoryPlot plot) => this.plot = plot ?? throw new java.lang.IllegalArgumentException("Null 'plot' argument.");
        public override plot.DrawingSupplier getDrawingSupplier() => OwnSupplier ?? plot?.getDrawingSupplier();
        public virtual int getPassCount() => 1;
        /// <summary>
        /// Bounds here come from every series of the dataset, hidden ones included. The library by
        /// default leaves series that are not visible out of the range bounds.
        /// </summary>
        public virtual Range findRangeBounds(CategoryDataset dataset) => dataset == null ? null : data.general.DatasetUtilities.findRangeBounds(dataset);
        public virtual labels.CategoryItemLabelGenerator getItemLabelGenerator(int row, int column) => itemLabelGenerators.TryGetValue(row, out var g) ? g : baseItemLabelGenerator;
        public virtual void setSeriesItemLabelGenerator(int series, labels.CategoryItemLabelGenerator g) { itemLabelGenerators[series] = g; fireChangeEvent(); }
        public virtual labels.CategoryItemLabelGenerator getBaseItemLabelGenerator() => baseItemLabelGenerator;
        public virtual void setBaseItemLabelGenerator(labels.CategoryItemLabelGenerator g) { baseItemLabelGenerator = g; fireChangeEvent(); }
        public virtual labels.CategoryToolTipGenerator getBaseToolTipGenerator() => baseToolTipGenerator;
        public virtual void setBaseToolTipGenerator(labels.CategoryToolTipGenerator g) { baseToolTipGenerator = g; fireChangeEvent(); }
        public virtual labels.CategorySeriesLabelGenerator getLegendItemLabelGenerator() => legendItemLabelGenerator;
        public virtual void setLegendItemLabelGenerator(labels.CategorySeriesLabelGenerator g) { legendItemLabelGenerator = g; fireChangeEvent(); }
        public virtual labels.CategorySeriesLabelGenerator getLegendItemToolTipGenerator() => legendItemToolTipGenerator;
        public virtual void setLegendItemToolTipGenerator(labels.CategorySeriesLabelGenerator g) { legendItemToolTipGenerator = g; fireChangeEvent(); }
        public virtual LegendItem getLegendItem(int datasetIndex, int series)
        {
            var dataset = plot?.getDataset(datasetIndex);
            if (dataset == null || !isSeriesVisible(series) || !isSeriesVisibleInLegend(series)) return null;
            string label = legendItemLabelGenerator != null ? legendItemLabelGenerator.generateLabel(dataset, series) : java.lang.Object.instancehelper_toString(dataset.getRowKey(series));
            // The legend item gets the label as its description and a null tool tip and URL. So a
            // generator set through setLegendItemToolTipGenerator is never used here, unlike the
            // library, which builds the legend tool tip with it.
            var item = new LegendItem(label, label, null, null, lookupSeriesShape(series), lookupSeriesPaint(series), lookupSeriesOutlineStroke(series), lookupSeriesOutlinePaint(series));
            item.setDataset(dataset); item.setDatasetIndex(datasetIndex); item.setSeriesKey(dataset.getRowKey(series)); item.setSeriesIndex(series);
            return item;
        }
        public virtual LegendItemCollection getLegendItems()
        {
            var result = new LegendItemCollection();
            if (plot == null) return result;
            int index = plot.getIndexOf(this);
            var dataset = plot.getDataset(index);
            if (dataset == null) return result;
            // Series are always added in ascending row order here. The library walks them in
            // descending order when the plot's row rendering order is descending.
            for (int i = 0; i < dataset.getRowCount(); i++) { var item = getLegendItem(index, i); if (item != null) result.add(item); }
            return result;
        }
    }

    public partial interface BarPainter { }

    [Serializable] public partial class BarRenderer : AbstractCategoryItemRenderer
    {
        private double itemMargin = 0.2, maximumBarWidth = 1.0, minimumBarLength, @base, upperClip, lowerClip;
        private bool drawBarOutline, shadowsVisible = true, includeBaseInRange = true;
        /// <summary>
        /// Starts as null here, unlike the library, which starts with a standard gradient paint
        /// transformer.
        /// </summary>
        private org.jfree.ui.GradientPaintTransformer gradientPaintTransformer;
        public BarRenderer() { }
        /// <summary>
        /// The bar painter starts as null and setBarPainter accepts null here. The library starts
        /// with a gradient painter and rejects a null painter.
        /// </summary>
        private BarPainter barPainter; private labels.ItemLabelPosition positiveFallback, negativeFallback;
        public virtual BarPainter getBarPainter() => barPainter; public virtual void setBarPainter(BarPainter p) { barPainter = p; fireChangeEvent(); }
        public virtual labels.ItemLabelPosition getPositiveItemLabelPositionFallback() => positiveFallback; public virtual void setPositiveItemLabelPositionFallback(labels.ItemLabelPosition p) { positiveFallback = p; fireChangeEvent(); }
        public virtual labels.ItemLabelPosition getNegativeItemLabelPositionFallback() => negativeFallback; public virtual void setNegativeItemLabelPositionFallback(labels.ItemLabelPosition p) { negativeFallback = p; fireChangeEvent(); }
        public virtual double getItemMargin() => itemMargin; public virtual void setItemMargin(double m) { itemMargin = m; fireChangeEvent(); }
        public virtual double getMaximumBarWidth() => maximumBarWidth; public virtual void setMaximumBarWidth(double w) { maximumBarWidth = w; fireChangeEvent(); }
        public virtual double getMinimumBarLength() => minimumBarLength; public virtual void setMinimumBarLength(double l) { minimumBarLength = l; fireChangeEvent(); }
        public virtual double getBase() => @base; public virtual void setBase(double b) { @base = b; fireChangeEvent(); }
        public virtual bool isDrawBarOutline() => drawBarOutline; public virtual void setDrawBarOutline(bool d) { drawBarOutline = d; fireChangeEvent(); }
        public virtual bool getShadowsVisible() => shadowsVisible; public virtual void setShadowVisible(bool v) { shadowsVisible = v; fireChangeEvent(); }
        public virtual bool getIncludeBaseInRange() => includeBaseInRange; public virtual void setIncludeBaseInRange(bool i) { includeBaseInRange = i; fireChangeEvent(); }
        public virtual org.jfree.ui.GradientPaintTransformer getGradientPaintTransformer() => gradientPaintTransformer; public virtual void setGradientPaintTransformer(org.jfree.ui.GradientPaintTransformer t) { gradientPaintTransformer = t; fireChangeEvent(); }
        /// <summary>
        /// Both clips stay 0 in this stub. The library sets them from the range axis bounds when
        /// drawing is initialised.
        /// </summary>
        public virtual double getUpperClip() => upperClip; public virtual double getLowerClip() => lowerClip;
        public override Range findRangeBounds(CategoryDataset dataset)
        {
            var r = base.findRangeBounds(dataset);
            return r != null && includeBaseInRange ? Range.expandToInclude(r, @base) : r;
        }
    }
    [Serializable] public partial class BarRenderer3D : BarRenderer
    {
        /// <summary>
        /// wallPaint starts as null here, unlike the library, which starts it as a light grey.
        /// </summary>
        private readonly double xOffset, yOffset; private Paint wallPaint;
        public BarRenderer3D() : this(12.0, 8.0) { }
        public BarRenderer3D(double xOffset, double yOffset) { this.xOffset = xOffset; this.yOffset = yOffset; }
        public virtual double getXOffset() => xOffset; public virtual double getYOffset() => yOffset;
        public virtual Paint getWallPaint() => wallPaint; public virtual void setWallPaint(Paint p) { wallPaint = p; fireChangeEvent(); }
        private Paint leftWallPaint, bottomWallPaint;
        public virtual Paint getLeftWallPaint() => leftWallPaint ?? wallPaint; public virtual void setLeftWallPaint(Paint p) { leftWallPaint = p; fireChangeEvent(); }
        public virtual Paint getBottomWallPaint() => bottomWallPaint ?? wallPaint; public virtual void setBottomWallPaint(Paint p) { bottomWallPaint = p; fireChangeEvent(); }
    }
    [Serializable] public partial class StackedBarRenderer : BarRenderer
    {
        private bool renderAsPercentages;
        public StackedBarRenderer() : this(false) { }
        public StackedBarRenderer(bool renderAsPercentages) { this.renderAsPercentages = renderAsPercentages; }
        public virtual bool getRenderAsPercentages() => renderAsPercentages; public virtual void setRenderAsPercentages(bool a) { renderAsPercentages = a; fireChangeEvent(); }
        public override Range findRangeBounds(CategoryDataset dataset) => dataset == null ? null : renderAsPercentages ? new Range(0.0, 1.0) : data.general.DatasetUtilities.findStackedRangeBounds(dataset, getBase());
        private labels.CategoryItemLabelGenerator totalsGenerator;
        public virtual labels.CategoryItemLabelGenerator getTotalsGenerator() => totalsGenerator; public virtual void setTotalsGenerator(labels.CategoryItemLabelGenerator g) { totalsGenerator = g; fireChangeEvent(); }
    }
    [Serializable] public partial class StackedBarRenderer3D : BarRenderer3D
    {
        private bool renderAsPercentages;
        public StackedBarRenderer3D() : this(false) { }
        public StackedBarRenderer3D(bool renderAsPercentages) { this.renderAsPercentages = renderAsPercentages; }
        public StackedBarRenderer3D(double xOffset, double yOffset) : base(xOffset, yOffset) { }
        private labels.CategoryItemLabelGenerator totalsGenerator;
        public virtual labels.CategoryItemLabelGenerator getTotalsGenerator() => totalsGenerator; public virtual void setTotalsGenerator(labels.CategoryItemLabelGenerator g) { totalsGenerator = g; fireChangeEvent(); }
        public virtual bool getRenderAsPercentages() => renderAsPercentages; public virtual void setRenderAsPercentages(bool a) { renderAsPercentages = a; fireChangeEvent(); }
        public override Range findRangeBounds(CategoryDataset dataset) => dataset == null ? null : renderAsPercentages ? new Range(0.0, 1.0) : data.general.DatasetUtilities.findStackedRangeBounds(dataset, getBase());
    }
    [Serializable] public partial class LineAndShapeRenderer : AbstractCategoryItemRenderer
    {
        private bool baseLinesVisible, baseShapesVisible, baseShapesFilled = true, useFillPaint, drawOutlines = true, useOutlinePaint;
        private double itemMargin;
        private readonly System.Collections.Generic.Dictionary<int, bool> seriesLinesVisible = new(), seriesShapesVisible = new(), seriesShapesFilled = new();
        public LineAndShapeRenderer() : this(true, true) { }
        public LineAndShapeRenderer(bool lines, bool shapes) { baseLinesVisible = lines; baseShapesVisible = shapes; }
        private bool linesIncludeNull, drawOutOfRange = true;
        public virtual bool getLinesIcludeNull() => linesIncludeNull; public virtual void setLinesIcludeNull(bool b) { linesIncludeNull = b; fireChangeEvent(); }
        public virtual bool getDrawOutOfRange() => drawOutOfRange; public virtual void setDrawOutOfRange(bool b) { drawOutOfRange = b; fireChangeEvent(); }
        public virtual bool getBaseLinesVisible() => baseLinesVisible; public virtual void setBaseLinesVisible(bool v) { baseLinesVisible = v; fireChangeEvent(); }
        public virtual bool getBaseShapesVisible() => baseShapesVisible; public virtual void setBaseShapesVisible(bool v) { baseShapesVisible = v; fireChangeEvent(); }
        public virtual bool getBaseShapesFilled() => baseShapesFilled; public virtual void setBaseShapesFilled(bool f) { baseShapesFilled = f; fireChangeEvent(); }
        public virtual bool getItemLineVisible(int series, int item) => seriesLinesVisible.TryGetValue(series, out var v) ? v : baseLinesVisible;
        public virtual void setSeriesLinesVisible(int series, bool v) { seriesLinesVisible[series] = v; fireChangeEvent(); }
        public virtual bool getItemShapeVisible(int series, int item) => seriesShapesVisible.TryGetValue(series, out var v) ? v : baseShapesVisible;
        public virtual void setSeriesShapesVisible(int series, bool v) { seriesShapesVisible[series] = v; fireChangeEvent(); }
        public virtual bool getItemShapeFilled(int series, int item) => seriesShapesFilled.TryGetValue(series, out var v) ? v : baseShapesFilled;
        public virtual void setSeriesShapesFilled(int series, bool v) { seriesShapesFilled[series] = v; fireChangeEvent(); }
        public virtual bool getUseFillPaint() => useFillPaint; public virtual void setUseFillPaint(bool u) { useFillPaint = u; fireChangeEvent(); }
        public virtual bool getDrawOutlines() => drawOutlines; public virtual void setDrawOutlines(bool d) { drawOutlines = d; fireChangeEvent(); }
        public virtual bool getUseOutlinePaint() => useOutlinePaint; public virtual void setUseOutlinePaint(bool u) { useOutlinePaint = u; fireChangeEvent(); }
        public virtual double getItemMargin() => itemMargin; public virtual void setItemMargin(double m) { itemMargin = m; fireChangeEvent(); }
    }
    [Serializable] public partial class AreaRenderer : AbstractCategoryItemRenderer
    {
        public AreaRenderer() { }
        private bool outline;
        public virtual bool isOutline() => outline; public virtual void setOutline(bool show) { outline = show; fireChangeEvent(); }
    }
    [Serializable] public partial class GanttRenderer : BarRenderer
    {
        /// <summary>
        /// Both paints start as null here, unlike the library, which starts with green for the
        /// complete part and red for the incomplete part.
        /// </summary>
        private Paint completePaint, incompletePaint; private double startPercent = 0.35, endPercent = 0.65;
        public GanttRenderer() { }
        public virtual Paint getCompletePaint() => completePaint; public virtual void setCompletePaint(Paint p) { completePaint = p; fireChangeEvent(); }
        public virtual Paint getIncompletePaint() => incompletePaint; public virtual void setIncompletePaint(Paint p) { incompletePaint = p; fireChangeEvent(); }
        public virtual double getStartPercent() => startPercent; public virtual void setStartPercent(double p) { startPercent = p; fireChangeEvent(); }
        public virtual double getEndPercent() => endPercent; public virtual void setEndPercent(double p) { endPercent = p; fireChangeEvent(); }
    }
}
