// Stand-in piece (lang group) for java.io.PrintStream until the io group's lands: the constructor System.out uses.
namespace java.io
{
    public partial class PrintStream : OutputStream
    {
        private readonly OutputStream target;
        public PrintStream(OutputStream @out, bool autoFlush, string encoding) { target = @out; }
        public override void write(int b) => target.write(b);
    }
}
