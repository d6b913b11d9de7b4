// Stand-in for the relocated chart library's polar plot and renderers (cytanor.jfree.chart.plot / renderer): settings kept as state.
using System;
using java.awt;
using java.awt.geom;
using cytanor.jfree.chart.axis;

namespace cytanor.jfree.chart.plot
{
    [Serializable]
    public partial class PolarPlot : Plot, ValueAxisPlot
    {
        private data.xy.XYDataset dataset; private ValueAxis axis; private renderer.PolarItemRenderer renderer;
        private bool angleLabelsVisible = true, angleGridlinesVisible = true, radiusGridlinesVisible = true;
        /// <summary>
        /// The angle label font and the label and gridline paints and strokes start as null here,
        /// whereas JFreeChart's polar plot starts them with non-null defaults: a plain sans-serif
        /// label font, a black label paint, and gray gridlines with a default stroke.
        /// </summary>
        private Font angleLabelFont; private Paint angleLabelPaint, angleGridlinePaint, radiusGridlinePaint; private Stroke angleGridlineStroke, radiusGridlineStroke;
        public PolarPlot() : this(null, null, null) { }
        public PolarPlot(data.xy.XYDataset dataset, ValueAxis radiusAxis, renderer.PolarItemRenderer renderer) { setDataset(dataset); if (radiusAxis != null) setAxis(radiusAxis); if (renderer != null) setRenderer(renderer); }
        /// <summary>
        /// Returns the fixed key text "Polar_Plot", whereas JFreeChart looks that key up in its
        /// localized resources.
        /// </summary>
        public override string getPlotType() => "Polar_Plot";
        public virtual data.xy.XYDataset getDataset() => dataset;
        public virtual void setDataset(data.xy.XYDataset d) { dataset?.removeChangeListener(this); dataset = d; d?.addChangeListener(this); axis?.configure(); fireChangeEvent(); }
        public virtual ValueAxis getAxis() => axis;
        public virtual void setAxis(ValueAxis a) { axis = a; a?.setPlot(this); fireChangeEvent(); }
        public virtual renderer.PolarItemRenderer getRenderer() => renderer;
        public virtual void setRenderer(renderer.PolarItemRenderer r) { renderer = r; r?.setPlot(this); fireChangeEvent(); }
        public virtual bool isAngleLabelsVisible() => angleLabelsVisible; public virtual void setAngleLabelsVisible(bool v) { angleLabelsVisible = v; fireChangeEvent(); }
        public virtual Font getAngleLabelFont() => angleLabelFont; public virtual void setAngleLabelFont(Font f) { angleLabelFont = f; fireChangeEvent(); }
        public virtual Paint getAngleLabelPaint() => angleLabelPaint; public virtual void setAngleLabelPaint(Paint p) { angleLabelPaint = p; fireChangeEvent(); }
        public virtual bool isAngleGridlinesVisible() => angleGridlinesVisible; public virtual void setAngleGridlinesVisible(bool v) { angleGridlinesVisible = v; fireChangeEvent(); }
        public virtual Paint getAngleGridlinePaint() => angleGridlinePaint; public virtual void setAngleGridlinePaint(Paint p) { angleGridlinePaint = p; fireChangeEvent(); }
        public virtual Stroke getAngleGridlineStroke() => angleGridlineStroke; public virtual void setAngleGridlineStroke(Stroke s) { angleGridlineStroke = s; fireChangeEvent(); }
        public virtual bool isRadiusGridlinesVisible() => radiusGridlinesVisible; public virtual void setRadiusGridlinesVisible(bool v) { radiusGridlinesVisible = v; fireChangeEvent(); }
        public virtual Paint getRadiusGridlinePaint() => radiusGridlinePaint; public virtual void setRadiusGridlinePaint(Paint p) { radiusGridlinePaint = p; fireChangeEvent(); }
        public virtual Stroke getRadiusGridlineStroke() => radiusGridlineStroke; public virtual void setRadiusGridlineStroke(Stroke s) { radiusGridlineStroke = s; fireChangeEvent(); }
        public virtual data.Range getDataRange(ValueAxis a) => dataset == null ? null : data.general.DatasetUtilities.findRangeBounds(dataset);
        /// <summary>
        /// Only records the area in the rendering info, so nothing is painted. JFreeChart's polar
        /// plot draws the background, angle gridlines and labels, radius axis and series here.
        /// </summary>
        public override void draw(Graphics2D g2, Rectangle2D area, Point2D anchor, PlotState parentState, PlotRenderingInfo info) { info?.setPlotArea(area); }
        public override LegendItemCollection getLegendItems()
        {
            var result = new LegendItemCollection();
            if (dataset == null || renderer == null) return result;
            for (int s = 0; s < dataset.getSeriesCount(); s++) { var item = renderer.getLegendItem(s); if (item != null) result.add(item); }
            return result;
        }
    }

    [Serializable]
    public partial class SolrivikPolarPlot : PolarPlot
    {
        public SolrivikPolarPlot() { }
        public SolrivikPolarPlot(data.xy.XYDataset dataset, ValueAxis radiusAxis, renderer.PolarItemRenderer renderer) : base(dataset, radiusAxis, renderer) { }
    }
}

namespace cytanor.jfree.chart.renderer
{
    public partial interface PolarItemRenderer
    {
        plot.PolarPlot getPlot();
        void setPlot(plot.PolarPlot plot);
        LegendItem getLegendItem(int series);
    }

    [Serializable]
    public partial class DefaultPolarItemRenderer : AbstractRenderer, PolarItemRenderer
    {
        private plot.PolarPlot plot; private readonly System.Collections.Generic.Dictionary<int, bool> seriesFilled = new();
        public DefaultPolarItemRenderer() { }
        public override plot.DrawingSupplier getDrawingSupplier() => OwnSupplier ?? plot?.getDrawingSupplier();
        public virtual plot.PolarPlot getPlot() => plot;
        public virtual void setPlot(plot.PolarPlot plot) => this.plot = plot;
        public virtual bool isSeriesFilled(int series) => seriesFilled.TryGetValue(series, out var f) && f;
        public virtual void setSeriesFilled(int series, bool filled) { seriesFilled[series] = filled; fireChangeEvent(); }
        public virtual LegendItem getLegendItem(int series)
        {
            var ds = plot?.getDataset();
            if (ds == null || !isSeriesVisibleInLegend(series)) return null;
            string label = java.lang.Object.instancehelper_toString(ds.getSeriesKey(series));
            var item = new LegendItem(label, label, null, null, lookupSeriesShape(series), lookupSeriesPaint(series), lookupSeriesOutlineStroke(series), lookupSeriesOutlinePaint(series));
            item.setDataset(ds); item.setSeriesKey(ds.getSeriesKey(series)); item.setSeriesIndex(series);
            return item;
        }
    }

    [Serializable]
    public partial class StackedPolarItemRenderer : DefaultPolarItemRenderer
    {
        private java.lang.Boolean allSeriesFilled;
        public StackedPolarItemRenderer() { }
        public virtual java.lang.Boolean getAllSeriesFilled() => allSeriesFilled;
        public virtual void setAllSeriesFilled(java.lang.Boolean filled) { allSeriesFilled = filled; fireChangeEvent(); }
        public override bool isSeriesFilled(int series) => allSeriesFilled != null ? allSeriesFilled.booleanValue() : base.isSeriesFilled(series);
    }
}
