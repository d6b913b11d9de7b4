/*
 * Represents a single non-directory resource whose content is an already-open InputStream, with
 * name, timestamp and length supplied by the caller and never checked against the stream. It has
 * no URL and no children, always reports that it exists, and its archive view holds no entries.
 * The one stream is handed out as is and closed only at finalization.
 */
namespace cytanor.plugin.fs
{
    using java.io;
    using java.net;
    using java.util.zip;

    public class VirtualFile : java.lang.Object, ResourceFile
    {
        private readonly string name;
        private readonly long lastModifiedTime;
        private readonly InputStream content;
        private readonly long contentLength;

        public VirtualFile(string name, long lastModified, InputStream content, long length)
        {
            this.name = name;
            this.lastModifiedTime = lastModified;
            this.content = content;
            this.contentLength = length;
        }

        public virtual ResourceFile createChild(string child)
        {
            // Children are content-less placeholders named only by the child string, so
            // getInputStream on them always throws.
            return new VirtualFile(child, 0L, null, 0L);
        }

        public virtual string getName()
        {
            return this.name;
        }

        public virtual bool isDirectory()
        {
            return false;
        }

        public virtual bool exists()
        {
            return true;
        }

        public virtual string getAbsolutePath()
        {
            return this.name;
        }

        public virtual ResourceFile[] listFiles()
        {
            return null;
        }

        public virtual ArchiveFile createArchiveFile()
        {
            return new VirtualArchiveFile(this);
        }

        public virtual string getPath()
        {
            return this.name;
        }

        public virtual long lastModified()
        {
            return this.lastModifiedTime;
        }

        public virtual URL getURL()
        {
            // Callers that go through getURL must handle null for this type.
            return null;
        }

        public virtual InputStream getInputStream()
        {
            if (this.content == null)
            {
                throw new FileNotFoundException("There is no content available for '" + this.name + "'");
            }
            // Every call returns the same stream instance, so data read once is gone for later
            // callers, and closing it affects them all.
            return this.content;
        }

        protected override void finalize()
        {
            // Closes the stream at garbage collection as a backstop; close errors are ignored
            // because finalization cannot report them.
            if (this.content != null)
            {
                try
                {
                    this.content.close();
                }
                catch (IOException)
                {
                }
            }
        }

        public virtual long length()
        {
            return this.contentLength;
        }

        /// <summary>
        /// Archive view of a virtual file that behaves as an empty archive: lookups and iteration
        /// return null and close does nothing, so callers see no entries rather than an error.
        /// </summary>
        internal class VirtualArchiveFile : java.lang.Object, ArchiveFile, Closeable, java.lang.AutoCloseable
        {
            internal readonly VirtualFile file;

            internal VirtualArchiveFile(VirtualFile file)
            {
                this.file = file;
            }

            void System.IDisposable.Dispose()
            {
                this.close();
            }

            public virtual string getName()
            {
                return this.file.name;
            }

            public virtual InputStream getInputStream(ZipEntry entry)
            {
                return null;
            }

            public virtual ZipEntry getEntry(string name)
            {
                return null;
            }

            public virtual ZipEntry getNextEntry()
            {
                return null;
            }

            public virtual void close()
            {
            }
        }
    }
}
