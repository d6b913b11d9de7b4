// Stand-in for the relocated chart library's label positions and generators (cytanor.jfree.chart.labels).
using System;

namespace cytanor.jfree.chart.labels
{
    public sealed partial class ItemLabelAnchor : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly ItemLabelAnchor CENTER = new("ItemLabelAnchor.CENTER"),
            INSIDE1 = new("ItemLabelAnchor.INSIDE1"), INSIDE2 = new("ItemLabelAnchor.INSIDE2"), INSIDE3 = new("ItemLabelAnchor.INSIDE3"), INSIDE4 = new("ItemLabelAnchor.INSIDE4"),
            INSIDE5 = new("ItemLabelAnchor.INSIDE5"), INSIDE6 = new("ItemLabelAnchor.INSIDE6"), INSIDE7 = new("ItemLabelAnchor.INSIDE7"), INSIDE8 = new("ItemLabelAnchor.INSIDE8"),
            INSIDE9 = new("ItemLabelAnchor.INSIDE9"), INSIDE10 = new("ItemLabelAnchor.INSIDE10"), INSIDE11 = new("ItemLabelAnchor.INSIDE11"), INSIDE12 = new("ItemLabelAnchor.INSIDE12"),
            OUTSIDE1 = new("ItemLabelAnchor.OUTSIDE1"), OUTSIDE2 = new("ItemLabelAnchor.OUTSIDE2"), OUTSIDE3 = new("ItemLabelAnchor.OUTSIDE3"), OUTSIDE4 = new("ItemLabelAnchor.OUTSIDE4"),
            OUTSIDE5 = new("ItemLabelAnchor.OUTSIDE5"), OUTSIDE6 = new("ItemLabelAnchor.OUTSIDE6"), OUTSIDE7 = new("ItemLabelAnchor.OUTSIDE7"), OUTSIDE8 = new("ItemLabelAnchor.OUTSIDE8"),
            OUTSIDE9 = new("ItemLabelAnchor.OUTSIDE9"), OUTSIDE10 = new("ItemLabelAnchor.OUTSIDE10"), OUTSIDE11 = new("ItemLabelAnchor.OUTSIDE11"), OUTSIDE12 = new("ItemLabelAnchor.OUTSIDE12");
        private readonly string name;
        private ItemLabelAnchor(string name) { this.name = name; }
        /// <summary>
        /// In this stub equality is by reference only, while the library's ItemLabelAnchor compares
        /// names and maps deserialized copies back to the shared constants.
        /// </summary>
        public override string toString() => name;
    }

    [Serializable]
    public partial class ItemLabelPosition : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly ItemLabelAnchor itemLabelAnchor; private readonly org.jfree.ui.TextAnchor textAnchor, rotationAnchor; private readonly double angle;
        public ItemLabelPosition() : this(ItemLabelAnchor.OUTSIDE12, org.jfree.ui.TextAnchor.BOTTOM_CENTER, org.jfree.ui.TextAnchor.CENTER, 0.0) { }
        public ItemLabelPosition(ItemLabelAnchor itemLabelAnchor, org.jfree.ui.TextAnchor textAnchor) : this(itemLabelAnchor, textAnchor, org.jfree.ui.TextAnchor.CENTER, 0.0) { }
        /// <summary>
        /// In this stub null anchors are stored as given, while the library's ItemLabelPosition
        /// rejects them with an IllegalArgumentException.
        /// </summary>
        public ItemLabelPosition(ItemLabelAnchor itemLabelAnchor, org.jfree.ui.TextAnchor textAnchor, org.jfree.ui.TextAnchor rotationAnchor, double angle)
        { this.itemLabelAnchor = itemLabelAnchor; this.textAnchor = textAnchor; this.rotationAnchor = rotationAnchor; this.angle = angle; }
        public virtual ItemLabelAnchor getItemLabelAnchor() => itemLabelAnchor;
        public virtual org.jfree.ui.TextAnchor getTextAnchor() => textAnchor;
        public virtual org.jfree.ui.TextAnchor getRotationAnchor() => rotationAnchor;
        public virtual double getAngle() => angle;
    }

    public partial interface CategoryItemLabelGenerator
    {
        string generateRowLabel(data.category.CategoryDataset dataset, int row);
        string generateColumnLabel(data.category.CategoryDataset dataset, int column);
        string generateLabel(data.category.CategoryDataset dataset, int row, int column);
    }
    public partial interface CategorySeriesLabelGenerator { string generateLabel(data.category.CategoryDataset dataset, int series); }
    public partial interface XYItemLabelGenerator { string generateLabel(data.xy.XYDataset dataset, int series, int item); }
    public partial interface XYSeriesLabelGenerator { string generateLabel(data.xy.XYDataset dataset, int series); }
    public partial interface PieSectionLabelGenerator { string generateSectionLabel(data.general.PieDataset dataset, IComparable key); }
    public partial interface CategoryToolTipGenerator { string generateToolTip(data.category.CategoryDataset dataset, int row, int column); }
    public partial interface XYToolTipGenerator { string generateToolTip(data.xy.XYDataset dataset, int series, int item); }
}
