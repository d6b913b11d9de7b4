/*
 * Reads a zip archive by streaming it from a URL, building on the stream-based archive reader in
 * the base class. The subclass only supplies how the stream is opened and how the archive is
 * named; every other override forwards to the base.
 */
namespace cytanor.plugin.fs
{
    using java.io;
    using java.net;
    using java.util.zip;
    using cytanor.lib.io;

    public class UrlArchiveFile : ZipStreamArchiveFile, ArchiveFile, Closeable, java.lang.AutoCloseable
    {
        private readonly URL url;

        public UrlArchiveFile(URL url)
        {
            this.url = url;
            // Runs base setup after url is assigned, since openStream() reads this field.
            base.open();
        }

        internal override ZipInputStream openStream()
        {
            // The URL stream is wrapped in a 32 KiB (0x8000) buffer before zip parsing, and each
            // call opens a new connection.
            FastBufferedInputStream stream = new FastBufferedInputStream(this.url.openStream(), 0x8000);
            return new ZipInputStream(stream);
        }

        public override string getName()
        {
            return this.url.toString();
        }

        public override InputStream getInputStream(ZipEntry entry)
        {
            return base.getInputStream(entry);
        }

        public override void close()
        {
            base.close();
        }

        public override ZipEntry getNextEntry()
        {
            return base.getNextEntry();
        }

        public override ZipEntry getEntry(string name)
        {
            return base.getEntry(name);
        }

        /// <summary>
        /// Lets the archive be disposed through a using statement, which closes it.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            this.close();
        }
    }
}
