/*
 * An HttpServletResponse that records only the status code and forwards cookies to an optional
 * target response, discarding headers and body. Status starts at 200 and is changed by setStatus,
 * sendError and sendRedirect, and getStatus reads it back. Text written through getWriter goes to
 * a PrintWriter that is built on first use. Because getOutputStream returns null, that writer ends
 * in a stream that drops every byte. The query methods report an uncommitted response with no
 * buffer, encoding, locale or headers.
 */
namespace cytanor.http.servlet
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    [global::IKVM.Attributes.Implements(new string[]
    {
        "javax.servlet.http.HttpServletResponse"
    })]
    public class NopHttpServletResponse : java.lang.Object, javax.servlet.http.HttpServletResponse, javax.servlet.ServletResponse
    {
        // The only response state kept. Every status-setting method overwrites it, so the last
        // call wins.
        private int status;
        // Created on the first getWriter call and reused afterwards.
        private java.io.PrintWriter writer;
        // Receives the cookies passed to addCookie; while null, cookies are dropped.
        private javax.servlet.http.HttpServletResponse cookieTarget;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            137,
            130,
            137
        })]
        public NopHttpServletResponse() : base()
        {
            // 200 is the value reported when no status method is ever called.
            this.status = javax.servlet.http.HttpServletResponse__Fields.SC_OK;
        }

        [global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
        [global::IKVM.Attributes.LineNumberTable(234)]
        public virtual javax.servlet.ServletOutputStream getOutputStream()
        {
            // Returning null here makes getWriter fall back to a discarding stream; an override
            // that returns a real stream would receive the writer's output.
            return null;
        }

        [global::IKVM.Attributes.LineNumberTable(170)]
        public virtual void setHeader(string key, string value)
        {
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            133,
            66,
            104
        })]
        public virtual void setCookieTarget(javax.servlet.http.HttpServletResponse cookieTarget)
        {
            // Can be set at any time, but only cookies added afterwards reach the target.
            this.cookieTarget = cookieTarget;
        }

        [global::IKVM.Attributes.LineNumberTable(44)]
        public virtual int getStatus()
        {
            return this.status;
        }

        [global::IKVM.Attributes.LineNumberTable(52)]
        public virtual string getHeader(string key)
        {
            return null;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            127,
            66,
            105,
            143
        })]
        public virtual void addCookie(javax.servlet.http.Cookie cookie)
        {
            if (this.cookieTarget != null)
            {
                // Cookies are the only piece of response state that leaves this object.
                this.cookieTarget.addCookie(cookie);
            }
        }

        [global::IKVM.Attributes.LineNumberTable(71)]
        public virtual void addDateHeader(string arg0, long arg1)
        {
        }

        [global::IKVM.Attributes.LineNumberTable(79)]
        public virtual void addHeader(string key, string value)
        {
        }

        [global::IKVM.Attributes.LineNumberTable(87)]
        public virtual void addIntHeader(string arg0, int arg1)
        {
        }

        [global::IKVM.Attributes.LineNumberTable(94)]
        public virtual bool containsHeader(string arg0)
        {
            // Always false, in line with setHeader and addHeader keeping nothing.
            return false;
        }

        [global::IKVM.Attributes.LineNumberTable(102)]
        public virtual string encodeRedirectURL(string arg0)
        {
            // The four encode methods return null, not the URL they are given.
            return null;
        }

        [global::IKVM.Attributes.LineNumberTable(110)]
        public virtual string encodeRedirectUrl(string arg0)
        {
            return null;
        }

        [global::IKVM.Attributes.LineNumberTable(119)]
        public virtual string encodeURL(string arg0)
        {
            return null;
        }

        [global::IKVM.Attributes.LineNumberTable(128)]
        public virtual string encodeUrl(string arg0)
        {
            return null;
        }

        [global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            108,
            66,
            104
        })]
        public virtual void sendError(int code)
        {
            // Both sendError variants only record the code; the message is ignored, and no body is
            // written and nothing is committed.
            this.status = code;
        }

        [global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            106,
            66,
            104
        })]
        public virtual void sendError(int code, string arg1)
        {
            this.status = code;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            104,
            66,
            108,
            111
        })]
        public virtual void sendRedirect(string location)
        {
            // 302 is recorded. The Location header goes through setHeader, which discards it, so
            // only the status shows that a redirect was sent.
            this.status = javax.servlet.http.HttpServletResponse__Fields.SC_FOUND;
            this.setHeader("Location", location);
        }

        [global::IKVM.Attributes.LineNumberTable(162)]
        public virtual void setDateHeader(string arg0, long arg1)
        {
        }

        [global::IKVM.Attributes.LineNumberTable(178)]
        public virtual void setIntHeader(string arg0, int arg1)
        {
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            96,
            98,
            104
        })]
        public virtual void setStatus(int code)
        {
            // Both setStatus variants only overwrite the status; the message argument is ignored.
            this.status = code;
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            94,
            130,
            104
        })]
        public virtual void setStatus(int code, string arg1)
        {
            this.status = code;
        }

        [global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
        [global::IKVM.Attributes.LineNumberTable(203)]
        public virtual void flushBuffer()
        {
        }

        [global::IKVM.Attributes.LineNumberTable(210)]
        public virtual int getBufferSize()
        {
            return 0;
        }

        [global::IKVM.Attributes.LineNumberTable(218)]
        public virtual string getCharacterEncoding()
        {
            return null;
        }

        [global::IKVM.Attributes.LineNumberTable(226)]
        public virtual java.util.Locale getLocale()
        {
            return null;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            82,
            130,
            105,
            152
        })]
        public virtual java.io.PrintWriter getWriter()
        {
            if (this.writer == null)
            {
                // getOutputStream is null here, so the ?? operator picks NopOutputStream. The
                // writer encodes with the platform default charset and flushes on println, so
                // getWriter().println("x") encodes and flushes bytes that are then dropped.
                this.writer = new java.io.PrintWriter(new java.io.OutputStreamWriter((java.io.OutputStream)this.getOutputStream() ?? new NopOutputStream()), true);
            }
            return this.writer;
        }

        private sealed class NopOutputStream : java.io.OutputStream
        {
            /// <summary>
            /// Discards each byte; the inherited array writes pass through here one byte at a time.
            /// </summary>
            public override void write(int b)
            {
            }
        }

        [global::IKVM.Attributes.LineNumberTable(253)]
        public virtual bool isCommitted()
        {
            // Reports uncommitted even after writing, because nothing is ever sent.
            return false;
        }

        [global::IKVM.Attributes.LineNumberTable(262)]
        public virtual void reset()
        {
        }

        [global::IKVM.Attributes.LineNumberTable(270)]
        public virtual void setBufferSize(int arg0)
        {
        }

        [global::IKVM.Attributes.LineNumberTable(278)]
        public virtual void setContentLength(int length)
        {
        }

        [global::IKVM.Attributes.LineNumberTable(286)]
        public virtual void setContentType(string type)
        {
        }

        [global::IKVM.Attributes.LineNumberTable(294)]
        public virtual void setLocale(java.util.Locale arg0)
        {
        }

        [global::IKVM.Attributes.LineNumberTable(301)]
        public virtual string getContentType()
        {
            return null;
        }

        [global::IKVM.Attributes.LineNumberTable(310)]
        public virtual void resetBuffer()
        {
        }

        [global::IKVM.Attributes.LineNumberTable(318)]
        public virtual void setCharacterEncoding(string arg0)
        {
        }

        [global::IKVM.Attributes.LineNumberTable(326)]
        public virtual void setContentLengthLong(long arg0)
        {
        }

        [global::IKVM.Attributes.Signature("()Ljava/util/Collection<Ljava/lang/String;>;")]
        [global::IKVM.Attributes.LineNumberTable(333)]
        public virtual java.util.Collection getHeaderNames()
        {
            // Returns null rather than an empty collection, as getHeaders below does too.
            return null;
        }

        [global::IKVM.Attributes.Signature("(Ljava/lang/String;)Ljava/util/Collection<Ljava/lang/String;>;")]
        [global::IKVM.Attributes.LineNumberTable(341)]
        public virtual java.util.Collection getHeaders(string arg0)
        {
            return null;
        }
    }
}
