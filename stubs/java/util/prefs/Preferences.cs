// Stand-in for java.util.prefs: a real node tree (AbstractPreferences) kept in files under the user's home
// (~/.java-prefs-stub/user and ~/.java-prefs-stub/system, one folder per node with a prefs.properties file).
using Sys = global::System;
using SIO = global::System.IO;
using SText = global::System.Text;
using SCG = global::System.Collections.Generic;
using System.Linq;

namespace java.util.prefs
{
    public partial interface PreferenceChangeListener : EventListener { void preferenceChange(PreferenceChangeEvent evt); }
    public partial interface NodeChangeListener : EventListener { void childAdded(NodeChangeEvent evt); void childRemoved(NodeChangeEvent evt); }
    public partial interface PreferencesFactory { Preferences systemRoot(); Preferences userRoot(); }

    public partial class PreferenceChangeEvent : EventObject
    {
        readonly string key, newValue;
        public PreferenceChangeEvent(Preferences node, string key, string newValue) : base(node) { this.key = key; this.newValue = newValue; }
        public virtual Preferences getNode() => (Preferences)getSource();
        public virtual string getKey() => key;
        public virtual string getNewValue() => newValue;
    }
    public partial class NodeChangeEvent : EventObject
    {
        readonly Preferences child;
        public NodeChangeEvent(Preferences parent, Preferences child) : base(parent) { this.child = child; }
        public virtual Preferences getParent() => (Preferences)getSource();
        public virtual Preferences getChild() => child;
    }
    public partial class BackingStoreException : java.lang.Exception
    {
        public BackingStoreException(string s) : base(s) { }
        public BackingStoreException(Sys.Exception cause) : base(cause) { }
    }
    public partial class InvalidPreferencesFormatException : java.lang.Exception
    {
        public InvalidPreferencesFormatException(string message) : base(message) { }
        public InvalidPreferencesFormatException(Sys.Exception cause) : base(cause) { }
        public InvalidPreferencesFormatException(string message, Sys.Exception cause) : base(message, cause) { }
    }

    public abstract partial class Preferences : java.lang.Object
    {
        public const int MAX_KEY_LENGTH = 80, MAX_VALUE_LENGTH = 8192, MAX_NAME_LENGTH = 80;
        static PreferencesFactory factory;
        protected Preferences() { }

        static PreferencesFactory Factory()
        {
            if (factory != null) return factory;
            string name = java.lang.System.getProperty("java.util.prefs.PreferencesFactory");
            if (name != null)
            {
                try { return factory = (PreferencesFactory)java.lang.Class.forName(name).newInstance(); }
                catch (Sys.Exception e) { throw new java.lang.InternalError("Can't instantiate Preferences factory " + name, e); }
            }
            // Without that property the file store is used on every platform, Windows included;
            // Java tries a service-loader provider next and then the platform default, which on
            // Windows is the registry.
            return factory = new FileSystemPreferencesFactory();
        }
        public static Preferences userRoot() => Factory().userRoot();
        public static Preferences systemRoot() => Factory().systemRoot();
        static string NodeName(java.lang.Class c)
        {
            if (c.isArray()) throw new java.lang.IllegalArgumentException("Arrays have no associated preferences node.");
            string n = c.getName();
            int dot = n.LastIndexOf('.');
            return dot < 0 ? "/<unnamed>" : "/" + n.Substring(0, dot).Replace('.', '/');
        }
        public static Preferences userNodeForPackage(java.lang.Class c) => userRoot().node(NodeName(c));
        public static Preferences systemNodeForPackage(java.lang.Class c) => systemRoot().node(NodeName(c));
        public static void importPreferences(java.io.InputStream @is) => XmlSupport.Import(@is);

        public abstract void put(string key, string value);
        public abstract string get(string key, string def);
        public abstract void remove(string key);
        public abstract void clear();
        public abstract void putInt(string key, int value);
        public abstract int getInt(string key, int def);
        public abstract void putLong(string key, long value);
        public abstract long getLong(string key, long def);
        public abstract void putBoolean(string key, bool value);
        public abstract bool getBoolean(string key, bool def);
        public abstract void putFloat(string key, float value);
        public abstract float getFloat(string key, float def);
        public abstract void putDouble(string key, double value);
        public abstract double getDouble(string key, double def);
        public abstract void putByteArray(string key, byte[] value);
        public abstract byte[] getByteArray(string key, byte[] def);
        public abstract string[] keys();
        public abstract string[] childrenNames();
        public abstract Preferences parent();
        public abstract Preferences node(string pathName);
        public abstract bool nodeExists(string pathName);
        public abstract void removeNode();
        public abstract string name();
        public abstract string absolutePath();
        public abstract bool isUserNode();
        public abstract override string toString();
        public abstract void flush();
        public abstract void sync();
        public abstract void addPreferenceChangeListener(PreferenceChangeListener pcl);
        public abstract void removePreferenceChangeListener(PreferenceChangeListener pcl);
        public abstract void addNodeChangeListener(NodeChangeListener ncl);
        public abstract void removeNodeChangeListener(NodeChangeListener ncl);
        public abstract void exportNode(java.io.OutputStream os);
        public abstract void exportSubtree(java.io.OutputStream os);
    }

    public abstract partial class AbstractPreferences : Preferences
    {
        readonly string name_, absolutePath_;
        internal readonly AbstractPreferences parent_;
        readonly AbstractPreferences root;
        protected bool newNode;
        protected readonly object @lock = new object();
        readonly SCG.Dictionary<string, AbstractPreferences> kids = new SCG.Dictionary<string, AbstractPreferences>();
        bool removed;
        readonly SCG.List<PreferenceChangeListener> prefListeners = new SCG.List<PreferenceChangeListener>();
        readonly SCG.List<NodeChangeListener> nodeListeners = new SCG.List<NodeChangeListener>();

        protected AbstractPreferences(AbstractPreferences parent, string name)
        {
            if (parent == null)
            {
                if (name != "") throw new java.lang.IllegalArgumentException("Root name '" + name + "' must be \"\"");
                absolutePath_ = "/";
                root = this;
            }
            else
            {
                if (name.IndexOf('/') >= 0) throw new java.lang.IllegalArgumentException("Name '" + name + "' contains '/'");
                if (name == "") throw new java.lang.IllegalArgumentException("Illegal name: empty string");
                root = parent.root;
                absolutePath_ = parent == root ? "/" + name : parent.absolutePath() + "/" + name;
            }
            name_ = name;
            parent_ = parent;
        }

        protected internal abstract void putSpi(string key, string value);
        protected internal abstract string getSpi(string key);
        protected internal abstract void removeSpi(string key);
        protected internal abstract void removeNodeSpi();
        protected internal abstract string[] keysSpi();
        protected internal abstract string[] childrenNamesSpi();
        protected internal abstract AbstractPreferences childSpi(string name);
        protected internal abstract void syncSpi();
        protected internal abstract void flushSpi();

        void Live() { if (removed) throw new java.lang.IllegalStateException("Node has been removed."); }
        static void CheckKey(string key)
        {
            if (key == null) throw new java.lang.NullPointerException("Key cannot be null");
            if (key.Length > MAX_KEY_LENGTH) throw new java.lang.IllegalArgumentException("Key too long: " + key);
        }

        public override void put(string key, string value)
        {
            CheckKey(key);
            if (value == null) throw new java.lang.NullPointerException("Value cannot be null");
            // Keys and values holding the character U+0000 are not rejected here, unlike Java,
            // which throws IllegalArgumentException for them.
            if (value.Length > MAX_VALUE_LENGTH) throw new java.lang.IllegalArgumentException("Value too long: " + value);
            lock (@lock) { Live(); putSpi(key, value); }
            FirePref(key, value);
        }
        public override string get(string key, string def)
        {
            if (key == null) throw new java.lang.NullPointerException("Null key");
            lock (@lock)
            {
                Live();
                string r = null;
                try { r = getSpi(key); } catch (Sys.Exception) { }
                return r ?? def;
            }
        }
        public override void remove(string key)
        {
            if (key == null) throw new java.lang.NullPointerException("Specified key cannot be null");
            lock (@lock) { Live(); removeSpi(key); }
            FirePref(key, null);
        }
        public override void clear() { foreach (var k in keys()) remove(k); }
        public override void putInt(string key, int value) => put(key, java.lang.Integer.toString(value));
        public override int getInt(string key, int def) { string v = get(key, null); try { return v == null ? def : java.lang.Integer.parseInt(v); } catch (java.lang.NumberFormatException) { return def; } }
        public override void putLong(string key, long value) => put(key, java.lang.Long.toString(value));
        public override long getLong(string key, long def) { string v = get(key, null); try { return v == null ? def : java.lang.Long.parseLong(v); } catch (java.lang.NumberFormatException) { return def; } }
        public override void putBoolean(string key, bool value) => put(key, value ? "true" : "false");
        public override bool getBoolean(string key, bool def)
        {
            string v = get(key, null);
            if (v == null) return def;
            if (v.Equals("true", Sys.StringComparison.OrdinalIgnoreCase)) return true;
            if (v.Equals("false", Sys.StringComparison.OrdinalIgnoreCase)) return false;
            return def;
        }
        public override void putFloat(string key, float value) => put(key, java.lang.Float.toString(value));
        public override float getFloat(string key, float def) { string v = get(key, null); try { return v == null ? def : java.lang.Float.parseFloat(v); } catch (java.lang.NumberFormatException) { return def; } }
        public override void putDouble(string key, double value) => put(key, java.lang.Double.toString(value));
        public override double getDouble(string key, double def) { string v = get(key, null); try { return v == null ? def : java.lang.Double.parseDouble(v); } catch (java.lang.NumberFormatException) { return def; } }
        public override void putByteArray(string key, byte[] value) => put(key, Sys.Convert.ToBase64String(value ?? throw new java.lang.NullPointerException()));
        public override byte[] getByteArray(string key, byte[] def) { string v = get(key, null); try { return v == null ? def : Sys.Convert.FromBase64String(v); } catch (Sys.FormatException) { return def; } }
        public override string[] keys() { lock (@lock) { Live(); return keysSpi(); } }
        public override string[] childrenNames()
        {
            lock (@lock)
            {
                Live();
                var s = new SCG.SortedSet<string>(kids.Keys, Sys.StringComparer.Ordinal);
                foreach (var n in childrenNamesSpi()) s.Add(n);
                return s.ToArray();
            }
        }
        protected AbstractPreferences[] cachedChildren() { lock (@lock) return kids.Values.ToArray(); }
        public override Preferences parent() { lock (@lock) { Live(); return parent_; } }
        public override Preferences node(string path)
        {
            lock (@lock)
            {
                Live();
                if (path == "") return this;
                if (path == "/") return root;
                if (path[0] != '/') return Node(path);
            }
            return root.Node(path.Substring(1));
        }
        AbstractPreferences Node(string path)
        {
            if (path.EndsWith("/") || path.Contains("//")) throw new java.lang.IllegalArgumentException("Consecutive slashes in path");
            AbstractPreferences cur = this;
            foreach (string token in path.Split('/'))
            {
                if (token.Length > MAX_NAME_LENGTH) throw new java.lang.IllegalArgumentException("Node name " + token + " too long");
                AbstractPreferences child;
                lock (cur.@lock)
                {
                    cur.Live();
                    if (!cur.kids.TryGetValue(token, out child))
                    {
                        child = cur.childSpi(token);
                        cur.kids[token] = child;
                        if (child.newNode) cur.FireNode(child, true);
                    }
                }
                cur = child;
            }
            return cur;
        }
        protected internal virtual AbstractPreferences getChild(string nodeName)
        {
            lock (@lock)
            {
                foreach (var n in childrenNames()) if (n == nodeName) return childSpi(nodeName);
                return null;
            }
        }
        public override bool nodeExists(string path)
        {
            lock (@lock)
            {
                if (path == "") return !removed;
                Live();
                if (path == "/") return true;
                if (path[0] == '/') return root.nodeExists(path.Substring(1));
            }
            AbstractPreferences cur = this;
            // Empty segments from a doubled or trailing slash, and over-long names, are not
            // rejected here: an empty segment matches no child, so the answer is false, where Java
            // throws IllegalArgumentException.
            foreach (string token in path.Split('/'))
            {
                lock (cur.@lock)
                {
                    if (cur.kids.TryGetValue(token, out var k)) { cur = k; continue; }
                    var c = cur.getChild(token);
                    if (c == null) return false;
                    cur.kids[token] = c;
                    cur = c;
                }
            }
            return true;
        }
        public override void removeNode()
        {
            if (this == root) throw new java.lang.UnsupportedOperationException("Can't remove the root!");
            lock (parent_.@lock)
            {
                RemoveTree();
                parent_.kids.Remove(name_);
            }
            // Only this node's parent reports the removal; Java sends childRemoved from the parent
            // of each node removed in the subtree.
            parent_.FireNode(this, false);
        }
        void RemoveTree()
        {
            lock (@lock)
            {
                Live();
                foreach (var n in childrenNamesSpi()) if (!kids.ContainsKey(n)) kids[n] = childSpi(n);
                foreach (var k in kids.Values.ToArray()) k.RemoveTree();
                kids.Clear();
                removeNodeSpi();
                removed = true;
            }
        }
        protected bool isRemoved() { lock (@lock) return removed; }
        public override string name() => name_;
        public override string absolutePath() => absolutePath_;
        public override bool isUserNode() => ReferenceEquals(root, userRoot());
        public override string toString() => (isUserNode() ? "User" : "System") + " Preference Node: " + absolutePath();
        public override void flush()
        {
            AbstractPreferences[] children;
            lock (@lock) { flushSpi(); if (removed) return; children = kids.Values.ToArray(); }
            foreach (var c in children) c.flush();
        }
        public override void sync()
        {
            AbstractPreferences[] children;
            lock (@lock) { Live(); syncSpi(); children = kids.Values.ToArray(); }
            foreach (var c in children) c.sync();
        }
        public override void addPreferenceChangeListener(PreferenceChangeListener pcl) { if (pcl == null) throw new java.lang.NullPointerException("Change listener is null."); lock (@lock) { Live(); prefListeners.Add(pcl); } }
        public override void removePreferenceChangeListener(PreferenceChangeListener pcl) { lock (@lock) { Live(); if (!prefListeners.Remove(pcl)) throw new java.lang.IllegalArgumentException("Listener not registered."); } }
        public override void addNodeChangeListener(NodeChangeListener ncl) { if (ncl == null) throw new java.lang.NullPointerException("Change listener is null."); lock (@lock) { Live(); nodeListeners.Add(ncl); } }
        public override void removeNodeChangeListener(NodeChangeListener ncl) { lock (@lock) { Live(); if (!nodeListeners.Remove(ncl)) throw new java.lang.IllegalArgumentException("Listener not registered."); } }
        /// <summary>
        /// Listeners run at once on the calling thread, after the change; Java queues preference
        /// and node events for a separate dispatch thread.
        /// </summary>
        void FirePref(string key, string value)
        {
            PreferenceChangeListener[] ls;
            lock (@lock) ls = prefListeners.ToArray();
            if (ls.Length == 0) return;
            var e = new PreferenceChangeEvent(this, key, value);
            foreach (var l in ls) l.preferenceChange(e);
        }
        void FireNode(AbstractPreferences child, bool added)
        {
            NodeChangeListener[] ls;
            lock (@lock) ls = nodeListeners.ToArray();
            if (ls.Length == 0) return;
            var e = new NodeChangeEvent(this, child);
            foreach (var l in ls) { if (added) l.childAdded(e); else l.childRemoved(e); }
        }
        public override void exportNode(java.io.OutputStream os) => XmlSupport.Export(os, this, false);
        public override void exportSubtree(java.io.OutputStream os) => XmlSupport.Export(os, this, true);
    }

    // Java's preferences XML document (export and import).
    internal static class XmlSupport
    {
        internal static void Export(java.io.OutputStream os, Preferences p, bool subtree)
        {
            var sb = new SText.StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\n");
            sb.Append("<!DOCTYPE preferences SYSTEM \"http://java.sun.com/dtd/preferences.dtd\">\n");
            sb.Append("<preferences EXTERNAL_XML_VERSION=\"1.0\">\n");
            sb.Append("  <root type=\"").Append(p.isUserNode() ? "user" : "system").Append("\">\n");
            var chain = new SCG.List<Preferences>();
            for (Preferences q = p; q.parent() != null; q = q.parent()) chain.Insert(0, q);
            string ind = "    ";
            if (chain.Count == 0) { Node(sb, p, ind, subtree); }
            else
            {
                sb.Append(ind).Append("<map/>\n");
                for (int i = 0; i < chain.Count; i++)
                {
                    sb.Append(ind).Append("<node name=\"").Append(Esc(chain[i].name())).Append("\">\n");
                    ind += "  ";
                    if (i < chain.Count - 1) sb.Append(ind).Append("<map/>\n");
                }
                Node(sb, p, ind, subtree);
                for (int i = chain.Count - 1; i >= 0; i--) { ind = ind.Substring(2); sb.Append(ind).Append("</node>\n"); }
            }
            sb.Append("  </root>\n</preferences>\n");
            byte[] b = SText.Encoding.UTF8.GetBytes(sb.ToString());
            os.write(b, 0, b.Length);
        }
        static void Node(SText.StringBuilder sb, Preferences p, string ind, bool subtree)
        {
            var keys = p.keys();
            if (keys.Length == 0) sb.Append(ind).Append("<map/>\n");
            else
            {
                sb.Append(ind).Append("<map>\n");
                foreach (var k in keys) sb.Append(ind).Append("  <entry key=\"").Append(Esc(k)).Append("\" value=\"").Append(Esc(p.get(k, ""))).Append("\"/>\n");
                sb.Append(ind).Append("</map>\n");
            }
            if (!subtree) return;
            foreach (var c in p.childrenNames())
            {
                sb.Append(ind).Append("<node name=\"").Append(Esc(c)).Append("\">\n");
                Node(sb, p.node(c), ind + "  ", true);
                sb.Append(ind).Append("</node>\n");
            }
        }
        static string Esc(string s) => Sys.Security.SecurityElement.Escape(s);
        internal static void Import(java.io.InputStream @is)
        {
            var ms = new SIO.MemoryStream(); byte[] b = new byte[4096]; int n;
            while ((n = @is.read(b, 0, b.Length)) > 0) ms.Write(b, 0, n);
            ms.Position = 0;
            var doc = new Sys.Xml.XmlDocument { XmlResolver = null };
            // The DTD is ignored and the document is not validated against it, so input that Java
            // rejects with InvalidPreferencesFormatException can be imported here if it is
            // well-formed XML.
            try { doc.Load(Sys.Xml.XmlReader.Create(ms, new Sys.Xml.XmlReaderSettings { DtdProcessing = Sys.Xml.DtdProcessing.Ignore })); }
            catch (Sys.Xml.XmlException e) { throw new InvalidPreferencesFormatException(e); }
            var rootEl = doc.DocumentElement?["root"] ?? throw new InvalidPreferencesFormatException("no root");
            Preferences prefs = rootEl.GetAttribute("type") == "user" ? Preferences.userRoot() : Preferences.systemRoot();
            ImportNode(prefs, rootEl);
        }
        static void ImportNode(Preferences p, Sys.Xml.XmlElement el)
        {
            foreach (Sys.Xml.XmlNode c in el.ChildNodes)
            {
                if (!(c is Sys.Xml.XmlElement e)) continue;
                if (e.Name == "map") foreach (Sys.Xml.XmlNode en in e.ChildNodes) { if (en is Sys.Xml.XmlElement x && x.Name == "entry") p.put(x.GetAttribute("key"), x.GetAttribute("value")); }
                else if (e.Name == "node") ImportNode(p.node(e.GetAttribute("name")), e);
            }
        }
    }

    // The file store: a folder per node, its keys in prefs.properties (written on flush, re-read on sync).
    public partial class FileSystemPreferencesFactory : java.lang.Object, PreferencesFactory
    {
        static Preferences user, system;
        public FileSystemPreferencesFactory() { }
        static string Base()
        {
            string home = java.lang.System.getProperty("user.home") ?? Sys.Environment.GetFolderPath(Sys.Environment.SpecialFolder.UserProfile);
            return SIO.Path.Combine(home, ".java-prefs-stub");
        }
        public virtual Preferences userRoot()
        {
            lock (typeof(FileSystemPreferencesFactory))
                return user ??= new FileSystemPreferences(java.lang.System.getProperty("java.util.prefs.userRoot") is string u ? SIO.Path.Combine(u, ".java-prefs-stub", "user") : SIO.Path.Combine(Base(), "user"), true);
        }
        public virtual Preferences systemRoot()
        {
            // System nodes are also kept under the user's home unless java.util.prefs.systemRoot
            // is set, where Java's file store defaults to a system-wide folder.
            lock (typeof(FileSystemPreferencesFactory))
                return system ??= new FileSystemPreferences(java.lang.System.getProperty("java.util.prefs.systemRoot") is string s ? SIO.Path.Combine(s, ".java-prefs-stub", "system") : SIO.Path.Combine(Base(), "system"), false);
        }
    }
    public partial class WindowsPreferencesFactory : FileSystemPreferencesFactory { public WindowsPreferencesFactory() { } }

    internal sealed class FileSystemPreferences : AbstractPreferences
    {
        readonly string dir; readonly bool user;
        SCG.SortedDictionary<string, string> map; bool dirty;
        internal FileSystemPreferences(string dir, bool user) : base(null, "") { this.dir = dir; this.user = user; }
        FileSystemPreferences(FileSystemPreferences parent, string name) : base(parent, name)
        {
            user = parent.user;
            dir = SIO.Path.Combine(parent.dir, Encode(name));
            newNode = !SIO.Directory.Exists(dir);
        }
        // Folder names: letters, digits, '-', '.' stay; anything else is _xxxx.
        static string Encode(string n)
        {
            var sb = new SText.StringBuilder();
            foreach (char c in n)
                if (c < 128 && (char.IsLetterOrDigit(c) || c == '-' || (c == '.' && sb.Length > 0))) sb.Append(c);
                else sb.Append('_').Append(((int)c).ToString("x4"));
            return sb.ToString();
        }
        static string Decode(string n)
        {
            var sb = new SText.StringBuilder();
            for (int i = 0; i < n.Length; i++)
                if (n[i] == '_' && i + 4 < n.Length) { sb.Append((char)Sys.Convert.ToInt32(n.Substring(i + 1, 4), 16)); i += 4; }
                else sb.Append(n[i]);
            return sb.ToString();
        }
        string File => SIO.Path.Combine(dir, "prefs.properties");
        SCG.SortedDictionary<string, string> Map()
        {
            if (map != null) return map;
            map = new SCG.SortedDictionary<string, string>(Sys.StringComparer.Ordinal);
            Read(map);
            return map;
        }
        void Read(SCG.IDictionary<string, string> into)
        {
            if (!SIO.File.Exists(File)) return;
            var p = new Properties();
            using (var fs = SIO.File.OpenRead(File)) p.load(new In(fs));
            foreach (string k in JU.Seq(p.keySet().iterator()).Cast<string>()) into[k] = p.getProperty(k);
        }
        sealed class In : java.io.InputStream
        {
            readonly SIO.Stream s; internal In(SIO.Stream s) => this.s = s;
            public override int read() => s.ReadByte();
            public override int read(byte[] b, int off, int len) { if (len == 0) return 0; int n = s.Read(b, off, len); return n <= 0 ? -1 : n; }
        }
        sealed class Out : java.io.OutputStream
        {
            readonly SIO.Stream s; internal Out(SIO.Stream s) => this.s = s;
            public override void write(int b) => s.WriteByte((byte)b);
            public override void write(byte[] b, int off, int len) => s.Write(b, off, len);
        }
        /// <summary>
        /// Changes stay in this map until flush or sync writes them; Java's file store also syncs
        /// on a timer and at shutdown.
        /// </summary>
        protected internal override void putSpi(string key, string value) { Map()[key] = value; dirty = true; }
        protected internal override string getSpi(string key) => Map().TryGetValue(key, out var v) ? v : null;
        protected internal override void removeSpi(string key) { if (Map().Remove(key)) dirty = true; }
        protected internal override string[] keysSpi() => Map().Keys.ToArray();
        protected internal override string[] childrenNamesSpi() =>
            SIO.Directory.Exists(dir) ? SIO.Directory.GetDirectories(dir).Select(d => Decode(SIO.Path.GetFileName(d))).OrderBy(x => x, Sys.StringComparer.Ordinal).ToArray() : new string[0];
        protected internal override AbstractPreferences childSpi(string name) => new FileSystemPreferences(this, name);
        protected internal override void removeNodeSpi()
        {
            try { if (SIO.Directory.Exists(dir)) SIO.Directory.Delete(dir, true); }
            catch (SIO.IOException e) { throw new BackingStoreException(e.Message); }
            catch (Sys.UnauthorizedAccessException e) { throw new BackingStoreException(e.Message); }
            map = new SCG.SortedDictionary<string, string>(Sys.StringComparer.Ordinal);
            dirty = false;
        }
        protected internal override void flushSpi()
        {
            if (isRemoved()) return;
            try
            {
                SIO.Directory.CreateDirectory(dir);
                if (!dirty && SIO.File.Exists(File)) return;
                var p = new Properties();
                foreach (var kv in Map()) p.setProperty(kv.Key, kv.Value);
                string tmp = File + ".tmp";
                using (var fs = SIO.File.Create(tmp)) p.store(new Out(fs), null);
                SIO.File.Move(tmp, File, true);
                dirty = false;
            }
            catch (SIO.IOException e) { throw new BackingStoreException(e.Message); }
            catch (Sys.UnauthorizedAccessException e) { throw new BackingStoreException(e.Message); }
        }
        protected internal override void syncSpi()
        {
            // Pending changes are written over the file without re-reading it first; Java re-reads
            // the file and replays this node's changes on top.
            if (dirty) { flushSpi(); return; }
            var fresh = new SCG.SortedDictionary<string, string>(Sys.StringComparer.Ordinal);
            try { Read(fresh); } catch (SIO.IOException e) { throw new BackingStoreException(e.Message); }
            map = fresh;
        }
        public override bool isUserNode() => user;
    }
}
