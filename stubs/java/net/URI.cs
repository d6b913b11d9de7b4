// Stand-in for java.net.URI (RFC 2396 parsing, resolve/relativize/normalize), URLEncoder and URLDecoder.
namespace java.net
{
    public sealed partial class URI : java.lang.Object, java.lang.Comparable, java.io.Serializable.__Interface
    {
        private string scheme, ssp, authority, userInfo, host, path, query, fragment, str;
        private int port = -1;

        private static readonly global::System.Text.RegularExpressions.Regex rx =
            new global::System.Text.RegularExpressions.Regex(@"^(?:([a-zA-Z][a-zA-Z0-9+.\-]*):)?(?://([^/?#]*))?([^?#]*)(?:\?([^#]*))?(?:#(.*))?$");

        public URI(string str)
        {
            if (str == null) throw new java.lang.NullPointerException();
            parse(str);
        }
        public URI(string scheme, string ssp, string fragment)
        {
            string s = (scheme != null ? scheme + ":" : "") + quote(ssp, "/?:@&=+$,;[]") + (fragment != null ? "#" + quote(fragment, "/?:@&=+$,;") : "");
            parse(s);
        }
        public URI(string scheme, string userInfo, string host, int port, string path, string query, string fragment)
        {
            var sb = new global::System.Text.StringBuilder();
            if (scheme != null) sb.Append(scheme).Append(':');
            if (host != null)
            {
                sb.Append("//");
                if (userInfo != null) sb.Append(quote(userInfo, ":;&=+$,")).Append('@');
                sb.Append(host.Contains(':') && !host.StartsWith("[") ? "[" + host + "]" : host);
                if (port != -1) sb.Append(':').Append(port);
            }
            if (path != null) sb.Append(quote(path, "/@:;&=+$,"));
            if (query != null) sb.Append('?').Append(quote(query, "/?:@&=+$,;[]"));
            if (fragment != null) sb.Append('#').Append(quote(fragment, "/?:@&=+$,;[]"));
            parse(sb.ToString());
        }
        public URI(string scheme, string host, string path, string fragment) : this(scheme, null, host, -1, path, null, fragment) { }
        public URI(string scheme, string authority, string path, string query, string fragment)
        {
            var sb = new global::System.Text.StringBuilder();
            if (scheme != null) sb.Append(scheme).Append(':');
            if (authority != null) sb.Append("//").Append(quote(authority, "@:[]"));
            if (path != null) sb.Append(quote(path, "/@:;&=+$,"));
            if (query != null) sb.Append('?').Append(quote(query, "/?:@&=+$,;[]"));
            if (fragment != null) sb.Append('#').Append(quote(fragment, "/?:@&=+$,;[]"));
            parse(sb.ToString());
        }

        private static bool unreserved(char c) => char.IsAsciiLetterOrDigit(c) || "_-!.~'()*".IndexOf(c) >= 0;
        private static string quote(string s, string allowed)
        {
            if (s == null) return null;
            var sb = new global::System.Text.StringBuilder();
            foreach (char c in s)
            {
                if (unreserved(c) || allowed.IndexOf(c) >= 0 || c == '%' || c > 0x7f && !char.IsControl(c) && !char.IsWhiteSpace(c)) sb.Append(c);
                else foreach (byte b in global::System.Text.Encoding.UTF8.GetBytes(c.ToString())) sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
        private static string decode(string s)
        {
            if (s == null || s.IndexOf('%') < 0) return s;
            var sb = new global::System.Text.StringBuilder();
            var bytes = new global::System.Collections.Generic.List<byte>();
            for (int i = 0; i < s.Length;)
            {
                while (i + 2 < s.Length && s[i] == '%' && global::System.Uri.IsHexDigit(s[i + 1]) && global::System.Uri.IsHexDigit(s[i + 2]))
                { bytes.Add(global::System.Convert.ToByte(s.Substring(i + 1, 2), 16)); i += 3; }
                if (bytes.Count > 0) { sb.Append(global::System.Text.Encoding.UTF8.GetString(bytes.ToArray())); bytes.Clear(); }
                else sb.Append(s[i++]);
            }
            return sb.ToString();
        }

        private void parse(string s)
        {
            str = s;
            foreach (char c in s)
                if (c == ' ' || c == '"' || c == '<' || c == '>' || c == '\\' || c == '^' || c == '`' || c == '{' || c == '|' || c == '}' || c < 0x20)
                    throw new URISyntaxException(s, "Illegal character in " + (s.IndexOf('?') >= 0 && s.IndexOf(c) > s.IndexOf('?') ? "query" : "path"), s.IndexOf(c));
            var m = rx.Match(s);
            if (!m.Success) throw new URISyntaxException(s, "Malformed URI");
            scheme = m.Groups[1].Success ? m.Groups[1].Value : null;
            if (s.Length == 0) { path = ""; return; }
            if (scheme != null && m.Groups[3].Value.Length > 0 && !m.Groups[3].Value.StartsWith("/") && !m.Groups[2].Success)
            {
                int h = s.IndexOf('#');
                ssp = h < 0 ? s.Substring(scheme.Length + 1) : s.Substring(scheme.Length + 1, h - scheme.Length - 1);
                fragment = h < 0 ? null : s.Substring(h + 1);
                return;
            }
            if (scheme != null && s.Length == scheme.Length + 1) throw new URISyntaxException(s, "Expected scheme-specific part", s.Length);
            authority = m.Groups[2].Success ? m.Groups[2].Value : null;
            if (authority != null && authority.Length == 0) authority = null;
            path = m.Groups[3].Value;
            query = m.Groups[4].Success ? m.Groups[4].Value : null;
            fragment = m.Groups[5].Success ? m.Groups[5].Value : null;
            int hs = scheme == null ? 0 : scheme.Length + 1;
            int fe = fragment == null ? s.Length : s.Length - fragment.Length - 1;
            ssp = s.Substring(hs, fe - hs);
            if (authority != null)
            {
                string a = authority;
                int at = a.LastIndexOf('@');
                if (at >= 0) { userInfo = a.Substring(0, at); a = a.Substring(at + 1); }
                int colon = a.StartsWith("[") ? a.IndexOf(':', a.IndexOf(']') + 1) : a.LastIndexOf(':');
                if (colon >= 0)
                {
                    string p = a.Substring(colon + 1);
                    if (p.Length > 0 && !int.TryParse(p, out port)) { port = -1; userInfo = null; return; }
                    a = a.Substring(0, colon);
                }
                host = a.Length > 0 ? a : null;
            }
        }

        public static URI create(string str)
        {
            try { return new URI(str); }
            catch (URISyntaxException e) { throw new java.lang.IllegalArgumentException(e.getMessage(), e); }
        }
        /// <summary>
        /// Returns this URI without any check, unlike java.net.URI, which throws URISyntaxException
        /// when the authority cannot be parsed as a server-based host and port.
        /// </summary>
        public URI parseServerAuthority() => this;
        public string getScheme() => scheme;
        public bool isAbsolute() => scheme != null;
        public bool isOpaque() => path == null;
        public string getRawSchemeSpecificPart() => ssp;
        public string getSchemeSpecificPart() => decode(ssp);
        public string getRawAuthority() => authority;
        public string getAuthority() => decode(authority);
        public string getRawUserInfo() => userInfo;
        public string getUserInfo() => decode(userInfo);
        public string getHost() => host;
        public int getPort() => port;
        public string getRawPath() => path;
        public string getPath() => decode(path);
        public string getRawQuery() => query;
        public string getQuery() => decode(query);
        public string getRawFragment() => fragment;
        public string getFragment() => decode(fragment);

        private static string normalizePath(string p)
        {
            if (string.IsNullOrEmpty(p)) return p;
            bool abs = p.StartsWith("/");
            var segs = p.Split('/');
            var outp = new global::System.Collections.Generic.List<string>();
            for (int i = abs ? 1 : 0; i < segs.Length; i++)
            {
                string s = segs[i];
                if (s == "." ) { if (i == segs.Length - 1) outp.Add(""); continue; }
                if (s == "..")
                {
                    if (outp.Count > 0 && outp[outp.Count - 1] != "..") { outp.RemoveAt(outp.Count - 1); if (i == segs.Length - 1) outp.Add(""); }
                    else if (!abs) outp.Add("..");
                    continue;
                }
                outp.Add(s);
            }
            string r = (abs ? "/" : "") + string.Join("/", outp);
            if (!abs && outp.Count > 0 && outp[0].Contains(':')) r = "./" + r;
            return r;
        }
        private string build(string p) => build(scheme, authority, p, query, fragment);
        private static string build(string scheme, string authority, string p, string query, string fragment)
            => (scheme != null ? scheme + ":" : "") + (authority != null ? "//" + authority : "") + (p ?? "") + (query != null ? "?" + query : "") + (fragment != null ? "#" + fragment : "");
        public URI normalize() { if (isOpaque()) return this; string np = normalizePath(path); return np == path ? this : new URI(build(np)); }
        public URI resolve(string str) => resolve(create(str));
        public URI resolve(URI child)
        {
            if (child.isOpaque() || isOpaque()) return child;
            if (child.scheme == null && child.authority == null && child.path == "" && child.fragment != null && child.query == null)
            {
                if (fragment != null && child.fragment == fragment) return this;
                return new URI(build(scheme, authority, path, query, child.fragment));
            }
            if (child.scheme != null) return child;
            if (child.authority != null) return new URI(build(scheme, child.authority, child.path, child.query, child.fragment));
            string p;
            if (child.path.StartsWith("/")) p = child.path;
            else
            {
                int i = path.LastIndexOf('/');
                p = normalizePath((i >= 0 ? path.Substring(0, i + 1) : "") + child.path);
            }
            return new URI(build(scheme, authority, p, child.query, child.fragment));
        }
        public URI relativize(URI child)
        {
            if (child.isOpaque() || isOpaque()) return child;
            if (!string.Equals(scheme, child.scheme, global::System.StringComparison.OrdinalIgnoreCase) || authority != child.authority) return child;
            string bp = normalizePath(path), cp = normalizePath(child.path);
            if (bp != cp)
            {
                if (!bp.EndsWith("/")) bp += "/";
                if (!cp.StartsWith(bp)) return child;
            }
            return new URI(build(null, null, cp.Substring(global::System.Math.Min(bp.Length, cp.Length)), child.query, child.fragment));
        }
        public URL toURL()
        {
            if (!isAbsolute()) throw new java.lang.IllegalArgumentException("URI is not absolute");
            return new URL(toString());
        }
        public string toASCIIString()
        {
            var sb = new global::System.Text.StringBuilder();
            foreach (char c in str)
                if (c > 0x7f) foreach (byte b in global::System.Text.Encoding.UTF8.GetBytes(c.ToString())) sb.Append('%').Append(b.ToString("X2"));
                else sb.Append(c);
            return sb.ToString();
        }
        public override string toString() => str;
        /// <summary>
        /// Percent escapes are compared as exact text here, so "%2f" and "%2F" make two URIs
        /// unequal, while java.net.URI compares the hex digits of escapes without regard to case.
        /// </summary>
        public override bool equals(object o)
        {
            if (!(o is URI u)) return false;
            return string.Equals(scheme, u.scheme, global::System.StringComparison.OrdinalIgnoreCase) && fragment == u.fragment
                && (isOpaque() ? ssp == u.ssp : path == u.path && query == u.query && string.Equals(authority, u.authority, global::System.StringComparison.OrdinalIgnoreCase));
        }
        public override int hashCode() => java.lang.String.instancehelper_hashCode((scheme ?? "").ToLowerInvariant() + (ssp ?? "") + "#" + (fragment ?? ""));
        /// <summary>
        /// Orders by ordinal comparison of the whole original string, unlike java.net.URI, which
        /// compares component by component with the scheme ignoring case; so "HTTP:x" and "http:x"
        /// are equal by equals yet compare as nonzero here.
        /// </summary>
        public int compareTo(object o) => string.CompareOrdinal(str, ((URI)o).str);
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
    }

    public partial class URLEncoder : java.lang.Object
    {
        private URLEncoder() { }
        public static string encode(string s) => encode(s, "UTF-8");
        public static string encode(string s, java.nio.charset.Charset cs) => encode(s, cs.__encoding);
        public static string encode(string s, string enc)
        {
            if (enc == null) throw new java.lang.NullPointerException("charsetName");
            return encode(s, java.lang.Charsets.forName(enc));
        }
        private static string encode(string s, global::System.Text.Encoding e)
        {
            var sb = new global::System.Text.StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (char.IsAsciiLetterOrDigit(c) || c == '.' || c == '-' || c == '*' || c == '_') sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else
                {
                    int n = char.IsHighSurrogate(c) && i + 1 < s.Length && char.IsLowSurrogate(s[i + 1]) ? 2 : 1;
                    foreach (byte b in e.GetBytes(s.Substring(i, n))) sb.Append('%').Append(b.ToString("X2"));
                    i += n - 1;
                }
            }
            return sb.ToString();
        }
    }

    public partial class URLDecoder : java.lang.Object
    {
        private URLDecoder() { }
        public static string decode(string s) => decode(s, "UTF-8");
        public static string decode(string s, java.nio.charset.Charset cs) => decode(s, cs.__encoding);
        public static string decode(string s, string enc)
        {
            if (enc == null || enc.Length == 0) throw new java.io.UnsupportedEncodingException("URLDecoder: empty string enc parameter");
            return decode(s, java.lang.Charsets.forName(enc));
        }
        private static string decode(string s, global::System.Text.Encoding e)
        {
            var sb = new global::System.Text.StringBuilder(s.Length);
            var bytes = new global::System.Collections.Generic.List<byte>();
            for (int i = 0; i < s.Length;)
            {
                char c = s[i];
                if (c == '+') { sb.Append(' '); i++; }
                else if (c == '%')
                {
                    while (i < s.Length && s[i] == '%')
                    {
                        if (i + 2 >= s.Length) throw new java.lang.IllegalArgumentException("URLDecoder: Incomplete trailing escape (%) pattern");
                        try { bytes.Add(global::System.Convert.ToByte(s.Substring(i + 1, 2), 16)); }
                        catch (global::System.FormatException) { throw new java.lang.IllegalArgumentException("URLDecoder: Illegal hex characters in escape (%) pattern - " + s.Substring(i + 1, 2)); }
                        i += 3;
                    }
                    sb.Append(e.GetString(bytes.ToArray())); bytes.Clear();
                }
                else { sb.Append(c); i++; }
            }
            return sb.ToString();
        }
    }
}
