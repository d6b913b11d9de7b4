// Stand-in for the relocated chart library's histogram time series (cytanor.jfree.data.time).
namespace cytanor.jfree.data.time
{
    // A copy of a time series that also carries the group names shown for it.
    [System.Serializable]
    public partial class HistogramTimeSeries : TimeSeries
    {
        private readonly java.util.HashMap groupNames;
        public HistogramTimeSeries(TimeSeries source, java.util.HashMap groupNames) : base(source.getKey())
        {
            this.groupNames = groupNames;
            for (int i = 0; i < source.getItemCount(); i++) add((TimeSeriesDataItem)source.getDataItem(i).clone(), false);
        }
        public virtual java.util.HashMap getGroupNames() => groupNames;
    }
}
