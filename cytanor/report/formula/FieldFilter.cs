/*
 * Decides whether a report field may be used, given a set of allowed table sources. A null set,
 * from the no-argument constructor, a null datasource or a null list, accepts every field. Summary
 * and SQL fields are checked recursively through the fields they wrap, so they pass only when
 * every wrapped field passes.
 */
namespace cytanor.report.formula
{
    public class FieldFilter : java.lang.Object
    {
        /// <summary>
        /// Null means no restriction, and accepts then returns true for every field.
        /// </summary>
        private java.util.Set tables;

        public FieldFilter()
        {
        }

        /// <summary>
        /// Adds each table source of ds by index, from 0 up to getTableSourceCount() exclusive; a
        /// null ds leaves tables null.
        /// </summary>
        public FieldFilter(Datasource ds)
        {
            if (ds != null)
            {
                this.tables = new java.util.HashSet();

                int i = 0;

                while (true)
                {
                    if (i >= ds.getTableSourceCount())
                        break;

                    this.tables.add(ds.getTableSource(i));

                    i++;
                }
            }
        }

        public FieldFilter(java.util.List allowedTables)
        {
            // Builds a HashSet from the list, so duplicate tables collapse into one entry.
            this.tables = ((allowedTables == null) ? null : new java.util.HashSet(allowedTables));
        }

        /// <summary>
        /// A null field is accepted, which lets summary parts that may be null pass through the
        /// recursion. Field kinds other than the three checked are also accepted.
        /// </summary>
        public virtual bool accepts(Field f)
        {
            bool result;
            if (this.tables != null && f != null)
            {
                if (f is DatabaseField)
                {
                    result = this.tables.contains(((DatabaseField)f).getTableSource());
                }
                else if (f is SummaryField)
                {
                    SummaryField summaryField = (SummaryField)f;
                    // All four parts must pass, and a null part returns true. For example, a
                    // summary over an allowed field with a null reset field is accepted.
                    result = this.accepts(summaryField.getField())
                        && this.accepts(summaryField.getField2nd())
                        && this.accepts(summaryField.getChangeField())
                        && this.accepts(summaryField.getResetField());
                }
                else if (f is SQLField)
                {
                    SQLField sQLField = (SQLField)f;

                    result = this.accepts(sQLField.getField());
                }
                else
                {
                    result = true;
                }
            }
            else
            {
                result = true;
            }
            return result;
        }
    }
}
