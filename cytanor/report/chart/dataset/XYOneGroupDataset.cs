/*
 * Extends the per-record XY dataset with one category group shared by its data fields. Setting or
 * removing the category resolves the group through the chart, applies it to the data fields in
 * slots 0 to 2, and then refreshes the chart's references. Verification, the referenced-object
 * list and XML loading start from the base class results and add the category group. Saving writes
 * only that group inside a Groups element.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace cytanor.report.chart.dataset
{
    [Serializable]
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class XYOneGroupDataset : XYForEachRecordDataset
    {
        /// <summary>
        /// Null until setCategoryGroup runs, and again after removeCategoryGroup.
        /// </summary>
        private Group categoryGroup;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 162, 106 })]
        public XYOneGroupDataset(Chart2 chart)
            : base(chart)
        {
        }

        [global::IKVM.Attributes.LineNumberTable(52)]
        protected internal override Group getCategoryGroup()
        {
            return categoryGroup;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 125, 66, 115, 111 })]
        public virtual void setCategoryGroup(Field field)
        {
            // The group is resolved through the chart and then pushed to the existing data fields
            // so that their grouping matches the category.
            categoryGroup = ChartAxisUtil.getEqualsOrCreateGroup(field, getChart());
            ApplyGroupToDataFields(categoryGroup);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 120, 98, 103, 105, 100, 232, 61, 231, 70, 105 })]
        private void ApplyGroupToDataFields(Group g)
        {
            // Visits slots 0, 1 and 2 and skips empty ones. Setting the category before any data
            // field exists therefore changes no field, and fields added later are not given the
            // group here.
            for (int i = 0; i < 3; i++)
            {
                SummaryField dataField = getDataField(i);
                if (dataField != null)
                {
                    dataField.setGroup(g);
                }
            }
            // The refresh runs even when no slot held a field.
            updateReferences();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 122, 66, 104, 106 })]
        public virtual void removeCategoryGroup()
        {
            categoryGroup = null;
            // Passing null clears the group from every present field, mirroring setCategoryGroup.
            ApplyGroupToDataFields(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 117, 162, 103, 111, 105, 141 })]
        public override string verify(global::cytanor.report.chart.plot.ChartStyle style)
        {
            global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
            // The base messages come first, and the category message is appended with no extra
            // space.
            stringBuilder.append(base.verify(style));
            if (categoryGroup == null)
            {
                stringBuilder.append("Category group is null. ");
            }
            return stringBuilder.toString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 113, 66, 104, 105, 142 })]
        public override global::java.util.List getReferencedObject()
        {
            // The list returned by the base class is extended in place, with the category group
            // added last.
            global::java.util.List referencedObject = base.getReferencedObject();
            if (getCategoryGroup() != null)
            {
                referencedObject.add(getCategoryGroup());
            }
            return referencedObject;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 110, 66, 104, 102, 111, 111, 113 })]
        protected internal override void SaveGroups(global::java.io.PrintWriter pw, int i)
        {
            string indent = BaseUtils.getIndent(i);
            i++;
            ChartXmlWriter.WriteTagToWriter(pw, indent, "Groups", null, false);
            // Only the category group is written, with the flag true; the indent rule is the same
            // as in TwoGroupsDataset.
            ChartXmlReader.WriteGroup(pw, i, getCategoryGroup(), true);
            ChartXmlWriter.WriteTagToWriter(pw, indent, "Groups", null, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 107, 66, 136, 108, 111, 110, 115, 110, 227, 59, 231, 73 })]
        internal override void LoadFromNodes(global::org.w3c.dom.NodeList nl)
        {
            // The base class reads its own elements first. After that, only the first Groups
            // element is read, because the loop breaks once it is handled.
            base.LoadFromNodes(nl);
            for (int num = 0; num < nl.getLength(); num++)
            {
                if (nl.item(num) is global::org.w3c.dom.Element)
                {
                    global::org.w3c.dom.Element element = (global::org.w3c.dom.Element)nl.item(num);
                    if (element.getNodeName() == "Groups")
                    {
                        ChartXmlReader.ReadGroups(element, this, getChart());
                        break;
                    }
                }
            }
        }

        [global::IKVM.Attributes.LineNumberTable(158)]
        protected internal override string getName()
        {
            // A fixed type name for this dataset.
            return "XYOneGroupDataset";
        }

        [global::IKVM.Attributes.HideFromJava]
        protected XYOneGroupDataset(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
