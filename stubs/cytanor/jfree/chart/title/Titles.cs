// Stand-in for the relocated chart library's titles (cytanor.jfree.chart.title): text and legend titles keep their settings.
using System;
using System.Collections.Generic;
using java.awt;
using java.awt.geom;

namespace cytanor.jfree.chart.title
{
    [Serializable]
    public abstract partial class Title : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        public static readonly org.jfree.ui.RectangleEdge DEFAULT_POSITION = org.jfree.ui.RectangleEdge.TOP;
        private org.jfree.ui.RectangleEdge position = DEFAULT_POSITION;
        private org.jfree.ui.HorizontalAlignment horizontalAlignment = org.jfree.ui.HorizontalAlignment.CENTER;
        private org.jfree.ui.VerticalAlignment verticalAlignment = org.jfree.ui.VerticalAlignment.CENTER;
        private org.jfree.ui.RectangleInsets padding = new(1, 1, 1, 1), margin = org.jfree.ui.RectangleInsets.ZERO_INSETS;
        private bool visible = true, notify = true;
        private double width, height;
        [NonSerialized] private List<@event.TitleChangeListener> listeners = new();
        protected Title() { }
        public virtual bool isVisible() => visible;
        public virtual void setVisible(bool visible) { this.visible = visible; notifyListeners(new @event.TitleChangeEvent(this)); }
        public virtual org.jfree.ui.RectangleEdge getPosition() => position;
        public virtual void setPosition(org.jfree.ui.RectangleEdge position) { this.position = position ?? throw new java.lang.IllegalArgumentException("Null 'position' argument."); notifyListeners(new @event.TitleChangeEvent(this)); }
        public virtual org.jfree.ui.HorizontalAlignment getHorizontalAlignment() => horizontalAlignment;
        public virtual void setHorizontalAlignment(org.jfree.ui.HorizontalAlignment a) { horizontalAlignment = a; notifyListeners(new @event.TitleChangeEvent(this)); }
        public virtual org.jfree.ui.VerticalAlignment getVerticalAlignment() => verticalAlignment;
        public virtual void setVerticalAlignment(org.jfree.ui.VerticalAlignment a) { verticalAlignment = a; notifyListeners(new @event.TitleChangeEvent(this)); }
        public virtual org.jfree.ui.RectangleInsets getPadding() => padding;
        /// <summary>
        /// JFreeChart rejects a null padding and notifies listeners; this stub, like setMargin
        /// below, just stores the value.
        /// </summary>
        public virtual void setPadding(org.jfree.ui.RectangleInsets p) => padding = p;
        public virtual void setPadding(double top, double left, double bottom, double right) => padding = new(top, left, bottom, right);
        public virtual org.jfree.ui.RectangleInsets getMargin() => margin;
        public virtual void setMargin(org.jfree.ui.RectangleInsets m) => margin = m;
        public virtual void setMargin(double top, double left, double bottom, double right) => margin = new(top, left, bottom, right);
        public virtual double getWidth() => width; public virtual void setWidth(double w) => width = w;
        public virtual double getHeight() => height; public virtual void setHeight(double h) => height = h;
        public virtual bool getNotify() => notify;
        public virtual void setNotify(bool flag) { notify = flag; if (flag) notifyListeners(new @event.TitleChangeEvent(this)); }
        public abstract void draw(Graphics2D g2, Rectangle2D area);
        public virtual void addChangeListener(@event.TitleChangeListener l) => listeners.Add(l);
        public virtual void removeChangeListener(@event.TitleChangeListener l) => listeners.Remove(l);
        protected virtual void notifyListeners(@event.TitleChangeEvent e) { if (!notify) return; foreach (var l in listeners.ToArray()) l.titleChanged(e); }
        public virtual object clone() { var c = (Title)MemberwiseClone(); c.listeners = new(); return c; }
    }

    [Serializable]
    public partial class TextTitle : Title
    {
        private string text, toolTipText, urlText;
        private Font font; private Paint paint, backgroundPaint;
        private org.jfree.ui.HorizontalAlignment textAlignment = org.jfree.ui.HorizontalAlignment.CENTER;
        private bool expandToFitSpace; private int maximumLinesToDisplay = int.MaxValue;
        public TextTitle() : this("") { }
        public TextTitle(string text) : this(text, null) { }
        /// <summary>
        /// Paint stays null and font may be null here; JFreeChart uses black paint and, when no
        /// font is passed, a default font.
        /// </summary>
        public TextTitle(string text, Font font) { this.text = text ?? throw new java.lang.NullPointerException("Null 'text' argument."); this.font = font; }
        public virtual string getText() => text;
        public virtual void setText(string text) { this.text = text ?? throw new java.lang.IllegalArgumentException("Null 'text' argument."); notifyListeners(new @event.TitleChangeEvent(this)); }
        public virtual Font getFont() => font; public virtual void setFont(Font f) { font = f; notifyListeners(new @event.TitleChangeEvent(this)); }
        public virtual Paint getPaint() => paint; public virtual void setPaint(Paint p) { paint = p; notifyListeners(new @event.TitleChangeEvent(this)); }
        public virtual Paint getBackgroundPaint() => backgroundPaint; public virtual void setBackgroundPaint(Paint p) { backgroundPaint = p; notifyListeners(new @event.TitleChangeEvent(this)); }
        /// <summary>
        /// This setter and those below it store the value without the change event that
        /// JFreeChart's versions send.
        /// </summary>
        public virtual org.jfree.ui.HorizontalAlignment getTextAlignment() => textAlignment; public virtual void setTextAlignment(org.jfree.ui.HorizontalAlignment a) => textAlignment = a;
        public virtual string getToolTipText() => toolTipText; public virtual void setToolTipText(string t) => toolTipText = t;
        public virtual string getURLText() => urlText; public virtual void setURLText(string t) => urlText = t;
        public virtual bool getExpandToFitSpace() => expandToFitSpace; public virtual void setExpandToFitSpace(bool b) => expandToFitSpace = b;
        public virtual int getMaximumLinesToDisplay() => maximumLinesToDisplay; public virtual void setMaximumLinesToDisplay(int m) => maximumLinesToDisplay = m;
        /// <summary>
        /// Draws nothing, unlike JFreeChart, which renders the text.
        /// </summary>
        public override void draw(Graphics2D g2, Rectangle2D area) { }
    }

    public partial interface LegendItemSource { LegendItemCollection getLegendItems(); }

    [Serializable]
    public partial class LegendTitle : Title
    {
        private LegendItemSource[] sources;
        private Paint backgroundPaint, itemPaint; private Font itemFont;
        private org.jfree.ui.RectangleEdge legendItemGraphicEdge = org.jfree.ui.RectangleEdge.LEFT;
        private org.jfree.ui.RectangleInsets itemLabelPadding = new(2, 2, 2, 2);
        /// <summary>
        /// A null source gives an empty array here; JFreeChart keeps a one-element array holding
        /// null.
        /// </summary>
        public LegendTitle(LegendItemSource source) { sources = source == null ? new LegendItemSource[0] : new[] { source }; }
        /// <summary>
        /// JFreeChart has no such constructor, since its Plot implements LegendItemSource; this
        /// stub wraps the plot instead.
        /// </summary>
        public LegendTitle(plot.Plot plot) { sources = new LegendItemSource[] { new PlotSource(plot) }; }
        private sealed class PlotSource : java.lang.Object, LegendItemSource { private readonly plot.Plot p; public PlotSource(plot.Plot p) { this.p = p; } public LegendItemCollection getLegendItems() => p.getLegendItems(); }
        private block.BlockFrame frame = block.BlockBorder.NONE; private double maxWidth;
        public virtual block.BlockFrame getFrame() => frame; public virtual void setFrame(block.BlockFrame f) { frame = f ?? throw new java.lang.IllegalArgumentException("Null 'frame' argument."); notifyListeners(new @event.TitleChangeEvent(this)); }
        public virtual double getMaxWidth() => maxWidth; public virtual void setMaxWidth(double w) { maxWidth = w; notifyListeners(new @event.TitleChangeEvent(this)); }
        public virtual LegendItemSource[] getSources() => sources;
        public virtual void setSources(LegendItemSource[] s) => sources = s ?? throw new java.lang.NullPointerException("Null 'sources' argument.");
        /// <summary>
        /// From here down to setItemLabelPadding, setters send no change event, unlike
        /// JFreeChart's; item font and paint also start null rather than its defaults.
        /// </summary>
        public virtual Paint getBackgroundPaint() => backgroundPaint; public virtual void setBackgroundPaint(Paint p) => backgroundPaint = p;
        public virtual Font getItemFont() => itemFont; public virtual void setItemFont(Font f) => itemFont = f;
        public virtual Paint getItemPaint() => itemPaint; public virtual void setItemPaint(Paint p) => itemPaint = p;
        public virtual org.jfree.ui.RectangleEdge getLegendItemGraphicEdge() => legendItemGraphicEdge; public virtual void setLegendItemGraphicEdge(org.jfree.ui.RectangleEdge e) => legendItemGraphicEdge = e;
        public virtual org.jfree.ui.RectangleInsets getItemLabelPadding() => itemLabelPadding; public virtual void setItemLabelPadding(org.jfree.ui.RectangleInsets p) => itemLabelPadding = p;
        /// <summary>
        /// Draws nothing, unlike JFreeChart, which lays out and paints the legend items.
        /// </summary>
        public override void draw(Graphics2D g2, Rectangle2D area) { }
    }
}
