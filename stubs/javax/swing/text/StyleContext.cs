// Stand-in for javax.swing.text.StyleContext: named styles, the attribute context documents use, and fonts from attributes.
using global::System.Collections.Generic;

namespace javax.swing.text
{
    public partial class StyleContext : java.lang.Object, java.io.Serializable.__Interface, AbstractDocument.AttributeContext
    {
        public const string DEFAULT_STYLE = "default";
        private static StyleContext defaultContext;
        private readonly Dictionary<string, Style> styles = new Dictionary<string, Style>();
        private readonly Dictionary<string, java.awt.Font> fontCache = new Dictionary<string, java.awt.Font>();

        public StyleContext() { addStyle(DEFAULT_STYLE, null); }

        public static StyleContext getDefaultStyleContext() => defaultContext ??= new StyleContext();

        public virtual Style addStyle(string nm, Style parent)
        {
            Style style = new NamedStyle(this, nm, parent);
            if (nm != null) lock (styles) styles[nm] = style;
            return style;
        }
        public virtual void removeStyle(string nm) { lock (styles) styles.Remove(nm); }
        public virtual Style getStyle(string nm) { lock (styles) return nm != null && styles.TryGetValue(nm, out Style s) ? s : null; }
        public virtual java.util.Enumeration getStyleNames() { lock (styles) return new javax.swing.ListEnumeration(new List<object>(styles.Keys)); }

        public virtual java.awt.Font getFont(AttributeSet attr)
        {
            int style = java.awt.Font.PLAIN;
            if (StyleConstants.isBold(attr)) style |= java.awt.Font.BOLD;
            if (StyleConstants.isItalic(attr)) style |= java.awt.Font.ITALIC;
            string family = StyleConstants.getFontFamily(attr);
            int size = StyleConstants.getFontSize(attr);
            if (StyleConstants.isSuperscript(attr) || StyleConstants.isSubscript(attr)) size -= 2;
            return getFont(family, style, size);
        }
        public virtual java.awt.Color getForeground(AttributeSet attr) => StyleConstants.getForeground(attr);
        public virtual java.awt.Color getBackground(AttributeSet attr) => StyleConstants.getBackground(attr);
        public virtual java.awt.Font getFont(string family, int style, int size)
        {
            string key = family + "/" + style + "/" + size;
            lock (fontCache)
            {
                if (!fontCache.TryGetValue(key, out java.awt.Font f)) fontCache[key] = f = new java.awt.Font(family, style, size);
                return f;
            }
        }
        public virtual java.awt.FontMetrics getFontMetrics(java.awt.Font f) => java.awt.Toolkit.getDefaultToolkit().getFontMetrics(f);

        /// <summary>
        /// Each call here and in the four methods below copies old into a new mutable
        /// SimpleAttributeSet. Swing's StyleContext returns immutable sets shared through a cache,
        /// so equal results can be the same object there and never are here.
        /// </summary>
        public virtual AttributeSet addAttribute(AttributeSet old, object name, object value)
        {
            var s = new SimpleAttributeSet(old);
            s.addAttribute(name, value);
            return s;
        }
        public virtual AttributeSet addAttributes(AttributeSet old, AttributeSet attr)
        {
            var s = new SimpleAttributeSet(old);
            s.addAttributes(attr);
            return s;
        }
        public virtual AttributeSet removeAttribute(AttributeSet old, object name)
        {
            var s = new SimpleAttributeSet(old);
            s.removeAttribute(name);
            return s;
        }
        public virtual AttributeSet removeAttributes(AttributeSet old, java.util.Enumeration names)
        {
            var s = new SimpleAttributeSet(old);
            s.removeAttributes(names);
            return s;
        }
        public virtual AttributeSet removeAttributes(AttributeSet old, AttributeSet attrs)
        {
            var s = new SimpleAttributeSet(old);
            s.removeAttributes(attrs);
            return s;
        }
        public virtual AttributeSet getEmptySet() => SimpleAttributeSet.EMPTY;
        /// <summary>
        /// The empty body matches the lack of a cache here. In Swing this call releases a shared
        /// set from the context's cache.
        /// </summary>
        public virtual void reclaim(AttributeSet a) { }

        private static Dictionary<object, string> keyToName;
        private static Dictionary<string, object> nameToKey;
        // The static attribute keys (StyleConstants) are written by name, so reading restores the same key objects.
        private static void EnsureKeyMaps()
        {
            if (keyToName != null) return;
            var k2n = new Dictionary<object, string>(ReferenceEqualityComparer.Instance);
            var n2k = new Dictionary<string, object>();
            foreach (var t in new[] { typeof(StyleConstants), typeof(StyleConstants.CharacterConstants), typeof(StyleConstants.FontConstants), typeof(StyleConstants.ColorConstants), typeof(StyleConstants.ParagraphConstants) })
                foreach (var f in t.GetFields(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Static))
                    if (f.FieldType == typeof(object) && f.GetValue(null) is object key && !k2n.ContainsKey(key))
                    {
                        // A key is named by its declaring type's full name plus the field name,
                        // and only one name is kept for a key shared by several fields, such as
                        // Family and FontFamily. Swing names a key by its class name and its
                        // toString, so the two schemes give different names.
                        string name = t.FullName + "." + f.Name;
                        k2n[key] = name;
                        n2k[name] = key;
                    }
            nameToKey = n2k;
            keyToName = k2n;
        }
        public static void registerStaticAttributeKey(object key)
        {
            EnsureKeyMaps();
            string name = key.GetType().FullName + "." + java.lang.Object.instancehelper_toString(key);
            keyToName[key] = name;
            nameToKey[name] = key;
        }
        /// <summary>
        /// Returns null for a key that was never mapped, while Swing builds the name from the key's
        /// class and toString for any key.
        /// </summary>
        public static object getStaticAttributeKey(object key) { EnsureKeyMaps(); return keyToName.TryGetValue(key, out string n) ? n : null; }
        public static object getStaticAttribute(object key) { EnsureKeyMaps(); return key is string n && nameToKey.TryGetValue(n, out object k) ? k : null; }
        public static void writeAttributeSet(java.io.ObjectOutputStream @out, AttributeSet a)
        {
            EnsureKeyMaps();
            int n = a.getAttributeCount();
            @out.writeInt(n);
            for (java.util.Enumeration keys = a.getAttributeNames(); keys.hasMoreElements();)
            {
                object key = keys.nextElement();
                @out.writeObject(keyToName.TryGetValue(key, out string kn) ? kn : key);
                object value = a.getAttribute(key);
                @out.writeObject(value != null && keyToName.TryGetValue(value, out string vn) ? vn : value);
            }
        }
        public static void readAttributeSet(java.io.ObjectInputStream @in, MutableAttributeSet a)
        {
            EnsureKeyMaps();
            int n = @in.readInt();
            for (int i = 0; i < n; i++)
            {
                object key = @in.readObject(), value = @in.readObject();
                if (key is string ks && nameToKey.TryGetValue(ks, out object sk)) key = sk;
                if (value is string vs && nameToKey.TryGetValue(vs, out object sv)) value = sv;
                a.addAttribute(key, value);
            }
        }

        public override string toString()
        {
            var sb = new global::System.Text.StringBuilder();
            lock (styles) foreach (var s in styles.Values) sb.Append(s).Append('\n');
            return sb.ToString();
        }

        public partial class NamedStyle : java.lang.Object, Style, java.io.Serializable.__Interface
        {
            protected javax.swing.@event.EventListenerList listenerList = new javax.swing.@event.EventListenerList();
            protected javax.swing.@event.ChangeEvent changeEvent;
            private readonly List<javax.swing.@event.ChangeListener> changeListeners = new List<javax.swing.@event.ChangeListener>();
            private readonly SimpleAttributeSet attributes = new SimpleAttributeSet();

            public NamedStyle(StyleContext context, string name, Style parent) : this(name, parent) { }
            public NamedStyle(string name, Style parent)
            {
                if (name != null) setName(name);
                if (parent != null) setResolveParent(parent);
            }
            public NamedStyle(Style parent) : this(null, parent) { }
            public NamedStyle() { }

            public override string toString() => "NamedStyle:" + getName() + " " + attributes;
            public virtual string getName() => isDefined(StyleConstants.NameAttribute) ? java.lang.Object.instancehelper_toString(getAttribute(StyleConstants.NameAttribute)) : null;
            public virtual void setName(string name) { if (name != null) addAttribute(StyleConstants.NameAttribute, name); }
            public virtual void addChangeListener(javax.swing.@event.ChangeListener l) { if (l != null) changeListeners.Add(l); }
            public virtual void removeChangeListener(javax.swing.@event.ChangeListener l) => changeListeners.Remove(l);
            public virtual javax.swing.@event.ChangeListener[] getChangeListeners() => changeListeners.ToArray();
            protected virtual void fireStateChanged()
            {
                // Listeners are told in the order they were added. Swing notifies the most
                // recently added listener first, as DefaultCaret below does.
                foreach (var l in changeListeners.ToArray()) { changeEvent ??= new javax.swing.@event.ChangeEvent(this); l.stateChanged(changeEvent); }
            }
            public virtual int getAttributeCount() => attributes.getAttributeCount();
            public virtual bool isDefined(object attrName) => attributes.isDefined(attrName);
            public virtual bool isEqual(AttributeSet attr) => attributes.isEqual(attr);
            public virtual AttributeSet copyAttributes() => new NamedStyle(null, null) { }.CopyFrom(this);
            private NamedStyle CopyFrom(NamedStyle o) { attributes.addAttributes(o.attributes); return this; }
            public virtual object getAttribute(object attrName) => attributes.getAttribute(attrName);
            public virtual java.util.Enumeration getAttributeNames() => attributes.getAttributeNames();
            public virtual bool containsAttribute(object name, object value) => attributes.containsAttribute(name, value);
            public virtual bool containsAttributes(AttributeSet attrs) => attributes.containsAttributes(attrs);
            public virtual AttributeSet getResolveParent() => attributes.getResolveParent();
            public virtual void addAttribute(object name, object value) { attributes.addAttribute(name, value); fireStateChanged(); }
            public virtual void addAttributes(AttributeSet attr) { attributes.addAttributes(attr); fireStateChanged(); }
            public virtual void removeAttribute(object name) { attributes.removeAttribute(name); fireStateChanged(); }
            public virtual void removeAttributes(java.util.Enumeration names) { attributes.removeAttributes(names); fireStateChanged(); }
            public virtual void removeAttributes(AttributeSet attrs) { if (attrs == this) attrs = attributes; attributes.removeAttributes(attrs); fireStateChanged(); }
            public virtual void setResolveParent(AttributeSet parent)
            {
                if (parent != null) addAttribute(StyleConstants.ResolveAttribute, parent); else removeAttribute(StyleConstants.ResolveAttribute);
            }
        }
    }
}
