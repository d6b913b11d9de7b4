// Stand-in servlet container: helpers that make java.util values and streams for the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace stubs.host
{
    internal static class JavaUtil
    {
        public static java.util.Map NewMap() => new java.util.HashMap();
        public static java.util.List NewList(IEnumerable<object> items = null)
        {
            var l = new java.util.ArrayList();
            if (items != null) foreach (var i in items) l.add(i);
            return l;
        }
        public static java.util.Set NewSet(IEnumerable<object> items)
        {
            var s = new java.util.LinkedHashSet();
            foreach (var i in items) s.add(i);
            return s;
        }
        public static java.util.Locale NewLocale(string lang, string country) => new java.util.Locale(lang ?? "", country ?? "");
        public static java.util.Enumeration Enumerate(IEnumerable<object> items) => new ListEnumeration(items.ToList());

        private sealed class ListEnumeration : java.lang.Object, java.util.Enumeration
        {
            private readonly List<object> items; private int pos;
            public ListEnumeration(List<object> items) { this.items = items; }
            public bool hasMoreElements() => pos < items.Count;
            /// <summary>
            /// Reading past the end throws IllegalStateException here, where java.util.Enumeration
            /// specifies NoSuchElementException.
            /// </summary>
            public object nextElement() => pos < items.Count ? items[pos++] : throw new java.lang.IllegalStateException("NoSuchElement");
        }

        public static long ParseHttpDate(string v)
        {
            if (v == null) return -1;
            if (DateTimeOffset.TryParse(v, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal, out var d))
                return d.ToUnixTimeMilliseconds();
            throw new java.lang.IllegalArgumentException(v);
        }
        public static string FormatHttpDate(long millis) => DateTimeOffset.FromUnixTimeMilliseconds(millis).UtcDateTime.ToString("R");
    }

    // A java.io.InputStream over a .NET stream.
    internal class NetInputStream : javax.servlet.ServletInputStream
    {
        private readonly System.IO.Stream s; private bool finished;
        public NetInputStream(System.IO.Stream s) { this.s = s; }
        public override int read() { int b = s.ReadByte(); if (b < 0) finished = true; return b; }
        public override int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            int n = s.Read(b, off, len);
            if (n <= 0) { finished = true; return -1; }
            return n;
        }
        public override int available() { try { return s.CanSeek ? (int)Math.Min(int.MaxValue, s.Length - s.Position) : 0; } catch { return 0; } }
        public override void close() => s.Dispose();
        public override bool isFinished() => finished;
        public override bool isReady() => true;
        /// <summary>
        /// This stub calls onDataAvailable and then onAllDataRead at once on the caller's thread,
        /// whatever the request state. A servlet container invokes them only as data arrives, and
        /// throws IllegalStateException outside async or upgrade mode.
        /// </summary>
        public override void setReadListener(javax.servlet.ReadListener l)
        {
            if (l == null) throw new java.lang.NullPointerException();
            try { l.onDataAvailable(); l.onAllDataRead(); } catch (Exception e) { l.onError(e); }
        }
    }
}

namespace stubs.host
{
    // A java.io.OutputStream over a .NET stream.
    internal sealed class NetOutputStream : java.io.OutputStream
    {
        private readonly System.IO.Stream s;
        public NetOutputStream(System.IO.Stream s) { this.s = s; }
        public override void write(int b) => s.WriteByte((byte)b);
        public override void write(byte[] b, int off, int len) => s.Write(b, off, len);
        public override void flush() => s.Flush();
        public override void close() => s.Dispose();
    }
}
