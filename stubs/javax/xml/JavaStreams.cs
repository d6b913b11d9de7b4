// Stand-in plumbing: java.io streams seen as .NET Stream/TextReader/TextWriter for the XML stand-ins.
namespace javax.xml
{
    /// <summary>
    /// Adapts java.io streams, readers and writers to the .NET Stream, TextReader and TextWriter
    /// types that System.Xml takes. Only forward reading or writing works, and Length, Position,
    /// Seek and SetLength throw NotSupportedException.
    /// </summary>
    internal static class JavaStreams
    {
        internal static global::System.IO.Stream In(java.io.InputStream s) => new InStream(s);
        internal static global::System.IO.Stream Out(java.io.OutputStream s) => new OutStream(s);
        internal static global::System.IO.TextReader In(java.io.Reader r) => new InReader(r);
        internal static global::System.IO.TextWriter Out(java.io.Writer w) => new OutWriter(w);

        internal static java.io.IOException Wrap(global::System.Exception e) => e as java.io.IOException ?? new java.io.IOException(e.Message, e);

        private sealed class InStream : global::System.IO.Stream
        {
            private readonly java.io.InputStream s;
            internal InStream(java.io.InputStream s) { this.s = s; }
            public override int Read(byte[] buffer, int offset, int count)
            {
                if (count == 0) return 0;
                int n = s.read(buffer, offset, count);
                // Java signals end of stream with -1 while a .NET Stream signals it with 0, so a
                // negative count becomes 0.
                return n < 0 ? 0 : n;
            }
            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => false;
            public override long Length => throw new global::System.NotSupportedException();
            public override long Position { get => throw new global::System.NotSupportedException(); set => throw new global::System.NotSupportedException(); }
            public override void Flush() { }
            public override long Seek(long offset, global::System.IO.SeekOrigin origin) => throw new global::System.NotSupportedException();
            public override void SetLength(long value) => throw new global::System.NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => throw new global::System.NotSupportedException();
        }

        private sealed class OutStream : global::System.IO.Stream
        {
            private readonly java.io.OutputStream s;
            internal OutStream(java.io.OutputStream s) { this.s = s; }
            public override void Write(byte[] buffer, int offset, int count) { if (count > 0) s.write(buffer, offset, count); }
            public override void Flush() => s.flush();
            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new global::System.NotSupportedException();
            public override long Position { get => throw new global::System.NotSupportedException(); set => throw new global::System.NotSupportedException(); }
            public override int Read(byte[] buffer, int offset, int count) => throw new global::System.NotSupportedException();
            public override long Seek(long offset, global::System.IO.SeekOrigin origin) => throw new global::System.NotSupportedException();
            public override void SetLength(long value) => throw new global::System.NotSupportedException();
        }

        private sealed class InReader : global::System.IO.TextReader
        {
            private readonly java.io.Reader r;
            private int peeked = -2;
            internal InReader(java.io.Reader r) { this.r = r; }
            private int ReadOne()
            {
                var one = new char[1];
                int n;
                while ((n = r.read(one, 0, 1)) == 0) { }
                return n < 0 ? -1 : one[0];
            }
            public override int Peek() { if (peeked == -2) peeked = ReadOne(); return peeked; }
            public override int Read() { if (peeked != -2) { int p = peeked; peeked = -2; return p; } return ReadOne(); }
            public override int Read(char[] buffer, int index, int count)
            {
                if (count == 0) return 0;
                int got = 0;
                if (peeked != -2) { if (peeked < 0) return 0; buffer[index] = (char)peeked; peeked = -2; got = 1; if (count == 1) return 1; }
                int n = r.read(buffer, index + got, count - got);
                return n < 0 ? got : got + n;
            }
        }

        private sealed class OutWriter : global::System.IO.TextWriter
        {
            private readonly java.io.Writer w;
            internal OutWriter(java.io.Writer w) { this.w = w; }
            /// <summary>
            /// Reports UTF-16 whatever encoding the wrapped writer uses, and a System.Xml writer
            /// built over this adapter takes the encoding for its XML declaration from this
            /// property.
            /// </summary>
            public override global::System.Text.Encoding Encoding => global::System.Text.Encoding.Unicode;
            public override void Write(char value) => w.write(new[] { value }, 0, 1);
            public override void Write(char[] buffer, int index, int count) { if (count > 0) w.write(buffer, index, count); }
            public override void Write(string value) { if (!string.IsNullOrEmpty(value)) w.write(value.ToCharArray(), 0, value.Length); }
            public override void Flush() => w.flush();
        }
    }
}
