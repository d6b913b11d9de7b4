/*
 * Collects single bytes and short arrays in a fixed-size array and hands them to the wrapped
 * stream in larger writes, so the wrapped stream gets fewer calls. Bytes wait in buf[0..count)
 * until the array is full, a write would not fit, or flush or close runs. An array at least as
 * long as the buffer skips it, but only after pending bytes go out, which keeps output order. No
 * method here synchronizes, so one instance should have one writing thread at a time.
 */
using System;

namespace cytanor.lib.io
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class FastBufferedOutputStream : global::java.io.OutputStream
    {
        /// <summary>
        /// Pending bytes live in buf[0..count), and count stays between 0 and buf.Length.
        /// </summary>
        protected internal byte[] buf;

        protected internal int count;

        protected internal global::java.io.OutputStream @out;

        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 66, 105, 104, 109 })]
        public FastBufferedOutputStream(global::java.io.OutputStream @out, int size)
        {
            this.@out = @out;
            buf = new byte[size];
        }

        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 130, 111 })]
        public FastBufferedOutputStream(global::java.io.OutputStream @out)
            : this(@out, 8192)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 118, 130, 106, 116, 95, 26, 31, 40, 142, 127, 23 })]
        public override void close()
        {
            global::java.io.OutputStream stream = @out;
            global::System.Exception primary = null;
            // Pending bytes are written before the wrapped stream is closed. If that write fails,
            // the wrapped stream is still closed and the first exception is rethrown.
            try
            {
                flushBuffer();
            }
            catch (global::System.Exception ex)
            {
                primary = ex;
                throw;
            }
            finally
            {
                if (stream != null)
                {
                    if (primary != null)
                    {
                        try
                        {
                            // Closing after a failed flush must not hide the flush error, so a
                            // close failure is attached to it as suppressed.
                            stream.close();
                        }
                        catch (global::System.Exception suppressed)
                        {
                            global::java.lang.Throwable.instancehelper_addSuppressed(primary, suppressed);
                        }
                    }
                    else
                    {
                        stream.close();
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 120, 98, 103, 110 })]
        public override void flush()
        {
            // Buffered bytes must reach the wrapped stream before its own flush, or they would
            // stay here and not be flushed.
            flushBuffer();
            @out.flush();
        }

        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 162, 106, 121, 136 })]
        private void flushBuffer()
        {
            // With an empty buffer nothing is called, so flushing an idle stream issues no
            // zero-length write.
            if (count > 0)
            {
                @out.write(buf, 0, count);
                count = 0;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 128, 130, 112, 135, 125 })]
        public override void write(int b)
        {
            // The buffer is emptied only when it is full and another byte arrives. With 8192
            // bytes, the 8193rd byte triggers the write of the first 8192.
            if (count >= buf.Length)
            {
                flushBuffer();
            }
            buf[count++] = (byte)b;
        }

        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 125, 98, 203, 103, 113, 130, 114, 135, 117, 111 })]
        public override void write(byte[] b, int off, int len)
        {
            // Example with an 8192-byte buffer holding 100 bytes: a 9000-byte write first sends
            // the 100 bytes, then the 9000 directly, without copying them.
            if (len >= buf.Length)
            {
                flushBuffer();
                @out.write(b, off, len);
                return;
            }
            // Example: with 8000 held and 300 arriving, 300 exceeds the 192 free bytes. The 8000
            // go out first and the 300 start at index 0, so a write is never split across the
            // buffer.
            if (len > buf.Length - count)
            {
                flushBuffer();
            }
            global::java.lang.System.arraycopy(b, off, buf, count, len);
            count += len;
        }
    }
}
