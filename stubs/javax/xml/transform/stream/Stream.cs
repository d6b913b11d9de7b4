// Stand-in for javax.xml.transform.stream: StreamSource and StreamResult over java.io streams.
namespace javax.xml.transform.stream
{
    public partial class StreamSource : java.lang.Object, Source
    {
        private java.io.InputStream inputStream;
        private java.io.Reader reader;
        private string systemId, publicId;
        public StreamSource() { }
        public StreamSource(java.io.InputStream inputStream) { this.inputStream = inputStream; }
        public StreamSource(java.io.InputStream inputStream, string systemId) { this.inputStream = inputStream; this.systemId = systemId; }
        public StreamSource(java.io.Reader reader) { this.reader = reader; }
        public StreamSource(java.io.Reader reader, string systemId) { this.reader = reader; this.systemId = systemId; }
        public StreamSource(string systemId) { this.systemId = systemId; }
        public virtual void setInputStream(java.io.InputStream s) => inputStream = s;
        public virtual java.io.InputStream getInputStream() => inputStream;
        public virtual void setReader(java.io.Reader r) => reader = r;
        public virtual java.io.Reader getReader() => reader;
        public virtual void setPublicId(string id) => publicId = id;
        public virtual string getPublicId() => publicId;
        public virtual void setSystemId(string id) => systemId = id;
        public virtual string getSystemId() => systemId;
        /// <summary>
        /// The public id is ignored here, although the JDK's isEmpty also requires it to be null.
        /// </summary>
        public virtual bool isEmpty() => systemId == null && inputStream == null && reader == null;
    }

    public partial class StreamResult : java.lang.Object, Result
    {
        private java.io.OutputStream outputStream;
        private java.io.Writer writer;
        private string systemId;
        public StreamResult() { }
        public StreamResult(java.io.OutputStream outputStream) { this.outputStream = outputStream; }
        public StreamResult(java.io.Writer writer) { this.writer = writer; }
        public StreamResult(string systemId) { this.systemId = systemId; }
        public virtual void setOutputStream(java.io.OutputStream s) => outputStream = s;
        public virtual java.io.OutputStream getOutputStream() => outputStream;
        public virtual void setWriter(java.io.Writer w) => writer = w;
        public virtual java.io.Writer getWriter() => writer;
        public virtual void setSystemId(string id) => systemId = id;
        public virtual string getSystemId() => systemId;
    }
}
