/*
 * Wraps an input stream with a byte buffer that is refilled in blocks and supports mark and reset.
 * Reads are served from buf between pos and count. When that runs dry, fill either starts again at
 * the front or, while a mark is active, keeps the bytes from the mark on, shifting or growing the
 * buffer until it reaches marklimit. Large reads with no mark bypass the buffer. Closing drops the
 * source and empties the buffer, and later calls that need the source throw IOException.
 */
using System;

namespace cytanor.lib.io
{
    /// <summary>
    /// Input stream that reads its source in blocks into a fixed array, with mark and reset; the
    /// twin of FastBufferedOutputStream: nothing here locks, so callers must not share it across
    /// threads.
    /// </summary>
    public class FastBufferedInputStream : global::java.io.InputStream
    {
        protected internal byte[] buf;

        /// <summary>Number of valid bytes in buf.</summary>
        protected internal int count;

        /// <summary>Index of the next byte to hand out.</summary>
        protected internal int pos;

        /// <summary>Index of the mark, or -1 when no mark is set.</summary>
        protected internal int markpos = -1;

        /// <summary>
        /// Bytes the mark must survive; the buffer grows up to this size, and the mark is dropped
        /// once a full buffer of this size is reached.
        /// </summary>
        protected internal int marklimit;

        /// <summary>
        /// The wrapped stream, null once closed; source() turns that null into an IOException.
        /// </summary>
        protected internal global::java.io.InputStream @in;

        public FastBufferedInputStream(global::java.io.InputStream @in, int size)
        {
            if (size <= 0)
            {
                throw new global::java.lang.IllegalArgumentException("Buffer size <= 0");
            }
            this.@in = @in;
            buf = new byte[size];
        }

        public FastBufferedInputStream(global::java.io.InputStream @in)
            : this(@in, 8192)
        {
        }

        private global::java.io.InputStream source()
        {
            if (@in == null)
            {
                throw new global::java.io.IOException("Stream closed");
            }
            return @in;
        }

        /// <summary>
        /// Refills the buffer; keeps the bytes from the mark on while the mark is within its
        /// limit, growing the buffer up to the limit when needed.
        /// </summary>
        private void fill()
        {
            // Without a mark the old bytes are no longer needed, so filling starts at the front.
            if (markpos < 0)
            {
                pos = 0;
            }
            else if (pos >= buf.Length)
            {
                // With the mark inside the buffer, the bytes from the mark on move to the front:
                // with buf 8 long, markpos 3 and pos 8, five bytes move and pos becomes 5.
                if (markpos > 0)
                {
                    int keep = pos - markpos;
                    Array.Copy(buf, markpos, buf, 0, keep);
                    pos = keep;
                    markpos = 0;
                }
                else if (buf.Length >= marklimit)
                {
                    // With the mark at the front of a buffer already as large as marklimit, the
                    // mark is dropped and the buffer reused from the start.
                    markpos = -1;
                    pos = 0;
                }
                else
                {
                    // Otherwise the buffer doubles, capped at marklimit: 8 bytes with marklimit 20
                    // become 16, then 20.
                    byte[] grown = new byte[Math.Min(Math.Max(buf.Length * 2, 1), marklimit)];
                    Array.Copy(buf, 0, grown, 0, pos);
                    buf = grown;
                }
            }
            // count is set to pos before reading, so a read that returns no bytes leaves nothing
            // new to hand out.
            count = pos;
            int n = source().read(buf, pos, buf.Length - pos);
            if (n > 0)
            {
                count = n + pos;
            }
        }

        public override int read()
        {
            if (pos >= count)
            {
                fill();
                if (pos >= count)
                {
                    return -1;
                }
            }
            // The mask gives 0 to 255, which keeps -1 free to mean end of stream.
            return buf[pos++] & 0xFF;
        }

        private int readOnce(byte[] b, int off, int len)
        {
            int avail = count - pos;
            if (avail <= 0)
            {
                // Large reads with no mark go straight to the source.
                if (len >= buf.Length && markpos < 0)
                {
                    return source().read(b, off, len);
                }
                fill();
                avail = count - pos;
                if (avail <= 0)
                {
                    return -1;
                }
            }
            int n = Math.Min(avail, len);
            Array.Copy(buf, pos, b, off, n);
            pos += n;
            return n;
        }

        public override int read(byte[] b, int off, int len)
        {
            // A negative off, len, off + len or room after it sets the sign bit of the OR; this
            // also catches off + len overflowing.
            if ((off | len | (off + len) | (b.Length - (off + len))) < 0)
            {
                throw new global::java.lang.IndexOutOfBoundsException();
            }
            if (len == 0)
            {
                return 0;
            }
            int total = 0;
            while (true)
            {
                int n = readOnce(b, off + total, len - total);
                if (n <= 0)
                {
                    // Returns -1 only when nothing at all was read; otherwise the bytes read so
                    // far.
                    return (total == 0) ? n : total;
                }
                total += n;
                if (total >= len)
                {
                    return total;
                }
                global::java.io.InputStream input = @in;
                // Stops once the source reports nothing available, so a call that already has
                // bytes does not block waiting for more.
                if (input != null && input.available() <= 0)
                {
                    return total;
                }
            }
        }

        public override long skip(long n)
        {
            if (n <= 0)
            {
                return 0;
            }
            long avail = count - pos;
            if (avail <= 0)
            {
                if (markpos < 0)
                {
                    // With no mark and an empty buffer the skip goes straight to the source; with
                    // a mark set, bytes are buffered so that reset can return to them.
                    return source().skip(n);
                }
                fill();
                avail = count - pos;
                if (avail <= 0)
                {
                    return 0;
                }
            }
            long skipped = Math.Min(avail, n);
            pos += (int)skipped;
            return skipped;
        }

        public override int available()
        {
            int inBuffer = count - pos;
            int inSource = source().available();
            // Saturates at int.MaxValue instead of letting the sum overflow.
            return (inBuffer > int.MaxValue - inSource) ? int.MaxValue : inBuffer + inSource;
        }

        public override void mark(int readlimit)
        {
            marklimit = readlimit;
            markpos = pos;
        }

        public override void reset()
        {
            // Called for its check alone: reset on a closed stream throws.
            source();
            if (markpos < 0)
            {
                throw new global::java.io.IOException("Resetting to invalid mark");
            }
            pos = markpos;
        }

        public override bool markSupported()
        {
            return true;
        }

        public override void close()
        {
            global::java.io.InputStream input = @in;
            @in = null;
            // An empty buffer and zero counts send later reads through fill, where source()
            // throws; a second close does nothing more, since the source is already null.
            buf = new byte[0];
            count = pos = 0;
            if (input != null)
            {
                input.close();
            }
        }
    }
}
