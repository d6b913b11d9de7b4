/*
 * Reads a zip archive nested as an entry inside another ZipFile, streaming the inner archive
 * through the base stream-based reader. The constructor stores the outer file and entry before
 * calling open(), so openStream can use them.
 */
namespace cytanor.plugin.fs
{
    using java.io;
    using java.util.zip;
    using cytanor.lib.io;

    internal class ZipArchiveFile : ZipStreamArchiveFile, ArchiveFile, Closeable, java.lang.AutoCloseable
    {
        private ZipFile zipFile;
        private ZipEntry entry;

        internal ZipArchiveFile(ZipFile zipFile, ZipEntry entry)
        {
            this.zipFile = zipFile;
            this.entry = entry;
            base.open();
        }

        internal override ZipInputStream openStream()
        {
            InputStream inputStream = this.zipFile.getInputStream(this.entry);
            if (inputStream == null)
            {
                // The error message names the outer archive and the entry joined by a slash, for
                // example outer.zip/inner.jar.
                throw new FileNotFoundException(this.zipFile.getName() + "/" + this.entry.getName());
            }
            // Uses the same 32 KiB buffer as UrlArchiveFile before zip parsing.
            FastBufferedInputStream stream = new FastBufferedInputStream(inputStream, 0x8000);
            return new ZipInputStream(stream);
        }

        public override string getName()
        {
            return this.entry.getName();
        }

        void System.IDisposable.Dispose()
        {
            this.close();
        }
    }
}
