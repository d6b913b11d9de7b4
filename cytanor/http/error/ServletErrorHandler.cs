/*
 * Produces error responses for servlet requests. sendErrorPage lets the registered
 * ServletErrorHandlerProvider with the highest non-negative priority write the page; otherwise it
 * renders a built-in HTML page with the mapped status code, an escaped request URI and either the
 * exception text or its full stack trace. handleUnautorized sets 401 and runs a forced login
 * through a response wrapper that records whether the output stream was requested; if the
 * logged-in user changes, it redirects to the RequestPage parameter. isClientAbort recognises the
 * exceptions that two servlet containers raise when a client disconnects.
 */
using cytanor.authentication.@base;
using cytanor.error;
using cytanor.id;
using cytanor.logging;
using cytanor.plugin;
using cytanor.shared.servlet;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.nio.charset;
using java.util;
using javax.servlet;
using javax.servlet.http;

namespace cytanor.http.error
{
    [SourceFile("SourceFile")]
    public class ServletErrorHandler : Object
    {
        [LineNumberTable(new byte[]
        {
            159, 132, 66, 135, 103, 109, 109, 125, 109, 113, 131, 135, 111, 107, 112, 194, 
            105, 105, 105, 104, 127, 50, 127, 2, 127, 1, 106, 159, 4, 142, 127, 1, 
            127, 17, 127, 1, 191, 14, 3, 99, 141
        })]
        public static void sendErrorPage([DynamicAnnotation(new object[]
        {
            (sbyte)64,
            "Ljavax/annotation/Nonnull;"
        })] HttpServletRequest request, [DynamicAnnotation(new object[]
        {
            (sbyte)64,
            "Ljavax/annotation/Nonnull;"
        })] HttpServletResponse response, [DynamicAnnotation(new object[]
        {
            (sbyte)64,
            "Ljavax/annotation/Nonnull;"
        })] System.Exception th)
        {
            ArrayList arrayList = new ArrayList();
            ServerPluginManager instance = ServerPluginManager.getInstance();
            // Every provider is asked for a priority for this particular request and exception.
            List list = instance.get(ClassLiteral<ServletErrorHandlerProvider>.Value);
            if (list.size() > 0)
            {
                Iterator iterator = list.iterator();
                while (iterator.hasNext())
                {
                    ServletErrorHandlerProvider servletErrorHandlerProvider = (ServletErrorHandlerProvider)iterator.next();
                    int priority = servletErrorHandlerProvider.priority(request, response, th);
                    arrayList.add(new ProviderEntry(priority, servletErrorHandlerProvider));
                }
                // ProviderEntry orders by descending priority, so the highest comes first. For
                // example, priorities 5, -1 and 10 sort to 10, 5, -1, and the provider reporting
                // 10 writes the page; if all are negative, the built-in page is used.
                Collections.sort(arrayList);
                ProviderEntry entry = (ProviderEntry)arrayList.get(0);
                if (ProviderEntry.getPriority(entry) >= 0)
                {
                    entry.getProvider().sendErrorPage(request, response, th);
                    return;
                }
            }
            try
            {
                // The status is set before the output stream is taken and written.
                int httpStatusCode = ErrorCodeHelper.getHttpStatusCode(th);
                response.setStatus(httpStatusCode);
                ServletOutputStream outputStream = response.getOutputStream();
                StringWriter stringWriter = new StringWriter();
                stringWriter.write("<html><head><meta http-equiv='Content-Type' content='text/html;charset=UTF-8'/><title>Error " + httpStatusCode + "</title></head><body><h2>HTTP ERROR: " + httpStatusCode + "</h2><p>Problem accessing ");
                stringWriter.write(escapeHtml(request.getRequestURI()));
                stringWriter.write(". Reason:<pre>    ");
                // Depending on the exception and request, the page shows either only the
                // exception's toString or its full stack trace; both are HTML-escaped.
                if (ErrorCodeHelper.isHideStackTraceToUser(th, request))
                {
                    stringWriter.write(escapeHtml(Throwable.instancehelper_toString(th)));
                }
                else
                {
                    StringWriter traceWriter = new StringWriter();
                    Throwable.instancehelper_printStackTrace(th, new PrintWriter(traceWriter));
                    stringWriter.write(escapeHtml(traceWriter.toString()));
                }
                stringWriter.write("</pre></p><hr /><i><small>Powered by ");
                stringWriter.write(((ApplicationDescription)instance.getSingleInstance(ClassLiteral<ApplicationDescription>.Value)).getApplicationName());
                stringWriter.write("</small></i>");
                // The page is encoded as UTF-8 to match the meta charset written in its head.
                outputStream.write(String.instancehelper_getBytes(stringWriter.toString(), StandardCharsets.UTF_8));
            }
            catch (IOException ex)
            {
                // A write failure is only logged, so the caller never sees an IOException from
                // here.
                IOException ioException = ByteCodeHelper.MapException<IOException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
                LogManager.getConfigLogger().error(ioException);
            }
        }

        /// <summary>
        /// Returns null for null input and replaces the five characters &lt;, &gt;, &amp;, double
        /// quote and single quote with entities; every other character is copied unchanged.
        /// </summary>
        private static string escapeHtml(string text)
        {
            if (text == null)
            {
                return null;
            }
            int length = String.instancehelper_length(text);
            StringBuilder sb = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                char c = String.instancehelper_charAt(text, i);
                switch (c)
                {
                    case '<':
                        sb.append("&lt;");
                        break;
                    case '>':
                        sb.append("&gt;");
                        break;
                    case '&':
                        sb.append("&amp;");
                        break;
                    case '"':
                        sb.append("&quot;");
                        break;
                    case '\'':
                        sb.append("&#39;");
                        break;
                    default:
                        sb.append(c);
                        break;
                }
            }
            return sb.toString();
        }

        [LineNumberTable(new byte[]
        {
            159, 121, 130, 191, 65, 131
        })]
        public static bool isClientAbort([DynamicAnnotation(new object[]
        {
            (sbyte)64,
            "Ljavax/annotation/Nonnull;"
        })] System.Exception th)
        {
            // Compares the exact runtime class name; the hashCode switch just narrows the
            // candidates before equals, so subclasses of these exceptions do not count.
            string name = Object.instancehelper_getClass(th).getName();
            sbyte index = -1;
            switch (String.instancehelper_hashCode(name))
            {
                case -1969786470:
                    if (String.instancehelper_equals(name, "org.eclipse.jetty.io.EofException"))
                    {
                        index = 0;
                    }

                    break;
                case -423391992:
                    if (String.instancehelper_equals(name, "org.apache.catalina.connector.ClientAbortException"))
                    {
                        index = 1;
                    }

                    break;
            }

            switch (index)
            {
                case 0:
                case 1:
                    return true;
            }

            return false;
        }

        [Throws(new string[] { "java.io.IOException" })]
        [LineNumberTable(new byte[] { 159, 116, 65, 67, 145, 104, 238, 86, 108, 174, 100, 109, 111, 110, 101, 107, 110, 227, 69 })]
        public static bool handleUnautorized(HttpServletRequest request, HttpServletResponse response)
        {
            // The 401 is set up front; the wrapper below stops login code from sending it again
            // through sendError.
            response.setStatus(HttpServletResponse__Fields.SC_UNAUTHORIZED);
            // One-element array shared with the wrapper, so its getOutputStream can report back to
            // this method.
            bool[] outputRequested = new bool[1];
            HttpServletResponse hsr = new UnauthorizedResponseWrapper(response, outputRequested);
            // The user before the login attempt, compared afterwards to see whether forceLogin
            // actually switched accounts.
            GUID currentUserAccountID = UserManager.getInstance().getCurrentUserAccountID();
            if (LoginManager.forceLogin(request, hsr))
            {
                GUID currentUserAccountID2 = UserManager.getInstance().getCurrentUserAccountID();
                // Redirects only when a non-null user different from the previous one is now
                // logged in and the RequestPage parameter is present.
                if (currentUserAccountID2 != null && !Objects.equals(currentUserAccountID, currentUserAccountID2))
                {
                    string parameter = request.getParameter("RequestPage");
                    if (parameter != null)
                    {
                        string url = ServletUtils.createRedirectURL(request, parameter);
                        hsr.sendRedirect(url);
                        return false;
                    }
                }
            }
            // True only when the login steps never asked for the output stream; false after a
            // redirect or after any output was requested.
            return !outputRequested[0];
        }

        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        [Signature("Ljava/lang/Object;Ljava/lang/Comparable<Lcom/solrivik/http/error/ServletErrorHandler$a;>;")]
        [Implements(new string[] { "java.lang.Comparable" })]
        internal class ProviderEntry : Object, Comparable
        {
            private int priority;

            private ServletErrorHandlerProvider provider;

            [LineNumberTable(171)]
            public virtual int compareByPriority(ProviderEntry seh)
            {
                // The arguments are swapped relative to the usual order, so a higher priority
                // sorts first.
                return Integer.compare(seh.priority, this.priority);
            }

            [LineNumberTable(new byte[] { 159, 103, 98, 105, 104, 104 })]
            internal ProviderEntry(int i, ServletErrorHandlerProvider sehp)
            {
                this.priority = i;
                this.provider = sehp;
            }

            [LineNumberTable(163)]
            internal virtual ServletErrorHandlerProvider getProvider()
            {
                return this.provider;
            }

            [LineNumberTable(151)]
            [Modifiers(Modifiers.Public | Modifiers.Synthetic)]
            public virtual int compareTo(object obj)
            {
                return this.compareByPriority((ProviderEntry) obj);
            }

            // Static accessor that sendErrorPage uses to read the private priority of the top
            // entry.
            [LineNumberTable(151)]
            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            internal static int getPriority(ProviderEntry seh)
            {
                return seh.priority;
            }

            // Lets .NET sorting use the same descending-priority order as compareTo.
            int System.IComparable.CompareTo(object obj) => this.compareTo(obj);
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        [EnclosingMethod(null, "handleUnautorized", "(Ljavax.servlet.http.HttpServletRequest;Ljavax.servlet.http.HttpServletResponse;)Z")]
        internal sealed class UnauthorizedResponseWrapper : HttpServletResponseWrapper
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal bool[] outputRequested;

            [LineNumberTable(107)]
            internal UnauthorizedResponseWrapper(HttpServletResponse hsr, bool[] barr) : base(hsr)
            {
                this.outputRequested = barr;
            }

            [Throws(new string[] { "java.io.IOException" })]
            [LineNumberTable(new byte[] { 159, 115, 130, 106 })]
            public override ServletOutputStream getOutputStream()
            {
                // Marks the shared flag before handing out the real stream.
                this.outputRequested[0] = true;
                return base.getOutputStream();
            }

            [Throws(new string[] { "java.io.IOException" })]
            [LineNumberTable(new byte[] { 159, 113, 66, 105, 138 })]
            public override void sendError(int sc)
            {
                // Only a 401 is dropped, since the status was already set; any other code passes
                // through to the wrapped response.
                if (sc != HttpServletResponse__Fields.SC_UNAUTHORIZED)
                {
                    base.sendError(sc);
                }
            }

            [Throws(new string[] { "java.io.IOException" })]
            [LineNumberTable(new byte[] { 159, 112, 162, 107, 137 })]
            public override void flushBuffer()
            {
                // Flushing is passed on only after the output stream was requested; before that
                // the call does nothing.
                if (this.outputRequested[0])
                {
                    base.flushBuffer();
                }
            }
        }
    }
}
