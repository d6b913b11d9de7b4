// Stand-in for java.util Dictionary, Hashtable and Properties (Java's .properties format for load/store).
using java.util.function;
using Sys = global::System;
using SText = global::System.Text;

namespace java.util
{
    public abstract partial class Dictionary : java.lang.Object
    {
        public Dictionary() { }
        public abstract int size();
        public abstract bool isEmpty();
        public abstract Enumeration keys();
        public abstract Enumeration elements();
        public abstract object get(object key);
        public abstract object put(object key, object value);
        public abstract object remove(object key);
    }

    public partial class Hashtable : Dictionary, Map, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        sealed class Table : HashMap
        {
            internal Table(int cap) : base(cap) { }
            internal override void CheckKey(object k) { if (k == null) throw new java.lang.NullPointerException(); }
            internal override void CheckValue(object v) { if (v == null) throw new java.lang.NullPointerException(); }
        }
        Table t;
        public Hashtable() : this(11) { }
        protected Hashtable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this() { }
        public Hashtable(int initialCapacity) { t = new Table(initialCapacity); }
        /// <summary>
        /// The load factor is ignored here. Java's Hashtable throws IllegalArgumentException when
        /// the load factor is zero, negative or NaN.
        /// </summary>
        public Hashtable(int initialCapacity, float loadFactor) : this(initialCapacity) { }
        public Hashtable(Map m) : this(Sys.Math.Max(11, 2 * m.size())) { putAll(m); }

        public override int size() { lock (this) return t.size(); }
        public override bool isEmpty() { lock (this) return t.isEmpty(); }
        public override Enumeration keys() { lock (this) return new Collections.IterEnumeration(t.keySet().iterator()); }
        public override Enumeration elements() { lock (this) return new Collections.IterEnumeration(t.values().iterator()); }
        public virtual bool contains(object value) { if (value == null) throw new java.lang.NullPointerException(); lock (this) return t.containsValue(value); }
        public virtual bool containsValue(object value) => contains(value);
        public virtual bool containsKey(object key) { if (key == null) throw new java.lang.NullPointerException(); lock (this) return t.containsKey(key); }
        public override object get(object key) { if (key == null) throw new java.lang.NullPointerException(); lock (this) return t.get(key); }
        public override object put(object key, object value) { lock (this) return t.put(key, value); }
        public override object remove(object key) { if (key == null) throw new java.lang.NullPointerException(); lock (this) return t.remove(key); }
        public virtual void putAll(Map m)
        {
            for (Iterator it = m.entrySet().iterator(); it.hasNext();) { var e = (Map.Entry)it.next(); put(e.getKey(), e.getValue()); }
        }
        public virtual void clear() { lock (this) t.clear(); }
        /// <summary>
        /// This does nothing in this stub. Java's Hashtable grows its bucket array here and
        /// redistributes every entry.
        /// </summary>
        protected virtual void rehash() { }
        public virtual Set keySet() => Collections.synchronizedSet(t.keySet());
        public virtual Collection values() => Collections.synchronizedCollection(t.values());
        public virtual Set entrySet() => Collections.synchronizedSet(t.entrySet());
        public virtual object getOrDefault(object key, object defaultValue) { object v = get(key); return v ?? defaultValue; }
        public virtual void forEach(BiConsumer action) { lock (this) t.forEach(action); }
        public virtual void replaceAll(BiFunction function) { lock (this) t.replaceAll(function); }
        public virtual object putIfAbsent(object key, object value) { if (value == null) throw new java.lang.NullPointerException(); lock (this) return Map.__DefaultMethods.putIfAbsent(this, key, value); }
        /// <summary>
        /// With a non-null key and a null value this just returns false. Java's
        /// Hashtable.remove(key, value) throws NullPointerException for a null value before looking
        /// anything up.
        /// </summary>
        public virtual bool remove(object key, object value) { lock (this) return Map.__DefaultMethods.remove(this, key, value); }
        public virtual bool replace(object key, object oldValue, object newValue) { lock (this) return Map.__DefaultMethods.replace(this, key, oldValue, newValue); }
        public virtual object replace(object key, object value) { lock (this) return Map.__DefaultMethods.replace(this, key, value); }
        public virtual object computeIfAbsent(object key, Function f) { lock (this) return Map.__DefaultMethods.computeIfAbsent(this, key, f); }
        public virtual object computeIfPresent(object key, BiFunction f) { lock (this) return Map.__DefaultMethods.computeIfPresent(this, key, f); }
        public virtual object compute(object key, BiFunction f) { lock (this) return Map.__DefaultMethods.compute(this, key, f); }
        public virtual object merge(object key, object value, BiFunction f) { lock (this) return Map.__DefaultMethods.merge(this, key, value, f); }
        public override object clone() { lock (this) { var c = (Hashtable)MemberwiseClone(); c.t = (Table)t.clone(); return c; } }
        public override bool equals(object o) { lock (this) return ReferenceEquals(o, this) || t.equals(o); }
        public override int hashCode() { lock (this) return t.hashCode(); }
        public override string toString() { lock (this) return t.toString(); }
    }

    public partial class Properties : Hashtable
    {
        protected Properties defaults;
        public Properties() { }
        protected Properties(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public Properties(Properties defaults) { this.defaults = defaults; }
        public Properties(int initialCapacity) : base(initialCapacity) { }

        public virtual object setProperty(string key, string value) => put(key, value);
        public virtual string getProperty(string key)
        {
            object v = get(key);
            string s = v as string;
            return s == null && defaults != null ? defaults.getProperty(key) : s;
        }
        public virtual string getProperty(string key, string defaultValue) => getProperty(key) ?? defaultValue;
        /// <summary>
        /// Keys that are not strings are returned here too. Java's propertyNames throws
        /// ClassCastException when any key in the table or its defaults is not a string.
        /// </summary>
        public virtual Enumeration propertyNames()
        {
            var h = new Hashtable();
            Collect(h, false);
            return h.keys();
        }
        public virtual Set stringPropertyNames()
        {
            var h = new Hashtable();
            Collect(h, true);
            return Collections.unmodifiableSet(new LinkedHashSet(h.keySet()));
        }
        void Collect(Hashtable h, bool stringsOnly)
        {
            defaults?.Collect(h, stringsOnly);
            for (Iterator it = entrySet().iterator(); it.hasNext();)
            {
                var e = (Map.Entry)it.next();
                if (!stringsOnly || (e.getKey() is string && e.getValue() is string)) h.put(e.getKey(), e.getValue());
            }
        }

        public virtual void load(java.io.Reader reader)
        {
            var sb = new SText.StringBuilder();
            char[] buf = new char[4096];
            int n;
            while ((n = reader.read(buf, 0, buf.Length)) > 0) sb.Append(buf, 0, n);
            Parse(sb.ToString());
        }
        public virtual void load(java.io.InputStream inStream)
        {
            var ms = new Sys.IO.MemoryStream();
            byte[] buf = new byte[4096];
            int n;
            while ((n = inStream.read(buf, 0, buf.Length)) > 0) ms.Write(buf, 0, n);
            Parse(SText.Encoding.Latin1.GetString(ms.ToArray()));
        }

        void Parse(string text)
        {
            string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            for (int idx = 0; idx < lines.Length; idx++)
            {
                string raw = lines[idx].TrimStart(' ', '\t', '\f');
                if (raw.Length == 0 || raw[0] == '#' || raw[0] == '!') continue;
                var line = new SText.StringBuilder(raw);
                while (true)
                {
                    int bs = 0;
                    for (int k = line.Length - 1; k >= 0 && line[k] == '\\'; k--) bs++;
                    if (bs % 2 == 0) break;
                    line.Length--;
                    if (++idx >= lines.Length) break;
                    line.Append(lines[idx].TrimStart(' ', '\t', '\f'));
                }
                string l = line.ToString();
                int p = 0; bool esc = false;
                while (p < l.Length)
                {
                    char c = l[p];
                    if (esc) esc = false;
                    else if (c == '\\') esc = true;
                    else if (c == '=' || c == ':' || c == ' ' || c == '\t' || c == '\f') break;
                    p++;
                }
                string key = l.Substring(0, p);
                int v = p;
                while (v < l.Length && (l[v] == ' ' || l[v] == '\t' || l[v] == '\f')) v++;
                if (v < l.Length && (l[v] == '=' || l[v] == ':')) v++;
                while (v < l.Length && (l[v] == ' ' || l[v] == '\t' || l[v] == '\f')) v++;
                put(Unescape(key), Unescape(l.Substring(v)));
            }
        }

        static string Unescape(string s)
        {
            if (s.IndexOf('\\') < 0) return s;
            var sb = new SText.StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c != '\\' || i + 1 >= s.Length) { sb.Append(c); continue; }
                c = s[++i];
                switch (c)
                {
                    case 't': sb.Append('\t'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (i + 4 >= s.Length) throw new java.lang.IllegalArgumentException("Malformed \\uxxxx encoding.");
                        int v = 0;
                        for (int k = 1; k <= 4; k++)
                        {
                            int d = Sys.Uri.IsHexDigit(s[i + k]) ? Sys.Convert.ToInt32(s[i + k].ToString(), 16) : throw new java.lang.IllegalArgumentException("Malformed \\uxxxx encoding.");
                            v = v * 16 + d;
                        }
                        sb.Append((char)v); i += 4; break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        static string Escape(string s, bool isKey, bool asciiOnly)
        {
            var sb = new SText.StringBuilder(s.Length * 2);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                switch (c)
                {
                    case ' ': sb.Append(i == 0 || isKey ? "\\ " : " "); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\f': sb.Append("\\f"); break;
                    case '=': case ':': case '#': case '!': case '\\': sb.Append('\\').Append(c); break;
                    default:
                        if ((c < 0x20 || c > 0x7e) && asciiOnly) sb.Append("\\u").Append(((int)c).ToString("X4"));
                        else sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        string Store(string comments, bool asciiOnly)
        {
            var sb = new SText.StringBuilder();
            // Every written line ends in a bare line feed here. Java's store ends each line with
            // the platform line separator.
            string nl = "\n";
            if (comments != null)
            {
                sb.Append('#');
                foreach (char c in comments.Replace("\r\n", "\n").Replace('\r', '\n'))
                {
                    // After each newline in the comments a '#' is always written. Java writes it
                    // only when the next comment character is not already '#' or '!'.
                    if (c == '\n') sb.Append(nl).Append('#');
                    else if (c > 0xff && asciiOnly) sb.Append("\\u").Append(((int)c).ToString("X4"));
                    else sb.Append(c);
                }
                sb.Append(nl);
            }
            sb.Append('#').Append(new Date().toString()).Append(nl);
            lock (this)
            {
                for (Iterator it = entrySet().iterator(); it.hasNext();)
                {
                    var e = (Map.Entry)it.next();
                    // A key or value that is not a string fails this cast with .NET's
                    // InvalidCastException. Java's store throws ClassCastException in that case.
                    sb.Append(Escape((string)e.getKey(), true, asciiOnly)).Append('=').Append(Escape((string)e.getValue(), false, asciiOnly)).Append(nl);
                }
            }
            return sb.ToString();
        }
        public virtual void store(java.io.Writer writer, string comments)
        {
            writer.write(Store(comments, false));
            writer.flush();
        }
        public virtual void store(java.io.OutputStream @out, string comments)
        {
            @out.write(SText.Encoding.Latin1.GetBytes(Store(comments, true)));
            @out.flush();
        }
        public virtual void save(java.io.OutputStream @out, string comments) => store(@out, comments);

        // Java's properties XML document.
        public virtual void storeToXML(java.io.OutputStream os, string comment) => storeToXML(os, comment, "UTF-8");
        public virtual void storeToXML(java.io.OutputStream os, string comment, string encoding)
        {
            var sb = new SText.StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"").Append(encoding).Append("\" standalone=\"no\"?>\n");
            sb.Append("<!DOCTYPE properties SYSTEM \"http://java.sun.com/dtd/properties.dtd\">\n<properties>\n");
            if (comment != null) sb.Append("<comment>").Append(Sys.Security.SecurityElement.Escape(comment)).Append("</comment>\n");
            lock (this)
                for (Iterator it = entrySet().iterator(); it.hasNext();)
                {
                    var e = (Map.Entry)it.next();
                    if (e.getKey() is string k && e.getValue() is string v)
                        sb.Append("<entry key=\"").Append(Sys.Security.SecurityElement.Escape(k)).Append("\">").Append(Sys.Security.SecurityElement.Escape(v)).Append("</entry>\n");
                }
            sb.Append("</properties>\n");
            byte[] b = java.lang.String.instancehelper_getBytes(sb.ToString(), encoding);
            os.write(b, 0, b.Length);
            os.flush();
        }
        public virtual void loadFromXML(java.io.InputStream @in)
        {
            var ms = new Sys.IO.MemoryStream();
            byte[] buf = new byte[4096]; int n;
            while ((n = @in.read(buf, 0, buf.Length)) > 0) ms.Write(buf, 0, n);
            ms.Position = 0;
            var doc = new Sys.Xml.XmlDocument { XmlResolver = null };
            try { doc.Load(Sys.Xml.XmlReader.Create(ms, new Sys.Xml.XmlReaderSettings { DtdProcessing = Sys.Xml.DtdProcessing.Ignore })); }
            catch (Sys.Xml.XmlException e) { throw new InvalidPropertiesFormatException(e); }
            if (doc.DocumentElement == null || doc.DocumentElement.Name != "properties") throw new InvalidPropertiesFormatException("not a properties document");
            foreach (Sys.Xml.XmlNode node in doc.DocumentElement.ChildNodes)
                if (node is Sys.Xml.XmlElement el && el.Name == "entry") put(el.GetAttribute("key"), el.InnerText);
            @in.close();
        }
    }
}
