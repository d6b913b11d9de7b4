// Stand-in for the relocated chart library's own XY renderers and bar painters: settings kept as state.
using System;
using Range = cytanor.jfree.data.Range;
using cytanor.jfree.data.xy;

namespace cytanor.jfree.chart.renderer.xy
{
    [Serializable] public partial class StandardXYBarPainter : java.lang.Object, XYBarPainter, java.io.Serializable.__Interface { public StandardXYBarPainter() { } }
    [Serializable] public partial class SimpleGradientXYBarPainter : java.lang.Object, XYBarPainter, java.io.Serializable.__Interface { private readonly bool horizontal; public SimpleGradientXYBarPainter() { } public SimpleGradientXYBarPainter(bool horizontal) { this.horizontal = horizontal; } public virtual bool isHorizontal() => horizontal; }

    [Serializable] public partial class StackedXYAreaRenderer2 : AbstractXYItemRenderer
    {
        /// <summary>
        /// Starts as false here, unlike the library, whose constructor turns rounding of x
        /// coordinates on.
        /// </summary>
        private bool roundXCoordinates;
        public virtual bool getRoundXCoordinates() => roundXCoordinates; public virtual void setRoundXCoordinates(bool round) { roundXCoordinates = round; fireChangeEvent(); }
    }
    [Serializable] public partial class StackedXYAreaRenderer2D : StackedXYAreaRenderer2
    {
        private readonly urls.XYURLGenerator urlGenerator;
        public StackedXYAreaRenderer2D() : this(null, null) { }
        public StackedXYAreaRenderer2D(labels.XYToolTipGenerator toolTipGenerator, urls.XYURLGenerator urlGenerator) { setBaseToolTipGenerator(toolTipGenerator); this.urlGenerator = urlGenerator; }
        public virtual urls.XYURLGenerator getURLGenerator() => urlGenerator;
        private bool outline; private category.AreaPainter painter;
        public virtual bool isOutline() => outline; public virtual void setOutline(bool show) { outline = show; fireChangeEvent(); }
        public virtual category.AreaPainter getPainter() => painter; public virtual void setPainter(category.AreaPainter p) { painter = p; fireChangeEvent(); }
        public override Range findRangeBounds(XYDataset dataset) => dataset is TableXYDataset t ? data.general.DatasetUtilities.findStackedRangeBounds(t) : base.findRangeBounds(dataset);
    }
    [Serializable] public partial class BubbleItemRenderer : AbstractXYItemRenderer
    {
        public const int SCALE_ON_BOTH_AXES = 0, SCALE_ON_DOMAIN_AXIS = 1, SCALE_ON_RANGE_AXIS = 2;
        private bool drawOutlines = true;
        public virtual bool getDrawOutlines() => drawOutlines; public virtual void setDrawOutlines(bool draw) { drawOutlines = draw; fireChangeEvent(); }
        private readonly int scaleType; private readonly double sizeCoefficient;
        public BubbleItemRenderer() : this(SCALE_ON_BOTH_AXES, 1.0) { }
        public BubbleItemRenderer(int scaleType, double sizeCoefficient)
        {
            if (scaleType < 0 || scaleType > 2) throw new java.lang.IllegalArgumentException("Invalid 'scaleType'.");
            this.scaleType = scaleType; this.sizeCoefficient = sizeCoefficient;
        }
        public virtual int getScaleType() => scaleType;
        public virtual double getSizeCoefficient() => sizeCoefficient;
    }
}
