/*
 * Acts as a sort key that points to a SpecifiedOrder formula by index and may be flagged null.
 * Comparison uses the null flag and then the index, while text form, key value and hash code come
 * from the name.
 */
using java.lang;
using System;

namespace cytanor.report.rowsource
{
    public class OrderEntry : SortKeyBase
    {
        private string name;
        private bool isNull;
        private int formulaIndex;

        public override string toString() => this.name;

        public OrderEntry()
        {
        }

        public virtual bool IsNull() => this.isNull;

        public virtual void AppendFormula(StringBuilder sb, SpecifiedOrder so) => sb.append(so.getFormula(this.formulaIndex));

        public virtual void SetIsNull(bool isNull)
        {
            this.isNull = isNull;
        }

        public virtual void SetFormulaIndex(int i) => this.formulaIndex = i;

        public virtual void setName(string name) => this.name = name;

        public virtual int FormulaIndex() => this.formulaIndex;

        /// <summary>
        /// Null entries sort after all others and tie with each other; otherwise indexes decide, so
        /// index 2 against 5 gives -1 and 5 against 2 gives 1.
        /// </summary>
        private int CompareEntry(OrderEntry u)
        {
            if (this.isNull)
            {
                if (u.IsNull())
                    return 0;
                return 1;
            }
            if (u.IsNull())
                return -1;
            int v = u.FormulaIndex();
            if (this.formulaIndex > v)
                return 1;
            if (this.formulaIndex < v)
                return -1;
            return 0;
        }

        public override int CompareValue(object obj, int i)
        {
            if (obj is OrderEntry)
                return this.CompareEntry((OrderEntry)obj);
            // Any object that is not an OrderEntry, including null, compares as -1; the second
            // argument is ignored.
            return -1;
        }

        /// <summary>
        /// Two entries with the same formula index are equal whatever their names.
        /// </summary>
        public override bool equals(object that) => this.CompareValue(that, 0) == 0;

        public override int hashCode() => this.name != null ? java.lang.String.instancehelper_hashCode(this.name) : 0;

        public override object GetKeyValue() => this.toString();
    }
}
