// Stand-in for the relocated chart library's multi-column legend (cytanor.jfree.chart.title).
namespace cytanor.jfree.chart.title
{
    [System.Serializable]
    public partial class MultiColumnLegendTitle : LegendTitle
    {
        private int columns = 1;
        public MultiColumnLegendTitle(LegendTitle source) : base((LegendItemSource)null)
        {
            setSources(source.getSources());
            setPosition(source.getPosition());
            setItemFont(source.getItemFont()); setItemPaint(source.getItemPaint()); setBackgroundPaint(source.getBackgroundPaint());
            setFrame(source.getFrame()); setMargin(source.getMargin()); setPadding(source.getPadding());
            setHorizontalAlignment(source.getHorizontalAlignment()); setVerticalAlignment(source.getVerticalAlignment());
        }
        public virtual int getColumns() => columns;
        public virtual void setColumns(int c) => columns = c < 1 ? 1 : c;
    }
}
