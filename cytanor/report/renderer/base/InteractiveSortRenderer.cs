namespace cytanor.report.renderer.@base
{
    using System;
    using System.Runtime.CompilerServices;
    using IKVM.Attributes;

    /// <summary>
    /// Renderer for {@link cytanor.report.InteractiveSorting}.
    /// </summary>
    [Signature("Lcom/solrivik/report/renderer/base/ElementRenderer<Lcom/solrivik/report/InteractiveSorting;>;")]
    [SourceFile("SourceFile")]
    public class InteractiveSortRenderer : ElementRenderer
    {
        /// <summary>
        /// The cached sort information.
        /// </summary>
        [NonSerialized]
        private string sortInfo;

        /// <summary>
        /// Set while building the sort information for the field of this element.
        /// </summary>
        [NonSerialized]
        private bool descending;

        /// <summary>
        /// Set while building the sort information for the field of this element.
        /// </summary>
        [NonSerialized]
        private bool caseInsensitive;

        /// <summary>
        /// Creates the renderer with no cached sort key; BuildSortKey fills the key and the two
        /// flags on first use.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 133, 162, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal InteractiveSortRenderer(SectionRenderer y, InteractiveSorting @is)
            : base(y, @is)
        {
        }

        /// <returns> the reversed flag of the sort field </returns>
        [LineNumberTable(169)]
        public virtual bool IsReversed()
        {
            // Returns the flag set for sort values 16 and 17 of the clicked field, and false until
            // BuildSortKey has found it.
            return caseInsensitive;
        }

        /// <returns> if the sorting is ascending </returns>
        [LineNumberTable(161)]
        public virtual bool IsAscending()
        {
            // Returns true until BuildSortKey has found the field, because the flag starts false.
            return !descending;
        }

        /// <summary>
        /// Returns the sort information with a single character for each group and sort field of the report
        /// and its subreports:
        /// a = ascending;
        /// d = descending;
        /// b, e = the other sort orders of a sort field;
        /// x = not set.
        /// </summary>
        /// <param name="y"> the report to get the info from </param>
        /// <returns> the sort information </returns>
        [LineNumberTable(new byte[] { 159, 130, 130, 105, 136, 114, 100, 131, 135, 105, 169, 106, 104, 103, 48, 199 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual string BuildSortKey(ReportRendererBase y)
        {
            // The key is built once and then reused, so the flags keep the values set during the
            // first build.
            if ((object)sortInfo != null)
            {
                return sortInfo;
            }
            Field field = ((InteractiveSorting)GetElement()).getField();
            if (field == null)
            {
                // Without a field there is nothing to sort, so no key is built or cached and the
                // next call tries again.
                return null;
            }
            global::java.lang.StringBuilder sb = new global::java.lang.StringBuilder();
            if (!y.IsMainReport())
            {
                // A subreport moves to its parent, so every element builds the key from the same
                // report and its subreports. Only one level is climbed.
                y = y.GetParentRenderer();
            }
            AddSortInfo(y, field, sb);
            int num = y.getSubReportCount();
            int num2 = 0;
            // Adds one character per group and sort field of each subreport after those of the
            // report itself, so the key length is the total count over all of them.
            while (true)
            {
                if (num2 >= num)
                {
                    break;
                }
                AddSortInfo(y.GetSubReport(num2), field, sb);
                num2++;
            }
            string text = sb.toString();
            string result = text;
            sortInfo = text;
            return result;
        }

        /// <summary>
        /// Adds the sort information for the field and report to the string builder. </summary>
        /// <param name="report"> the report </param>
        /// <param name="field"> the field of this element </param>
        /// <param name="sb"> the string builder </param>
        [LineNumberTable(new byte[] { 159, 122, 98, 104, 106, 105, 104, 105, 102, 157, 147, 106, 131, 106, 131, 234, 49, 234, 84, 105, 106, 109, 108, 106, 137, 159, 5, 104, 104, 100, 131, 104, 104, 101, 131, 104, 104, 100, 131, 104, 104, 101, 131, 104, 104, 196, 159, 5, 106, 131, 106, 131, 106, 131, 106, 131, 234, 17, 236, 114 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        private void AddSortInfo(ReportRendererBase report, Field field, global::java.lang.StringBuilder sb)
        {
            // Groups are written first and sort fields after, one character each, and that order
            // must match wherever the key is read.
            int groupCount = report.getGroupCount();
            for (int i = 0; i < groupCount; i++)
            {
                Group group = report.getGroup(i);
                int sort = group.getSort();
                GroupField groupNameField = group.getGroupNameField();
                if (groupNameField == field)
                {
                    // For the clicked group the key holds the toggled order: 1 becomes ascending
                    // 'a', and any other value becomes descending 'd'.
                    descending = sort != 1;
                    // Any sort value other than 0 or 1 on an unclicked group is written as 'x'.
                    sort = descending ? 1 : 0;
                }
                switch (sort)
                {
                    case 0:
                        sb.append('a');
                        break;
                    case 1:
                        sb.append('d');
                        break;
                    default:
                        sb.append('x');
                        break;
                }
            }
            Fields fields = report.getFields();
            int sortFieldCount = fields.getSortFieldsCount();
            for (int i = 0; i < sortFieldCount; i++)
            {
                SortField sortField = fields.getSortField(i);
                int sort = sortField.getSort();
                if (sortField == field)
                {
                    // Flips the order of the clicked sort field and keeps its 16 bit: 0 becomes 1,
                    // 1 becomes 0, 16 becomes 17, 17 becomes 16. The flags describe the order
                    // before the flip.
                    switch (sort)
                    {
                        case 0:
                            caseInsensitive = false;
                            descending = true;
                            sort = 1;
                            break;
                        case 16:
                            caseInsensitive = true;
                            descending = true;
                            sort = 17;
                            break;
                        case 1:
                            caseInsensitive = false;
                            descending = false;
                            sort = 0;
                            break;
                        case 17:
                            caseInsensitive = true;
                            descending = false;
                            sort = 16;
                            break;
                        default:
                            // An unknown sort value on the clicked field is written as ascending
                            // 'a', while the descending flag is still set.
                            descending = true;
                            caseInsensitive = false;
                            sort = 0;
                            break;
                    }
                }
                switch (sort)
                {
                    case 0:
                        sb.append('a');
                        break;
                    case 1:
                        sb.append('d');
                        break;
                    case 16:
                        sb.append('b');
                        break;
                    case 17:
                        sb.append('e');
                        break;
                    default:
                        sb.append('x');
                        break;
                }
            }
        }
    }
}
