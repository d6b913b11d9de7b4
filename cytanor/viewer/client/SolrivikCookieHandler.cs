/*
 * Keeps an in-memory cookie store for the viewer's Java networking layer: `put` parses
 * `Set-Cookie` response values into `CookieEntry` objects, and `get` turns the stored entries that
 * fit a request URI into one `Cookie` header. A cookie string can be preloaded, either through
 * `create` for a given URL or through `setInitialCookie`, which fills a static list that every
 * handler built with the public constructor copies. `CookieEntry` parses one cookie, checks its
 * `domain` attribute against the origin host, parses `expires` dates and decides whether it
 * applies to a URI. The `get`, `put` and `clear` methods each lock on the `cookies` list object,
 * so calls from several threads do not change the list at the same time.
 */
using System;
using System.Threading;

namespace cytanor.viewer.client
{
    using ArrayList = java.util.ArrayList;
    using URI = java.net.URI;
    using URISyntaxException = java.net.URISyntaxException;

    public class SolrivikCookieHandler : java.net.CookieHandler
    {
        /// <summary>
        /// Filled by `setInitialCookie` and read by the public constructor. Handlers that were
        /// already built keep their own copy, so a later call only affects new handlers.
        /// </summary>
        private static java.util.List initialCookies;
        /// <summary>
        /// Assigned once in the constructor and never replaced, so it can also serve as the monitor
        /// object for the locks in `get`, `put` and `clear`.
        /// </summary>
        private java.util.List cookies;

        /// <summary>
        /// One stored cookie: the name, the value, the URI it came from, an optional expiry and a
        /// path that defaults to "/". The `domain` attribute is checked during parsing but not
        /// stored, so matching later depends on the exact origin host.
        /// </summary>
        internal class CookieEntry : java.lang.Object
        {
            private string name;
            private string value;
            private java.net.URI origin;
            private java.util.Date expires;
            private string path;
            /// <summary>
            /// Shared by all entries and set up in the static constructor. They accept the "Wdy, dd
            /// MMM yyyy" form and the dashed "dd-MMM-yyyy" form, both read as GMT with the US
            /// locale.
            /// </summary>
            private static java.text.DateFormat expiresFormat;
            private static java.text.DateFormat expiresFormatDashed;

            /// <summary>
            /// A cookie with no `expires` attribute never expires here. Otherwise it counts as
            /// expired once the current time is strictly after the parsed date.
            /// </summary>
            public virtual bool IsExpired()
            {
                if (expires == null)
                {
                    return false;
                }
                java.util.Date d = new java.util.Date();
                return d.after(expires);
            }

            private int GetEffectivePort(java.net.URI uri)
            {
                int d = uri.getPort();
                if (d == -1)
                {
                    if (java.lang.String.instancehelper_equalsIgnoreCase("https", uri.getScheme()))
                    {
                        d = 443;
                    }
                    else
                    {
                        if (java.lang.String.instancehelper_equalsIgnoreCase("http", uri.getScheme()))
                        {
                            d = 80;
                        }
                    }
                }
                return d;
            }

            /// <summary>
            /// Parses one header value of the form "name=value; attr=val; ...". The first segment
            /// gives the name and value, and the later segments are read as attributes. Unknown
            /// attribute keys are ignored, and a bad `domain` or `expires` value throws
            /// `IllegalArgumentException`.
            /// </summary>
            public CookieEntry(java.net.URI uri, string str)
            {
                string[] parts = java.lang.String.instancehelper_split(str, ";");
                string first = java.lang.String.instancehelper_trim(parts[0]);
                origin = uri;
                // The separator is the first '=' (code 61), so the value may itself contain '='.
                // For example, "k=a=b" gives the name "k" and the value "a=b".
                int separator = java.lang.String.instancehelper_indexOf(first, 61);
                name = java.lang.String.instancehelper_substring(first, 0, separator);
                value = java.lang.String.instancehelper_substring(first, separator + 1);
                path = "/";
                // Attributes are read from left to right, so a later `path` or `expires`
                // overwrites an earlier one.
                for (int index = 1; index < parts.Length; index++)
                {
                    string attribute = java.lang.String.instancehelper_trim(parts[index]);
                    int attributeSeparator = java.lang.String.instancehelper_indexOf(attribute, 61);
                    // Flag attributes without '=', such as "Secure" or "HttpOnly", are skipped and
                    // have no effect.
                    if (attributeSeparator == -1)
                    {
                        continue;
                    }
                    string key = java.lang.String.instancehelper_substring(attribute, 0, attributeSeparator);
                    string attributeValue = java.lang.String.instancehelper_substring(attribute, attributeSeparator + 1);
                    if (java.lang.String.instancehelper_equalsIgnoreCase(key, "domain"))
                    {
                        string host = uri.getHost();
                        if (!java.lang.String.instancehelper_equals(host, attributeValue))
                        {
                            if (!java.lang.String.instancehelper_startsWith(attributeValue, "."))
                            {
                                attributeValue = new java.lang.StringBuilder().append(".").append(attributeValue).toString();
                            }
                            // The suffix starts at the first '.' (code 46), so only the parent one
                            // level up is allowed. For example, "a.b.example.com" accepts
                            // ".b.example.com" but not ".example.com".
                            string hostDomain = java.lang.String.instancehelper_substring(host, java.lang.String.instancehelper_indexOf(host, 46));
                            if (!java.lang.String.instancehelper_equals(hostDomain, attributeValue))
                            {
                                throw new java.lang.IllegalArgumentException("Trying to set foreign cookie");
                            }
                        }
                    }
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(key, "path"))
                    {
                        path = attributeValue;
                    }
                    else if (java.lang.String.instancehelper_equalsIgnoreCase(key, "expires"))
                    {
                        // The spaced date format is tried first and the dashed one second. Only if
                        // both fail is the cookie rejected, with the bad text in the message.
                        try
                        {
                            expires = expiresFormat.parse(attributeValue);
                        }
                        catch (java.text.ParseException)
                        {
                            try
                            {
                                expires = expiresFormatDashed.parse(attributeValue);
                            }
                            catch (java.text.ParseException)
                            {
                                throw new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append("Bad date format in header: ").append(attributeValue).toString());
                            }
                        }
                    }
                }
            }

            public virtual string getName()
            {
                return name;
            }

            public virtual java.net.URI GetUri()
            {
                return origin;
            }

            public virtual string GetPath()
            {
                return path;
            }

            /// <summary>
            /// A cookie applies when it has not expired, its host equals the request host exactly,
            /// and the effective ports are equal. The request path must also start with the cookie
            /// path.
            /// </summary>
            public virtual bool MatchesUri(java.net.URI uri)
            {
                if (IsExpired())
                {
                    return false;
                }
                // A request URI without a host matches only cookies whose origin also had no host.
                string d = uri.getHost();
                if ((object)d == null)
                {
                    if ((object)origin.getHost() != null)
                    {
                        return false;
                    }
                }
                else if (!java.lang.String.instancehelper_equals(d, origin.getHost()))
                {
                    return false;
                }
                int e = GetEffectivePort(origin);
                int f = GetEffectivePort(uri);
                if (e != f)
                {
                    return false;
                }
                // A missing request path is treated as "/". The test is a plain string prefix, so
                // cookie path "/a" also matches "/ab".
                string g = uri.getPath();
                if ((object)g == null)
                {
                    g = "/";
                }
                return java.lang.String.instancehelper_startsWith(g, path);
            }

            /// <summary>
            /// Yields the "name=value" form used both in the `Cookie` header and as the duplicate
            /// key in `get`.
            /// </summary>
            public override string toString()
            {
                java.lang.StringBuilder d = new java.lang.StringBuilder(name);
                d.append("=");
                d.append(value);
                return d.toString();
            }

            /// <summary>
            /// Both formats use "k:m:s", so the hour runs 1 to 24 and the fields may be one or two
            /// digits.
            /// </summary>
            static CookieEntry()
            {
                expiresFormat = new java.text.SimpleDateFormat("E, dd MMM yyyy k:m:s 'GMT'", java.util.Locale.US);
                expiresFormat.setTimeZone(java.util.TimeZone.getTimeZone("GMT"));
                expiresFormatDashed = new java.text.SimpleDateFormat("E, dd-MMM-yyyy k:m:s 'GMT'", java.util.Locale.US);
                expiresFormatDashed.setTimeZone(java.util.TimeZone.getTimeZone("GMT"));
            }
        }

        /// <summary>
        /// Builds the `Cookie` header for a request. The result is a read-only copy of
        /// `requestHeaders` with a `Cookie` entry added only if at least one stored cookie matches.
        /// That entry replaces any `Cookie` value the caller passed in.
        /// </summary>
        public override java.util.Map @get(java.net.URI uri, java.util.Map requestHeaders)
        {
            java.lang.StringBuilder b = new java.lang.StringBuilder();
            java.util.List c;
            // The local variable `c` holds the locked object so that the `finally` block releases
            // the same monitor it entered.
            System.Threading.Monitor.Enter(c = cookies);
            java.util.HashSet d;
            java.util.Iterator e;
            SolrivikCookieHandler.CookieEntry f;
            string g;
            try
            {
                d = new java.util.HashSet();
                e = cookies.iterator();
                while (true)
                {
                    if (!e.hasNext())
                    {
                        break;
                    }

                    f = (SolrivikCookieHandler.CookieEntry)e.next();
                    // The `null` entries are skipped rather than removed.
                    if (f == null)
                    {
                        continue;
                    }
                    // Expired cookies are removed through the iterator as a side effect of
                    // reading. This is the only place where expired entries leave the list.
                    if (f.IsExpired())
                    {
                        e.remove();
                    }
                    else
                    {
                        if (f.MatchesUri(uri))
                        {
                            g = f.toString();
                            // Duplicates are found by the full "name=value" text. For example,
                            // entries a=1, b=2 and a=1 give "a=1;b=2". The pair a=1 and a=2 would
                            // both be sent, because their texts differ.
                            if (d.contains(g))
                            {
                                continue;
                            }
                            // Pairs are joined with ";" and no space.
                            if (b.length() > 0)
                            {
                                b.append(";");
                            }
                            b.append(g);
                            d.add(g);
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(c);
            }
            // The caller's map is copied, so the map passed in is never changed.
            java.util.HashMap h = new java.util.HashMap(requestHeaders);
            if (b.length() > 0)
            {
                java.util.List i = java.util.Collections.singletonList(b.toString());
                h.put("Cookie", i);
            }
            return java.util.Collections.unmodifiableMap(h);
        }

        /// <summary>
        /// Starts from the static preloaded list, if `setInitialCookie` has set one.
        /// </summary>
        public SolrivikCookieHandler() : this(SolrivikCookieHandler.initialCookies)
        {
        }

        /// <summary>
        /// Copies the entry references into a new `LinkedList`, so adding or removing cookies later
        /// does not touch `initial`. A `null` list gives an empty store.
        /// </summary>
        private SolrivikCookieHandler(java.util.List initial) : base()
        {
            cookies = new java.util.LinkedList();
            if (initial != null)
            {
                cookies.addAll(initial);
            }
        }

        /// <summary>
        /// Turns a preload string into entries tied to `uri`. Each part is logged and skipped if it
        /// fails, and a `null` string gives an empty list.
        /// </summary>
        private static java.util.ArrayList ParseCookies(java.net.URI uri, string str)
        {
            java.util.ArrayList b = new java.util.ArrayList();
            if (str != null)
            {
                // Each ";" part is read as its own cookie, so preloaded cookies get no attributes.
                // For example, "a=1; path=/x" gives two cookies, "a" and "path", both with path
                // "/".
                string[] c = java.lang.String.instancehelper_split(str, ";");
                int d = c.Length;
                int e = 0;
                while (true)
                {
                    if (e >= d)
                    {
                        break;
                    }
                    string f = c[e];
                    string g = java.lang.String.instancehelper_trim(f);
                    try
                    {
                        b.add(new SolrivikCookieHandler.CookieEntry(uri, g));
                    }
                    catch (global::System.Exception ex)
                    {
                        // A .NET exception that maps to a Java `RuntimeException` is logged and
                        // that part is skipped. Any other exception is rethrown and stops parsing.
                        java.lang.RuntimeException k = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.RuntimeException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                        if (k == null)
                        {
                            throw;
                        }
                        java.lang.RuntimeException i = k;
                        ViewerUtils.error(new java.lang.StringBuilder().append("Invalid cookie: ").append(g).append('\n').append(i).toString());
                    }
                    e++;
                }
            }
            return b;
        }

        /// <summary>
        /// Creates a handler preloaded with `cookies` for the URL. If the URL cannot be turned into
        /// a URI, the error is logged and the handler starts empty instead of failing. This path
        /// does not use the static `initialCookies`.
        /// </summary>
        public static SolrivikCookieHandler create(java.net.URL url, string cookies)
        {
            URI uri;
            ArrayList initial;
            try
            {
                uri = url.toURI();
                initial = ParseCookies(uri, cookies);
            }
            catch (URISyntaxException ex)
            {
                ViewerUtils.error(new java.lang.StringBuilder().append("Invalid url: ").append(url).append('\n').append(ex).toString());
                initial = null;
            }
            SolrivikCookieHandler result = new SolrivikCookieHandler(initial);
            return result;
        }

        /// <summary>
        /// Replaces the shared preload list. Parse errors for each cookie are logged inside
        /// `ParseCookies`, so this call does not throw for a bad cookie.
        /// </summary>
        public static void setInitialCookie(java.net.URI uri, string cookies)
        {
            SolrivikCookieHandler.initialCookies = ParseCookies(uri, cookies);
        }

        static SolrivikCookieHandler()
        {
            try
            {
                java.net.URI uri = new java.net.URI("http://localhost/");
                java.util.HashMap requestHeaders = new java.util.HashMap();
                new CookieEntry(uri, "a=b;path=b").toString();
                SolrivikCookieHandler solrivikCookieHandler = new SolrivikCookieHandler();
                solrivikCookieHandler.get(uri, requestHeaders);
                solrivikCookieHandler.put(uri, requestHeaders);
            }
            catch (Exception ex)
            {
                java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                if (mapped == null)
                {
                    throw;
                }
                ViewerUtils.printStackTrace(mapped);
            }
        }

        /// <summary>
        /// Stores cookies from the first header whose key equals "Set-Cookie", ignoring case. Each
        /// value in that header's list is one cookie. A `null` header map instead removes one
        /// stored cookie for the URI's host and scheme.
        /// </summary>
        public override void put(java.net.URI uri, java.util.Map responseHeaders)
        {
            java.util.List list = null;
            if (responseHeaders != null)
            {
                java.util.Iterator it = responseHeaders.entrySet().iterator();
                while (true)
                {
                    if (!it.hasNext())
                    {
                        break;
                    }
                    java.util.Map.Entry entry = (java.util.Map.Entry)it.next();
                    // The header key is cast to `string`, and the loop stops at the first match.
                    // Any further Set-Cookie keys that differ only in case are ignored.
                    if (java.lang.String.instancehelper_equalsIgnoreCase("Set-Cookie", (string)entry.getKey()))
                    {
                        list = (java.util.List)entry.getValue();
                        break;
                    }
                }
            }
            else
            {
                // In this branch `list` stays `null`, so only the removal below happens. At most
                // one entry, the first with the same host and scheme, is removed, whatever its
                // name or path.
                java.util.List lockList = cookies;
                System.Threading.Monitor.Enter(lockList);
                try
                {
                    java.util.Iterator it2 = cookies.iterator();
                    while (true)
                    {
                        if (!it2.hasNext())
                        {
                            break;
                        }
                        SolrivikCookieHandler.CookieEntry cookieObj = (SolrivikCookieHandler.CookieEntry)it2.next();
                        if (java.lang.String.instancehelper_equals(uri.getHost(), cookieObj.GetUri().getHost())
                            && java.lang.String.instancehelper_equals(uri.getScheme(), cookieObj.GetUri().getScheme()))
                        {
                            it2.remove();
                            break;
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(lockList);
                }
            }
            // Every new value is parsed and merged under one lock, so `get` sees either none or
            // all of this response's cookies.
            if (list != null)
            {
                java.util.List lockList = cookies;
                System.Threading.Monitor.Enter(lockList);
                try
                {
                    java.util.Iterator it3 = list.iterator();
                    while (it3.hasNext())
                    {
                        string headerVal = (string)it3.next();
                        SolrivikCookieHandler.CookieEntry incomingCookie;
                        try
                        {
                            // A value that fails to parse with a runtime exception is logged and
                            // skipped, and the remaining values are still stored.
                            incomingCookie = new SolrivikCookieHandler.CookieEntry(uri, headerVal);
                        }
                        catch (Exception ex)
                        {
                            java.lang.RuntimeException runtimeException = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.RuntimeException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                            if (runtimeException == null)
                            {
                                throw;
                            }
                            ViewerUtils.error(new java.lang.StringBuilder().append("Invalid cookie: ").append(headerVal).append('\n').append(runtimeException).toString());
                            continue;
                        }
                        // Replaces an existing cookie instead of adding a duplicate. Only the
                        // first stored entry with the same identity is removed.
                        java.util.Iterator it4 = cookies.iterator();
                        while (true)
                        {
                            if (!it4.hasNext())
                            {
                                break;
                            }
                            SolrivikCookieHandler.CookieEntry existing = (SolrivikCookieHandler.CookieEntry)it4.next();
                            if (java.lang.String.instancehelper_equals(incomingCookie.GetPath(), existing.GetPath())
                                && java.lang.String.instancehelper_equals(incomingCookie.getName(), existing.getName())
                                && java.lang.String.instancehelper_equals(incomingCookie.GetUri().getHost(), existing.GetUri().getHost())
                                && java.lang.String.instancehelper_equals(incomingCookie.GetUri().getScheme(), existing.GetUri().getScheme())
                                && incomingCookie.GetUri().getPort() == existing.GetUri().getPort())
                            {
                                it4.remove();
                                break;
                            }
                        }
                        // The new entry is added even if its `expires` date has passed. It stays
                        // in the list until `get` sees and removes it.
                        cookies.add(incomingCookie);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(lockList);
                }
            }
        }

        /// <summary>
        /// Empties this handler's store under the same lock as `get` and `put`. The static preload
        /// list is not affected.
        /// </summary>
        public virtual void clear()
        {
            java.util.List lockList = cookies;
            System.Threading.Monitor.Enter(lockList);
            try
            {
                cookies.clear();
            }
            finally
            {
                System.Threading.Monitor.Exit(lockList);
            }
        }
    }
}
