// Stand-in for java.text's base pieces: Format, FieldPosition, ParsePosition, ParseException, and the Locale/TimeZone bridges to .NET.
using CI = global::System.Globalization.CultureInfo;

namespace java.text
{
    internal static class JText
    {
        internal static CI culture(java.util.Locale l)
        {
            if (l == null) return CI.InvariantCulture;
            string lang = l.getLanguage(), country = l.getCountry();
            if (string.IsNullOrEmpty(lang)) return CI.InvariantCulture;
            // Only the language and country are passed to .NET. The locale's variant is never
            // read, so locales that differ only in variant map to the same culture.
            try { return CI.GetCultureInfo(string.IsNullOrEmpty(country) ? lang : lang + "-" + country); }
            catch (global::System.Globalization.CultureNotFoundException)
            {
                try { return CI.GetCultureInfo(lang); } catch (global::System.Globalization.CultureNotFoundException) { return CI.InvariantCulture; }
            }
        }
        internal static global::System.TimeZoneInfo zone(java.util.TimeZone tz)
        {
            string id = tz?.getID() ?? global::System.TimeZoneInfo.Local.Id;
            if (id == "GMT" || id == "UTC" || id == "Z") return global::System.TimeZoneInfo.Utc;
            var m = global::System.Text.RegularExpressions.Regex.Match(id, @"^(?:GMT|UTC)?([+-])(\d{1,2}):?(\d{2})?$");
            if (m.Success)
            {
                var off = new global::System.TimeSpan(int.Parse(m.Groups[2].Value), m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0, 0);
                if (m.Groups[1].Value == "-") off = -off;
                return global::System.TimeZoneInfo.CreateCustomTimeZone(id, off, id, id);
            }
            try { return global::System.TimeZoneInfo.FindSystemTimeZoneById(id); }
            catch (global::System.Exception) { return global::System.TimeZoneInfo.Utc; }
        }
    }

    public abstract partial class Format : java.lang.Object, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface
    {
        protected Format() { }
        protected Format(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public string format(object obj) => format(obj, new java.lang.StringBuffer(), new FieldPosition(0)).toString();
        public abstract java.lang.StringBuffer format(object obj, java.lang.StringBuffer toAppendTo, FieldPosition pos);
        public abstract object parseObject(string source, ParsePosition pos);
        public virtual object parseObject(string source)
        {
            var pos = new ParsePosition(0);
            object r = parseObject(source, pos);
            if (pos.getIndex() == 0) throw new ParseException("Format.parseObject(String) failed", pos.getErrorIndex());
            return r;
        }
        public virtual AttributedCharacterIterator formatToCharacterIterator(object obj) => new AttributedString(format(obj)).getIterator();
        public override object clone() => MemberwiseClone();

        public partial class Field : AttributedCharacterIterator.Attribute
        {
            protected Field(string name) : base(name) { }
        }
    }

    public partial class FieldPosition : java.lang.Object
    {
        private int field, beginIndex, endIndex;
        private readonly Format.Field attribute;
        public FieldPosition(int field) { this.field = field; }
        public FieldPosition(Format.Field attribute) : this(attribute, -1) { }
        public FieldPosition(Format.Field attribute, int fieldID) { this.attribute = attribute; field = fieldID; }
        public Format.Field getFieldAttribute() => attribute;
        public int getField() => field;
        public int getBeginIndex() => beginIndex;
        public int getEndIndex() => endIndex;
        public void setBeginIndex(int bi) => beginIndex = bi;
        public void setEndIndex(int ei) => endIndex = ei;
        public override bool equals(object o) => o is FieldPosition f && f.field == field && f.beginIndex == beginIndex && f.endIndex == endIndex && Equals(f.attribute, attribute);
        public override int hashCode() => (field << 24) | (beginIndex << 16) | endIndex;
        public override string toString() => "java.text.FieldPosition[field=" + field + ",attribute=" + attribute + ",beginIndex=" + beginIndex + ",endIndex=" + endIndex + "]";
    }

    public partial class ParsePosition : java.lang.Object
    {
        private int index, errorIndex = -1;
        public ParsePosition(int index) { this.index = index; }
        public int getIndex() => index;
        public void setIndex(int index) => this.index = index;
        public int getErrorIndex() => errorIndex;
        public void setErrorIndex(int ei) => errorIndex = ei;
        public override bool equals(object o) => o is ParsePosition p && p.index == index && p.errorIndex == errorIndex;
        public override int hashCode() => (errorIndex << 16) | index;
        public override string toString() => "java.text.ParsePosition[index=" + index + ",errorIndex=" + errorIndex + "]";
    }

    public partial class ParseException : java.lang.Exception
    {
        private readonly int errorOffset;
        public ParseException(string s, int errorOffset) : base(s) { this.errorOffset = errorOffset; }
        public virtual int getErrorOffset() => errorOffset;
    }
}
