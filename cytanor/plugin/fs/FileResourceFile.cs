/*
 * Adapts a local java.io.File to the ResourceFile interface so the plugin file-system code can
 * treat disk files like other resource sources. Almost every query forwards straight to the
 * wrapped File, and each child or listed entry is wrapped in a new FileResourceFile around its own
 * File. Archive access goes through the file's URL and a UrlArchiveFile, the same route
 * ServletResourceFile takes.
 */
namespace cytanor.plugin.fs
{
    using java.io;
    using java.net;
    using cytanor.lib.util;

    public class FileResourceFile : java.lang.Object, ResourceFile
    {
        private readonly File file;

        public FileResourceFile(File file)
        {
            this.file = file;
        }

        public FileResourceFile(string pathname) : this(new File(pathname))
        {
        }

        /// <summary>
        /// Interface callers get the ResourceFile type, while code holding a FileResourceFile gets
        /// the narrower return type from the public overload.
        /// </summary>
        ResourceFile ResourceFile.createChild(string str)
        {
            return this.createChild(str);
        }

        public virtual FileResourceFile createChild(string child)
        {
            // Resolves the child against this file with File(parent, child), so a file at /data
            // with child "x.txt" becomes /data/x.txt; the child need not exist.
            return new FileResourceFile(new File(this.file, child));
        }

        public virtual URL getURL()
        {
            return IOFunctions.getFileURL(this.file);
        }

        public virtual File getFile()
        {
            return this.file;
        }

        public virtual string getName()
        {
            return this.file.getName();
        }

        public virtual bool isDirectory()
        {
            return this.file.isDirectory();
        }

        public virtual bool exists()
        {
            return this.file.exists();
        }

        public virtual string getAbsolutePath()
        {
            return this.file.getAbsolutePath();
        }

        public virtual ResourceFile[] listFiles()
        {
            File[] fileArray = this.file.listFiles();
            // File.listFiles yields null when the path is not a directory or cannot be read, and
            // that null is passed on; an empty directory gives an empty array instead.
            if (fileArray == null)
            {
                return null;
            }
            ResourceFile[] resourceFileArray = new ResourceFile[fileArray.Length];
            for (int i = 0; i < resourceFileArray.Length; i++)
            {
                resourceFileArray[i] = new FileResourceFile(fileArray[i]);
            }
            return resourceFileArray;
        }

        public virtual ArchiveFile createArchiveFile()
        {
            // The UrlArchiveFile constructor calls the base open() as soon as it is built.
            return new UrlArchiveFile(this.getURL());
        }

        public virtual string getPath()
        {
            return this.file.getPath();
        }

        public virtual long lastModified()
        {
            return this.file.lastModified();
        }

        public override string toString()
        {
            return this.file.toString();
        }

        public virtual InputStream getInputStream()
        {
            // Each call opens a new FileInputStream that the caller must close; a missing file
            // raises FileNotFoundException here.
            return new FileInputStream(this.file);
        }

        public virtual long length()
        {
            return this.file.length();
        }
    }
}
