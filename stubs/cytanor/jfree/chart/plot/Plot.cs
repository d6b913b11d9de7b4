// Stand-in for the relocated chart library's plots (cytanor.jfree.chart.plot): they keep their settings; drawing is the renderer's, not rebuilt.
using System;
using System.Collections.Generic;
using java.awt;
using java.awt.geom;

namespace cytanor.jfree.chart.plot
{
    public sealed partial class PlotOrientation : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly PlotOrientation HORIZONTAL = new("PlotOrientation.HORIZONTAL"), VERTICAL = new("PlotOrientation.VERTICAL");
        private readonly string name;
        private PlotOrientation(string name) { this.name = name; }
        public override string toString() => name;
    }

    public partial class PlotState : java.lang.Object { public PlotState() { } }

    public partial class PlotRenderingInfo : java.lang.Object
    {
        private readonly ChartRenderingInfo owner;
        private Rectangle2D plotArea, dataArea;
        public PlotRenderingInfo(ChartRenderingInfo owner) { this.owner = owner; }
        public virtual ChartRenderingInfo getOwner() => owner;
        public virtual Rectangle2D getPlotArea() => plotArea;
        public virtual void setPlotArea(Rectangle2D area) => plotArea = area;
        public virtual Rectangle2D getDataArea() => dataArea;
        public virtual void setDataArea(Rectangle2D area) => dataArea = area;
    }

    public partial interface DrawingSupplier
    {
        Paint getNextPaint();
        Paint getNextOutlinePaint();
        Paint getNextFillPaint();
        Stroke getNextStroke();
        Stroke getNextOutlineStroke();
        Shape getNextShape();
    }

    [Serializable]
    public partial class DefaultDrawingSupplier : java.lang.Object, DrawingSupplier, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        /// <summary>
        /// Each read of these sequences builds new arrays and objects in this stub, unlike
        /// JFreeChart's static final sequences, which are created once and shared.
        /// </summary>
        public static Paint[] DEFAULT_PAINT_SEQUENCE => ChartColor.createDefaultPaintArray();
        public static Shape[] DEFAULT_SHAPE_SEQUENCE => createStandardSeriesShapes();
        public static Paint[] DEFAULT_OUTLINE_PAINT_SEQUENCE => new Paint[] { Color.lightGray };
        public static Paint[] DEFAULT_FILL_PAINT_SEQUENCE => new Paint[] { Color.white };
        public static Stroke[] DEFAULT_STROKE_SEQUENCE => new Stroke[] { new BasicStroke(1.0f, BasicStroke.CAP_SQUARE, BasicStroke.JOIN_BEVEL) };
        public static Stroke[] DEFAULT_OUTLINE_STROKE_SEQUENCE => new Stroke[] { new BasicStroke(1.0f, BasicStroke.CAP_SQUARE, BasicStroke.JOIN_BEVEL) };
        private static Polygon Poly(double s, params double[] pts)
        {
            var xs = new int[pts.Length / 2]; var ys = new int[pts.Length / 2];
            for (int i = 0; i < xs.Length; i++) { xs[i] = (int)(pts[2 * i] * s); ys[i] = (int)(pts[2 * i + 1] * s); }
            return new Polygon(xs, ys, xs.Length);
        }
        // JFreeChart's ten standard series shapes, size 6.
        public static Shape[] createStandardSeriesShapes()
        {
            double size = 6.0, delta = size / 2.0;
            return new Shape[]
            {
                new Rectangle2D.Double(-delta, -delta, size, size),
                new java.awt.geom.Ellipse2D.Double(-delta, -delta, size, size),
                Poly(delta, 0, -1, 1, 1, -1, 1),
                Poly(delta, 0, -1, 1, 0, 0, 1, -1, 0),
                new Rectangle2D.Double(-delta, -delta / 2, size, size / 2),
                Poly(delta, -1, -1, 1, -1, 0, 1),
                new java.awt.geom.Ellipse2D.Double(-delta, -delta / 2, size, size / 2),
                Poly(delta, -1, -1, 1, 0, -1, 1),
                new Rectangle2D.Double(-delta / 2, -delta, size / 2, size),
                Poly(delta, -1, 0, 1, -1, 1, 1),
            };
        }
        private readonly Paint[] paints, outlinePaints, fillPaints;
        private readonly Stroke[] strokes, outlineStrokes;
        private readonly Shape[] shapes;
        private int paintIndex, outlinePaintIndex, fillPaintIndex, strokeIndex, outlineStrokeIndex, shapeIndex;
        public DefaultDrawingSupplier() : this(DEFAULT_PAINT_SEQUENCE, DEFAULT_FILL_PAINT_SEQUENCE, DEFAULT_OUTLINE_PAINT_SEQUENCE, DEFAULT_STROKE_SEQUENCE, DEFAULT_OUTLINE_STROKE_SEQUENCE, DEFAULT_SHAPE_SEQUENCE) { }
        public DefaultDrawingSupplier(Paint[] paintSequence, Paint[] outlinePaintSequence, Stroke[] strokeSequence, Stroke[] outlineStrokeSequence, Shape[] shapeSequence)
            : this(paintSequence, new Paint[0], outlinePaintSequence, strokeSequence, outlineStrokeSequence, shapeSequence) { }
        public DefaultDrawingSupplier(Paint[] paintSequence, Paint[] fillPaintSequence, Paint[] outlinePaintSequence, Stroke[] strokeSequence, Stroke[] outlineStrokeSequence, Shape[] shapeSequence)
        {
            paints = paintSequence; fillPaints = fillPaintSequence; outlinePaints = outlinePaintSequence;
            strokes = strokeSequence; outlineStrokes = outlineStrokeSequence; shapes = shapeSequence;
        }
        /// <summary>
        /// An empty or null sequence gives null in this stub. In JFreeChart, the index arithmetic
        /// fails on an empty sequence and a null one throws.
        /// </summary>
        private static T Next<T>(T[] seq, ref int i) where T : class { if (seq == null || seq.Length == 0) return null; var r = seq[i % seq.Length]; i++; return r; }
        public virtual Paint getNextPaint() => Next(paints, ref paintIndex);
        public virtual Paint getNextOutlinePaint() => Next(outlinePaints, ref outlinePaintIndex);
        public virtual Paint getNextFillPaint() => Next(fillPaints, ref fillPaintIndex);
        public virtual Stroke getNextStroke() => Next(strokes, ref strokeIndex);
        public virtual Stroke getNextOutlineStroke() => Next(outlineStrokes, ref outlineStrokeIndex);
        public virtual Shape getNextShape() => Next(shapes, ref shapeIndex);
        public virtual object clone() => MemberwiseClone();
    }

    [Serializable]
    public abstract partial class Plot : java.lang.Object, data.general.DatasetChangeListener, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        public const double DEFAULT_FOREGROUND_ALPHA = 1.0, DEFAULT_BACKGROUND_ALPHA = 1.0;
        private Plot parent;
        private data.general.DatasetGroup datasetGroup;
        /// <summary>
        /// The no-data message, outline and background fields start null in this stub. JFreeChart's
        /// Plot constructor gives the no-data font and paint, the outline stroke and paint and the
        /// background paint default values.
        /// </summary>
        private string noDataMessage;
        private Font noDataMessageFont;
        private Paint noDataMessagePaint, outlinePaint, backgroundPaint;
        private org.jfree.ui.RectangleInsets insets = new(4.0, 8.0, 4.0, 8.0);
        private bool outlineVisible = true;
        private Stroke outlineStroke;
        private float foregroundAlpha = 1.0f, backgroundAlpha = 1.0f;
        private DrawingSupplier drawingSupplier = new DefaultDrawingSupplier();
        [NonSerialized] private List<@event.PlotChangeListener> listeners = new();
        private bool notify = true;

        protected Plot() { }
        protected Plot(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { listeners = new(); }
        public static void __clinit__() { }
        /// <summary>
        /// These three are empty in this stub, so nothing is painted. JFreeChart's Plot fills the
        /// background, draws the outline and writes the no-data message in them.
        /// </summary>
        protected virtual void drawBackground(Graphics2D g2, Rectangle2D area) { }
        protected virtual void drawOutline(Graphics2D g2, Rectangle2D area) { }
        protected virtual void drawNoDataMessage(Graphics2D g2, Rectangle2D area) { }
        public abstract string getPlotType();
        public abstract void draw(Graphics2D g2, Rectangle2D area, Point2D anchor, PlotState parentState, PlotRenderingInfo info);
        public virtual Plot getParent() => parent;
        public virtual void setParent(Plot parent) => this.parent = parent;
        public virtual Plot getRootPlot() => parent == null ? this : parent.getRootPlot();
        public virtual data.general.DatasetGroup getDatasetGroup() => datasetGroup;
        protected virtual void setDatasetGroup(data.general.DatasetGroup group) => datasetGroup = group;
        public virtual string getNoDataMessage() => noDataMessage;
        public virtual void setNoDataMessage(string message) { noDataMessage = message; fireChangeEvent(); }
        public virtual Font getNoDataMessageFont() => noDataMessageFont;
        public virtual void setNoDataMessageFont(Font font) { noDataMessageFont = font; fireChangeEvent(); }
        public virtual Paint getNoDataMessagePaint() => noDataMessagePaint;
        public virtual void setNoDataMessagePaint(Paint paint) { noDataMessagePaint = paint; fireChangeEvent(); }
        public virtual org.jfree.ui.RectangleInsets getInsets() => insets;
        public virtual void setInsets(org.jfree.ui.RectangleInsets insets) { this.insets = insets; fireChangeEvent(); }
        public virtual void setInsets(org.jfree.ui.RectangleInsets insets, bool notify) { this.insets = insets; if (notify) fireChangeEvent(); }
        public virtual Paint getBackgroundPaint() => backgroundPaint;
        public virtual void setBackgroundPaint(Paint paint) { backgroundPaint = paint; fireChangeEvent(); }
        public virtual float getBackgroundAlpha() => backgroundAlpha;
        public virtual void setBackgroundAlpha(float alpha) { backgroundAlpha = alpha; fireChangeEvent(); }
        public virtual bool isOutlineVisible() => outlineVisible;
        public virtual void setOutlineVisible(bool visible) { outlineVisible = visible; fireChangeEvent(); }
        public virtual Stroke getOutlineStroke() => outlineStroke;
        public virtual void setOutlineStroke(Stroke stroke) { outlineStroke = stroke; outlineVisible = stroke != null; fireChangeEvent(); }
        public virtual Paint getOutlinePaint() => outlinePaint;
        public virtual void setOutlinePaint(Paint paint) { outlinePaint = paint; outlineVisible = paint != null; fireChangeEvent(); }
        public virtual float getForegroundAlpha() => foregroundAlpha;
        public virtual void setForegroundAlpha(float alpha) { foregroundAlpha = alpha; fireChangeEvent(); }
        public virtual DrawingSupplier getDrawingSupplier() => parent != null ? parent.getDrawingSupplier() : drawingSupplier;
        public virtual void setDrawingSupplier(DrawingSupplier supplier) { drawingSupplier = supplier; fireChangeEvent(); }
        public virtual void setDrawingSupplier(DrawingSupplier supplier, bool notify) { drawingSupplier = supplier; if (notify) fireChangeEvent(); }
        public virtual LegendItemCollection getLegendItems() => null;
        public virtual bool isNotify() => notify;
        public virtual void setNotify(bool notify) { this.notify = notify; if (notify) fireChangeEvent(); }
        public virtual void addChangeListener(@event.PlotChangeListener listener) => listeners.Add(listener);
        public virtual void removeChangeListener(@event.PlotChangeListener listener) => listeners.Remove(listener);
        public virtual void notifyListeners(@event.PlotChangeEvent e) { if (!notify) return; foreach (var l in listeners.ToArray()) l.plotChanged(e); }
        protected virtual void fireChangeEvent() => notifyListeners(new @event.PlotChangeEvent(this));
        /// <summary>
        /// This stub sends a plain change event. JFreeChart's Plot marks the event it sends here as
        /// a dataset update.
        /// </summary>
        public virtual void datasetChanged(data.general.DatasetChangeEvent e) => fireChangeEvent();
        /// <summary>
        /// The copy shares the dataset group and drawing supplier with the source, and only the
        /// listener list is new. JFreeChart's Plot.clone copies the group and the drawing supplier.
        /// </summary>
        public virtual object clone() { var c = (Plot)MemberwiseClone(); c.listeners = new(); return c; }
    }
}
