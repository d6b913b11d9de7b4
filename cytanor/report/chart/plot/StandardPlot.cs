/*
 * Holds the state shared by plots that draw a standard dataset against a category axis and a data
 * axis: the dataset, both axes, whether cumulative values are shown, and where item labels sit.
 * The setters reject null references and pass the label position through
 * ChartUtil.CheckItemLabelPosition. SaveExtraProperties and BuildPropertyText write this state
 * out, and readProperties reads it back, filling the existing axis objects and replacing the
 * dataset. refreshAutoTitles derives the chart, category-axis and data-axis titles from the
 * dataset's label provider, and getReferencedObject gathers what the two axes reference.
 */
using System.ComponentModel;
using cytanor.report.chart.axis;
using cytanor.report.chart.dataset;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using org.w3c.dom;
using System;
using IKVM.Attributes;

namespace cytanor.report.chart.plot
{
    
    [System.Serializable]
    [SourceFile("SourceFile")]
    public abstract class StandardPlot : AbstractPlot
    {
        /// <summary>
        /// The four item label position codes. OUTSIDE_OF_MAX is the default set by the constructor
        /// and is left out when properties are written.
        /// </summary>
        public const int ITEM_LABEL_POSITION_OUTSIDE_OF_MAX = 10;

        public const int ITEM_LABEL_POSITION_INSIDE_OF_MAX = 11;

        public const int ITEM_LABEL_POSITION_CENTER = 12;

        public const int ITEM_LABEL_POSITION_BASE = 13;
        /// <summary>
        /// In order: the dataset, the category axis, the data axis, the cumulative-values flag and
        /// the item label position code. The dataset and the axes stay null until they are set.
        /// </summary>
        private StandardDataset ang;
        private BaseAxis anh;
        private DiscreteNumberAxis ani;
        private bool anj;
        private int amH;
        public abstract override ChartStyle getStyle();

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void InitializeDefaults4()
        {
        }

        [LineNumberTable(103)]
        public virtual BaseAxis getCategoryAxis()
        {
            return anh;
        }

        [LineNumberTable(128)]
        public virtual DiscreteNumberAxis getDataAxis()
        {
            return ani;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 114, 130, 100, 145, 104 })]
        public virtual void setCategoryAxis(BaseAxis categoryAxis)
        {
            if (categoryAxis == null)
            {
                throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("categoryAxis");
            }
            anh = categoryAxis;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 108, 162, 100, 145, 104 })]
        public virtual void setDataAxis(DiscreteNumberAxis dataAxis)
        {
            if (dataAxis == null)
            {
                throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("dataAxis");
            }
            ani = dataAxis;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 120, 66, 100, 145, 104, 110 })]
        public virtual void setDataset(StandardDataset dataset)
        {
            if (dataset == null)
            {
                throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("dataset");
            }
            ang = dataset;
            // The new dataset's references are refreshed as soon as it is attached, both when set
            // in code and when read by readProperties.
            ang.updateReferences();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 94, 130, 103, 104 })]
        public virtual void setItemLabelPosition(int itemLabelPosition)
        {
            ChartUtil.CheckItemLabelPosition(itemLabelPosition);
            amH = itemLabelPosition;
        }

        [LineNumberTable(new byte[] { 159, 102, 129, 67, 104 })]
        public virtual void setShowCumulativeValues(bool showCumulativeValues)
        {
            int num = (showCumulativeValues ? 1 : 0);
            anj = (num != 0);
        }

        [LineNumberTable(73)]
        public override StandardDataset getDataset()
        {
            return ang;
        }

        [LineNumberTable(176)]
        public virtual int getItemLabelPosition()
        {
            return amH;
        }

        [LineNumberTable(152)]
        public virtual bool isShowCumulativeValues()
        {
            return anj;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 128, 98, 233, 59, 233, 71 })]
        public StandardPlot()
        {
            amH = StandardPlot.ITEM_LABEL_POSITION_OUTSIDE_OF_MAX;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 92, 162, 108, 109, 105, 109, 105, 110, 159, 40, 114, 154 })]
        public override void refreshAutoTitles(Chart2 chart)
        {
            // Titles are refreshed only when a dataset is set. Label 0 feeds the chart header,
            // label 2 the category axis and label 4 the data axis.
            if (ang != null)
            {
                LabelProvider labelProvider = ang.getLabelProvider();
                string label = labelProvider.getLabel(0);
                cytanor.report.DChartUtilities.setAutoTitle(chart.getHeaderTitle(), label);
                string text = labelProvider.getLabel(2);
                // A two-group dataset names both groups on the category axis: labels 2 and 3 are
                // joined by the localized "Group_Separator" message with a space on each side.
                // With labels "Region" and "Year" and a separator message "by", the result is
                // "Region by Year".
                if (getDataset() is TwoGroupsDataset)
                {
                    text = new StringBuilder().append(text).append(" ").append(ChartAxisUtil.getMsg("Group_Separator", chart.getLocalizationResources())).append(" ").append(labelProvider.getLabel(3)).toString();
                }
                // setAutoTitle receives the axes' title objects, so both axes must be set before
                // this runs.
                cytanor.report.DChartUtilities.setAutoTitle(getCategoryAxis().getTitle(), text);
                cytanor.report.DChartUtilities.setAutoTitle(getDataAxis().getTitle(), labelProvider.getLabel(4));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 85, 98, 105, 105, 142, 115, 117 })]
        protected internal override void SaveExtraProperties(PrintWriter pw, int i)
        {
            // Both axes are written without a null check, so they must be set before saving; the
            // dataset is written only when present.
            base.SaveExtraProperties(pw, i);
            if (ang != null)
            {
                DatasetHelper.SaveProperties(ang, pw, i);
            }
            anh.saveProperties(pw, i, "CategoryAxis");
            ani.saveProperties(pw, i, "DataAxis");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 82, 130, 105, 105, 152, 107, 152 })]
        protected internal override StringBuilder BuildPropertyText(int i)
        {
            // Only non-default values are added: cumulative values only when true, and the label
            // position only when it differs from OUTSIDE_OF_MAX. A plot left at its defaults
            // writes neither element, and readProperties then keeps the defaults.
            StringBuilder stringBuilder = base.BuildPropertyText(i);
            if (isShowCumulativeValues())
            {
                ChartXmlWriter.WriteValueElement(stringBuilder, i, "ShowCumulativeValues", java.lang.String.valueOf(isShowCumulativeValues()));
            }
            if (getItemLabelPosition() != StandardPlot.ITEM_LABEL_POSITION_OUTSIDE_OF_MAX)
            {
                ChartXmlWriter.WriteValueElement(stringBuilder, i, "ItemLabelPosition", java.lang.String.valueOf(getItemLabelPosition()));
            }
            return stringBuilder;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 78, 98, 137, 104, 143, 114, 110, 115, 109, 109, 215, 115, 110, 110, 106, 217, 137, 166, 115, 142, 115, 142, 115, 243, 33, 234, 99 })]
        public override void readProperties(org.w3c.dom.Element element, Chart2 chart)
        {
            // Base properties are read first. Then each child element is matched by name, and
            // elements with other names are skipped.
            base.readProperties(element, chart);
            NodeList childNodes = element.getChildNodes();
            for (int i = 0; i < childNodes.getLength(); i++)
            {
                if (childNodes.item(i) is org.w3c.dom.Element)
                {
                    org.w3c.dom.Element element2 = (org.w3c.dom.Element)childNodes.item(i);
                    if (java.lang.String.instancehelper_equals(element2.getNodeName(), "ShowCumulativeValues"))
                    {
                        // An empty value leaves the flag unchanged. Any text other than "true", in
                        // any letter case, sets it to false, as Boolean.parseBoolean does.
                        string attribute = element2.getAttribute("value");
                        if (java.lang.String.instancehelper_length(attribute) > 0)
                        {
                            setShowCumulativeValues(java.lang.Boolean.parseBoolean(attribute));
                        }
                    }
                    else if (java.lang.String.instancehelper_equals(element2.getNodeName(), "ItemLabelPosition"))
                    {
                        string attribute2 = element2.getAttribute("value");
                        if (java.lang.String.instancehelper_length(attribute2) > 0)
                        {
                            // Integer.parseInt throws NumberFormatException on non-numeric text. A
                            // number outside 10 to 13, such as 14, is ignored and the current
                            // position is kept.
                            int num = Integer.parseInt(attribute2);
                            if (num == StandardPlot.ITEM_LABEL_POSITION_OUTSIDE_OF_MAX || num == StandardPlot.ITEM_LABEL_POSITION_INSIDE_OF_MAX || num == StandardPlot.ITEM_LABEL_POSITION_CENTER || num == StandardPlot.ITEM_LABEL_POSITION_BASE)
                            {
                                setItemLabelPosition(num);
                            }
                        }
                    }
                    else
                    {
                        // The axes are read into the axis objects already held, so they must exist
                        // beforehand. The dataset, by contrast, is replaced by a newly read one
                        // through setDataset.
                        if (java.lang.String.instancehelper_equals(element2.getNodeName(), "CategoryAxis"))
                        {
                            anh.readProperties(element2, chart);
                        }
                        if (java.lang.String.instancehelper_equals(element2.getNodeName(), "DataAxis"))
                        {
                            ani.readProperties(element2, chart);
                        }
                        if (java.lang.String.instancehelper_equals(element2.getNodeName(), "Dataset"))
                        {
                            setDataset((StandardDataset)DatasetHelper.ReadDataset(element2, chart));
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 67, 130, 104, 115, 115 })]
        public override java.util.List getReferencedObject()
        {
            // Appends to the list returned by the base class what the data axis, and then the
            // category axis, reference.
            java.util.List referencedObject = base.getReferencedObject();
            referencedObject.addAll(ani.getReferencedObjects());
            referencedObject.addAll(anh.getReferencedObjects());
            return referencedObject;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(30)]
        public virtual BaseDataset GetBaseDataset()
        {
            // Returns the same dataset as getDataset, typed as BaseDataset.
            return getDataset();
        }

        [HideFromJava]
        static StandardPlot()
        {
            // Runs AbstractPlot.InitializeDefaults when this type is first initialized, so its
            // static defaults are in place before any StandardPlot member is used.
            AbstractPlot.InitializeDefaults();
        }

        [HideFromJava]
        protected StandardPlot(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
