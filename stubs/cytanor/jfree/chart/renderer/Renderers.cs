// Stand-in for the relocated chart library's renderers (cytanor.jfree.chart.renderer): per-series settings kept as state; a renderer is not rebuilt.
using System;
using System.Collections.Generic;
using java.awt;
using Range = cytanor.jfree.data.Range;

namespace cytanor.jfree.chart.renderer
{
    [Serializable]
    public abstract partial class AbstractRenderer : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        public const double ZERO = 0.0;
        private readonly Dictionary<int, Paint> seriesPaint = new(), seriesFillPaint = new(), seriesOutlinePaint = new(), seriesItemLabelPaint = new();
        private readonly Dictionary<int, Stroke> seriesStroke = new(), seriesOutlineStroke = new();
        private readonly Dictionary<int, Shape> seriesShape = new();
        private readonly Dictionary<int, bool> seriesVisible = new(), seriesVisibleInLegend = new(), seriesItemLabelsVisible = new();
        private readonly Dictionary<int, Font> seriesItemLabelFont = new();
        private readonly Dictionary<int, labels.ItemLabelPosition> seriesPositive = new(), seriesNegative = new();
        /// <summary>
        /// These base values, together with the strokes, shape and label font on the next line,
        /// start as null in this stub. JFreeChart's renderer gives them non-null defaults: a blue
        /// base paint, a white fill paint, a gray outline paint, a black item label paint, a
        /// default stroke, a small square shape and a plain sans-serif label font. So a lookup with
        /// auto-population off, or with no drawing supplier, gives null here where JFreeChart gives
        /// a usable value.
        /// </summary>
        private Paint basePaint, baseFillPaint, baseOutlinePaint, baseItemLabelPaint;
        private Stroke baseStroke, baseOutlineStroke; private Shape baseShape; private Font baseItemLabelFont;
        private bool baseSeriesVisible = true, baseSeriesVisibleInLegend = true, baseItemLabelsVisible;
        private bool autoPopulateSeriesPaint = true, autoPopulateSeriesFillPaint, autoPopulateSeriesOutlinePaint, autoPopulateSeriesStroke = true, autoPopulateSeriesOutlineStroke, autoPopulateSeriesShape = true;
        private labels.ItemLabelPosition basePositiveItemLabelPosition = new(), baseNegativeItemLabelPosition = new(labels.ItemLabelAnchor.OUTSIDE6, org.jfree.ui.TextAnchor.TOP_CENTER);
        private double itemLabelAnchorOffset = 2.0;
        private Font baseLegendTextFont; private Paint baseLegendTextPaint; private Shape baseLegendShape;
        [NonSerialized] private List<@event.RendererChangeListener> listeners = new();
        protected AbstractRenderer() { }
        private plot.DrawingSupplier ownSupplier;
        private bool colorBySeries = true;
        // The relocated library lets a renderer carry its own drawing supplier.
        public virtual void setDrawingSupplier(plot.DrawingSupplier supplier) { ownSupplier = supplier; fireChangeEvent(); }
        protected plot.DrawingSupplier OwnSupplier => ownSupplier;
        public virtual bool isColorBySeries() => colorBySeries;
        public virtual void setColorBySeries(bool b) { colorBySeries = b; fireChangeEvent(); }
        public abstract plot.DrawingSupplier getDrawingSupplier();

        private T Lookup<T>(Dictionary<int, T> map, int series, T @base, bool auto, Func<plot.DrawingSupplier, T> next) where T : class
        {
            if (map.TryGetValue(series, out var v) && v != null) return v;
            if (auto) { var ds = getDrawingSupplier(); if (ds != null) { v = next(ds); if (v != null) { map[series] = v; return v; } } }
            return @base;
        }
        public virtual Paint getItemPaint(int row, int column) => lookupSeriesPaint(row);
        public virtual Paint lookupSeriesPaint(int series) => Lookup(seriesPaint, series, basePaint, autoPopulateSeriesPaint, d => d.getNextPaint());
        public virtual Paint getSeriesPaint(int series) => seriesPaint.TryGetValue(series, out var p) ? p : null;
        public virtual void setSeriesPaint(int series, Paint paint) => setSeriesPaint(series, paint, true);
        public virtual void setSeriesPaint(int series, Paint paint, bool notify) { seriesPaint[series] = paint; if (notify) fireChangeEvent(); }
        public virtual Paint getBasePaint() => basePaint; public virtual void setBasePaint(Paint p) { basePaint = p; fireChangeEvent(); }
        public virtual Paint lookupSeriesFillPaint(int series) => Lookup(seriesFillPaint, series, baseFillPaint, autoPopulateSeriesFillPaint, d => d.getNextFillPaint());
        public virtual Paint getSeriesFillPaint(int series) => seriesFillPaint.TryGetValue(series, out var p) ? p : null;
        public virtual void setSeriesFillPaint(int series, Paint paint) { seriesFillPaint[series] = paint; fireChangeEvent(); }
        public virtual Paint getBaseFillPaint() => baseFillPaint; public virtual void setBaseFillPaint(Paint p) { baseFillPaint = p; fireChangeEvent(); }
        public virtual Paint lookupSeriesOutlinePaint(int series) => Lookup(seriesOutlinePaint, series, baseOutlinePaint, autoPopulateSeriesOutlinePaint, d => d.getNextOutlinePaint());
        public virtual Paint getSeriesOutlinePaint(int series) => seriesOutlinePaint.TryGetValue(series, out var p) ? p : null;
        public virtual void setSeriesOutlinePaint(int series, Paint paint) { seriesOutlinePaint[series] = paint; fireChangeEvent(); }
        public virtual Paint getBaseOutlinePaint() => baseOutlinePaint; public virtual void setBaseOutlinePaint(Paint p) { baseOutlinePaint = p; fireChangeEvent(); }
        public virtual Stroke lookupSeriesStroke(int series) => Lookup(seriesStroke, series, baseStroke, autoPopulateSeriesStroke, d => d.getNextStroke());
        public virtual Stroke getSeriesStroke(int series) => seriesStroke.TryGetValue(series, out var s) ? s : null;
        public virtual void setSeriesStroke(int series, Stroke stroke) { seriesStroke[series] = stroke; fireChangeEvent(); }
        public virtual Stroke getBaseStroke() => baseStroke; public virtual void setBaseStroke(Stroke s) { baseStroke = s; fireChangeEvent(); }
        public virtual Stroke lookupSeriesOutlineStroke(int series) => Lookup(seriesOutlineStroke, series, baseOutlineStroke, autoPopulateSeriesOutlineStroke, d => d.getNextOutlineStroke());
        public virtual Stroke getSeriesOutlineStroke(int series) => seriesOutlineStroke.TryGetValue(series, out var s) ? s : null;
        public virtual void setSeriesOutlineStroke(int series, Stroke stroke) { seriesOutlineStroke[series] = stroke; fireChangeEvent(); }
        public virtual Stroke getBaseOutlineStroke() => baseOutlineStroke; public virtual void setBaseOutlineStroke(Stroke s) { baseOutlineStroke = s; fireChangeEvent(); }
        public virtual Shape lookupSeriesShape(int series) => Lookup(seriesShape, series, baseShape, autoPopulateSeriesShape, d => d.getNextShape());
        public virtual Shape getSeriesShape(int series) => seriesShape.TryGetValue(series, out var s) ? s : null;
        public virtual void setSeriesShape(int series, Shape shape) { seriesShape[series] = shape; fireChangeEvent(); }
        public virtual Shape getBaseShape() => baseShape; public virtual void setBaseShape(Shape s) { baseShape = s; fireChangeEvent(); }
        public virtual bool isSeriesVisible(int series) => seriesVisible.TryGetValue(series, out var v) ? v : baseSeriesVisible;
        public virtual void setSeriesVisible(int series, java.lang.Boolean visible) { if (visible == null) seriesVisible.Remove(series); else seriesVisible[series] = visible.booleanValue(); fireChangeEvent(); }
        public virtual bool getBaseSeriesVisible() => baseSeriesVisible; public virtual void setBaseSeriesVisible(bool v) { baseSeriesVisible = v; fireChangeEvent(); }
        public virtual bool isSeriesVisibleInLegend(int series) => seriesVisibleInLegend.TryGetValue(series, out var v) ? v : baseSeriesVisibleInLegend;
        public virtual void setSeriesVisibleInLegend(int series, java.lang.Boolean visible) { if (visible == null) seriesVisibleInLegend.Remove(series); else seriesVisibleInLegend[series] = visible.booleanValue(); fireChangeEvent(); }
        public virtual bool getBaseSeriesVisibleInLegend() => baseSeriesVisibleInLegend; public virtual void setBaseSeriesVisibleInLegend(bool v) { baseSeriesVisibleInLegend = v; fireChangeEvent(); }
        public virtual bool isItemLabelVisible(int row, int column) => isSeriesItemLabelsVisible(row);
        public virtual bool isSeriesItemLabelsVisible(int series) => seriesItemLabelsVisible.TryGetValue(series, out var v) ? v : baseItemLabelsVisible;
        public virtual void setSeriesItemLabelsVisible(int series, bool visible) { seriesItemLabelsVisible[series] = visible; fireChangeEvent(); }
        public virtual java.lang.Boolean getBaseItemLabelsVisible() => java.lang.Boolean.valueOf(baseItemLabelsVisible);
        public virtual void setBaseItemLabelsVisible(bool visible) { baseItemLabelsVisible = visible; fireChangeEvent(); }
        public virtual void setBaseItemLabelsVisible(bool visible, bool notify) { baseItemLabelsVisible = visible; if (notify) fireChangeEvent(); }
        public virtual Font getItemLabelFont(int row, int column) => seriesItemLabelFont.TryGetValue(row, out var f) ? f : baseItemLabelFont;
        public virtual void setSeriesItemLabelFont(int series, Font font) { seriesItemLabelFont[series] = font; fireChangeEvent(); }
        public virtual Font getBaseItemLabelFont() => baseItemLabelFont; public virtual void setBaseItemLabelFont(Font f) { baseItemLabelFont = f; fireChangeEvent(); }
        public virtual Paint getItemLabelPaint(int row, int column) => seriesItemLabelPaint.TryGetValue(row, out var p) ? p : baseItemLabelPaint;
        public virtual void setSeriesItemLabelPaint(int series, Paint paint) { seriesItemLabelPaint[series] = paint; fireChangeEvent(); }
        public virtual Paint getBaseItemLabelPaint() => baseItemLabelPaint; public virtual void setBaseItemLabelPaint(Paint p) { baseItemLabelPaint = p; fireChangeEvent(); }
        public virtual labels.ItemLabelPosition getPositiveItemLabelPosition(int row, int column) => seriesPositive.TryGetValue(row, out var p) ? p : basePositiveItemLabelPosition;
        public virtual void setSeriesPositiveItemLabelPosition(int series, labels.ItemLabelPosition p) { seriesPositive[series] = p; fireChangeEvent(); }
        public virtual labels.ItemLabelPosition getBasePositiveItemLabelPosition() => basePositiveItemLabelPosition; public virtual void setBasePositiveItemLabelPosition(labels.ItemLabelPosition p) { basePositiveItemLabelPosition = p; fireChangeEvent(); }
        public virtual labels.ItemLabelPosition getNegativeItemLabelPosition(int row, int column) => seriesNegative.TryGetValue(row, out var p) ? p : baseNegativeItemLabelPosition;
        public virtual void setSeriesNegativeItemLabelPosition(int series, labels.ItemLabelPosition p) { seriesNegative[series] = p; fireChangeEvent(); }
        public virtual labels.ItemLabelPosition getBaseNegativeItemLabelPosition() => baseNegativeItemLabelPosition; public virtual void setBaseNegativeItemLabelPosition(labels.ItemLabelPosition p) { baseNegativeItemLabelPosition = p; fireChangeEvent(); }
        public virtual double getItemLabelAnchorOffset() => itemLabelAnchorOffset; public virtual void setItemLabelAnchorOffset(double o) { itemLabelAnchorOffset = o; fireChangeEvent(); }
        public virtual bool getAutoPopulateSeriesPaint() => autoPopulateSeriesPaint; public virtual void setAutoPopulateSeriesPaint(bool a) => autoPopulateSeriesPaint = a;
        public virtual bool getAutoPopulateSeriesFillPaint() => autoPopulateSeriesFillPaint; public virtual void setAutoPopulateSeriesFillPaint(bool a) => autoPopulateSeriesFillPaint = a;
        public virtual bool getAutoPopulateSeriesOutlinePaint() => autoPopulateSeriesOutlinePaint; public virtual void setAutoPopulateSeriesOutlinePaint(bool a) => autoPopulateSeriesOutlinePaint = a;
        public virtual bool getAutoPopulateSeriesStroke() => autoPopulateSeriesStroke; public virtual void setAutoPopulateSeriesStroke(bool a) => autoPopulateSeriesStroke = a;
        public virtual bool getAutoPopulateSeriesOutlineStroke() => autoPopulateSeriesOutlineStroke; public virtual void setAutoPopulateSeriesOutlineStroke(bool a) => autoPopulateSeriesOutlineStroke = a;
        public virtual bool getAutoPopulateSeriesShape() => autoPopulateSeriesShape; public virtual void setAutoPopulateSeriesShape(bool a) => autoPopulateSeriesShape = a;
        public virtual Font getBaseLegendTextFont() => baseLegendTextFont; public virtual void setBaseLegendTextFont(Font f) { baseLegendTextFont = f; fireChangeEvent(); }
        public virtual Paint getBaseLegendTextPaint() => baseLegendTextPaint; public virtual void setBaseLegendTextPaint(Paint p) { baseLegendTextPaint = p; fireChangeEvent(); }
        public virtual Shape getBaseLegendShape() => baseLegendShape; public virtual void setBaseLegendShape(Shape s) { baseLegendShape = s; fireChangeEvent(); }
        public virtual void addChangeListener(@event.RendererChangeListener l) => listeners.Add(l);
        public virtual void removeChangeListener(@event.RendererChangeListener l) => listeners.Remove(l);
        public virtual void notifyListeners(@event.RendererChangeEvent e) { foreach (var l in listeners.ToArray()) l.rendererChanged(e); }
        protected virtual void fireChangeEvent() => notifyListeners(new @event.RendererChangeEvent(this));
        /// <summary>
        /// Here the clone keeps the very same per-series dictionaries as the original, so a
        /// per-series setting changed on either is seen by both. JFreeChart's renderer clones its
        /// per-series paint, stroke and shape lists so that clone and original change
        /// independently. As in JFreeChart, the clone starts with no change listeners.
        /// </summary>
        public virtual object clone() { var c = (AbstractRenderer)MemberwiseClone(); c.listeners = new(); return c; }
    }
}
