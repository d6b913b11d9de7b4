// Stand-in for the relocated chart library's change events (cytanor.jfree.chart.event).
namespace cytanor.jfree.chart.@event
{
    public partial class ChartChangeEvent : java.util.EventObject
    {
        /// <summary>
        /// In this stub the chart is fixed at construction, while the library's ChartChangeEvent
        /// also lets setChart replace it and carries an event type.
        /// </summary>
        private readonly JFreeChart chart;
        public ChartChangeEvent(object source) : this(source, null) { }
        public ChartChangeEvent(object source, JFreeChart chart) : base(source) { this.chart = chart; }
        public virtual JFreeChart getChart() => chart;
    }
    public partial interface ChartChangeListener : java.util.EventListener { void chartChanged(ChartChangeEvent @event); }
    public partial class PlotChangeEvent : ChartChangeEvent
    {
        private readonly plot.Plot plot;
        public PlotChangeEvent(plot.Plot plot) : base(plot) { this.plot = plot; }
        public virtual plot.Plot getPlot() => plot;
    }
    public partial interface PlotChangeListener : java.util.EventListener { void plotChanged(PlotChangeEvent @event); }
    public partial class AxisChangeEvent : ChartChangeEvent
    {
        public AxisChangeEvent(axis.Axis axis) : base(axis) { }
        public virtual axis.Axis getAxis() => (axis.Axis)getSource();
    }
    public partial interface AxisChangeListener : java.util.EventListener { void axisChanged(AxisChangeEvent @event); }
    public partial class RendererChangeEvent : ChartChangeEvent { public RendererChangeEvent(object renderer) : base(renderer) { } public virtual object getRenderer() => getSource(); }
    public partial interface RendererChangeListener : java.util.EventListener { void rendererChanged(RendererChangeEvent @event); }
    public partial class TitleChangeEvent : ChartChangeEvent { public TitleChangeEvent(title.Title title) : base(title) { } public virtual title.Title getTitle() => (title.Title)getSource(); }
    public partial interface TitleChangeListener : java.util.EventListener { void titleChanged(TitleChangeEvent @event); }
}
