// Stand-in for java.io.PrintWriter (ext group's minimum until the io group's version lands).
namespace java.io
{
    public partial class PrintWriter : java.lang.Object
    {
        private readonly OutputStream outStream;
        private readonly global::System.Text.Encoding enc;
        public PrintWriter(OutputStream @out, string charset)
        {
            outStream = @out;
            enc = global::System.Text.Encoding.GetEncoding(charset ?? "ISO-8859-1");
        }
        public virtual void write(string s) { var b = enc.GetBytes(s ?? "null"); outStream.write(b, 0, b.Length); }
        public virtual void print(string s) => write(s);
        public virtual void println(string s) => write((s ?? "null") + "\r\n");
        public virtual void println() => write("\r\n");
        public virtual void flush() => outStream.flush();
        public virtual void close() => outStream.close();
    }
}
