/*
 * Represents a resource inside a servlet web application, addressed by a context path and resolved
 * through the ServletContext at each call. No content or metadata is cached: existence, directory
 * status and listings are asked of the context on demand, and size and timestamp come from opening
 * a connection on the resolved URL. Identity rests only on the path string, so equals and hashCode
 * ignore which context the instance belongs to.
 */
namespace cytanor.plugin.fs
{
    using java.io;
    using java.net;
    using java.util;
    using javax.servlet;
    using cytanor.logging;

    public class ServletResourceFile : java.lang.Object, ResourceFile
    {
        private readonly ServletContext context;
        private readonly string path;

        public ServletResourceFile(ServletContext context, string path)
        {
            this.context = context;
            this.path = path;
        }

        public virtual string getAbsolutePath()
        {
            return this.path;
        }

        public virtual URL getURL()
        {
            URL resource = this.context.getResource(this.path);
            if (resource != null)
            {
                return resource;
            }
            // When the context cannot resolve the path, a file: URL is built from the raw path so
            // callers still receive a URL rather than null.
            return new URL("file", "", this.getAbsolutePath());
        }

        public virtual bool isDirectory()
        {
            // By servlet convention a path ending in a slash names a directory.
            if (this.path.EndsWith("/", System.StringComparison.Ordinal))
            {
                return true;
            }
            // Takes the parent path up to and including the last slash. For "/WEB-INF/lib" it
            // lists "/WEB-INF/" and looks for "/WEB-INF/lib/", the form in which the context
            // reports subdirectories.
            string str = this.path.Substring(0, this.path.LastIndexOf('/') + 1);
            Set resourcePaths = this.context.getResourcePaths(str);
            if ((resourcePaths != null) && resourcePaths.contains(this.path + "/"))
            {
                return true;
            }
            // Last resort: the path counts as a directory if the context lists any children under
            // it.
            Set set = this.context.getResourcePaths(this.path);
            return ((set != null) && (set.size() > 0));
        }

        public virtual ResourceFile createChild(string child)
        {
            string normalizeChildPath = ResourceFile.createNormalizeChildPath(this.path, child);
            return new ServletResourceFile(this.context, normalizeChildPath);
        }

        public virtual string getName()
        {
            // Ignores one trailing slash and then takes the text after the previous slash. For
            // "/a/b/", num is 4, the slash before it is at index 2, and the result is "b"; for "/"
            // it is the empty string.
            int num = !this.path.EndsWith("/", System.StringComparison.Ordinal) ? this.path.Length : (this.path.Length - 1);
            int endIndex = num > 0 ? this.path.LastIndexOf('/', num - 1) : -1;
            return this.path.Substring(endIndex + 1, num - (endIndex + 1));
        }

        public virtual bool exists()
        {
            try
            {
                // A file counts as existing if the context resolves it as a resource, otherwise if
                // isDirectory finds it.
                return ((this.context.getResource(this.path) != null) || this.isDirectory());
            }
            catch (MalformedURLException)
            {
                // getResource throws this for a path it rejects, which is reported as a missing
                // file.
                return false;
            }
        }

        public override string toString()
        {
            return this.getAbsolutePath();
        }

        public override int hashCode()
        {
            return this.path.GetHashCode();
        }

        public override bool equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (this.GetType() != obj.GetType())
            {
                return false;
            }
            ServletResourceFile file = (ServletResourceFile) obj;
            // Only the path is compared, so two instances from different contexts with the same
            // path are equal.
            return this.path.Equals(file.path);
        }

        public virtual ResourceFile[] listFiles()
        {
            // Children come back as full context paths in the set's iteration order, with
            // subdirectories ending in a slash, and each is wrapped without further resolution.
            Set resourcePaths = this.context.getResourcePaths(this.path);
            if (resourcePaths == null)
            {
                return null;
            }
            ResourceFile[] fileArray = new ResourceFile[resourcePaths.size()];
            Iterator it = resourcePaths.iterator();
            for (int i = 0; i < fileArray.Length; i++)
            {
                fileArray[i] = new ServletResourceFile(this.context, (string) it.next());
            }
            return fileArray;
        }

        public virtual ArchiveFile createArchiveFile()
        {
            return new UrlArchiveFile(this.getURL());
        }

        public virtual string getPath()
        {
            return this.path;
        }

        public virtual long lastModified()
        {
            try
            {
                // Opens a URL connection just to read the header. Any IOException, including a
                // malformed URL, is logged and turned into 0.
                return this.getURL().openConnection().getLastModified();
            }
            catch (IOException exception)
            {
                LogManager.getConfigLogger().error(exception);
                return 0L;
            }
        }

        public virtual InputStream getInputStream()
        {
            InputStream resourceAsStream = this.context.getResourceAsStream(this.path);
            if (resourceAsStream == null)
            {
                throw new FileNotFoundException(this.path);
            }
            return resourceAsStream;
        }

        public virtual long length()
        {
            try
            {
                // URLConnection reports -1 when the length is unknown; that value is passed on,
                // while I/O failures become 0.
                return this.getURL().openConnection().getContentLength();
            }
            catch (IOException exception)
            {
                LogManager.getConfigLogger().error(exception);
                return 0L;
            }
        }
    }
}
