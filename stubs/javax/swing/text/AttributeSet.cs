// Stand-in for javax.swing.text.AttributeSet, MutableAttributeSet, Style and SimpleAttributeSet: real attribute maps with resolve parents.
using global::System.Collections.Generic;

namespace javax.swing.text
{
    public partial interface AttributeSet
    {
        int getAttributeCount();
        bool isDefined(object attrName);
        bool isEqual(AttributeSet attr);
        AttributeSet copyAttributes();
        object getAttribute(object key);
        java.util.Enumeration getAttributeNames();
        bool containsAttribute(object name, object value);
        bool containsAttributes(AttributeSet attributes);
        AttributeSet getResolveParent();

        public partial interface FontAttribute { }
        public partial interface ColorAttribute { }
        public partial interface CharacterAttribute { }
        public partial interface ParagraphAttribute { }

        public static class __Fields
        {
            public static readonly object NameAttribute = StyleConstants.NameAttribute;
            public static readonly object ResolveAttribute = StyleConstants.ResolveAttribute;
        }
    }

    public partial interface MutableAttributeSet : AttributeSet
    {
        void addAttribute(object name, object value);
        void addAttributes(AttributeSet attributes);
        void removeAttribute(object name);
        void removeAttributes(java.util.Enumeration names);
        void removeAttributes(AttributeSet attributes);
        void setResolveParent(AttributeSet parent);
    }

    public partial interface Style : MutableAttributeSet
    {
        string getName();
        void addChangeListener(javax.swing.@event.ChangeListener l);
        void removeChangeListener(javax.swing.@event.ChangeListener l);
    }

    // Shared logic of the attribute-set stand-ins over an insertion-ordered map.
    internal static class AttributeSupport
    {
        public static bool ContainsAll(AttributeSet self, AttributeSet attrs)
        {
            if (attrs == null) return true;
            for (java.util.Enumeration e = attrs.getAttributeNames(); e.hasMoreElements();)
            {
                object n = e.nextElement();
                if (!self.containsAttribute(n, attrs.getAttribute(n))) return false;
            }
            return true;
        }

        public static bool IsEqual(AttributeSet a, AttributeSet b) =>
            b != null && a.getAttributeCount() == b.getAttributeCount() && ContainsAll(a, b);

        public static string ToText(AttributeSet a)
        {
            var sb = new global::System.Text.StringBuilder();
            for (java.util.Enumeration e = a.getAttributeNames(); e.hasMoreElements();)
            {
                object k = e.nextElement();
                object v = a.getAttribute(k);
                sb.Append(k).Append('=');
                sb.Append(v is AttributeSet ? "**AttributeSet** " : java.lang.String.valueOf(v) + " ");
            }
            return sb.ToString();
        }
    }

    public partial class SimpleAttributeSet : java.lang.Object, MutableAttributeSet, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface
    {
        public static readonly AttributeSet EMPTY = new EmptyAttributeSet();
        private List<object> keys = new List<object>();
        private Dictionary<object, object> map = new Dictionary<object, object>(javax.swing.JavaEquality.Instance);

        public SimpleAttributeSet() { }
        public SimpleAttributeSet(AttributeSet source) { addAttributes(source); }

        public virtual bool isEmpty() => keys.Count == 0;
        public virtual int getAttributeCount() => keys.Count;
        public virtual bool isDefined(object attrName) => attrName != null && map.ContainsKey(attrName);
        public virtual bool isEqual(AttributeSet attr) => AttributeSupport.IsEqual(this, attr);
        public virtual AttributeSet copyAttributes() => (AttributeSet)clone();
        public virtual java.util.Enumeration getAttributeNames() => new javax.swing.ListEnumeration(keys);
        /// <summary>
        /// A name that is present but mapped to null returns null here without asking the resolve
        /// parent, whereas Swing's SimpleAttributeSet treats a null value as absent and goes on to
        /// the parent.
        /// </summary>
        public virtual object getAttribute(object name)
        {
            if (name != null && map.TryGetValue(name, out object v)) return v;
            AttributeSet parent = getResolveParent();
            return parent != null ? parent.getAttribute(name) : null;
        }
        public virtual bool containsAttribute(object name, object value) => java.lang.Object.Equals(value, getAttribute(name)) || (value != null && value.Equals(getAttribute(name)));
        public virtual bool containsAttributes(AttributeSet attributes) => AttributeSupport.ContainsAll(this, attributes);
        public virtual void addAttribute(object name, object value)
        {
            if (!map.ContainsKey(name)) keys.Add(name);
            map[name] = value;
        }
        public virtual void addAttributes(AttributeSet attributes)
        {
            if (attributes == null) return;
            for (java.util.Enumeration e = attributes.getAttributeNames(); e.hasMoreElements();)
            {
                object n = e.nextElement();
                addAttribute(n, attributes.getAttribute(n));
            }
        }
        public virtual void removeAttribute(object name)
        {
            if (name != null && map.Remove(name)) keys.RemoveAll(k => javax.swing.JavaEquality.Instance.Equals(k, name));
        }
        public virtual void removeAttributes(java.util.Enumeration names)
        {
            while (names.hasMoreElements()) removeAttribute(names.nextElement());
        }
        public virtual void removeAttributes(AttributeSet attributes)
        {
            if (attributes == this) { keys.Clear(); map.Clear(); return; }
            for (java.util.Enumeration e = attributes.getAttributeNames(); e.hasMoreElements();)
            {
                object n = e.nextElement();
                if (java.lang.Object.Equals(attributes.getAttribute(n), getAttribute(n))) removeAttribute(n);
            }
        }
        public virtual AttributeSet getResolveParent() => map.TryGetValue(StyleConstants.ResolveAttribute, out object p) ? p as AttributeSet : null;
        public virtual void setResolveParent(AttributeSet parent) => addAttribute(StyleConstants.ResolveAttribute, parent);
        public override object clone()
        {
            var c = (SimpleAttributeSet)MemberwiseClone();
            c.keys = new List<object>(keys);
            c.map = new Dictionary<object, object>(map, javax.swing.JavaEquality.Instance);
            return c;
        }
        /// <summary>
        /// Entry hashes are combined with XOR, while the Java map hash behind Swing's
        /// SimpleAttributeSet adds them, so the numbers differ from Swing's. Two sets holding equal
        /// entries still hash alike.
        /// </summary>
        public override int hashCode() { int h = 0; foreach (var kv in map) h ^= java.lang.Object.instancehelper_hashCode(kv.Key) ^ (kv.Value == null ? 0 : java.lang.Object.instancehelper_hashCode(kv.Value)); return h; }
        public override bool equals(object obj) => obj is AttributeSet a && isEqual(a);
        public override string toString() => AttributeSupport.ToText(this);

        private sealed class EmptyAttributeSet : java.lang.Object, AttributeSet, java.io.Serializable.__Interface
        {
            public int getAttributeCount() => 0;
            public bool isDefined(object attrName) => false;
            public bool isEqual(AttributeSet attr) => attr.getAttributeCount() == 0;
            public AttributeSet copyAttributes() => this;
            public object getAttribute(object key) => null;
            public java.util.Enumeration getAttributeNames() => new javax.swing.ListEnumeration(new object[0]);
            public bool containsAttribute(object name, object value) => false;
            public bool containsAttributes(AttributeSet attributes) => attributes.getAttributeCount() == 0;
            public AttributeSet getResolveParent() => null;
            public override bool equals(object obj) => obj is AttributeSet a && a.getAttributeCount() == 0;
            public override int hashCode() => 0;
        }
    }
}
