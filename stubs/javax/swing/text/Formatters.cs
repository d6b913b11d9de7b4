// Stand-in for the javax.swing.text formatters used by JFormattedTextField: text to value and back through java.text formats.
namespace javax.swing.text
{
    public partial class DefaultFormatterFactory : javax.swing.JFormattedTextField.AbstractFormatterFactory, java.io.Serializable.__Interface
    {
        private javax.swing.JFormattedTextField.AbstractFormatter defaultFormat, displayFormat, editFormat, nullFormat;
        public DefaultFormatterFactory() { }
        public DefaultFormatterFactory(javax.swing.JFormattedTextField.AbstractFormatter defaultFormat) : this(defaultFormat, null) { }
        public DefaultFormatterFactory(javax.swing.JFormattedTextField.AbstractFormatter defaultFormat, javax.swing.JFormattedTextField.AbstractFormatter displayFormat) : this(defaultFormat, displayFormat, null) { }
        public DefaultFormatterFactory(javax.swing.JFormattedTextField.AbstractFormatter defaultFormat, javax.swing.JFormattedTextField.AbstractFormatter displayFormat, javax.swing.JFormattedTextField.AbstractFormatter editFormat) : this(defaultFormat, displayFormat, editFormat, null) { }
        public DefaultFormatterFactory(javax.swing.JFormattedTextField.AbstractFormatter defaultFormat, javax.swing.JFormattedTextField.AbstractFormatter displayFormat, javax.swing.JFormattedTextField.AbstractFormatter editFormat, javax.swing.JFormattedTextField.AbstractFormatter nullFormat)
        {
            this.defaultFormat = defaultFormat; this.displayFormat = displayFormat; this.editFormat = editFormat; this.nullFormat = nullFormat;
        }
        public virtual void setDefaultFormatter(javax.swing.JFormattedTextField.AbstractFormatter atf) => defaultFormat = atf;
        public virtual javax.swing.JFormattedTextField.AbstractFormatter getDefaultFormatter() => defaultFormat;
        public virtual void setDisplayFormatter(javax.swing.JFormattedTextField.AbstractFormatter atf) => displayFormat = atf;
        public virtual javax.swing.JFormattedTextField.AbstractFormatter getDisplayFormatter() => displayFormat;
        public virtual void setEditFormatter(javax.swing.JFormattedTextField.AbstractFormatter atf) => editFormat = atf;
        public virtual javax.swing.JFormattedTextField.AbstractFormatter getEditFormatter() => editFormat;
        public virtual void setNullFormatter(javax.swing.JFormattedTextField.AbstractFormatter atf) => nullFormat = atf;
        public virtual javax.swing.JFormattedTextField.AbstractFormatter getNullFormatter() => nullFormat;
        public override javax.swing.JFormattedTextField.AbstractFormatter getFormatter(javax.swing.JFormattedTextField source)
        {
            if (source == null) return null;
            javax.swing.JFormattedTextField.AbstractFormatter format = null;
            if (source.getValue() == null) format = getNullFormatter();
            if (format == null) format = source.hasFocus() ? getEditFormatter() : getDisplayFormatter();
            return format ?? getDefaultFormatter();
        }
    }

    public partial class DefaultFormatter : javax.swing.JFormattedTextField.AbstractFormatter
    {
        private bool allowsInvalid = true, overwriteMode = true, commitOnEdit;
        private java.lang.Class valueClass;

        public DefaultFormatter() { }
        public virtual void setCommitsOnValidEdit(bool commit) => commitOnEdit = commit;
        public virtual bool getCommitsOnValidEdit() => commitOnEdit;
        public virtual void setOverwriteMode(bool overwriteMode) => this.overwriteMode = overwriteMode;
        public virtual bool getOverwriteMode() => overwriteMode;
        public virtual void setAllowsInvalid(bool allowsInvalid) => this.allowsInvalid = allowsInvalid;
        public virtual bool getAllowsInvalid() => allowsInvalid;
        public virtual void setValueClass(java.lang.Class valueClass) => this.valueClass = valueClass;
        public virtual java.lang.Class getValueClass() => valueClass;
        public override object stringToValue(string @string)
        {
            java.lang.Class vc = getValueClass();
            javax.swing.JFormattedTextField ftf = getFormattedTextField();
            if (vc == null && ftf?.getValue() is object value) vc = java.lang.Object.instancehelper_getClass(value);
            if (vc != null && vc != java.lang.Class.forType(typeof(string)))
            {
                try
                {
                    // A value class with no public one-string constructor makes this throw
                    // ParseException; Swing's DefaultFormatter returns the text itself in that
                    // case.
                    var ctor = vc.getConstructor(new java.lang.Class[] { java.lang.Class.forType(typeof(string)) });
                    return ctor.newInstance(new object[] { @string });
                }
                catch (global::System.Exception) { throw new java.text.ParseException("Error creating instance", 0); }
            }
            return @string;
        }
        public override string valueToString(object value) => value == null ? "" : java.lang.Object.instancehelper_toString(value);
        public override object clone() => base.clone();
    }

    public partial class InternationalFormatter : DefaultFormatter
    {
        private java.text.Format format;
        private java.lang.Comparable min, max;

        /// <summary>
        /// Invalid edits are allowed here; Swing's InternationalFormatter constructor calls
        /// setAllowsInvalid(false), so plain InternationalFormatter and DateFormatter instances
        /// start out differently from Swing's.
        /// </summary>
        public InternationalFormatter() { setOverwriteMode(false); setAllowsInvalid(true); }
        public InternationalFormatter(java.text.Format format) : this() { setFormat(format); }
        public virtual void setFormat(java.text.Format format) => this.format = format;
        public virtual java.text.Format getFormat() => format;
        public virtual void setMinimum(java.lang.Comparable minimum) { if (getValueClass() == null && minimum != null) setValueClass(java.lang.Object.instancehelper_getClass(minimum)); min = minimum; }
        public virtual java.lang.Comparable getMinimum() => min;
        public virtual void setMaximum(java.lang.Comparable max) { if (getValueClass() == null && max != null) setValueClass(java.lang.Object.instancehelper_getClass(max)); this.max = max; }
        // IKVM shows java.lang.Comparable parameters as System.IComparable; callers cast to that.
        public virtual void setMinimum(System.IComparable minimum) => setMinimum((java.lang.Comparable)minimum);
        public virtual void setMaximum(System.IComparable max) => setMaximum((java.lang.Comparable)max);
        public virtual java.lang.Comparable getMaximum() => max;
        public override string valueToString(object value) => value == null ? "" : format == null ? java.lang.Object.instancehelper_toString(value) : format.format(value);
        public override object stringToValue(string text)
        {
            object value = format == null ? text : format.parseObject(text);
            if (getValueClass() != null && value != null && !getValueClass().isInstance(value)) value = base.stringToValue(java.lang.Object.instancehelper_toString(value));
            // A ClassCastException from comparing against min or max escapes as it is; Swing's
            // stringToValue turns it into a ParseException.
            if (!isValidValue(value)) throw new java.text.ParseException("Value not within min/max range", 0);
            return value;
        }
        internal bool isValidValue(object value)
        {
            if (min != null && value != null && min.compareTo(value) > 0) return false;
            if (max != null && value != null && max.compareTo(value) < 0) return false;
            return true;
        }
    }

    public partial class NumberFormatter : InternationalFormatter
    {
        public NumberFormatter() : this(java.text.NumberFormat.getNumberInstance()) { }
        public NumberFormatter(java.text.NumberFormat format) : base(format) { }
    }

    public partial class DateFormatter : InternationalFormatter
    {
        public DateFormatter() : this(java.text.DateFormat.getDateInstance()) { }
        public DateFormatter(java.text.DateFormat format) : base(format) { }
    }
}
