// Stand-in for the relocated chart library's pie label layout (cytanor.jfree.chart.plot): records spread so their boxes do not overlap.
using System;
using System.Collections.Generic;

namespace cytanor.jfree.chart.plot
{
    [Serializable]
    public partial class PieLabelRecord : java.lang.Object, java.lang.Comparable, java.io.Serializable.__Interface
    {
        private readonly IComparable key; private readonly double angle, baseY, labelHeight, gap, linkPercent;
        private double allocatedY; private readonly org.jfree.text.TextBox label;
        public PieLabelRecord(IComparable key, double angle, double baseY, org.jfree.text.TextBox label, double labelHeight, double gap, double linkPercent)
        { this.key = key; this.angle = angle; this.baseY = baseY; allocatedY = baseY; this.label = label; this.labelHeight = labelHeight; this.gap = gap; this.linkPercent = linkPercent; }
        public virtual double getBaseY() => baseY;
        public virtual double getLowerY() => allocatedY - labelHeight / 2.0;
        public virtual double getUpperY() => allocatedY + labelHeight / 2.0;
        public virtual double getAngle() => angle;
        public virtual IComparable getKey() => key;
        public virtual org.jfree.text.TextBox getLabel() => label;
        public virtual double getLabelHeight() => labelHeight;
        public virtual double getAllocatedY() => allocatedY;
        public virtual void setAllocatedY(double y) => allocatedY = y;
        public virtual double getGap() => gap;
        public virtual double getLinkPercent() => linkPercent;
        public virtual int compareTo(object obj) => obj is PieLabelRecord r ? baseY.CompareTo(r.baseY) : 0;
        int IComparable.CompareTo(object obj) => compareTo(obj);
    }

    public partial class PieLabelDistributor : java.lang.Object
    {
        private readonly List<PieLabelRecord> labels;
        private double minGap = 4.0;
        public PieLabelDistributor(int labelCount) { labels = new List<PieLabelRecord>(labelCount); }
        public virtual PieLabelRecord getPieLabelRecord(int index) => labels[index];
        public virtual void addPieLabelRecord(PieLabelRecord record) => labels.Add(record ?? throw new java.lang.IllegalArgumentException("Null 'record' argument."));
        public virtual void clear() => labels.Clear();
        public virtual int getItemCount() => labels.Count;
        // Sorts by wanted position, pushes overlapping labels down, then back up where they run past the bottom.
        public virtual void distributeLabels(double minY, double height)
        {
            // Both passes below run on every call, so even labels that do not overlap are clamped
            // into the band from minY to minY + height and kept minGap apart. For example, with
            // minY 0, a label with baseY 2 and height 10 gets lower 0 and allocatedY 5.
            // JFreeChart's distributor instead adjusts only while the sorted labels overlap, and
            // spreads them evenly if they still do.
            labels.Sort((a, b) => a.compareTo(b));
            double y = minY;
            foreach (var r in labels)
            {
                double lower = Math.Max(r.getBaseY() - r.getLabelHeight() / 2.0, y);
                r.setAllocatedY(lower + r.getLabelHeight() / 2.0);
                y = r.getUpperY() + minGap;
            }
            double maxY = minY + height;
            for (int i = labels.Count - 1; i >= 0; i--)
            {
                var r = labels[i];
                if (r.getUpperY() > maxY) r.setAllocatedY(maxY - r.getLabelHeight() / 2.0);
                maxY = r.getLowerY() - minGap;
            }
        }
    }
}
