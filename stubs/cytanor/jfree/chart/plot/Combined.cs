// Stand-in for the relocated chart library's combined plots (cytanor.jfree.chart.plot): subplots sharing one axis, kept as state.
using System;
using System.Collections.Generic;
using cytanor.jfree.chart.axis;

namespace cytanor.jfree.chart.plot
{
    [Serializable]
    public partial class CombinedDomainCategoryPlot : CategoryPlot
    {
        private readonly List<CategoryPlot> subplots = new(); private double gap = 5.0;
        public CombinedDomainCategoryPlot() : this(new CategoryAxis()) { }
        public CombinedDomainCategoryPlot(CategoryAxis domainAxis) : base(null, domainAxis, null, null) { }
        public virtual void add(CategoryPlot subplot) => add(subplot, 1);
        /// <summary>
        /// In this stub the weight is ignored and a null subplot is not checked, while the
        /// library's add rejects a weight below 1, uses the weight to share space among subplots
        /// and registers itself as a change listener on the subplot.
        /// </summary>
        public virtual void add(CategoryPlot subplot, int weight) { subplot.setParent(this); subplots.Add(subplot); fireChangeEvent(); }
        public virtual void remove(CategoryPlot subplot) { if (subplots.Remove(subplot)) { subplot.setParent(null); fireChangeEvent(); } }
        public virtual java.util.List getSubplots() => stubs.host.JavaUtil.NewList(subplots);
        public virtual double getGap() => gap; public virtual void setGap(double g) { gap = g; fireChangeEvent(); }
        public override LegendItemCollection getLegendItems() { if (getFixedLegendItems() != null) return getFixedLegendItems(); var r = new LegendItemCollection(); foreach (var p in subplots) r.addAll(p.getLegendItems()); return r; }
    }
    [Serializable]
    public partial class CombinedRangeCategoryPlot : CategoryPlot
    {
        private readonly List<CategoryPlot> subplots = new(); private double gap = 5.0;
        public CombinedRangeCategoryPlot() : this(new NumberAxis()) { }
        public CombinedRangeCategoryPlot(ValueAxis rangeAxis) : base(null, null, rangeAxis, null) { }
        public virtual void add(CategoryPlot subplot) => add(subplot, 1);
        public virtual void add(CategoryPlot subplot, int weight) { subplot.setParent(this); subplots.Add(subplot); getRangeAxis()?.configure(); fireChangeEvent(); }
        public virtual void remove(CategoryPlot subplot) { if (subplots.Remove(subplot)) { subplot.setParent(null); fireChangeEvent(); } }
        public virtual java.util.List getSubplots() => stubs.host.JavaUtil.NewList(subplots);
        public virtual double getGap() => gap; public virtual void setGap(double g) { gap = g; fireChangeEvent(); }
        public override data.Range getDataRange(ValueAxis axis) { data.Range r = null; foreach (var p in subplots) r = data.Range.combine(r, p.getDataRange(axis)); return r; }
        public override LegendItemCollection getLegendItems() { if (getFixedLegendItems() != null) return getFixedLegendItems(); var r = new LegendItemCollection(); foreach (var p in subplots) r.addAll(p.getLegendItems()); return r; }
    }
    [Serializable]
    public partial class CombinedDomainXYPlot : XYPlot
    {
        private readonly List<XYPlot> subplots = new(); private double gap = 5.0;
        public CombinedDomainXYPlot() : this(new NumberAxis()) { }
        public CombinedDomainXYPlot(ValueAxis domainAxis) : base(null, domainAxis, null, null) { }
        public virtual void add(XYPlot subplot) => add(subplot, 1);
        /// <summary>
        /// In this stub the weight is ignored and no listener is registered, as in the other
        /// combined plots.
        /// </summary>
        public virtual void add(XYPlot subplot, int weight) { subplot.setParent(this); subplots.Add(subplot); getDomainAxis()?.configure(); fireChangeEvent(); }
        public virtual void remove(XYPlot subplot) { if (subplots.Remove(subplot)) { subplot.setParent(null); fireChangeEvent(); } }
        public virtual java.util.List getSubplots() => stubs.host.JavaUtil.NewList(subplots);
        public virtual double getGap() => gap; public virtual void setGap(double g) { gap = g; fireChangeEvent(); }
        public override data.Range getDataRange(ValueAxis axis) { data.Range r = null; foreach (var p in subplots) r = data.Range.combine(r, p.getDataRange(axis)); return r; }
        public override LegendItemCollection getLegendItems() { if (getFixedLegendItems() != null) return getFixedLegendItems(); var r = new LegendItemCollection(); foreach (var p in subplots) r.addAll(p.getLegendItems()); return r; }
    }
    [Serializable]
    public partial class CombinedRangeXYPlot : XYPlot
    {
        private readonly List<XYPlot> subplots = new(); private double gap = 5.0;
        public CombinedRangeXYPlot() : this(new NumberAxis()) { }
        public CombinedRangeXYPlot(ValueAxis rangeAxis) : base(null, null, rangeAxis, null) { }
        public virtual void add(XYPlot subplot) => add(subplot, 1);
        public virtual void add(XYPlot subplot, int weight) { subplot.setParent(this); subplots.Add(subplot); getRangeAxis()?.configure(); fireChangeEvent(); }
        public virtual void remove(XYPlot subplot) { if (subplots.Remove(subplot)) { subplot.setParent(null); fireChangeEvent(); } }
        public virtual java.util.List getSubplots() => stubs.host.JavaUtil.NewList(subplots);
        public virtual double getGap() => gap; public virtual void setGap(double g) { gap = g; fireChangeEvent(); }
        public override data.Range getDataRange(ValueAxis axis) { data.Range r = null; foreach (var p in subplots) r = data.Range.combine(r, p.getDataRange(axis)); return r; }
        public override LegendItemCollection getLegendItems() { if (getFixedLegendItems() != null) return getFixedLegendItems(); var r = new LegendItemCollection(); foreach (var p in subplots) r.addAll(p.getLegendItems()); return r; }
    }
}
