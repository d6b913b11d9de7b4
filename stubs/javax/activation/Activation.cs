// Stand-in for the JavaBeans Activation Framework pieces mail uses (javax.activation): DataSource, DataHandler, FileDataSource.
namespace javax.activation
{
    public partial interface DataSource
    {
        java.io.InputStream getInputStream();
        java.io.OutputStream getOutputStream();
        string getContentType();
        string getName();
    }

    public partial class DataHandler : java.lang.Object
    {
        private readonly DataSource ds;
        private readonly object obj;
        private readonly string mimeType;
        public DataHandler(DataSource ds) { this.ds = ds; }
        public DataHandler(object obj, string mimeType) { this.obj = obj; this.mimeType = mimeType; }
        public virtual DataSource getDataSource() => ds;
        public virtual string getName() => ds?.getName();
        public virtual string getContentType() => ds != null ? ds.getContentType() : mimeType;
        public virtual java.io.InputStream getInputStream() => ds != null ? ds.getInputStream() : new stubs.host.NetInputStream(new global::System.IO.MemoryStream(Bytes()));
        /// <summary>
        /// Given a DataSource, this always returns the raw stream. The real DataHandler first tries
        /// a DataContentHandler for the MIME type.
        /// </summary>
        public virtual object getContent() => ds != null ? ds.getInputStream() : obj;
        internal byte[] Bytes()
        {
            if (ds != null) return javax.mail.util.ByteArrayDataSource.ReadAll(ds.getInputStream());
            // Objects are turned straight into bytes here, as UTF-8 or through toString, whatever
            // the MIME type. The real class writes them through a DataContentHandler instead.
            return obj switch
            {
                byte[] b => b,
                string s => global::System.Text.Encoding.UTF8.GetBytes(s),
                _ => global::System.Text.Encoding.UTF8.GetBytes(java.lang.Object.instancehelper_toString(obj)),
            };
        }
    }

    public partial class FileDataSource : java.lang.Object, DataSource
    {
        private readonly java.io.File file;
        public FileDataSource(java.io.File file) { this.file = file; }
        public FileDataSource(string name) : this(new java.io.File(name)) { }
        public virtual java.io.InputStream getInputStream()
        {
            try { return new stubs.host.NetInputStream(global::System.IO.File.OpenRead(file.getPath())); }
            catch (global::System.IO.IOException e) { throw new java.io.FileNotFoundException(file.getPath() + " (" + e.Message + ")"); }
            catch (global::System.UnauthorizedAccessException e) { throw new java.io.FileNotFoundException(file.getPath() + " (" + e.Message + ")"); }
        }
        public virtual java.io.OutputStream getOutputStream() => new stubs.host.NetOutputStream(global::System.IO.File.Create(file.getPath()));
        public virtual string getContentType() => MimeKit.MimeTypes.GetMimeType(file.getName());
        public virtual string getName() => file.getName();
        public virtual java.io.File getFile() => file;
    }
}
