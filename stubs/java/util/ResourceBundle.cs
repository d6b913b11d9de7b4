// Stand-in for java.util ResourceBundle, ListResourceBundle, PropertyResourceBundle: bundles are classes found by name or
// .properties files found as embedded resources named by their Java path in the loaded assemblies.
using Sys = global::System;
using SCG = global::System.Collections.Generic;
using System.Linq;

namespace java.util
{
    public abstract partial class ResourceBundle : java.lang.Object
    {
        protected ResourceBundle parent;
        internal Locale locale_;
        static readonly SCG.Dictionary<string, ResourceBundle> cache = new SCG.Dictionary<string, ResourceBundle>();
        static readonly object NotFound = new object();

        public ResourceBundle() { }
        protected internal abstract object handleGetObject(string key);
        public abstract Enumeration getKeys();
        protected internal virtual void setParent(ResourceBundle parent) => this.parent = parent;
        public virtual Locale getLocale() => locale_;
        /// <summary>
        /// This stub always returns null, while in Java a bundle obtained through getBundle reports
        /// the base name it was loaded under.
        /// </summary>
        public virtual string getBaseBundleName() => null;

        public object getObject(string key)
        {
            if (key == null) throw new java.lang.NullPointerException();
            for (ResourceBundle b = this; b != null; b = b.parent)
            {
                object o = b.handleGetObject(key);
                if (o != null) return o;
            }
            throw new MissingResourceException("Can't find resource for bundle " + getClass().getName() + ", key " + key, getClass().getName(), key);
        }
        public string getString(string key) => (string)getObject(key);
        public string[] getStringArray(string key) => (string[])getObject(key);
        public virtual bool containsKey(string key)
        {
            if (key == null) throw new java.lang.NullPointerException();
            for (ResourceBundle b = this; b != null; b = b.parent)
                if (b.handleKeySet().contains(key)) return true;
            return false;
        }
        protected internal virtual Set handleKeySet()
        {
            var s = new HashSet();
            for (Enumeration e = getKeys(); e.hasMoreElements();)
            {
                string k = (string)e.nextElement();
                if (handleGetObject(k) != null) s.add(k);
            }
            return s;
        }
        public virtual Set keySet()
        {
            var s = new HashSet();
            for (ResourceBundle b = this; b != null; b = b.parent) s.addAll(b.handleKeySet());
            return s;
        }

        public static ResourceBundle getBundle(string baseName) => getBundle(baseName, Locale.getDefault(), null, Control.Default);
        public static ResourceBundle getBundle(string baseName, ikvm.@internal.CallerID caller) => getBundle(baseName);
        public static ResourceBundle getBundle(string baseName, Locale locale) => getBundle(baseName, locale, null, Control.Default);
        public static ResourceBundle getBundle(string baseName, Locale locale, ikvm.@internal.CallerID caller) => getBundle(baseName, locale);
        public static ResourceBundle getBundle(string baseName, Control control) => getBundle(baseName, Locale.getDefault(), null, control);
        public static ResourceBundle getBundle(string baseName, Locale locale, Control control) => getBundle(baseName, locale, null, control);
        public static ResourceBundle getBundle(string baseName, Locale locale, java.lang.ClassLoader loader) => getBundle(baseName, locale, loader, Control.Default);
        public static ResourceBundle getBundle(string baseName, Locale targetLocale, java.lang.ClassLoader loader, Control control)
        {
            if (baseName == null || targetLocale == null || control == null) throw new java.lang.NullPointerException();
            for (Locale loc = targetLocale; loc != null;)
            {
                ResourceBundle found = Chain(baseName, loc, loader, control, out bool hasBase);
                if (found != null && (!found.locale_.equals(Locale.ROOT) || loc.equals(Locale.ROOT) || hasBase && Fallback(control, baseName, loc) == null))
                    return found;
                Locale next = Fallback(control, baseName, loc);
                if (next == null || next.equals(loc))
                {
                    if (found != null) return found;
                    break;
                }
                if (found != null && found.locale_.equals(Locale.ROOT) && next != null)
                {
                    var other = Chain(baseName, next, loader, control, out _);
                    return other != null && !other.locale_.equals(Locale.ROOT) ? other : found;
                }
                loc = next;
            }
            throw new MissingResourceException("Can't find bundle for base name " + baseName + ", locale " + targetLocale, baseName + "_" + targetLocale, "");
        }
        static Locale Fallback(Control c, string baseName, Locale l) => c.getFallbackLocale(baseName, l);

        // Loads the candidate bundles of one locale and links them parent-wards.
        static ResourceBundle Chain(string baseName, Locale loc, java.lang.ClassLoader loader, Control control, out bool hasBase)
        {
            List cands = control.getCandidateLocales(baseName, loc);
            ResourceBundle child = null, top = null;
            hasBase = false;
            for (int i = 0; i < cands.size(); i++)
            {
                var cl = (Locale)cands.get(i);
                ResourceBundle b = Load(baseName, cl, loader, control);
                if (b == null) continue;
                if (cl.equals(Locale.ROOT)) hasBase = true;
                if (top == null) top = b;
                if (child != null && child.parent == null) child.setParent(b);
                child = b;
            }
            return top;
        }

        static ResourceBundle Load(string baseName, Locale loc, java.lang.ClassLoader loader, Control control)
        {
            // The cache key holds the base name, locale and Control class name but not the class
            // loader. So, unlike Java's cache, a bundle loaded for one loader is handed out for
            // any other loader with the same base name and locale.
            string key = baseName + "|" + loc + "|" + control.GetType().FullName;
            lock (cache)
            {
                if (cache.TryGetValue(key, out var hit)) return hit;
            }
            ResourceBundle b = null;
            foreach (string fmt in JU.Seq(control.getFormats(baseName).iterator()).Cast<string>())
            {
                try { b = control.newBundle(baseName, loc, fmt, loader, false); } catch (Sys.Exception) { b = null; }
                if (b != null) break;
            }
            if (b != null) b.locale_ = loc;
            // Every result is cached whatever the Control's getTimeToLive returns, and needsReload
            // is never asked. A Control returning TTL_DONT_CACHE still gets cached bundles here,
            // unlike Java.
            lock (cache) cache[key] = b;
            // the cached bundle object is shared: copy parents freshly per chain
            return b == null ? null : b.parent == null ? b : b;
        }

        public static void clearCache() { lock (cache) cache.Clear(); }
        /// <summary>
        /// Clears every entry, not only those of the given loader as Java does.
        /// </summary>
        public static void clearCache(java.lang.ClassLoader loader) => clearCache();

        internal static java.io.InputStream FindResource(string path)
        {
            path = path.TrimStart('/');
            foreach (var asm in Sys.AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic) continue;
                Sys.IO.Stream s = null;
                try { s = asm.GetManifestResourceStream(path); } catch (Sys.Exception) { }
                if (s != null) return new StreamIn(s);
            }
            string file = Sys.IO.Path.Combine(Sys.AppContext.BaseDirectory, path);
            return Sys.IO.File.Exists(file) ? new StreamIn(Sys.IO.File.OpenRead(file)) : null;
        }
        sealed class StreamIn : java.io.InputStream
        {
            readonly Sys.IO.Stream s;
            internal StreamIn(Sys.IO.Stream s) => this.s = s;
            public override int read() => s.ReadByte();
            public override int read(byte[] b, int off, int len) { if (len == 0) return 0; int n = s.Read(b, off, len); return n <= 0 ? -1 : n; }
            public override void close() => s.Dispose();
        }

        public partial class Control : java.lang.Object
        {
            internal static readonly Control Default = new Control();
            public static readonly List FORMAT_DEFAULT = Collections.unmodifiableList(Arrays.asList("java.class", "java.properties"));
            public static readonly List FORMAT_CLASS = Collections.unmodifiableList(Arrays.asList("java.class"));
            public static readonly List FORMAT_PROPERTIES = Collections.unmodifiableList(Arrays.asList("java.properties"));
            public const long TTL_DONT_CACHE = -1, TTL_NO_EXPIRATION_CONTROL = -2;
            protected Control() { }
            /// <summary>
            /// Both factories accept any list here. Java throws IllegalArgumentException unless the
            /// list equals one of the three FORMAT constants, and NullPointerException for null.
            /// </summary>
            public static Control getControl(List formats) => new FormatControl(formats, false);
            public static Control getNoFallbackControl(List formats) => new FormatControl(formats, true);
            sealed class FormatControl : Control
            {
                readonly List formats; readonly bool noFallback;
                internal FormatControl(List f, bool nf) { formats = f; noFallback = nf; }
                public override List getFormats(string baseName) => formats;
                public override Locale getFallbackLocale(string baseName, Locale locale) => noFallback ? null : base.getFallbackLocale(baseName, locale);
            }
            public virtual List getFormats(string baseName) => FORMAT_DEFAULT;
            public virtual List getCandidateLocales(string baseName, Locale locale)
            {
                var l = new ArrayList();
                string lang = locale.getLanguage(), country = locale.getCountry(), variant = locale.getVariant();
                // Only language, country and variant are used. Java's default candidate list also
                // includes script-qualified locales and has special cases for Norwegian and
                // Chinese.
                if (variant.Length > 0) l.add(new Locale(lang, country, variant));
                if (country.Length > 0) l.add(new Locale(lang, country));
                if (lang.Length > 0) l.add(new Locale(lang));
                l.add(Locale.ROOT);
                return l;
            }
            public virtual Locale getFallbackLocale(string baseName, Locale locale)
            {
                var d = Locale.getDefault();
                return locale.equals(d) ? null : d;
            }
            public virtual string toBundleName(string baseName, Locale locale)
            {
                if (locale.equals(Locale.ROOT)) return baseName;
                string s = locale.toString();
                return s.Length == 0 ? baseName : baseName + "_" + s;
            }
            public string toResourceName(string bundleName, string suffix) => bundleName.Replace('.', '/') + "." + suffix;
            public virtual ResourceBundle newBundle(string baseName, Locale locale, string format, java.lang.ClassLoader loader, bool reload)
            {
                string bundleName = toBundleName(baseName, locale);
                if (format == "java.class")
                {
                    java.lang.Class c;
                    try { c = java.lang.Class.forName(bundleName, false, loader); } catch (Sys.Exception) { return null; }
                    // A class that is not a ResourceBundle gives null here, where Java throws
                    // ClassCastException.
                    if (c == null || !typeof(ResourceBundle).IsAssignableFrom(c.getType()) || c.getType().IsAbstract) return null;
                    return (ResourceBundle)Sys.Activator.CreateInstance(c.getType(), true);
                }
                if (format == "java.properties")
                {
                    // The properties file is looked up among loaded assemblies and in the
                    // application directory, and the loader argument is ignored, unlike Java,
                    // which asks the class loader.
                    var s = FindResource(toResourceName(bundleName, "properties"));
                    if (s == null) return null;
                    try { return new PropertyResourceBundle(s); } finally { s.close(); }
                }
                throw new java.lang.IllegalArgumentException("unknown format: " + format);
            }
            public virtual long getTimeToLive(string baseName, Locale locale) => TTL_NO_EXPIRATION_CONTROL;
            public virtual bool needsReload(string baseName, Locale locale, string format, java.lang.ClassLoader loader, ResourceBundle bundle, long loadTime) => false;
        }
    }

    public abstract partial class ListResourceBundle : ResourceBundle
    {
        HashMap lookup;
        public ListResourceBundle() { }
        protected internal abstract object[][] getContents();
        void Load()
        {
            if (lookup != null) return;
            var m = new HashMap();
            foreach (object[] pair in getContents())
            {
                // A key that is not a string also gives NullPointerException here, where Java
                // fails with ClassCastException on the cast.
                if (!(pair[0] is string k) || pair[1] == null) throw new java.lang.NullPointerException();
                m.put(k, pair[1]);
            }
            lookup = m;
        }
        protected internal override object handleGetObject(string key)
        {
            if (key == null) throw new java.lang.NullPointerException();
            lock (this) Load();
            return lookup.get(key);
        }
        public override Enumeration getKeys()
        {
            lock (this) Load();
            var keys = new LinkedHashSet(lookup.keySet());
            if (parent != null) for (Enumeration e = parent.getKeys(); e.hasMoreElements();) keys.add(e.nextElement());
            return Collections.enumeration(keys);
        }
        protected internal override Set handleKeySet() { lock (this) Load(); return lookup.keySet(); }
    }

    public partial class PropertyResourceBundle : ResourceBundle
    {
        readonly Properties lookup = new Properties();
        public PropertyResourceBundle(java.io.InputStream stream)
        {
            // Java 9+: UTF-8 first, ISO-8859-1 when the bytes are not UTF-8.
            var ms = new Sys.IO.MemoryStream();
            byte[] buf = new byte[4096]; int n;
            while ((n = stream.read(buf, 0, buf.Length)) > 0) ms.Write(buf, 0, n);
            string text;
            try { text = new Sys.Text.UTF8Encoding(false, true).GetString(ms.ToArray()); }
            catch (Sys.Text.DecoderFallbackException) { text = Sys.Text.Encoding.Latin1.GetString(ms.ToArray()); }
            lookup.load(new TextReader(text));
        }
        public PropertyResourceBundle(java.io.Reader reader) { lookup.load(reader); }
        sealed class TextReader : java.io.Reader
        {
            readonly string s; int i;
            internal TextReader(string s) => this.s = s;
            public override int read(char[] b, int off, int len) { if (i >= s.Length) return -1; int k = Sys.Math.Min(len, s.Length - i); s.CopyTo(i, b, off, k); i += k; return k; }
            public override void close() { }
        }
        protected internal override object handleGetObject(string key) => key == null ? throw new java.lang.NullPointerException() : lookup.get(key);
        public override Enumeration getKeys()
        {
            var keys = new LinkedHashSet(lookup.keySet());
            if (parent != null) for (Enumeration e = parent.getKeys(); e.hasMoreElements();) keys.add(e.nextElement());
            return Collections.enumeration(keys);
        }
        protected internal override Set handleKeySet() => lookup.keySet();
    }
}
