// Stand-in for java.text's character iterators and attributed text (CharacterIterator, StringCharacterIterator, AttributedString).
namespace java.text
{
    public partial interface CharacterIterator : java.lang.Cloneable.__Interface
    {
        char first();
        char last();
        char current();
        char next();
        char previous();
        char setIndex(int position);
        int getBeginIndex();
        int getEndIndex();
        int getIndex();
        object clone();

        public static partial class __Fields { public const char DONE = '\uFFFF'; }
    }

    public partial interface AttributedCharacterIterator : CharacterIterator
    {
        int getRunStart();
        int getRunStart(AttributedCharacterIterator.Attribute attribute);
        int getRunLimit();
        int getRunLimit(AttributedCharacterIterator.Attribute attribute);
        object getAttribute(AttributedCharacterIterator.Attribute attribute);
        java.util.Map getAttributes();
        java.util.Set getAllAttributeKeys();

        public partial class Attribute : java.lang.Object, java.io.Serializable.__Interface
        {
            private readonly string name;
            protected Attribute(string name) { this.name = name; }
            protected virtual string getName() => name;
            public static readonly Attribute LANGUAGE = new Attribute("language"), READING = new Attribute("reading"), INPUT_METHOD_SEGMENT = new Attribute("input_method_segment");
            public sealed override bool equals(object o) => ReferenceEquals(this, o);
            public sealed override int hashCode() => base.hashCode();
            public override string toString() => GetType().FullName + "(" + name + ")";
        }
    }

    public sealed partial class StringCharacterIterator : java.lang.Object, CharacterIterator
    {
        private string text;
        private int begin, end, pos;
        public StringCharacterIterator(string text) : this(text, 0) { }
        public StringCharacterIterator(string text, int pos) : this(text, 0, text.Length, pos) { }
        public StringCharacterIterator(string text, int begin, int end, int pos)
        {
            this.text = text ?? throw new java.lang.NullPointerException();
            if (begin < 0 || begin > end || end > text.Length) throw new java.lang.IllegalArgumentException("Invalid substring range");
            if (pos < begin || pos > end) throw new java.lang.IllegalArgumentException("Invalid position");
            this.begin = begin; this.end = end; this.pos = pos;
        }
        public void setText(string text) { this.text = text ?? throw new java.lang.NullPointerException(); begin = 0; end = text.Length; pos = 0; }
        public char first() { pos = begin; return current(); }
        public char last() { pos = end > begin ? end - 1 : end; return current(); }
        public char setIndex(int p) { if (p < begin || p > end) throw new java.lang.IllegalArgumentException("Invalid index"); pos = p; return current(); }
        public char current() => pos >= begin && pos < end ? text[pos] : CharacterIterator.__Fields.DONE;
        public char next() { if (pos < end - 1) { pos++; return text[pos]; } pos = end; return CharacterIterator.__Fields.DONE; }
        public char previous() { if (pos > begin) { pos--; return text[pos]; } return CharacterIterator.__Fields.DONE; }
        public int getBeginIndex() => begin;
        public int getEndIndex() => end;
        public int getIndex() => pos;
        public override object clone() => MemberwiseClone();
        public override bool equals(object o) => o is StringCharacterIterator s && s.text == text && s.pos == pos && s.begin == begin && s.end == end;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(text) ^ pos ^ begin ^ end;
    }

    public partial class AttributedString : java.lang.Object
    {
        private readonly string text;
        private readonly global::System.Collections.Generic.List<(int start, int end, AttributedCharacterIterator.Attribute key, object value)> runs = new global::System.Collections.Generic.List<(int, int, AttributedCharacterIterator.Attribute, object)>();

        public AttributedString(string text) { this.text = text ?? throw new java.lang.NullPointerException(); }
        /// <summary>
        /// A null attributes map is accepted here and adds nothing, unlike Java, which throws
        /// NullPointerException.
        /// </summary>
        public AttributedString(string text, java.util.Map attributes) : this(text)
        {
            if (text.Length == 0 && attributes != null) { var it0 = attributes.keySet().iterator(); if (it0.hasNext()) throw new java.lang.IllegalArgumentException("Can't add attribute to 0-length text"); }
            if (attributes == null) return;
            for (var it = attributes.keySet().iterator(); it.hasNext();)
            {
                var k = (AttributedCharacterIterator.Attribute)it.next();
                runs.Add((0, text.Length, k, attributes.get(k)));
            }
        }
        public AttributedString(AttributedCharacterIterator text) : this(text, text.getBeginIndex(), text.getEndIndex()) { }
        public AttributedString(AttributedCharacterIterator it, int beginIndex, int endIndex)
        {
            var sb = new global::System.Text.StringBuilder();
            for (char c = it.setIndex(beginIndex); it.getIndex() < endIndex && c != CharacterIterator.__Fields.DONE; c = it.next()) sb.Append(c);
            text = sb.ToString();
            // Attributes are copied only when the source is an iterator made by this class; any
            // other AttributedCharacterIterator gives the text alone, unlike Java, which copies
            // every attribute the iterator reports.
            if (it is Iter src)
                foreach (var r in src.owner.runs)
                {
                    int s = global::System.Math.Max(r.start, beginIndex), e = global::System.Math.Min(r.end, endIndex);
                    if (s < e) runs.Add((s - beginIndex, e - beginIndex, r.key, r.value));
                }
        }

        public virtual void addAttribute(AttributedCharacterIterator.Attribute attribute, object value) => addAttribute(attribute, value, 0, text.Length);
        public virtual void addAttribute(AttributedCharacterIterator.Attribute attribute, object value, int beginIndex, int endIndex)
        {
            if (attribute == null) throw new java.lang.NullPointerException();
            if (beginIndex < 0 || endIndex > text.Length || beginIndex >= endIndex) throw new java.lang.IllegalArgumentException("Invalid substring range");
            runs.Add((beginIndex, endIndex, attribute, value));
        }
        /// <summary>
        /// An empty map returns at once without checking the range, so an invalid range throws
        /// nothing here, unlike Java, which rejects an invalid range first.
        /// </summary>
        public virtual void addAttributes(java.util.Map attributes, int beginIndex, int endIndex)
        {
            for (var it = attributes.keySet().iterator(); it.hasNext();)
            {
                var k = (AttributedCharacterIterator.Attribute)it.next();
                addAttribute(k, attributes.get(k), beginIndex, endIndex);
            }
        }
        public virtual AttributedCharacterIterator getIterator() => new Iter(this, 0, text.Length);
        /// <summary>
        /// The attribute array is ignored and the iterator sees every attribute, unlike Java, which
        /// limits it to the listed ones.
        /// </summary>
        public virtual AttributedCharacterIterator getIterator(AttributedCharacterIterator.Attribute[] attributes) => getIterator();
        /// <summary>
        /// Besides ignoring the attribute array, the range is not checked, unlike Java, which
        /// throws IllegalArgumentException for a range outside the text; here an index past the
        /// text fails only when a character is read.
        /// </summary>
        public virtual AttributedCharacterIterator getIterator(AttributedCharacterIterator.Attribute[] attributes, int beginIndex, int endIndex) => new Iter(this, beginIndex, endIndex);

        internal object valueAt(int index, AttributedCharacterIterator.Attribute key)
        {
            for (int i = runs.Count - 1; i >= 0; i--) if (runs[i].key.equals(key) && runs[i].start <= index && index < runs[i].end) return runs[i].value;
            return null;
        }

        private sealed class Iter : java.lang.Object, AttributedCharacterIterator
        {
            internal readonly AttributedString owner;
            private readonly int begin, end;
            private int pos;
            internal Iter(AttributedString owner, int begin, int end) { this.owner = owner; this.begin = begin; this.end = end; pos = begin; }
            public char first() { pos = begin; return current(); }
            public char last() { pos = end > begin ? end - 1 : end; return current(); }
            public char current() => pos >= begin && pos < end ? owner.text[pos] : CharacterIterator.__Fields.DONE;
            public char next() { if (pos < end - 1) { pos++; return owner.text[pos]; } pos = end; return CharacterIterator.__Fields.DONE; }
            public char previous() { if (pos > begin) { pos--; return owner.text[pos]; } return CharacterIterator.__Fields.DONE; }
            public char setIndex(int p) { if (p < begin || p > end) throw new java.lang.IllegalArgumentException("Invalid index"); pos = p; return current(); }
            public int getBeginIndex() => begin;
            public int getEndIndex() => end;
            public int getIndex() => pos;
            public override object clone() => MemberwiseClone();
            private bool same(int a, int b)
            {
                foreach (var r in owner.runs) if ((r.start <= a && a < r.end) != (r.start <= b && b < r.end)) return false;
                return true;
            }
            private bool same(int a, int b, AttributedCharacterIterator.Attribute k) => Equals(owner.valueAt(a, k), owner.valueAt(b, k));
            public int getRunStart() { int i = pos; while (i > begin && same(i - 1, pos)) i--; return i; }
            public int getRunStart(AttributedCharacterIterator.Attribute k) { int i = pos; while (i > begin && same(i - 1, pos, k)) i--; return i; }
            public int getRunLimit() { int i = pos; while (i < end && same(i, pos)) i++; return i; }
            public int getRunLimit(AttributedCharacterIterator.Attribute k) { int i = pos; while (i < end && same(i, pos, k)) i++; return i; }
            public object getAttribute(AttributedCharacterIterator.Attribute k) => pos < begin || pos >= end ? null : owner.valueAt(pos, k);
            public java.util.Map getAttributes()
            {
                var m = new java.util.HashMap();
                if (pos >= begin && pos < end) foreach (var r in owner.runs) if (r.start <= pos && pos < r.end) m.put(r.key, owner.valueAt(pos, r.key));
                return m;
            }
            public java.util.Set getAllAttributeKeys()
            {
                var s = new java.util.HashSet();
                foreach (var r in owner.runs) if (r.start < end && r.end > begin) s.add(r.key);
                return s;
            }
        }
    }
}
