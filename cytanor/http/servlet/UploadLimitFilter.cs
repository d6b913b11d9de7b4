/*
 * Caps how many bytes a servlet request body may deliver. doFilter wraps each incoming request in
 * UploadLimitRequest and passes it down the chain with the original response. When downstream code
 * asks for the body, the wrapper lazily builds one LimitedInputStream around the container's
 * stream. That stream keeps a running byte count, throws an IOException once the count passes
 * 2147483647, and forwards its other calls to the wrapped stream. init and destroy do nothing, so
 * the filter itself holds no configuration.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using j = java.lang;
using javax.servlet;
using javax.servlet.http;

namespace cytanor.http.servlet
{
    [Implements(new string[] { "javax.servlet.Filter" })]
    [SourceFile("SourceFile")]
    public class UploadLimitFilter : j.Object, Filter
    {
        [IKVM.Attributes.LineNumberTable(23)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UploadLimitFilter()
        {
        }

        [IKVM.Attributes.LineNumberTable(32)]
        public virtual void destroy()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.io.IOException", "javax.servlet.ServletException" })]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 132, 66, 238, 76, 107 })]
        public virtual void doFilter(ServletRequest request, ServletResponse response, FilterChain chain)
        {
            // The cast requires an HTTP request; any other ServletRequest fails here. A new
            // wrapper on each call gives each request its own byte count.
            UploadLimitFilter.UploadLimitRequest wrapper = new UploadLimitFilter.UploadLimitRequest(this, (HttpServletRequest)(object)request);
            chain.doFilter(wrapper, response);
        }

        [IKVM.Attributes.LineNumberTable(62)]
        [Throws(new string[] { "javax.servlet.ServletException" })]
        public virtual void init(FilterConfig filterConfig)
        {
        }

        // Request wrapper that overrides only getInputStream; every other request method falls
        // through to the wrapped request.
        [SourceFile("SourceFile")]
        [EnclosingMethod(null, "doFilter", "(Ljavax.servlet.ServletRequest;Ljavax.servlet.ServletResponse;Ljavax.servlet.FilterChain;)V")]
        internal class UploadLimitRequest : HttpServletRequestWrapper
        {
            
            /// <summary>
            /// Created on the first getInputStream call and then reused, so the byte count spans
            /// every read of the body, however many times the stream is fetched.
            /// </summary>
            private ServletInputStream inputStream;

            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal UploadLimitFilter outer;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(40)]
            internal UploadLimitRequest(UploadLimitFilter filter, HttpServletRequest request)
                : base(request)
            {
                outer = filter;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 130, 105, 147 })]
            [Throws(new string[] { "java.io.IOException" })]
            public override ServletInputStream getInputStream()
            {

                // Without this cache, each call would hand out a fresh stream with a zero count,
                // and a caller could restart the limit just by fetching the stream again.
                if (inputStream == null)
                {
                    inputStream = new UploadLimitFilter.LimitedInputStream(base.getInputStream(), null);
                }

                return inputStream;
            }
        }

        [SourceFile("SourceFile")]
        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        internal class LimitedInputStream : ServletInputStream
        {
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private ServletInputStream _wasInputStream;

            /// <summary>
            /// Running total of bytes counted. It is a long so it can pass the int-sized limit it
            /// is compared against without overflowing.
            /// </summary>
            private long bytesRead;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [Modifiers(Modifiers.Synthetic)]
            [IKVM.Attributes.LineNumberTable(67)]
            internal LimitedInputStream(ServletInputStream sis, UploadLimitFilter.UploadLimitRequest request)
                : this(sis)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[] { 159, 123, 98, 105, 104 })]
            private LimitedInputStream(ServletInputStream sis)
            {
                _wasInputStream = sis;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [Throws(new string[] { "java.io.IOException" })]
            [IKVM.Attributes.LineNumberTable(86)]
            public override int available()
            {
                return _wasInputStream.available();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [Throws(new string[] { "java.io.IOException" })]
            [IKVM.Attributes.LineNumberTable(new byte[] { 159, 119, 130, 113, 112, 111, 145 })]
            public override int read(byte[] b, int off, int len)
            {
                // The count grows by whatever the wrapped read returned, and the check runs after
                // the copy. Example: with bytesRead at 2147483000 and a read returning 1000, the
                // total of 2147484000 exceeds 2147483647. The exception is then thrown even though
                // the bytes were already written into b.
                int num = _wasInputStream.read(b, off, len);
                bytesRead += num;
                if (bytesRead > 2147483647L)
                {
                    throw new java.io.IOException("Exceeded maximum upload limit of 2GB");
                }
                return num;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(new byte[]
            {
                159, 116, 162, 125, 145
            })]
            [Throws(new string[] { "java.io.IOException" })]
            public override int read()
            {
                // Here the count is raised before the wrapped read. The call that would take the
                // total to 2147483648 therefore throws without consuming a byte from the
                // underlying stream.
                long num = ++bytesRead;
                if (num > 2147483647L)
                {
                    throw new java.io.IOException("Exceeded maximum upload limit of 2GB");
                }
                return _wasInputStream.read();
            }

            [IKVM.Attributes.LineNumberTable(new byte[]
            {
                159, 113, 130, 110
            })]
            [Throws(new string[]
            {
                "java.io.IOException"
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void close()
            {
                // Closing this wrapper also closes the container's stream.
                _wasInputStream.close();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(126)]
            public override bool isFinished()
            {
                // isFinished, isReady and setReadListener only delegate; they neither read nor
                // change bytesRead.
                return _wasInputStream.isFinished();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [IKVM.Attributes.LineNumberTable(134)]
            public override bool isReady()
            {
                return _wasInputStream.isReady();
            }

            [LineNumberTable(new byte[]
            {
                159,
                107,
                130,
                111
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void setReadListener(ReadListener listener)
            {
                _wasInputStream.setReadListener(listener);
            }
        }

    }


}
