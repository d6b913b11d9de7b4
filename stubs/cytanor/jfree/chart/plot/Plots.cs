// Stand-in for the relocated chart library's category, XY and pie plots: datasets, axes, renderers and settings kept as state.
using System;
using System.Collections.Generic;
using System.Linq;
using java.awt;
using java.awt.geom;
using cytanor.jfree.data;
using Range = cytanor.jfree.data.Range;
using cytanor.jfree.chart.axis;

namespace cytanor.jfree.chart.plot
{
    public partial interface ValueAxisPlot { Range getDataRange(ValueAxis axis); }

    public sealed partial class DatasetRenderingOrder : java.lang.Object
    {
        public static readonly DatasetRenderingOrder FORWARD = new("DatasetRenderingOrder.FORWARD"), REVERSE = new("DatasetRenderingOrder.REVERSE");
        private readonly string name; private DatasetRenderingOrder(string n) { name = n; } public override string toString() => name;
    }
    public sealed partial class SeriesRenderingOrder : java.lang.Object
    {
        public static readonly SeriesRenderingOrder FORWARD = new("SeriesRenderingOrder.FORWARD"), REVERSE = new("SeriesRenderingOrder.REVERSE");
        private readonly string name; private SeriesRenderingOrder(string n) { name = n; } public override string toString() => name;
    }

    [Serializable]
    public abstract partial class Marker : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private Paint paint, outlinePaint, labelPaint; private Stroke stroke, outlineStroke; private float alpha = 0.8f;
        private string label; private Font labelFont;
        private org.jfree.ui.RectangleAnchor labelAnchor = org.jfree.ui.RectangleAnchor.TOP_LEFT; private org.jfree.ui.TextAnchor labelTextAnchor = org.jfree.ui.TextAnchor.CENTER;
        private org.jfree.ui.RectangleInsets labelOffset = new(3, 3, 3, 3);
        /// <summary>
        /// ValueMarker(double), IntervalMarker(double, double) and CategoryMarker(key) come through
        /// here and leave paint, stroke and the label font and paint null. JFreeChart's markers
        /// start with a grey paint, a stroke and a default label font and paint.
        /// </summary>
        protected Marker() { }
        protected Marker(Paint paint, Stroke stroke, Paint outlinePaint, Stroke outlineStroke, float alpha) { this.paint = paint; this.stroke = stroke; this.outlinePaint = outlinePaint; this.outlineStroke = outlineStroke; this.alpha = alpha; }
        /// <summary>
        /// Setters here only store the value. JFreeChart's marker setters also notify the marker's
        /// registered change listeners, and this stub has no listener support.
        /// </summary>
        public virtual Paint getPaint() => paint; public virtual void setPaint(Paint p) => paint = p;
        public virtual Stroke getStroke() => stroke; public virtual void setStroke(Stroke s) => stroke = s;
        public virtual Paint getOutlinePaint() => outlinePaint; public virtual void setOutlinePaint(Paint p) => outlinePaint = p;
        public virtual Stroke getOutlineStroke() => outlineStroke; public virtual void setOutlineStroke(Stroke s) => outlineStroke = s;
        public virtual float getAlpha() => alpha; public virtual void setAlpha(float a) => alpha = a;
        public virtual string getLabel() => label; public virtual void setLabel(string l) => label = l;
        public virtual Font getLabelFont() => labelFont; public virtual void setLabelFont(Font f) => labelFont = f;
        public virtual Paint getLabelPaint() => labelPaint; public virtual void setLabelPaint(Paint p) => labelPaint = p;
        public virtual org.jfree.ui.RectangleAnchor getLabelAnchor() => labelAnchor; public virtual void setLabelAnchor(org.jfree.ui.RectangleAnchor a) => labelAnchor = a;
        public virtual org.jfree.ui.TextAnchor getLabelTextAnchor() => labelTextAnchor; public virtual void setLabelTextAnchor(org.jfree.ui.TextAnchor a) => labelTextAnchor = a;
        public virtual org.jfree.ui.RectangleInsets getLabelOffset() => labelOffset; public virtual void setLabelOffset(org.jfree.ui.RectangleInsets o) => labelOffset = o;
        public virtual object clone() => MemberwiseClone();
    }
    [Serializable]
    public partial class ValueMarker : Marker
    {
        private double value;
        public ValueMarker(double value) { this.value = value; }
        public ValueMarker(double value, Paint paint, Stroke stroke) : base(paint, stroke, paint, stroke, 1.0f) { this.value = value; }
        public ValueMarker(double value, Paint paint, Stroke stroke, Paint outlinePaint, Stroke outlineStroke, float alpha) : base(paint, stroke, outlinePaint, outlineStroke, alpha) { this.value = value; }
        public virtual double getValue() => value; public virtual void setValue(double v) => value = v;
    }
    [Serializable]
    public partial class IntervalMarker : Marker
    {
        private double startValue, endValue;
        public IntervalMarker(double start, double end) { startValue = start; endValue = end; }
        public IntervalMarker(double start, double end, Paint paint) : base(paint, null, null, null, 0.8f) { startValue = start; endValue = end; }
        public IntervalMarker(double start, double end, Paint paint, Stroke stroke, Paint outlinePaint, Stroke outlineStroke, float alpha) : base(paint, stroke, outlinePaint, outlineStroke, alpha) { startValue = start; endValue = end; }
        public virtual double getStartValue() => startValue; public virtual void setStartValue(double v) => startValue = v;
        public virtual double getEndValue() => endValue; public virtual void setEndValue(double v) => endValue = v;
    }
    [Serializable]
    public partial class CategoryMarker : Marker
    {
        private IComparable key; private bool drawAsLine;
        public CategoryMarker(IComparable key) { this.key = key; }
        public CategoryMarker(IComparable key, Paint paint, Stroke stroke) : base(paint, stroke, paint, stroke, 1.0f) { this.key = key; }
        public virtual IComparable getKey() => key; public virtual void setKey(IComparable k) => key = k;
        public virtual bool getDrawAsLine() => drawAsLine; public virtual void setDrawAsLine(bool d) => drawAsLine = d;
    }

    // Shared state of plots with indexed datasets, axes and renderers.
    [Serializable]
    public abstract partial class AxisPlot<TData, TRenderer> : Plot, ValueAxisPlot where TData : class where TRenderer : class
    {
        protected readonly SortedDictionary<int, TData> datasets = new();
        protected readonly SortedDictionary<int, TRenderer> renderers = new();
        protected readonly SortedDictionary<int, ValueAxis> rangeAxes = new();
        protected readonly SortedDictionary<int, AxisLocation> rangeAxisLocations = new();
        protected readonly SortedDictionary<int, AxisLocation> domainAxisLocations = new();
        protected readonly Dictionary<org.jfree.ui.Layer, List<Marker>> rangeMarkers = new(), domainMarkers = new();
        private PlotOrientation orientation = PlotOrientation.VERTICAL;
        /// <summary>
        /// Domain gridlines start hidden for both plot types, but JFreeChart's XYPlot shows them by
        /// default. The gridline paints and strokes start null here instead of JFreeChart's
        /// non-null defaults.
        /// </summary>
        private bool domainGridlinesVisible, rangeGridlinesVisible = true;
        private Paint domainGridlinePaint, rangeGridlinePaint; private Stroke domainGridlineStroke, rangeGridlineStroke;
        private org.jfree.ui.RectangleInsets axisOffset = org.jfree.ui.RectangleInsets.ZERO_INSETS;
        private DatasetRenderingOrder renderingOrder = DatasetRenderingOrder.REVERSE;
        private LegendItemCollection fixedLegendItems;
        protected static T Get<T>(SortedDictionary<int, T> d, int i) where T : class => d.TryGetValue(i, out var v) ? v : null;
        public virtual PlotOrientation getOrientation() => orientation;
        public virtual void setOrientation(PlotOrientation o) { orientation = o ?? throw new java.lang.IllegalArgumentException("Null 'orientation' argument."); fireChangeEvent(); }
        public virtual TData getDataset() => getDataset(0);
        public virtual TData getDataset(int index) => Get(datasets, index);
        public virtual void setDataset(TData dataset) => setDataset(0, dataset);
        public virtual void setDataset(int index, TData dataset)
        {
            if (Get(datasets, index) is data.general.Dataset old) old.removeChangeListener(this);
            datasets[index] = dataset;
            if (dataset is data.general.Dataset d) d.addChangeListener(this);
            ConfigureAxes();
            fireChangeEvent();
        }
        public virtual int getDatasetCount() => datasets.Count == 0 ? 0 : datasets.Keys.Max() + 1;
        public virtual int getIndexOf(TRenderer renderer) { foreach (var kv in renderers) if (ReferenceEquals(kv.Value, renderer)) return kv.Key; return -1; }
        public virtual int indexOf(TData dataset) { foreach (var kv in datasets) if (ReferenceEquals(kv.Value, dataset)) return kv.Key; return -1; }
        public virtual TRenderer getRenderer() => getRenderer(0);
        public virtual TRenderer getRenderer(int index) => Get(renderers, index);
        public virtual void setRenderer(TRenderer renderer) => setRenderer(0, renderer, true);
        public virtual void setRenderer(TRenderer renderer, bool notify) => setRenderer(0, renderer, notify);
        public virtual void setRenderer(int index, TRenderer renderer) => setRenderer(index, renderer, true);
        public virtual void setRenderer(int index, TRenderer renderer, bool notify)
        {
            // Unlike JFreeChart, no change listener is added to the new renderer and none is
            // removed from the renderer it replaces. As a result, changes made on a renderer do
            // not reach this plot.
            renderers[index] = renderer;
            RendererAttached(renderer);
            ConfigureAxes();
            if (notify) fireChangeEvent();
        }
        protected abstract void RendererAttached(TRenderer renderer);
        public virtual int getRendererCount() => renderers.Count == 0 ? 0 : renderers.Keys.Max() + 1;
        public virtual ValueAxis getRangeAxis() => getRangeAxis(0);
        public virtual ValueAxis getRangeAxis(int index) => Get(rangeAxes, index) ?? (getParent() is AxisPlot<TData, TRenderer> p ? p.getRangeAxis(index) : null);
        public virtual void setRangeAxis(ValueAxis axis) => setRangeAxis(0, axis, true);
        public virtual void setRangeAxis(int index, ValueAxis axis) => setRangeAxis(index, axis, true);
        /// <summary>
        /// Only the plot reference is set. JFreeChart also configures the new axis, registers the
        /// plot as its change listener and removes that listener from the axis being replaced.
        /// </summary>
        public virtual void setRangeAxis(int index, ValueAxis axis, bool notify) { rangeAxes[index] = axis; if (axis != null) { axis.setPlot(this); } if (notify) fireChangeEvent(); }
        public virtual int getRangeAxisCount() => rangeAxes.Count;
        public virtual AxisLocation getRangeAxisLocation() => getRangeAxisLocation(0);
        /// <summary>
        /// Index 0 defaults to TOP_OR_LEFT for CategoryPlot and XYPlot alike, whereas JFreeChart's
        /// XYPlot puts its range axis at BOTTOM_OR_LEFT by default.
        /// </summary>
        public virtual AxisLocation getRangeAxisLocation(int index) => Get(rangeAxisLocations, index) ?? (index == 0 ? AxisLocation.TOP_OR_LEFT : getRangeAxisLocation(0).getOpposite());
        public virtual void setRangeAxisLocation(AxisLocation l) => setRangeAxisLocation(0, l, true);
        public virtual void setRangeAxisLocation(AxisLocation l, bool notify) => setRangeAxisLocation(0, l, notify);
        public virtual void setRangeAxisLocation(int index, AxisLocation l) => setRangeAxisLocation(index, l, true);
        public virtual void setRangeAxisLocation(int index, AxisLocation l, bool notify) { rangeAxisLocations[index] = l; if (notify) fireChangeEvent(); }
        public virtual AxisLocation getDomainAxisLocation() => getDomainAxisLocation(0);
        public virtual AxisLocation getDomainAxisLocation(int index) => Get(domainAxisLocations, index) ?? (index == 0 ? AxisLocation.BOTTOM_OR_LEFT : getDomainAxisLocation(0).getOpposite());
        public virtual void setDomainAxisLocation(AxisLocation l) => setDomainAxisLocation(0, l, true);
        public virtual void setDomainAxisLocation(AxisLocation l, bool notify) => setDomainAxisLocation(0, l, notify);
        public virtual void setDomainAxisLocation(int index, AxisLocation l) => setDomainAxisLocation(index, l, true);
        public virtual void setDomainAxisLocation(int index, AxisLocation l, bool notify) { domainAxisLocations[index] = l; if (notify) fireChangeEvent(); }
        public virtual bool isDomainGridlinesVisible() => domainGridlinesVisible; public virtual void setDomainGridlinesVisible(bool v) { domainGridlinesVisible = v; fireChangeEvent(); }
        public virtual bool isRangeGridlinesVisible() => rangeGridlinesVisible; public virtual void setRangeGridlinesVisible(bool v) { rangeGridlinesVisible = v; fireChangeEvent(); }
        public virtual Paint getDomainGridlinePaint() => domainGridlinePaint; public virtual void setDomainGridlinePaint(Paint p) { domainGridlinePaint = p; fireChangeEvent(); }
        public virtual Paint getRangeGridlinePaint() => rangeGridlinePaint; public virtual void setRangeGridlinePaint(Paint p) { rangeGridlinePaint = p; fireChangeEvent(); }
        public virtual Stroke getDomainGridlineStroke() => domainGridlineStroke; public virtual void setDomainGridlineStroke(Stroke s) { domainGridlineStroke = s; fireChangeEvent(); }
        public virtual Stroke getRangeGridlineStroke() => rangeGridlineStroke; public virtual void setRangeGridlineStroke(Stroke s) { rangeGridlineStroke = s; fireChangeEvent(); }
        public virtual org.jfree.ui.RectangleInsets getAxisOffset() => axisOffset; public virtual void setAxisOffset(org.jfree.ui.RectangleInsets o) { axisOffset = o; fireChangeEvent(); }
        public virtual DatasetRenderingOrder getDatasetRenderingOrder() => renderingOrder; public virtual void setDatasetRenderingOrder(DatasetRenderingOrder o) { renderingOrder = o; fireChangeEvent(); }
        public virtual LegendItemCollection getFixedLegendItems() => fixedLegendItems; public virtual void setFixedLegendItems(LegendItemCollection items) { fixedLegendItems = items; fireChangeEvent(); }
        private static void AddMarker(Dictionary<org.jfree.ui.Layer, List<Marker>> d, Marker m, org.jfree.ui.Layer layer) { if (!d.TryGetValue(layer, out var l)) d[layer] = l = new(); l.Add(m); }
        public virtual void addRangeMarker(Marker marker) => addRangeMarker(marker, org.jfree.ui.Layer.FOREGROUND);
        public virtual void addRangeMarker(Marker marker, org.jfree.ui.Layer layer) { AddMarker(rangeMarkers, marker, layer); fireChangeEvent(); }
        public virtual void addRangeMarker(int index, Marker marker, org.jfree.ui.Layer layer) => addRangeMarker(marker, layer);
        public virtual void addDomainMarker(Marker marker) => addDomainMarker(marker, org.jfree.ui.Layer.FOREGROUND);
        public virtual void addDomainMarker(Marker marker, org.jfree.ui.Layer layer) { AddMarker(domainMarkers, marker, layer); fireChangeEvent(); }
        public virtual java.util.Collection getRangeMarkers(org.jfree.ui.Layer layer) => rangeMarkers.TryGetValue(layer, out var l) ? stubs.host.JavaUtil.NewList(l) : null;
        public virtual java.util.Collection getDomainMarkers(org.jfree.ui.Layer layer) => domainMarkers.TryGetValue(layer, out var l) ? stubs.host.JavaUtil.NewList(l) : null;
        public virtual void clearRangeMarkers() { rangeMarkers.Clear(); fireChangeEvent(); }
        public virtual void clearDomainMarkers() { domainMarkers.Clear(); fireChangeEvent(); }
        // One marker set per plot here: the index forms act on it.
        public virtual void clearRangeMarkers(int index) => clearRangeMarkers();
        public virtual void clearDomainMarkers(int index) => clearDomainMarkers();
        public virtual void addDomainMarker(int index, Marker marker, org.jfree.ui.Layer layer) => addDomainMarker(marker, layer);
        /// <summary>
        /// Only range axes are configured, so domain axes are never reconfigured when datasets or
        /// renderers change. JFreeChart configures both kinds.
        /// </summary>
        protected void ConfigureAxes() { foreach (var a in rangeAxes.Values) a?.configure(); }
        public override void datasetChanged(data.general.DatasetChangeEvent e) { ConfigureAxes(); base.datasetChanged(e); }
        public abstract Range getDataRange(ValueAxis axis);
        /// <summary>
        /// Nothing is painted, unlike JFreeChart, which draws the background, gridlines, markers,
        /// axes and items.
        /// </summary>
        public override void draw(Graphics2D g2, Rectangle2D area, Point2D anchor, PlotState parentState, PlotRenderingInfo info) { info?.setPlotArea(area); }
    }

    [Serializable]
    public partial class CategoryPlot : AxisPlot<data.category.CategoryDataset, renderer.category.CategoryItemRenderer>
    {
        private readonly SortedDictionary<int, CategoryAxis> domainAxes = new();
        private bool rangeCrosshairVisible; private double anchorValue;
        public CategoryPlot() : this(null, null, null, null) { }
        public CategoryPlot(data.category.CategoryDataset dataset, CategoryAxis domainAxis, ValueAxis rangeAxis, renderer.category.CategoryItemRenderer renderer)
        {
            if (dataset != null) setDataset(0, dataset);
            if (domainAxis != null) setDomainAxis(0, domainAxis, false);
            if (rangeAxis != null) setRangeAxis(0, rangeAxis, false);
            if (renderer != null) setRenderer(0, renderer, false);
            ConfigureAxes();
        }
        public override string getPlotType() => "Category Plot";
        private org.jfree.util.SortOrder columnRenderingOrder = org.jfree.util.SortOrder.ASCENDING, rowRenderingOrder = org.jfree.util.SortOrder.ASCENDING;
        private readonly Dictionary<int, int> datasetToDomainAxis = new(), datasetToRangeAxis = new();
        public virtual org.jfree.util.SortOrder getColumnRenderingOrder() => columnRenderingOrder; public virtual void setColumnRenderingOrder(org.jfree.util.SortOrder o) { columnRenderingOrder = o; fireChangeEvent(); }
        public virtual org.jfree.util.SortOrder getRowRenderingOrder() => rowRenderingOrder; public virtual void setRowRenderingOrder(org.jfree.util.SortOrder o) { rowRenderingOrder = o; fireChangeEvent(); }
        public virtual void mapDatasetToDomainAxis(int index, int axisIndex) { datasetToDomainAxis[index] = axisIndex; fireChangeEvent(); }
        /// <summary>
        /// The mapping is only stored. getDataRange below never reads it.
        /// </summary>
        public virtual void mapDatasetToRangeAxis(int index, int axisIndex) { datasetToRangeAxis[index] = axisIndex; ConfigureAxes(); fireChangeEvent(); }
        public virtual CategoryAxis getDomainAxis() => getDomainAxis(0);
        public virtual CategoryAxis getDomainAxis(int index) => Get(domainAxes, index) ?? (getParent() is CategoryPlot p ? p.getDomainAxis(index) : null);
        public virtual void setDomainAxis(CategoryAxis axis) => setDomainAxis(0, axis, true);
        public virtual void setDomainAxis(int index, CategoryAxis axis) => setDomainAxis(index, axis, true);
        public virtual void setDomainAxis(int index, CategoryAxis axis, bool notify) { domainAxes[index] = axis; axis?.setPlot(this); if (notify) fireChangeEvent(); }
        public virtual int getDomainAxisCount() => domainAxes.Count;
        public virtual java.util.List getCategories() => getDataset(0)?.getColumnKeys();
        public virtual bool isRangeCrosshairVisible() => rangeCrosshairVisible; public virtual void setRangeCrosshairVisible(bool v) { rangeCrosshairVisible = v; fireChangeEvent(); }
        public virtual double getAnchorValue() => anchorValue; public virtual void setAnchorValue(double v) { anchorValue = v; fireChangeEvent(); }
        protected override void RendererAttached(renderer.category.CategoryItemRenderer r) { r?.setPlot(this); }
        public virtual renderer.category.CategoryItemRenderer getRendererForDataset(data.category.CategoryDataset dataset) { int i = indexOf(dataset); return i < 0 ? null : getRenderer(i) ?? getRenderer(0); }
        /// <summary>
        /// The result combines the bounds of every non-null dataset whichever axis is passed, each
        /// dataset measured by its own renderer or by renderer 0. JFreeChart counts only the
        /// datasets mapped to the given axis.
        /// </summary>
        public override Range getDataRange(ValueAxis axis)
        {
            Range result = null;
            int axisIndex = rangeAxes.FirstOrDefault(kv => ReferenceEquals(kv.Value, axis)).Key;
            foreach (var kv in datasets)
            {
                if (kv.Value == null) continue;
                var r = getRenderer(kv.Key) ?? getRenderer(0);
                Range dr = r != null ? r.findRangeBounds(kv.Value) : data.general.DatasetUtilities.findRangeBounds(kv.Value);
                result = Range.combine(result, dr);
            }
            return result;
        }
        public override LegendItemCollection getLegendItems()
        {
            if (getFixedLegendItems() != null) return getFixedLegendItems();
            var result = new LegendItemCollection();
            foreach (var kv in datasets) { var r = getRenderer(kv.Key) ?? getRenderer(0); if (r != null && kv.Value != null) result.addAll(r.getLegendItems()); }
            return result;
        }
    }

    [Serializable]
    public partial class XYPlot : AxisPlot<data.xy.XYDataset, renderer.xy.XYItemRenderer>
    {
        private readonly SortedDictionary<int, ValueAxis> domainAxes = new();
        public XYPlot() : this(null, null, null, null) { }
        public XYPlot(data.xy.XYDataset dataset, ValueAxis domainAxis, ValueAxis rangeAxis, renderer.xy.XYItemRenderer renderer)
        {
            if (dataset != null) setDataset(0, dataset);
            if (domainAxis != null) setDomainAxis(0, domainAxis, false);
            if (rangeAxis != null) setRangeAxis(0, rangeAxis, false);
            if (renderer != null) setRenderer(0, renderer, false);
            ConfigureAxes();
        }
        public override string getPlotType() => "XY Plot";
        private readonly Dictionary<int, int> datasetToDomainAxis = new(), datasetToRangeAxis = new();
        public virtual void mapDatasetToDomainAxis(int index, int axisIndex) { datasetToDomainAxis[index] = axisIndex; fireChangeEvent(); }
        /// <summary>
        /// The mapping is only stored, and getDataRange below never reads it.
        /// </summary>
        public virtual void mapDatasetToRangeAxis(int index, int axisIndex) { datasetToRangeAxis[index] = axisIndex; ConfigureAxes(); fireChangeEvent(); }
        public virtual ValueAxis getDomainAxis() => getDomainAxis(0);
        public virtual ValueAxis getDomainAxis(int index) => Get(domainAxes, index) ?? (getParent() is XYPlot p ? p.getDomainAxis(index) : null);
        public virtual void setDomainAxis(ValueAxis axis) => setDomainAxis(0, axis, true);
        public virtual void setDomainAxis(int index, ValueAxis axis) => setDomainAxis(index, axis, true);
        /// <summary>
        /// As with range axes, the domain axis only gets its plot reference. It is neither
        /// configured nor listened to, as it would be in JFreeChart.
        /// </summary>
        public virtual void setDomainAxis(int index, ValueAxis axis, bool notify) { domainAxes[index] = axis; axis?.setPlot(this); if (notify) fireChangeEvent(); }
        public virtual int getDomainAxisCount() => domainAxes.Count;
        protected override void RendererAttached(renderer.xy.XYItemRenderer r) { r?.setPlot(this); }
        public virtual renderer.xy.XYItemRenderer getRendererForDataset(data.xy.XYDataset dataset) { int i = indexOf(dataset); return i < 0 ? null : getRenderer(i) ?? getRenderer(0); }
        /// <summary>
        /// Any axis held as a domain axis takes domain bounds, and every other axis takes range
        /// bounds. Either way, all non-null datasets are combined, rather than only those
        /// JFreeChart would map to that axis.
        /// </summary>
        public override Range getDataRange(ValueAxis axis)
        {
            bool isDomain = domainAxes.Values.Contains(axis);
            Range result = null;
            foreach (var kv in datasets)
            {
                if (kv.Value == null) continue;
                var r = getRenderer(kv.Key) ?? getRenderer(0);
                Range dr = isDomain ? (r != null ? r.findDomainBounds(kv.Value) : data.general.DatasetUtilities.findDomainBounds(kv.Value))
                                    : (r != null ? r.findRangeBounds(kv.Value) : data.general.DatasetUtilities.findRangeBounds(kv.Value));
                result = Range.combine(result, dr);
            }
            return result;
        }
        public override LegendItemCollection getLegendItems()
        {
            if (getFixedLegendItems() != null) return getFixedLegendItems();
            var result = new LegendItemCollection();
            foreach (var kv in datasets) { var r = getRenderer(kv.Key) ?? getRenderer(0); if (r != null && kv.Value != null) result.addAll(r.getLegendItems()); }
            return result;
        }
    }
}
