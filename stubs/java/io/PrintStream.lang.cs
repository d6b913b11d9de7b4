// Stand-in piece (lang group) for java.io.PrintStream until the io group's lands: what System.out and printStackTrace use.
namespace java.io
{
    public partial class PrintStream : OutputStream
    {
        private readonly OutputStream target;
        public PrintStream(OutputStream @out, bool autoFlush, string encoding) { target = @out; }
        public override void write(int b) => target.write(b);
        public virtual void print(string s)
        {
            byte[] b = global::System.Text.Encoding.UTF8.GetBytes(s ?? "null");
            target.write(b, 0, b.Length);
            target.flush();
        }
    }
}
