// Stand-in for the relocated chart library's own pie/ring/polar plots and painters (cytanor.jfree.chart.plot): settings kept as state.
using System;
using java.awt;
using cytanor.jfree.data.general;

namespace cytanor.jfree.chart.plot
{
    public partial interface PiePainter { }
    public partial interface DoughnutPainter { }
    [Serializable] public partial class GradientPiePainter : java.lang.Object, PiePainter, java.io.Serializable.__Interface { public GradientPiePainter() { } }
    [Serializable] public partial class GradientDoughnutPainter : StandardDoughnutPainter { public GradientDoughnutPainter() { } }
    [Serializable] public partial class StandardDoughnutPainter : java.lang.Object, DoughnutPainter, java.io.Serializable.__Interface
    {
        public StandardDoughnutPainter() { }
        /// <summary>Fills one face of a 3-D doughnut section with the section's paint (a darker shade for the side faces).</summary>
        public virtual void paintSection(Graphics2D g2, PiePlot plot, IComparable key, Shape s, Face face, java.awt.geom.Point2D start, java.awt.geom.Point2D end)
        {
            Paint paint = plot.getSectionPaint(key) ?? Color.GRAY;
            if (face != Face.Top && paint is Color c) paint = c.darker();
            g2.setPaint(paint);
            g2.fill(s);
        }
    }
    /// <summary>The face of a 3-D pie or doughnut section.</summary>
    public enum Face { Top, Bottom, Front, Back, Left, Right }

    [Serializable]
    public partial class SolrivikPiePlot : PiePlot
    {
        private PiePainter piePainter; private bool centerLabelVisible;
        private labels.PieSectionLabelGenerator multiColumnLegendLabelGenerator;
        public virtual labels.PieSectionLabelGenerator getMultiColumnLegendLabelGenerator() => multiColumnLegendLabelGenerator;
        public virtual void setMultiColumnLegendLabelGenerator(labels.PieSectionLabelGenerator g) { multiColumnLegendLabelGenerator = g; fireChangeEvent(); }
        public SolrivikPiePlot() : this(null) { }
        public SolrivikPiePlot(PieDataset dataset) : base(dataset) { }
        public virtual PiePainter getPiePainter() => piePainter; public virtual void setPiePainter(PiePainter p) { piePainter = p; fireChangeEvent(); }
        public virtual bool isCenterLabelVisible() => centerLabelVisible; public virtual void setCenterLabelVisible(bool v) { centerLabelVisible = v; fireChangeEvent(); }
    }

    [Serializable]
    public partial class SolrivikPiePlot3D : SolrivikPiePlot
    {
        private double depthFactor = 0.12; private bool darkerSides;
        public SolrivikPiePlot3D() : this(null) { }
        public SolrivikPiePlot3D(PieDataset dataset) : base(dataset) { setCircular(false); }
        public override string getPlotType() => "Pie 3D Plot";
        public virtual double getDepthFactor() => depthFactor; public virtual void setDepthFactor(double f) { depthFactor = f; fireChangeEvent(); }
        public virtual bool getDarkerSides() => darkerSides; public virtual void setDarkerSides(bool d) { darkerSides = d; fireChangeEvent(); }
    }

    [Serializable]
    public partial class SolrivikRingPlot : SolrivikPiePlot
    {
        private double sectionDepth = 0.2; private bool separatorsVisible = true; private Paint separatorPaint; private Stroke separatorStroke;
        private DoughnutPainter doughnutPainter;
        public SolrivikRingPlot() : this(null) { }
        public SolrivikRingPlot(PieDataset dataset) : base(dataset) { }
        public virtual double getSectionDepth() => sectionDepth; public virtual void setSectionDepth(double d) { sectionDepth = d; fireChangeEvent(); }
        public virtual bool getSeparatorsVisible() => separatorsVisible; public virtual void setSeparatorsVisible(bool v) { separatorsVisible = v; fireChangeEvent(); }
        public virtual Paint getSeparatorPaint() => separatorPaint; public virtual void setSeparatorPaint(Paint p) { separatorPaint = p; fireChangeEvent(); }
        public virtual Stroke getSeparatorStroke() => separatorStroke; public virtual void setSeparatorStroke(Stroke s) { separatorStroke = s; fireChangeEvent(); }
        public virtual DoughnutPainter getDoughnutPainter() => doughnutPainter; public virtual void setDoughnutPainter(DoughnutPainter p) { doughnutPainter = p; fireChangeEvent(); }
    }

    [Serializable]
    public partial class MultiplePiePlot : Plot
    {
        private data.category.CategoryDataset dataset;
        private JFreeChart pieChart;
        private org.jfree.util.TableOrder dataExtractOrder = org.jfree.util.TableOrder.BY_COLUMN;
        /// <summary>
        /// In this stub the aggregated-items paint starts null, while the library's MultiplePiePlot
        /// starts with light gray.
        /// </summary>
        private double limit; private IComparable aggregatedItemsKey = "Other"; private Paint aggregatedItemsPaint;
        public MultiplePiePlot() : this(null) { }
        public MultiplePiePlot(data.category.CategoryDataset dataset)
        {
            setDataset(dataset);
            // In this stub only the legend is removed from the inner pie chart, while the
            // library's constructor also clears that chart's background and gives it a bold series
            // title at the bottom.
            var piePlot = new PiePlot(null);
            pieChart = new JFreeChart(piePlot);
            pieChart.removeLegend();
        }
        public override string getPlotType() => "Multiple Pie Plot";
        public virtual data.category.CategoryDataset getDataset() => dataset;
        public virtual void setDataset(data.category.CategoryDataset d) { dataset?.removeChangeListener(this); dataset = d; d?.addChangeListener(this); fireChangeEvent(); }
        public virtual JFreeChart getPieChart() => pieChart;
        public virtual void setPieChart(JFreeChart chart)
        {
            if (chart == null) throw new java.lang.IllegalArgumentException("Null 'chart' argument.");
            if (!(chart.getPlot() is PiePlot)) throw new java.lang.IllegalArgumentException("The 'pieChart' argument must be a chart based on a PiePlot.");
            pieChart = chart; fireChangeEvent();
        }
        public virtual org.jfree.util.TableOrder getDataExtractOrder() => dataExtractOrder;
        public virtual void setDataExtractOrder(org.jfree.util.TableOrder order) { dataExtractOrder = order ?? throw new java.lang.IllegalArgumentException("Null 'order' argument"); fireChangeEvent(); }
        public virtual double getLimit() => limit; public virtual void setLimit(double l) { limit = l; fireChangeEvent(); }
        /// <summary>
        /// In this stub a null key or paint is stored, while the library's setters reject null with
        /// an IllegalArgumentException.
        /// </summary>
        public virtual IComparable getAggregatedItemsKey() => aggregatedItemsKey; public virtual void setAggregatedItemsKey(IComparable k) { aggregatedItemsKey = k; fireChangeEvent(); }
        public virtual Paint getAggregatedItemsPaint() => aggregatedItemsPaint; public virtual void setAggregatedItemsPaint(Paint p) { aggregatedItemsPaint = p; fireChangeEvent(); }
        /// <summary>
        /// In this stub nothing is drawn and only the plot area is recorded, while the library's
        /// MultiplePiePlot lays out and draws one pie per row or column of the dataset.
        /// </summary>
        public override void draw(Graphics2D g2, java.awt.geom.Rectangle2D area, java.awt.geom.Point2D anchor, PlotState parentState, PlotRenderingInfo info) { info?.setPlotArea(area); }
        public override LegendItemCollection getLegendItems()
        {
            var result = new LegendItemCollection();
            if (dataset == null) return result;
            bool byRow = dataExtractOrder == org.jfree.util.TableOrder.BY_ROW;
            var pie = (PiePlot)pieChart.getPlot();
            int n = byRow ? dataset.getColumnCount() : dataset.getRowCount();
            for (int i = 0; i < n; i++)
            {
                var key = byRow ? dataset.getColumnKey(i) : dataset.getRowKey(i);
                string label = java.lang.Object.instancehelper_toString(key);
                var item = new LegendItem(label, label, null, null, pie.getLegendItemShape(), pie.getSectionPaint(key) ?? getDrawingSupplier()?.getNextPaint(), pie.getBaseSectionOutlineStroke(), pie.getBaseSectionOutlinePaint());
                item.setDataset(dataset); item.setSeriesKey(key); item.setSeriesIndex(i);
                result.add(item);
            }
            return result;
        }
    }
}
