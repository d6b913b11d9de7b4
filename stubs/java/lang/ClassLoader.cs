// Stand-in for java.lang.ClassLoader: classes are the .NET types of the loaded assemblies (found by Java name), resources are
// the assemblies' embedded resources whose LogicalName is the Java path (cytanor/html/default.css).
using global::System.Collections.Concurrent;
using global::System.Collections.Generic;
using global::System.Reflection;

namespace java.lang
{
    public partial class ClassLoader : Object
    {
        private static readonly ClassLoader system = new ClassLoader();
        private readonly ClassLoader parent;

        protected ClassLoader() { }
        protected ClassLoader(ClassLoader parent) { this.parent = parent; }

        public static ClassLoader getSystemClassLoader() => system;
        public static ClassLoader getSystemClassLoader(ikvm.@internal.CallerID caller) => system;
        public ClassLoader getParent() => parent;
        public ClassLoader getParent(ikvm.@internal.CallerID caller) => parent;

        public virtual Class loadClass(string name) => loadClass(name, false);
        /// <summary>
        /// The resolve flag is ignored, and with no parent the lookup covers every loaded assembly,
        /// where Java asks its bootstrap loader. Java first checks this loader's own loaded
        /// classes; no such check is made here.
        /// </summary>
        protected virtual Class loadClass(string name, bool resolve)
        {
            if (parent != null)
            {
                try { return parent.loadClass(name, false); }
                catch (ClassNotFoundException) { }
            }
            else
            {
                global::System.Type t = Class.findType(name);
                if (t != null) return Class.forType(t);
            }
            return findClass(name);
        }
        protected virtual Class findClass(string name) => throw new ClassNotFoundException(name);
        /// <summary>
        /// Any type that can be found by name is returned here, not just the classes this loader
        /// defined, as Java returns.
        /// </summary>
        protected Class findLoadedClass(string name) => Class.findType(name) is global::System.Type t ? Class.forType(t) : null;
        protected Class findSystemClass(string name) => system.loadClass(name);
        /// <summary>
        /// Does nothing here, where Java links the class and throws NullPointerException for a null
        /// argument.
        /// </summary>
        protected void resolveClass(Class c) { }
        // Java bytecode cannot be turned into .NET types here.
        protected Class defineClass(string name, byte[] b, int off, int len) => throw new UnsupportedOperationException("defineClass: Java bytecode cannot be loaded (" + name + ")");

        public virtual java.net.URL getResource(string name)
        {
            java.net.URL u = parent != null ? parent.getResource(name) : EmbeddedResources.url(name);
            return u ?? findResource(name);
        }
        public virtual java.util.Enumeration getResources(string name)
        {
            var all = new List<object>();
            if (parent != null) for (java.util.Enumeration e = parent.getResources(name); e.hasMoreElements();) all.Add(e.nextElement());
            else if (EmbeddedResources.url(name) is java.net.URL u) all.Add(u);
            for (java.util.Enumeration e = findResources(name); e.hasMoreElements();) all.Add(e.nextElement());
            return new ListEnumeration(all);
        }
        protected virtual java.net.URL findResource(string name) => null;
        protected virtual java.util.Enumeration findResources(string name) => new ListEnumeration(new List<object>());
        public virtual java.io.InputStream getResourceAsStream(string name)
        {
            if (name == null) throw new NullPointerException();
            // Embedded resources are tried first, before the parent chain and findResource, so an
            // override of getResource or findResource does not take effect for a name that one of
            // the assemblies embeds; in Java this method goes through getResource.
            global::System.IO.Stream s = EmbeddedResources.open(name);
            if (s != null) return java.io.InputStream.__fromStream(s);
            java.net.URL u = getResource(name);
            try { return u?.openStream(); }
            catch (java.io.IOException) { return null; }
        }

        public static java.net.URL getSystemResource(string name) => system.getResource(name);
        public static java.util.Enumeration getSystemResources(string name) => system.getResources(name);
        public static java.io.InputStream getSystemResourceAsStream(string name) => system.getResourceAsStream(name);

        private sealed class ListEnumeration : Object, java.util.Enumeration
        {
            private readonly List<object> items;
            private int i;
            internal ListEnumeration(List<object> items) { this.items = items; }
            public bool hasMoreElements() => i < items.Count;
            public object nextElement() => i < items.Count ? items[i++] : throw new java.util.NoSuchElementException();
        }
    }

    public sealed partial class Class
    {
        // Java's rule: a relative name is under the class's package, a leading '/' makes it absolute.
        private string resolveName(string name)
        {
            if (name == null) throw new NullPointerException();
            if (name.StartsWith("/")) return name.Substring(1);
            global::System.Type t = type;
            while (t.IsArray) t = t.GetElementType();
            while (t.IsNested) t = t.DeclaringType;
            string ns = t.Namespace;
            return string.IsNullOrEmpty(ns) ? name : ns.Replace('.', '/') + "/" + name;
        }
        public java.net.URL getResource(string name) => getClassLoader().getResource(resolveName(name));
        public java.io.InputStream getResourceAsStream(string name) => getClassLoader().getResourceAsStream(resolveName(name));
        public java.security.ProtectionDomain getProtectionDomain()
        {
            string location = type.Assembly.Location;
            java.net.URL url = string.IsNullOrEmpty(location) ? null : new java.net.URL(new global::System.Uri(location).AbsoluteUri);
            return new java.security.ProtectionDomain(new java.security.CodeSource(url, null), null);
        }
    }

    // The embedded resources of every loaded assembly by LogicalName; URLs point at copies extracted (once, whole
    // assembly at a time, so relative references between resources resolve) under the temp folder.
    internal static class EmbeddedResources
    {
        private static readonly ConcurrentDictionary<Assembly, string> extracted = new ConcurrentDictionary<Assembly, string>();

        private static readonly ConcurrentDictionary<string, Assembly> owners = new ConcurrentDictionary<string, Assembly>();

        private static Assembly owner(string name)
        {
            if (owners.TryGetValue(name, out Assembly known)) return known;
            foreach (Assembly a in global::System.AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic) continue;
                foreach (string r in a.GetManifestResourceNames())
                    if (r == name) return owners[name] = a;
            }
            return null;
        }

        internal static global::System.IO.Stream open(string name) => owner(name)?.GetManifestResourceStream(name);

        internal static java.net.URL url(string name)
        {
            Assembly a = owner(name);
            if (a == null) return null;
            string root = extracted.GetOrAdd(a, extract);
            string file = global::System.IO.Path.Combine(root, name.Replace('/', global::System.IO.Path.DirectorySeparatorChar));
            return new java.net.URL(new global::System.Uri(file).AbsoluteUri);
        }

        private static string extract(Assembly a)
        {
            string root = global::System.IO.Path.Combine(global::System.IO.Path.GetTempPath(), "cytanor-resources", a.ManifestModule.ModuleVersionId.ToString("N"));
            foreach (string r in a.GetManifestResourceNames())
            {
                if (r.Contains("..")) continue;
                string file = global::System.IO.Path.Combine(root, r.Replace('/', global::System.IO.Path.DirectorySeparatorChar));
                using global::System.IO.Stream s = a.GetManifestResourceStream(r);
                if (s == null || (global::System.IO.File.Exists(file) && new global::System.IO.FileInfo(file).Length == s.Length)) continue;
                global::System.IO.Directory.CreateDirectory(global::System.IO.Path.GetDirectoryName(file));
                string tmp = file + "." + global::System.Environment.ProcessId + ".tmp";
                using (var o = global::System.IO.File.Create(tmp)) s.CopyTo(o);
                global::System.IO.File.Move(tmp, file, true);
            }
            return root;
        }
    }
}
