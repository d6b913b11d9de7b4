// Stand-in for the relocated chart library's XY renderers (cytanor.jfree.chart.renderer.xy): settings kept, drawing not rebuilt.
using System;
using java.awt;
using Range = cytanor.jfree.data.Range;
using cytanor.jfree.data.xy;

namespace cytanor.jfree.chart.renderer.xy
{
    public partial interface XYItemRenderer
    {
        plot.XYPlot getPlot();
        void setPlot(plot.XYPlot plot);
        Range findDomainBounds(XYDataset dataset);
        Range findRangeBounds(XYDataset dataset);
        LegendItemCollection getLegendItems();
        LegendItem getLegendItem(int datasetIndex, int series);
        Paint getSeriesPaint(int series);
        void setSeriesPaint(int series, Paint paint);
        Paint lookupSeriesPaint(int series);
        Stroke getSeriesStroke(int series);
        void setSeriesStroke(int series, Stroke stroke);
        void setBaseItemLabelsVisible(bool visible);
        void setBaseItemLabelGenerator(labels.XYItemLabelGenerator generator);
        labels.XYItemLabelGenerator getBaseItemLabelGenerator();
        void setBaseItemLabelFont(Font font);
        void setBaseItemLabelPaint(Paint paint);
        void setBasePositiveItemLabelPosition(labels.ItemLabelPosition position);
        void setBaseNegativeItemLabelPosition(labels.ItemLabelPosition position);
        void setBaseToolTipGenerator(labels.XYToolTipGenerator generator);
    }

    [Serializable]
    public abstract partial class AbstractXYItemRenderer : AbstractRenderer, XYItemRenderer
    {
        private plot.XYPlot plot;
        private labels.XYItemLabelGenerator baseItemLabelGenerator;
        private labels.XYToolTipGenerator baseToolTipGenerator;
        private labels.XYSeriesLabelGenerator legendItemLabelGenerator;
        protected AbstractXYItemRenderer() { }
        public virtual plot.XYPlot getPlot() => plot;
        public virtual void setPlot(plot.XYPlot plot) => this.plot = plot;
        public override plot.DrawingSupplier getDrawingSupplier() => OwnSupplier ?? plot?.getDrawingSupplier();
        public virtual int getPassCount() => 1;
        /// <summary>
        /// Bounds here take in every series, hidden ones too. The library by default counts only
        /// visible series.
        /// </summary>
        public virtual Range findDomainBounds(XYDataset dataset) => dataset == null ? null : data.general.DatasetUtilities.findDomainBounds(dataset, false);
        public virtual Range findRangeBounds(XYDataset dataset) => dataset == null ? null : data.general.DatasetUtilities.findRangeBounds(dataset, false);
        public virtual labels.XYItemLabelGenerator getBaseItemLabelGenerator() => baseItemLabelGenerator;
        public virtual void setBaseItemLabelGenerator(labels.XYItemLabelGenerator g) { baseItemLabelGenerator = g; fireChangeEvent(); }
        /// <summary>
        /// Always returns the base generator here, unlike the library, which first looks for a
        /// generator set for the given series.
        /// </summary>
        public virtual labels.XYItemLabelGenerator getItemLabelGenerator(int series, int item) => baseItemLabelGenerator;
        public virtual labels.XYToolTipGenerator getBaseToolTipGenerator() => baseToolTipGenerator;
        public virtual void setBaseToolTipGenerator(labels.XYToolTipGenerator g) { baseToolTipGenerator = g; fireChangeEvent(); }
        public virtual labels.XYSeriesLabelGenerator getLegendItemLabelGenerator() => legendItemLabelGenerator;
        public virtual void setLegendItemLabelGenerator(labels.XYSeriesLabelGenerator g) { legendItemLabelGenerator = g; fireChangeEvent(); }
        public virtual LegendItem getLegendItem(int datasetIndex, int series)
        {
            var dataset = plot?.getDataset(datasetIndex);
            if (dataset == null || !isSeriesVisible(series) || !isSeriesVisibleInLegend(series)) return null;
            string label = legendItemLabelGenerator != null ? legendItemLabelGenerator.generateLabel(dataset, series) : java.lang.Object.instancehelper_toString(dataset.getSeriesKey(series));
            var item = new LegendItem(label, label, null, null, lookupSeriesShape(series), lookupSeriesPaint(series), lookupSeriesOutlineStroke(series), lookupSeriesOutlinePaint(series));
            item.setDataset(dataset); item.setDatasetIndex(datasetIndex); item.setSeriesKey(dataset.getSeriesKey(series)); item.setSeriesIndex(series);
            return item;
        }
        public virtual LegendItemCollection getLegendItems()
        {
            var result = new LegendItemCollection();
            if (plot == null) return result;
            // This walks every dataset slot and takes those drawn by this renderer, counting a
            // slot with no renderer of its own as drawn by renderer 0. With datasets at 0 and 1
            // and only renderer 0 set, renderer 0 lists the series of both. The library lists only
            // the dataset at this renderer's own index.
            for (int d = 0; d < plot.getDatasetCount(); d++)
                if (ReferenceEquals(plot.getRenderer(d) ?? plot.getRenderer(0), this) && plot.getDataset(d) is XYDataset ds)
                    for (int s = 0; s < ds.getSeriesCount(); s++) { var item = getLegendItem(d, s); if (item != null) result.add(item); }
            return result;
        }
    }

    [Serializable] public partial class XYLineAndShapeRenderer : AbstractXYItemRenderer
    {
        private bool baseLinesVisible, baseShapesVisible, baseShapesFilled = true, drawOutlines = true, useFillPaint, useOutlinePaint, drawSeriesLineAsPath;
        private readonly System.Collections.Generic.Dictionary<int, bool> seriesLinesVisible = new(), seriesShapesVisible = new(), seriesShapesFilled = new();
        public XYLineAndShapeRenderer() : this(true, true) { }
        public XYLineAndShapeRenderer(bool lines, bool shapes) { baseLinesVisible = lines; baseShapesVisible = shapes; }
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
        public virtual bool getDrawOutlines() => drawOutlines; public virtual void setDrawOutlines(bool d) { drawOutlines = d; fireChangeEvent(); }
        public virtual bool getUseFillPaint() => useFillPaint; public virtual void setUseFillPaint(bool u) { useFillPaint = u; fireChangeEvent(); }
        public virtual bool getUseOutlinePaint() => useOutlinePaint; public virtual void setUseOutlinePaint(bool u) { useOutlinePaint = u; fireChangeEvent(); }
        public virtual bool getDrawSeriesLineAsPath() => drawSeriesLineAsPath; public virtual void setDrawSeriesLineAsPath(bool d) { drawSeriesLineAsPath = d; fireChangeEvent(); }
    }

    public partial interface XYBarPainter { }

    [Serializable] public partial class XYBarRenderer : AbstractXYItemRenderer
    {
        private double margin, @base; private bool drawBarOutline, useYInterval, shadowsVisible = true;
        /// <summary>
        /// Both start as null here, whereas the library starts with a gradient bar painter and a
        /// standard gradient paint transformer.
        /// </summary>
        private XYBarPainter barPainter; private org.jfree.ui.GradientPaintTransformer gradientPaintTransformer;
        public XYBarRenderer() : this(0.0) { }
        public XYBarRenderer(double margin) { this.margin = margin; }
        public virtual double getMargin() => margin; public virtual void setMargin(double m) { margin = m; fireChangeEvent(); }
        public virtual double getBase() => @base; public virtual void setBase(double b) { @base = b; fireChangeEvent(); }
        public virtual bool isDrawBarOutline() => drawBarOutline; public virtual void setDrawBarOutline(bool d) { drawBarOutline = d; fireChangeEvent(); }
        public virtual bool getUseYInterval() => useYInterval; public virtual void setUseYInterval(bool u) { useYInterval = u; fireChangeEvent(); }
        public virtual bool getShadowsVisible() => shadowsVisible; public virtual void setShadowVisible(bool v) { shadowsVisible = v; fireChangeEvent(); }
        public virtual XYBarPainter getBarPainter() => barPainter; public virtual void setBarPainter(XYBarPainter p) { barPainter = p; fireChangeEvent(); }
        public virtual org.jfree.ui.GradientPaintTransformer getGradientPaintTransformer() => gradientPaintTransformer; public virtual void setGradientPaintTransformer(org.jfree.ui.GradientPaintTransformer t) { gradientPaintTransformer = t; fireChangeEvent(); }
        public override Range findDomainBounds(XYDataset dataset) => dataset == null ? null : data.general.DatasetUtilities.findDomainBounds(dataset, true);
        public override Range findRangeBounds(XYDataset dataset) => dataset == null ? null : data.general.DatasetUtilities.findRangeBounds(dataset, useYInterval);
    }
}
