// Stand-in for the relocated chart library's pie plots (cytanor.jfree.chart.plot): sections, labels and settings kept as state.
using System;
using System.Collections.Generic;
using java.awt;
using java.awt.geom;
using cytanor.jfree.data.general;

namespace cytanor.jfree.chart.plot
{
    [Serializable]
    public partial class PiePlot : Plot
    {
        public const double DEFAULT_INTERIOR_GAP = 0.08, DEFAULT_START_ANGLE = 90.0, DEFAULT_MINIMUM_ARC_ANGLE_TO_DRAW = 0.00001;
        private PieDataset dataset;
        private int pieIndex;
        private double interiorGap = DEFAULT_INTERIOR_GAP, startAngle = DEFAULT_START_ANGLE, labelGap = 0.025, maximumLabelWidth = 0.14, labelLinkMargin = 0.025, shadowXOffset = 4.0, shadowYOffset = 4.0, minimumArcAngleToDraw = DEFAULT_MINIMUM_ARC_ANGLE_TO_DRAW;
        private bool circular = true, ignoreNullValues, ignoreZeroValues, sectionOutlinesVisible = true, labelLinksVisible = true, autoPopulateSectionPaint = true, simpleLabels;
        private org.jfree.util.Rotation direction = org.jfree.util.Rotation.CLOCKWISE;
        private readonly Dictionary<object, Paint> sectionPaint = new(), sectionOutlinePaint = new();
        private readonly Dictionary<object, Stroke> sectionOutlineStroke = new();
        private readonly Dictionary<object, double> explodePercentages = new();
        /// <summary>
        /// These paints, strokes and the label font start null in this stub and stay null until
        /// they are set. JFreeChart's constructor gives them non-null defaults.
        /// </summary>
        private Paint baseSectionPaint, baseSectionOutlinePaint, shadowPaint, labelPaint, labelBackgroundPaint, labelOutlinePaint, labelShadowPaint, labelLinkPaint;
        private Stroke baseSectionOutlineStroke, labelOutlineStroke, labelLinkStroke;
        private Font labelFont;
        /// <summary>
        /// Both generators start null here, whereas JFreeChart's constructor installs a standard
        /// section label generator for labels and for legends. With no legend generator,
        /// getLegendItems falls back to the key's string.
        /// </summary>
        private labels.PieSectionLabelGenerator labelGenerator, legendLabelGenerator, legendLabelToolTipGenerator;
        private Shape legendItemShape;
        private org.jfree.ui.RectangleInsets labelPadding = new(2, 2, 2, 2), simpleLabelOffset = new(org.jfree.ui.UnitType.RELATIVE, 0.18, 0.18, 0.18, 0.18);
        public PiePlot() : this(null) { }
        public PiePlot(PieDataset dataset) { setDataset(dataset); }
        public override string getPlotType() => "Pie Plot";
        public virtual PieDataset getDataset() => dataset;
        public virtual void setDataset(PieDataset dataset)
        {
            this.dataset?.removeChangeListener(this);
            this.dataset = dataset;
            if (dataset != null) { setDatasetGroup(dataset.getGroup()); dataset.addChangeListener(this); }
            datasetChanged(new DatasetChangeEvent(this, dataset));
        }
        public virtual int getPieIndex() => pieIndex; public virtual void setPieIndex(int i) => pieIndex = i;
        public virtual double getStartAngle() => startAngle; public virtual void setStartAngle(double a) { startAngle = a; fireChangeEvent(); }
        public virtual org.jfree.util.Rotation getDirection() => direction; public virtual void setDirection(org.jfree.util.Rotation d) { direction = d ?? throw new java.lang.IllegalArgumentException("Null 'direction' argument."); fireChangeEvent(); }
        public virtual double getInteriorGap() => interiorGap;
        public virtual void setInteriorGap(double percent) { if (percent < 0.0 || percent > 0.4) throw new java.lang.IllegalArgumentException("Invalid 'percent' (" + percent + ") argument."); interiorGap = percent; fireChangeEvent(); }
        public virtual bool isCircular() => circular; public virtual void setCircular(bool c) { circular = c; fireChangeEvent(); }
        public virtual bool getIgnoreNullValues() => ignoreNullValues; public virtual void setIgnoreNullValues(bool f) { ignoreNullValues = f; fireChangeEvent(); }
        public virtual bool getIgnoreZeroValues() => ignoreZeroValues; public virtual void setIgnoreZeroValues(bool f) { ignoreZeroValues = f; fireChangeEvent(); }
        protected virtual IComparable getSectionKey(int section) => dataset != null && section >= 0 && section < dataset.getItemCount() ? dataset.getKey(section) : "Section " + section;
        public virtual Paint getSectionPaint(IComparable key) => key != null && sectionPaint.TryGetValue(key, out var p) ? p : null;
        public virtual void setSectionPaint(IComparable key, Paint paint) { sectionPaint[key] = paint; fireChangeEvent(); }
        public virtual void clearSectionPaints(bool notify) { sectionPaint.Clear(); if (notify) fireChangeEvent(); }
        public virtual Paint getBaseSectionPaint() => baseSectionPaint; public virtual void setBaseSectionPaint(Paint p) { baseSectionPaint = p; fireChangeEvent(); }
        public virtual bool getAutoPopulateSectionPaint() => autoPopulateSectionPaint; public virtual void setAutoPopulateSectionPaint(bool a) { autoPopulateSectionPaint = a; fireChangeEvent(); }
        protected virtual Paint lookupSectionPaint(IComparable key) => lookupSectionPaint(key, autoPopulateSectionPaint);
        protected virtual Paint lookupSectionPaint(IComparable key, bool autoPopulate)
        {
            var p = getSectionPaint(key);
            if (p != null) return p;
            if (autoPopulate && getDrawingSupplier() is DrawingSupplier ds) { p = ds.getNextPaint(); if (p != null) { sectionPaint[key] = p; return p; } }
            return baseSectionPaint;
        }
        public virtual bool getSectionOutlinesVisible() => sectionOutlinesVisible; public virtual void setSectionOutlinesVisible(bool v) { sectionOutlinesVisible = v; fireChangeEvent(); }
        public virtual Paint getSectionOutlinePaint(IComparable key) => sectionOutlinePaint.TryGetValue(key, out var p) ? p : null;
        public virtual void setSectionOutlinePaint(IComparable key, Paint paint) { sectionOutlinePaint[key] = paint; fireChangeEvent(); }
        public virtual Paint getBaseSectionOutlinePaint() => baseSectionOutlinePaint; public virtual void setBaseSectionOutlinePaint(Paint p) { baseSectionOutlinePaint = p; fireChangeEvent(); }
        public virtual Stroke getSectionOutlineStroke(IComparable key) => sectionOutlineStroke.TryGetValue(key, out var s) ? s : null;
        public virtual void setSectionOutlineStroke(IComparable key, Stroke stroke) { sectionOutlineStroke[key] = stroke; fireChangeEvent(); }
        public virtual Stroke getBaseSectionOutlineStroke() => baseSectionOutlineStroke; public virtual void setBaseSectionOutlineStroke(Stroke s) { baseSectionOutlineStroke = s; fireChangeEvent(); }
        public virtual Paint getShadowPaint() => shadowPaint; public virtual void setShadowPaint(Paint p) { shadowPaint = p; fireChangeEvent(); }
        public virtual double getShadowXOffset() => shadowXOffset; public virtual void setShadowXOffset(double o) { shadowXOffset = o; fireChangeEvent(); }
        public virtual double getShadowYOffset() => shadowYOffset; public virtual void setShadowYOffset(double o) { shadowYOffset = o; fireChangeEvent(); }
        public virtual double getExplodePercent(IComparable key) => key != null && explodePercentages.TryGetValue(key, out var d) ? d : 0.0;
        public virtual void setExplodePercent(IComparable key, double percent) { explodePercentages[key ?? throw new java.lang.IllegalArgumentException("Null 'key' argument.")] = percent; fireChangeEvent(); }
        public virtual double getMaximumExplodePercent() { double r = 0; if (dataset != null) for (int i = 0; i < dataset.getItemCount(); i++) r = Math.Max(r, getExplodePercent(dataset.getKey(i))); return r; }
        public virtual labels.PieSectionLabelGenerator getLabelGenerator() => labelGenerator; public virtual void setLabelGenerator(labels.PieSectionLabelGenerator g) { labelGenerator = g; fireChangeEvent(); }
        public virtual double getLabelGap() => labelGap; public virtual void setLabelGap(double g) { labelGap = g; fireChangeEvent(); }
        public virtual double getMaximumLabelWidth() => maximumLabelWidth; public virtual void setMaximumLabelWidth(double w) { maximumLabelWidth = w; fireChangeEvent(); }
        public virtual bool getLabelLinksVisible() => labelLinksVisible; public virtual void setLabelLinksVisible(bool v) { labelLinksVisible = v; fireChangeEvent(); }
        public virtual double getLabelLinkMargin() => labelLinkMargin; public virtual void setLabelLinkMargin(double m) { labelLinkMargin = m; fireChangeEvent(); }
        public virtual Paint getLabelLinkPaint() => labelLinkPaint; public virtual void setLabelLinkPaint(Paint p) { labelLinkPaint = p; fireChangeEvent(); }
        public virtual Stroke getLabelLinkStroke() => labelLinkStroke; public virtual void setLabelLinkStroke(Stroke s) { labelLinkStroke = s; fireChangeEvent(); }
        public virtual Font getLabelFont() => labelFont; public virtual void setLabelFont(Font f) { labelFont = f; fireChangeEvent(); }
        public virtual Paint getLabelPaint() => labelPaint; public virtual void setLabelPaint(Paint p) { labelPaint = p; fireChangeEvent(); }
        public virtual Paint getLabelBackgroundPaint() => labelBackgroundPaint; public virtual void setLabelBackgroundPaint(Paint p) { labelBackgroundPaint = p; fireChangeEvent(); }
        public virtual Paint getLabelOutlinePaint() => labelOutlinePaint; public virtual void setLabelOutlinePaint(Paint p) { labelOutlinePaint = p; fireChangeEvent(); }
        public virtual Stroke getLabelOutlineStroke() => labelOutlineStroke; public virtual void setLabelOutlineStroke(Stroke s) { labelOutlineStroke = s; fireChangeEvent(); }
        public virtual Paint getLabelShadowPaint() => labelShadowPaint; public virtual void setLabelShadowPaint(Paint p) { labelShadowPaint = p; fireChangeEvent(); }
        public virtual org.jfree.ui.RectangleInsets getLabelPadding() => labelPadding; public virtual void setLabelPadding(org.jfree.ui.RectangleInsets p) { labelPadding = p; fireChangeEvent(); }
        public virtual bool getSimpleLabels() => simpleLabels; public virtual void setSimpleLabels(bool s) { simpleLabels = s; fireChangeEvent(); }
        public virtual org.jfree.ui.RectangleInsets getSimpleLabelOffset() => simpleLabelOffset; public virtual void setSimpleLabelOffset(org.jfree.ui.RectangleInsets o) { simpleLabelOffset = o; fireChangeEvent(); }
        public virtual labels.PieSectionLabelGenerator getLegendLabelGenerator() => legendLabelGenerator; public virtual void setLegendLabelGenerator(labels.PieSectionLabelGenerator g) { legendLabelGenerator = g; fireChangeEvent(); }
        public virtual labels.PieSectionLabelGenerator getLegendLabelToolTipGenerator() => legendLabelToolTipGenerator; public virtual void setLegendLabelToolTipGenerator(labels.PieSectionLabelGenerator g) { legendLabelToolTipGenerator = g; fireChangeEvent(); }
        public virtual Shape getLegendItemShape() => legendItemShape; public virtual void setLegendItemShape(Shape s) { legendItemShape = s; fireChangeEvent(); }
        public virtual double getMinimumArcAngleToDraw() => minimumArcAngleToDraw; public virtual void setMinimumArcAngleToDraw(double a) => minimumArcAngleToDraw = a;
        public override LegendItemCollection getLegendItems()
        {
            var result = new LegendItemCollection();
            if (dataset == null) return result;
            for (int i = 0; i < dataset.getItemCount(); i++)
            {
                var key = dataset.getKey(i); var n = dataset.getValue(i);
                // Negative values pass this filter and get legend items, unlike JFreeChart, which
                // leaves sections with negative values out of the legend.
                if (n == null ? ignoreNullValues : ignoreZeroValues && n.doubleValue() == 0.0) continue;
                string label = legendLabelGenerator != null ? legendLabelGenerator.generateSectionLabel(dataset, key) : java.lang.Object.instancehelper_toString(key);
                if (label == null) continue;
                // The label doubles as the description and the tooltip, and
                // legendLabelToolTipGenerator is never read. JFreeChart builds the tooltip from
                // that generator when one is set.
                var item = new LegendItem(label, label, null, null, legendItemShape, lookupSectionPaint(key), getSectionOutlineStroke(key) ?? baseSectionOutlineStroke, getSectionOutlinePaint(key) ?? baseSectionOutlinePaint);
                item.setDataset(dataset); item.setSeriesKey(key); item.setSeriesIndex(i);
                result.add(item);
            }
            return result;
        }
        public override void draw(Graphics2D g2, Rectangle2D area, Point2D anchor, PlotState parentState, PlotRenderingInfo info)
        {
            // Apart from recording the area, draw paints nothing of its own here: no background,
            // outline or no-data message as in JFreeChart.
            info?.setPlotArea(area);
            if (!DatasetUtilities.isEmptyOrNull(dataset)) drawPie(g2, area, info);
        }
        /// <summary>
        /// An empty body in this stub, so no sections, labels or shadows are ever drawn, unlike
        /// JFreeChart.
        /// </summary>
        protected internal virtual void drawPie(Graphics2D g2, Rectangle2D plotArea, PlotRenderingInfo info) { }
    }

    [Serializable]
    public partial class PiePlot3D : PiePlot
    {
        private double depthFactor = 0.12; private bool darkerSides;
        public PiePlot3D() : this(null) { }
        public PiePlot3D(PieDataset dataset) : base(dataset) { setCircular(false); }
        public virtual double getDepthFactor() => depthFactor; public virtual void setDepthFactor(double f) { depthFactor = f; fireChangeEvent(); }
        public virtual bool getDarkerSides() => darkerSides; public virtual void setDarkerSides(bool d) { darkerSides = d; fireChangeEvent(); }
        public override string getPlotType() => "Pie 3D Plot";
    }

    [Serializable]
    public partial class RingPlot : PiePlot
    {
        /// <summary>
        /// separatorPaint and separatorStroke start null here, whereas JFreeChart's RingPlot starts
        /// with a grey paint and a thin stroke.
        /// </summary>
        private double sectionDepth = 0.2; private bool separatorsVisible = true; private Paint separatorPaint; private Stroke separatorStroke;
        public RingPlot() : this(null) { }
        public RingPlot(PieDataset dataset) : base(dataset) { }
        public virtual double getSectionDepth() => sectionDepth; public virtual void setSectionDepth(double d) { sectionDepth = d; fireChangeEvent(); }
        public virtual bool getSeparatorsVisible() => separatorsVisible; public virtual void setSeparatorsVisible(bool v) { separatorsVisible = v; fireChangeEvent(); }
        public virtual Paint getSeparatorPaint() => separatorPaint; public virtual void setSeparatorPaint(Paint p) { separatorPaint = p; fireChangeEvent(); }
        public virtual Stroke getSeparatorStroke() => separatorStroke; public virtual void setSeparatorStroke(Stroke s) { separatorStroke = s; fireChangeEvent(); }
    }
}
