// Stand-in for the relocated chart library's own category renderers and bar/area painters: settings kept as state.
using System;
using Range = cytanor.jfree.data.Range;
using cytanor.jfree.data.category;

namespace cytanor.jfree.chart.renderer.category
{
    public partial interface AreaPainter { }
    [Serializable] public partial class StandardBarPainter : java.lang.Object, BarPainter, java.io.Serializable.__Interface { public StandardBarPainter() { } }
    [Serializable] public partial class StandardBarPainter3D : java.lang.Object, BarPainter, java.io.Serializable.__Interface { public StandardBarPainter3D() { } }
    [Serializable] public partial class SimpleGradientBarPainter : java.lang.Object, BarPainter, java.io.Serializable.__Interface { private readonly bool horizontal; public SimpleGradientBarPainter() { } public SimpleGradientBarPainter(bool horizontal) { this.horizontal = horizontal; } public virtual bool isHorizontal() => horizontal; }
    [Serializable] public partial class GradientBarPainter3D : java.lang.Object, BarPainter, java.io.Serializable.__Interface { private readonly bool horizontal; public GradientBarPainter3D() { } public GradientBarPainter3D(bool horizontal) { this.horizontal = horizontal; } public virtual bool isHorizontal() => horizontal; }
    [Serializable] public partial class GradientAreaPainter : java.lang.Object, AreaPainter, java.io.Serializable.__Interface
    {
        private readonly bool horizontal;
        public GradientAreaPainter() : this(false) { }
        public GradientAreaPainter(bool horizontal) { this.horizontal = horizontal; }
        public virtual bool isHorizontal() => horizontal;
    }

    [Serializable] public partial class StackedAreaRenderer2D : AreaRenderer
    {
        private bool renderAsPercentages; private AreaPainter areaPainter;
        public StackedAreaRenderer2D() : this(false) { }
        public StackedAreaRenderer2D(bool renderAsPercentages) { this.renderAsPercentages = renderAsPercentages; }
        public virtual bool getRenderAsPercentages() => renderAsPercentages; public virtual void setRenderAsPercentages(bool a) { renderAsPercentages = a; fireChangeEvent(); }
        public virtual AreaPainter getAreaPainter() => areaPainter; public virtual void setAreaPainter(AreaPainter p) { areaPainter = p; fireChangeEvent(); }
        public virtual AreaPainter getPainter() => areaPainter; public virtual void setPainter(AreaPainter p) => setAreaPainter(p);
        public override Range findRangeBounds(CategoryDataset dataset) => dataset == null ? null : renderAsPercentages ? new Range(0.0, 1.0) : data.general.DatasetUtilities.findStackedRangeBounds(dataset);
    }
    [Serializable] public partial class StackedAreaRenderer3D : StackedAreaRenderer2D
    {
        private double xOffset = 12.0, yOffset = 8.0;
        private java.awt.Paint leftWallPaint, bottomWallPaint;
        public virtual java.awt.Paint getLeftWallPaint() => leftWallPaint; public virtual void setLeftWallPaint(java.awt.Paint p) { leftWallPaint = p; fireChangeEvent(); }
        public virtual java.awt.Paint getBottomWallPaint() => bottomWallPaint; public virtual void setBottomWallPaint(java.awt.Paint p) { bottomWallPaint = p; fireChangeEvent(); }
        public StackedAreaRenderer3D() : this(false) { }
        public StackedAreaRenderer3D(bool renderAsPercentages) : base(renderAsPercentages) { }
        public virtual double getXOffset() => xOffset; public virtual void setXOffset(double o) { xOffset = o; fireChangeEvent(); }
        public virtual double getYOffset() => yOffset; public virtual void setYOffset(double o) { yOffset = o; fireChangeEvent(); }
    }
    [Serializable] public partial class StockChartRenderer : AbstractCategoryItemRenderer
    {
        private readonly bool highLowOpenClose;
        public StockChartRenderer(bool highLowOpenClose) { this.highLowOpenClose = highLowOpenClose; }
        public virtual bool isHighLowOpenClose() => highLowOpenClose;
    }
}
