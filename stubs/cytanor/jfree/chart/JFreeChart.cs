// Stand-in for the relocated chart library's chart object (cytanor.jfree.chart): a title, a legend and a plot kept as state.
using System;
using System.Collections.Generic;
using java.awt;
using java.awt.geom;

namespace cytanor.jfree.chart
{
    [Serializable]
    public partial class JFreeChart : java.lang.Object, @event.PlotChangeListener, @event.TitleChangeListener, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        /// <summary>
        /// Null here, where JFreeChart's DEFAULT_TITLE_FONT is a bold 18-point SansSerif font.
        /// </summary>
        public static readonly Font DEFAULT_TITLE_FONT = null;
        // The relocated build this stand-in takes the place of (the product checks name and version at start).
        public static readonly org.jfree.@base.Library INFO = new("JFreeChart for solrivik Clear Reports", "1.0.13.3", "LGPL", "http://www.jfree.org/jfreechart/");
        private readonly plot.Plot plot;
        private title.TextTitle title;
        private List<title.Title> subtitles = new();
        /// <summary>
        /// Starts null here; JFreeChart starts its background at DEFAULT_BACKGROUND_PAINT.
        /// </summary>
        private Paint backgroundPaint;
        private bool antiAlias = true, borderVisible, notify = true;
        private org.jfree.ui.RectangleInsets padding = org.jfree.ui.RectangleInsets.ZERO_INSETS;
        [NonSerialized] private List<@event.ChartChangeListener> listeners = new();

        public JFreeChart(plot.Plot plot) : this(null, null, plot, true) { }
        public JFreeChart(string title, plot.Plot plot) : this(title, null, plot, true) { }
        public JFreeChart(string title, Font titleFont, plot.Plot plot, bool createLegend)
        {
            this.plot = plot ?? throw new java.lang.NullPointerException("Null 'plot' argument.");
            plot.addChangeListener(this);
            // JFreeChart's constructor also gives this legend 1-pixel margins and a white
            // background.
            if (createLegend) { var legend = new title.LegendTitle(plot); legend.setFrame(new block.LineBorder()); legend.setPosition(org.jfree.ui.RectangleEdge.BOTTOM); addSubtitle(legend); }
            if (title != null) { this.title = new title.TextTitle(title, titleFont); this.title.addChangeListener(this); }
        }
        public virtual plot.Plot getPlot() => plot;
        public virtual plot.CategoryPlot getCategoryPlot() => (plot.CategoryPlot)plot;
        public virtual plot.XYPlot getXYPlot() => (plot.XYPlot)plot;
        public virtual title.TextTitle getTitle() => title;
        /// <summary>
        /// The replaced title keeps this chart as a listener here; JFreeChart unhooks the old title
        /// first.
        /// </summary>
        public virtual void setTitle(title.TextTitle title) { this.title = title; title?.addChangeListener(this); fireChartChanged(); }
        public virtual void setTitle(string text) { if (text == null) setTitle((title.TextTitle)null); else if (title == null) setTitle(new title.TextTitle(text)); else title.setText(text); }
        public virtual title.LegendTitle getLegend() => getLegend(0);
        public virtual title.LegendTitle getLegend(int index)
        {
            int seen = 0;
            foreach (var t in subtitles) if (t is title.LegendTitle l) { if (seen == index) return l; seen++; }
            return null;
        }
        public virtual void removeLegend() => removeSubtitle(getLegend());
        public virtual void addLegend(title.LegendTitle legend) => addSubtitle(0, legend);
        public virtual java.util.List getSubtitles() => stubs.host.JavaUtil.NewList(subtitles);
        public virtual int getSubtitleCount() => subtitles.Count;
        public virtual title.Title getSubtitle(int index) => subtitles[index];
        public virtual void addSubtitle(title.Title subtitle) { subtitles.Add(subtitle ?? throw new java.lang.IllegalArgumentException("Null 'subtitle' argument.")); subtitle.addChangeListener(this); fireChartChanged(); }
        /// <summary>
        /// Unchecked here: a bad index raises List.Insert's ArgumentOutOfRangeException and a null
        /// subtitle fails only after it is inserted, where JFreeChart throws
        /// IllegalArgumentException first.
        /// </summary>
        public virtual void addSubtitle(int index, title.Title subtitle) { subtitles.Insert(index, subtitle); subtitle.addChangeListener(this); fireChartChanged(); }
        public virtual void removeSubtitle(title.Title title) { if (title != null && subtitles.Remove(title)) fireChartChanged(); }
        /// <summary>
        /// Removed subtitles keep this chart as a listener here; JFreeChart unhooks each one first.
        /// </summary>
        public virtual void clearSubtitles() { subtitles.Clear(); fireChartChanged(); }
        public virtual Paint getBackgroundPaint() => backgroundPaint;
        public virtual void setBackgroundPaint(Paint paint) { backgroundPaint = paint; fireChartChanged(); }
        public virtual bool getAntiAlias() => antiAlias;
        public virtual void setAntiAlias(bool flag) { antiAlias = flag; fireChartChanged(); }
        public virtual bool isBorderVisible() => borderVisible;
        public virtual void setBorderVisible(bool visible) { borderVisible = visible; fireChartChanged(); }
        public virtual org.jfree.ui.RectangleInsets getPadding() => padding;
        public virtual void setPadding(org.jfree.ui.RectangleInsets padding) { this.padding = padding; fireChartChanged(); }
        public virtual bool isNotify() => notify;
        public virtual void setNotify(bool notify) { this.notify = notify; if (notify) fireChartChanged(); }
        // Drawing is the stand-in's renderer's job; the chart hands the area to its plot.
        public virtual void draw(Graphics2D g2, Rectangle2D area) => draw(g2, area, null, null);
        public virtual void draw(Graphics2D g2, Rectangle2D area, ChartRenderingInfo info) => draw(g2, area, null, info);
        /// <summary>
        /// Only the plot is drawn, over the whole area; JFreeChart's draw also paints the
        /// background, border, title and subtitles and gives the plot only what is left.
        /// </summary>
        public virtual void draw(Graphics2D g2, Rectangle2D chartArea, Point2D anchor, ChartRenderingInfo info)
        {
            info?.setChartArea(chartArea);
            plot.draw(g2, chartArea, anchor, null, info?.getPlotInfo());
        }
        public virtual void addChangeListener(@event.ChartChangeListener listener) => listeners.Add(listener);
        public virtual void removeChangeListener(@event.ChartChangeListener listener) => listeners.Remove(listener);
        public virtual void fireChartChanged() => notifyListeners(new @event.ChartChangeEvent(this, this));
        protected virtual void notifyListeners(@event.ChartChangeEvent e) { if (!notify) return; foreach (var l in listeners.ToArray()) l.chartChanged(e); }
        public virtual void plotChanged(@event.PlotChangeEvent e) => notifyListeners(e);
        public virtual void titleChanged(@event.TitleChangeEvent e) => notifyListeners(e);
        /// <summary>
        /// Shallow here: the copy shares the plot, title and subtitle objects and is not their
        /// listener, while JFreeChart clones each of them and registers the copy.
        /// </summary>
        public virtual object clone() { var c = (JFreeChart)MemberwiseClone(); c.listeners = new(); c.subtitles = new(subtitles); return c; }
    }

    public partial class ChartRenderingInfo : java.lang.Object
    {
        /// <summary>
        /// Starts null here, where JFreeChart starts with an empty rectangle.
        /// </summary>
        private Rectangle2D chartArea;
        private readonly plot.PlotRenderingInfo plotInfo;
        public ChartRenderingInfo() { plotInfo = new plot.PlotRenderingInfo(this); }
        public virtual Rectangle2D getChartArea() => chartArea;
        public virtual void setChartArea(Rectangle2D area) => chartArea = area;
        public virtual plot.PlotRenderingInfo getPlotInfo() => plotInfo;
        /// <summary>
        /// Nulls the area and keeps plotInfo; JFreeChart's clear zeroes the area and starts a new
        /// PlotRenderingInfo.
        /// </summary>
        public virtual void clear() => chartArea = null;
    }

    public partial class ChartColor : Color
    {
        public ChartColor(int r, int g, int b) : base(r, g, b) { }
        /// <summary>One gradient per colour, from a brighter to a darker shade of it.</summary>
        public static Paint[] makeBrighterDarkerGradient(Color[] colors)
        {
            var paints = new Paint[colors.Length];
            for (int i = 0; i < colors.Length; i++) paints[i] = colors[i] == null ? null : new GradientPaint(0f, 0f, colors[i].brighter(), 0f, 100f, colors[i].darker());
            return paints;
        }
        private static Color C(int r, int g, int b) => new Color(r, g, b);
        public static Paint[] createDefaultPaintArray() => new Paint[]
        {
            C(0x55, 0x55, 0xFF), C(0xFF, 0x55, 0x55), C(0x55, 0xFF, 0x55), C(0xFF, 0xFF, 0x55), C(0xFF, 0x55, 0xFF), C(0x55, 0xFF, 0xFF),
            C(255, 175, 175), C(128, 128, 128), C(0xC0, 0x00, 0x00), C(0x00, 0x00, 0xC0), C(0x00, 0xC0, 0x00), C(0xC0, 0xC0, 0x00),
            C(0xC0, 0x00, 0xC0), C(0x00, 0xC0, 0xC0), C(64, 64, 64), C(0xFF, 0x40, 0x40), C(0x40, 0x40, 0xFF), C(0x40, 0xFF, 0x40),
            C(0xFF, 0xFF, 0x40), C(0xFF, 0x40, 0xFF), C(0x40, 0xFF, 0xFF), C(0x80, 0x00, 0x00), C(0x00, 0x00, 0x80), C(0x00, 0x80, 0x00),
        };
    }

    [Serializable]
    public partial class LegendItem : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private string label, description, toolTipText, urlText;
        private Shape shape; private Paint fillPaint, outlinePaint, linePaint; private Stroke outlineStroke, lineStroke; private Shape line;
        private bool shapeVisible = true, shapeFilled = true, shapeOutlineVisible, lineVisible;
        private data.general.Dataset dataset; private IComparable seriesKey; private int datasetIndex, seriesIndex;
        private Font labelFont; private Paint labelPaint;
        public LegendItem(string label) : this(label, null, null, null, null, null) { }
        public LegendItem(string label, Paint paint) : this(label, null, null, null, null, paint) { }
        public LegendItem(string label, string description, string toolTipText, string urlText, Shape shape, Paint fillPaint)
        {
            this.label = label ?? throw new java.lang.IllegalArgumentException("Null 'label' argument.");
            this.description = description; this.toolTipText = toolTipText; this.urlText = urlText; this.shape = shape; this.fillPaint = fillPaint;
        }
        public LegendItem(string label, string description, string toolTipText, string urlText, Shape shape, Paint fillPaint, Stroke outlineStroke, Paint outlinePaint)
            : this(label, description, toolTipText, urlText, shape, fillPaint) { this.outlineStroke = outlineStroke; this.outlinePaint = outlinePaint; shapeOutlineVisible = true; }
        public virtual string getLabel() => label;
        public virtual string getDescription() => description;
        public virtual string getToolTipText() => toolTipText;
        public virtual string getURLText() => urlText;
        public virtual Shape getShape() => shape; public virtual void setShape(Shape s) => shape = s;
        public virtual Paint getFillPaint() => fillPaint; public virtual void setFillPaint(Paint p) => fillPaint = p;
        public virtual Paint getOutlinePaint() => outlinePaint; public virtual void setOutlinePaint(Paint p) => outlinePaint = p;
        public virtual Stroke getOutlineStroke() => outlineStroke; public virtual void setOutlineStroke(Stroke s) => outlineStroke = s;
        public virtual Paint getLinePaint() => linePaint; public virtual void setLinePaint(Paint p) => linePaint = p;
        public virtual Stroke getLineStroke() => lineStroke; public virtual void setLineStroke(Stroke s) => lineStroke = s;
        public virtual Shape getLine() => line; public virtual void setLine(Shape l) => line = l;
        public virtual bool isShapeVisible() => shapeVisible; public virtual void setShapeVisible(bool v) => shapeVisible = v;
        public virtual bool isShapeFilled() => shapeFilled; public virtual void setShapeFilled(bool v) => shapeFilled = v;
        public virtual bool isShapeOutlineVisible() => shapeOutlineVisible; public virtual void setShapeOutlineVisible(bool v) => shapeOutlineVisible = v;
        public virtual bool isLineVisible() => lineVisible; public virtual void setLineVisible(bool v) => lineVisible = v;
        public virtual data.general.Dataset getDataset() => dataset; public virtual void setDataset(data.general.Dataset d) => dataset = d;
        public virtual IComparable getSeriesKey() => seriesKey; public virtual void setSeriesKey(IComparable k) => seriesKey = k;
        public virtual int getDatasetIndex() => datasetIndex; public virtual void setDatasetIndex(int i) => datasetIndex = i;
        public virtual int getSeriesIndex() => seriesIndex; public virtual void setSeriesIndex(int i) => seriesIndex = i;
        public virtual Font getLabelFont() => labelFont; public virtual void setLabelFont(Font f) => labelFont = f;
        public virtual Paint getLabelPaint() => labelPaint; public virtual void setLabelPaint(Paint p) => labelPaint = p;
        public virtual object clone() => MemberwiseClone();
    }

    [Serializable]
    public partial class LegendItemCollection : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private List<LegendItem> items = new();
        public LegendItemCollection() { }
        public virtual void add(LegendItem item) => items.Add(item);
        /// <summary>
        /// A null collection is skipped here; JFreeChart's addAll throws NullPointerException for
        /// it.
        /// </summary>
        public virtual void addAll(LegendItemCollection collection) { if (collection != null) items.AddRange(collection.items); }
        public virtual LegendItem get(int index) => items[index];
        public virtual int getItemCount() => items.Count;
        public virtual java.util.Iterator iterator() => stubs.host.JavaUtil.NewList(items).iterator();
        /// <summary>
        /// Items are shared with the copy; JFreeChart's clone deep-copies each item.
        /// </summary>
        public virtual object clone() { var c = (LegendItemCollection)MemberwiseClone(); c.items = new(items); return c; }
    }
}
