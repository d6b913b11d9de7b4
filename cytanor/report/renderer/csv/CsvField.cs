/*
 * Holds one CSV output field. The name, type and value type are fixed at construction; a row, a
 * text value with an accompanying data object, and a list of FieldElement entries can be set or
 * added later. The list is kept in descending order of the CsvSortKey priority stored as each
 * entry's custom data.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.renderer.csv
{
    [SourceFile("SourceFile")]
    public class CsvField : java.lang.Object
    {
        private string name;

        private int row;

        private int valueType;

        private int type;

        private string value;

        /// <summary>
        /// InsertSorted keeps this list in descending priority, and GetSortedFields hands out the
        /// live list rather than a copy.
        /// </summary>
        [Signature("Ljava/util/List<Lcom/solrivik/report/FieldElement;>;")]
        private java.util.List fieldElements;

        private object data;

        [LineNumberTable(65)]
        public virtual string GetName()
        {
            return name;
        }

        [LineNumberTable(57)]
        public virtual int getValueType()
        {
            return valueType;
        }

        /// <summary>
        /// i1 is stored as the type and i2 as the value type. Only when i1 is 12 is a leading
        /// "GROUPNAME:" removed from the name, using an ordinal comparison, so "GROUPNAME:Region"
        /// becomes "Region"; with any other type the StartsWith check is skipped and the name is
        /// kept as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 135, 66, 233, 55, 236, 74, 115, 147, 104, 
            104, 104
        })]
        internal CsvField(string str, int i1, int i2)
        {
            fieldElements = new java.util.ArrayList();
            if (i1 == 12 && str.StartsWith("GROUPNAME:", StringComparison.Ordinal))
            {
                str = str.Substring("GROUPNAME:".Length);
            }
            name = str;
            type = i1;
            valueType = i2;
        }

        [LineNumberTable(new byte[]
        {
            159, 132, 130, 104
        })]
        public virtual void SetRow(int i)
        {
            this.row = i;
        }

        [LineNumberTable(49)]
        public virtual int getRow()
        {
            return this.row;
        }

        /// <summary>
        /// The value and the data are always replaced together; passing null for either clears it.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 122, 130, 104, 104
        })]
        public virtual void SetValueWithData(string str, object obj)
        {
            value = str;
            data = obj;
        }

        [LineNumberTable(90)]
        public virtual string getValue()
        {
            return value;
        }

        [LineNumberTable(97)]
        public virtual object GetData()
        {
            return data;
        }

        /// <summary>
        /// An element already present by equals is ignored. Otherwise it goes before the first
        /// element with a lower priority, so with priorities 5, 3, 1 a new 3 lands between the
        /// existing 3 and the 1. Equal priorities keep arrival order, and a priority not above any
        /// present one is appended. An empty list takes the element without reading its key. Each
        /// element's custom data must be a CsvSortKey for the casts to succeed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 116, 130, 114, 113, 109, 104, 113, 115, 110, 
            107, 112, 226, 59, 231, 73, 142
        })]
        internal virtual void InsertSorted(FieldElement fe)
        {
            if (!fieldElements.contains(fe))
            {
                if (fieldElements.size() != 0)
                {
                    CsvSortKey sortKey = (CsvSortKey)fe.getCustomData();
                    int priority = sortKey.GetPriority();
                    for (int i = 0; i < fieldElements.size(); i++)
                    {
                        FieldElement fieldElement = (FieldElement)fieldElements.get(i);
                        CsvSortKey otherKey = (CsvSortKey)fieldElement.getCustomData();
                        if (priority > otherKey.GetPriority())
                        {
                            fieldElements.add(i, fe);
                            return;
                        }
                    }
                }
                fieldElements.add(fe);
            }
        }

        [Signature("()Ljava/util/List<Lcom/solrivik/report/FieldElement;>;")]
        [LineNumberTable(128)]
        public virtual java.util.List GetSortedFields()
        {
            return fieldElements;
        }
    }
}
