/*
 * Holds an ordered list of sub plots that are drawn together under one combination mode, and
 * writes and reads that group as chart properties. addPlot accepts the first plot only if its
 * style counts as category-based or continuous. Each later plot must belong to the same family as
 * the plot at index 0. The mode is a value from 0 to 3, checked both at construction and in
 * setCombineType. saveProperties wraps each sub plot's output in a CombinedPlot element.
 * readProperties rebuilds the sub plots from Plot children through their style's default plot, and
 * title refresh and referenced-object collection fan out to every sub plot.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

using cytanor.report.chart.dataset;
using IKVM.Attributes;

using java.io;
using java.lang;
using java.util;
using ikvm.@internal;
using StringBuilder = java.lang.StringBuilder;

namespace cytanor.report.chart.plot
{
    [Implements(new[]
    {
        "cytanor.report.chart.plot.ChartPlot"
    })]
    [System.Serializable]
    [SourceFile("SourceFile")]
    public class CombinedPlot :
        java.lang.Object,
        ChartPlot,
        java.io.Serializable.__Interface,
        ISerializable
    {
        // Element name for this plot in saved properties; saveProperties and the surrounding
        // writer calls use the same literal.
        public const string TOKEN_COMBINED_PLOT = "CombinedPlot";

        // The four combination modes; only values 0 through 3 get past the checks in the
        // constructor and in setCombineType.
        public const int COMBINE_ONE_PLOT_WITH_COMMON_GROUP_AXIS = 0;

        public const int COMBINE_ONE_PLOT_WITH_COMMON_DATA_AXIS = 1;

        public const int COMBINE_MULTIPLE_PLOTS_WITH_COMMON_GROUP_AXIS = 2;

        public const int COMBINE_MULTIPLE_PLOTS_WITH_COMMON_DATA_AXIS = 3;

        // Sub plots in insertion order; the element at index 0 decides which family later
        // additions must match.
        [Signature("Ljava/util/ArrayList<Lcom/solrivik/report/chart/plot/AbstractPlot;>;")]
        private ArrayList plots;

        // Always one of the COMBINE_ constants, because both writers reject anything outside 0 to
        // 3.
        private int combineType;

        // Casts the stored element; an index outside 0 to size()-1 raises the list's
        // IndexOutOfBoundsException.
        [LineNumberTable(168)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual AbstractPlot getPlot(int index)
        {
            return (AbstractPlot) this.plots.@get(index);
        }

        [LineNumberTable(180)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int size()
        {
            return this.plots.size();
        }

        [LineNumberTable(194)]
        public virtual int getCombineType()
        {
            return this.combineType;
        }

        // Only the cases 0 to 3 reach the assignments. For example, 4 falls past the switch and
        // throws, so no instance is created with an invalid mode.
        [LineNumberTable(new byte[]
        {
            159,
            126,
            98,
            105,
            208,
            145,
            108,
            104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CombinedPlot(int combineType)
        {
            switch (combineType)
            {
                case 2:
                case 3:
                case 0:
                case 1:
                    this.plots = new ArrayList();
                    this.combineType = combineType;
                    return;
            }

            var s = "Unknown combination type.";
            throw new IllegalArgumentException(s);
        }

        // The first plot fixes the family: it must pass IsCategoryPlot or IsContinuousPlot,
        // otherwise it is rejected even though the list is empty.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            120,
            66,
            110,
            113,
            147,
            177,
            115,
            113,
            112,
            113,
            144,
            177
        })]
        public virtual void addPlot(AbstractPlot plot)
        {
            if (this.plots.isEmpty())
            {
                if (CombinedPlot.IsCategoryPlot(plot) || CombinedPlot.IsContinuousPlot(plot))
                {
                    this.plots.add(plot);
                    return;
                }

                var s = "This is a not combinable plot";
                throw new IllegalArgumentException(s);
            }

            // New plots are compared only with the first one; since every accepted plot matched
            // it, the whole list stays in one family.
            var abstractPlot = (AbstractPlot) this.plots.@get(0);
            if (CombinedPlot.IsCategoryPlot(abstractPlot) && CombinedPlot.IsCategoryPlot(plot))
                this.plots.add(plot);
            else if (CombinedPlot.IsContinuousPlot(abstractPlot) && CombinedPlot.IsContinuousPlot(plot))
                this.plots.add(plot);
            else
            {
                var s2 = "Cannot combine this plot with the other plots in the list.";
                throw new IllegalArgumentException(s2);
            }
        }

        // Category styles are the three 2D bar styles matched by equals, any LineStyle instance,
        // and the percent and stacked 2D area instances; any other bar or area style returns
        // false.
        [LineNumberTable(new byte[]
        {
            159,
            114,
            66,
            104,
            127,
            9,
            131,
            105,
            131,
            123,
            131
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsCategoryPlot(AbstractPlot ap)
        {
            var style = ap.getStyle();
            if (style.equals(BarStyle.Bar2D) || style.equals(BarStyle.Bar2DPercent) || style.equals(BarStyle.Bar2DStacked))
                return true;
            if (style is LineStyle)
                return true;
            return style.equals(AreaStyle.Area2DPercentInstance) || style.equals(AreaStyle.Area2DStackedInstance);
        }

        // Matched by type, so any instance of the three continuous style classes, including
        // subclasses, counts as continuous.
        [LineNumberTable(new byte[]
        {
            159,
            110,
            162,
            104,
            121,
            131
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsContinuousPlot(AbstractPlot ap)
        {
            var style = ap.getStyle();
            return style is ContinuousLineStyle || style is ContinuousAreaStyle || style is ContinuousBarStyle;
        }

        // Applies the same 0 to 3 check as the constructor but leaves the plot list untouched. For
        // example, 7 throws with the message "Unknown value of 'combineType': 7".
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            90,
            98,
            208,
            159,
            7,
            104
        })]
        public virtual void setCombineType(int combineType)
        {
            switch (combineType)
            {
                case 3:
                case 2:
                case 1:
                case 0:
                    this.combineType = combineType;
                    return;
            }

            var s = new StringBuilder().append("Unknown value of 'combineType': ").append(combineType).toString();
            throw new IllegalArgumentException(s);
        }

        // Chains to mode 0, COMBINE_ONE_PLOT_WITH_COMMON_GROUP_AXIS.
        [LineNumberTable(new byte[]
        {
            159,
            130,
            98,
            106
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CombinedPlot() : this(0)
        {
        }

        // Later plots shift down by one; removing index 0 makes the next plot the reference for
        // addPlot's family check.
        [LineNumberTable(152)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual AbstractPlot removePlot(int index)
        {
            return (AbstractPlot) this.plots.remove(index);
        }

        // Each sub plot refreshes its own titles first, and the header's auto title is set
        // afterwards, so this call's value is the one applied last.
        [LineNumberTable(new byte[]
        {
            159,
            87,
            162,
            108,
            46,
            167,
            115
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void refreshAutoTitles(Chart2 chart)
        {
            for (var i = 0; i < this.size(); i++)
                this.getPlot(i).refreshAutoTitles(chart);
            cytanor.report.DChartUtilities.setAutoTitle(chart.getHeaderTitle(), "");
        }

        // depth is raised before the loop so sub plots nest one level deeper. For example, depth 1
        // puts the opening and closing tags at indent 1 and each sub plot at depth 2.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            84,
            130,
            104,
            102,
            103,
            119,
            111,
            113,
            57,
            167,
            113
        })]
        public virtual void saveProperties(PrintWriter @out, int depth)
        {
            var indent = BaseUtils.getIndent(depth);
            depth++;
            var stringBuilder = new StringBuilder();
            cytanor.report.chart.ChartXmlWriter.AppendAttribute(stringBuilder, "type", java.lang.String.valueOf(this.getCombineType()));
            cytanor.report.chart.ChartXmlWriter.WriteTagToWriter(@out, indent, "CombinedPlot", stringBuilder, false);
            for (var i = 0; i < this.plots.size(); i++)
                ((AbstractPlot) this.plots.@get(i)).saveProperties(@out, depth);
            cytanor.report.chart.ChartXmlWriter.WriteTagToWriter(@out, indent, "CombinedPlot", null, true);
        }

        // Builds a fresh list by concatenating each non-null sub plot's references in plot order;
        // with no plots the result is empty.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            80,
            130,
            103,
            108,
            106,
            20,
            231,
            69
        })]
        public virtual List getReferencedObject()
        {
            var arrayList = new ArrayList();
            for (var i = 0; i < this.size(); i++)
            {
                if (this.getPlot(i) != null)
                    arrayList.addAll(this.getPlot(i).getReferencedObject());
            }

            return arrayList;
        }

        // An empty type attribute keeps the current mode. A non-numeric value throws from parseInt
        // and a value outside 0 to 3 throws from setCombineType, both before the try, so reading
        // stops. Non-element children and elements other than Plot are skipped.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            76,
            66,
            109,
            106,
            173,
            104,
            111,
            114,
            142,
            118,
            110,
            99,
            107,
            111,
            139,
            145,
            101,
            140,
            255,
            4,
            70,
            227,
            61,
            99,
            107,
            232,
            43,
            234,
            89
        })]
        public virtual void readProperties(org.w3c.dom.Element element, Chart2 chart)
        {
            var attribute = element.getAttribute("type");
            if (attribute.Length > 0)
                this.setCombineType(Integer.parseInt(attribute));
            var childNodes = element.getChildNodes();
            for (var i = 0; i < childNodes.getLength(); i++)
            {
                if (childNodes.item(i) is org.w3c.dom.Element element2)
                    try
                    {
                        if (element2.getNodeName().Equals("Plot"))
                        {
                            var attribute2 = element2.getAttribute("style");
                            AbstractPlot abstractPlot;
                            if (attribute2.Length > 0)
                            {
                                // The style name yields that style's default plot, which is added
                                // to the list before its own properties are read. If the sub
                                // plot's read then fails, the plot stays in the list.
                                abstractPlot = cytanor.report.chart.ChartXmlWriter.GetChartStyle(attribute2).getDefaultPlot();
                                this.addPlot(abstractPlot);
                            }
                            else
                            {
                                var s = "Chart style name missing.";
                                throw new IllegalArgumentException(s);
                            }

                            if (abstractPlot != null)
                                abstractPlot.readProperties(element2, chart);
                            else
                            {
                                var s2 = "Reading sub plot failed.";
                                throw new IllegalArgumentException(s2);
                            }
                        }
                    }
                    catch (IllegalArgumentException ex)
                    {
                        BaseUtils.error("Parsing Chart2 failed!");
                        BaseUtils.error(ex);
                    }
            }
        }

        // The combined plot has no dataset of its own; callers get null.
        [LineNumberTable(306)]
        public virtual BaseDataset getDataset()
        {
            return null;
        }

        // Wraps the instance in the Java Serializable value by setting its reference field.
        [HideFromJava]
        public static implicit operator java.io.Serializable(CombinedPlot combinedPlot)
        {
            java.io.Serializable result;
            result.__ref__ = combinedPlot;
            return result;
        }

        // Explicit .NET serialization entry point; routes to the overridable method below.
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        // Stores the object's fields through the Java-style writeObject helper.
        [HideFromJava]
        [SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Serialization.writeObject(this, info);
        }

        // Deserialization constructor; restores fields through the matching readObject helper.
        [HideFromJava]
        protected CombinedPlot(SerializationInfo info, StreamingContext context)
        {
            Serialization.readObject(this, info);
        }
    }

}
