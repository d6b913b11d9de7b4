// Stand-in for ClassLoader's resource lookup that java.net.URLClassLoader overrides (the minimum until the lead's lands).
namespace java.lang
{
    public partial class ClassLoader
    {
        public virtual java.net.URL getResource(string name) => getParent()?.getResource(name) ?? findResource(name);
        public virtual java.util.Enumeration getResources(string name) => findResources(name);
        protected virtual java.net.URL findResource(string name) => null;
        protected internal virtual Class loadClass(string name, bool resolve) => Class.forName(name, false, this);
        protected virtual Class findClass(string name) => throw new ClassNotFoundException(name);
        protected virtual java.util.Enumeration findResources(string name) => new java.net.URLClassLoader.__Enum(new object[0]);
        public virtual java.io.InputStream getResourceAsStream(string name)
        {
            var u = getResource(name);
            try { return u?.openStream(); } catch (java.io.IOException) { return null; }
        }
    }
}
