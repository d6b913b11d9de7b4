// Stand-in for javax.naming.directory: attributes as values; DNS lookups through .NET's resolver; LDAP is not available.
using Generic = global::System.Collections.Generic;

namespace javax.naming.directory
{
    public partial interface Attribute : java.lang.Cloneable.__Interface
    {
        NamingEnumeration getAll();
        object get();
        object get(int ix);
        int size();
        string getID();
        bool contains(object attrVal);
        bool add(object attrVal);
        bool remove(object attrval);
        void clear();
        object set(int ix, object attrVal);
        object clone();
    }

    public partial interface Attributes : java.lang.Cloneable.__Interface
    {
        bool isCaseIgnored();
        int size();
        Attribute get(string attrID);
        NamingEnumeration getAll();
        NamingEnumeration getIDs();
        Attribute put(string attrID, object val);
        Attribute put(Attribute attr);
        Attribute remove(string attrID);
        object clone();
    }

    internal static class Values
    {
        internal static bool Eq(object a, object b) => a == null ? b == null : java.lang.Object.instancehelper_equals(a, b);
    }

    public partial class BasicAttribute : java.lang.Object, Attribute
    {
        protected string attrID;
        protected Generic.List<object> values = new Generic.List<object>();
        public BasicAttribute(string id) { attrID = id; }
        public BasicAttribute(string id, object value) { attrID = id; values.Add(value); }
        public virtual NamingEnumeration getAll() => new ListEnumeration(values);
        public virtual object get() => values.Count > 0 ? values[0] : throw new java.util.NoSuchElementException("Attribute " + attrID + " has no value");
        public virtual object get(int ix) => values[ix];
        public virtual int size() => values.Count;
        public virtual string getID() => attrID;
        public virtual bool contains(object v) => values.Exists(x => Values.Eq(x, v));
        public virtual bool add(object v) { if (contains(v)) return false; values.Add(v); return true; }
        public virtual bool remove(object v) { int i = values.FindIndex(x => Values.Eq(x, v)); if (i < 0) return false; values.RemoveAt(i); return true; }
        public virtual void clear() => values.Clear();
        public virtual object set(int ix, object v) { object old = values[ix]; values[ix] = v; return old; }
        public override object clone() { var c = new BasicAttribute(attrID); c.values.AddRange(values); return c; }
        public override string toString() => attrID + ": " + (values.Count == 0 ? "No values" : string.Join(", ", values.ConvertAll(v => v == null ? "null" : java.lang.Object.instancehelper_toString(v))));
    }

    public partial class BasicAttributes : java.lang.Object, Attributes
    {
        private readonly bool ignoreCase;
        private readonly Generic.List<Attribute> attrs = new Generic.List<Attribute>();
        public BasicAttributes() { }
        public BasicAttributes(bool ignoreCase) { this.ignoreCase = ignoreCase; }
        public BasicAttributes(string attrID, object val) { put(attrID, val); }
        public BasicAttributes(string attrID, object val, bool ignoreCase) { this.ignoreCase = ignoreCase; put(attrID, val); }
        private int Find(string id) => attrs.FindIndex(a => string.Equals(a.getID(), id, ignoreCase ? global::System.StringComparison.OrdinalIgnoreCase : global::System.StringComparison.Ordinal));
        public virtual bool isCaseIgnored() => ignoreCase;
        public virtual int size() => attrs.Count;
        public virtual Attribute get(string attrID) { int i = Find(attrID); return i < 0 ? null : attrs[i]; }
        public virtual NamingEnumeration getAll() => new ListEnumeration(attrs);
        public virtual NamingEnumeration getIDs() => new ListEnumeration(attrs.ConvertAll(a => (object)a.getID()));
        public virtual Attribute put(string attrID, object val) => put(new BasicAttribute(attrID, val));
        public virtual Attribute put(Attribute attr)
        {
            int i = Find(attr.getID());
            Attribute old = i < 0 ? null : attrs[i];
            if (i < 0) attrs.Add(attr); else attrs[i] = attr;
            return old;
        }
        public virtual Attribute remove(string attrID) { int i = Find(attrID); if (i < 0) return null; var old = attrs[i]; attrs.RemoveAt(i); return old; }
        public override object clone() { var c = new BasicAttributes(ignoreCase); foreach (var a in attrs) c.attrs.Add((Attribute)a.clone()); return c; }
        public override string toString() => attrs.Count == 0 ? "No attributes" : "{" + string.Join(", ", attrs.ConvertAll(a => java.lang.Object.instancehelper_toString(a))) + "}";
    }

    public partial class SearchControls : java.lang.Object
    {
        public const int OBJECT_SCOPE = 0, ONELEVEL_SCOPE = 1, SUBTREE_SCOPE = 2;
        private int scope = ONELEVEL_SCOPE, timeLimit;
        private long countLimit;
        private string[] attributesToReturn;
        public SearchControls() { }
        public virtual void setSearchScope(int scope) => this.scope = scope;
        public virtual int getSearchScope() => scope;
        public virtual void setCountLimit(long limit) => countLimit = limit;
        public virtual long getCountLimit() => countLimit;
        public virtual void setTimeLimit(int ms) => timeLimit = ms;
        public virtual int getTimeLimit() => timeLimit;
        public virtual void setReturningAttributes(string[] attrs) => attributesToReturn = attrs;
        public virtual string[] getReturningAttributes() => attributesToReturn;
    }

    public partial class SearchResult : Binding
    {
        private Attributes attrs;
        public SearchResult(string name, object obj, Attributes attrs) : base(name, obj) { this.attrs = attrs; }
        public SearchResult(string name, string className, object obj, Attributes attrs) : base(name, className, obj) { this.attrs = attrs; }
        public virtual Attributes getAttributes() => attrs;
        public virtual void setAttributes(Attributes attrs) => this.attrs = attrs;
        public override string toString() => base.toString() + ":" + java.lang.Object.instancehelper_toString(attrs);
    }

    public partial interface DirContext : Context
    {
        Attributes getAttributes(string name);
        Attributes getAttributes(string name, string[] attrIds);
        NamingEnumeration search(string name, Attributes matchingAttributes);
        NamingEnumeration search(string name, Attributes matchingAttributes, string[] attributesToReturn);
        NamingEnumeration search(string name, string filter, SearchControls cons);
    }

    public partial class InitialDirContext : InitialContext, DirContext
    {
        public InitialDirContext() { }
        public InitialDirContext(java.util.Hashtable environment) : base(environment) { }

        /// <summary>
        /// DNS is chosen only by this exact factory class name or by a provider URL starting with
        /// "dns:". Any DNS server named in such a URL is ignored, because queries go through the
        /// system resolver of .NET.
        /// </summary>
        internal bool IsDns => Env(Context.INITIAL_CONTEXT_FACTORY) == "com.sun.jndi.dns.DnsContextFactory"
            || (Env(Context.PROVIDER_URL) ?? "").StartsWith("dns:", global::System.StringComparison.Ordinal);

        internal static NamingException Unavailable() => new CommunicationException("LDAP not available");

        public virtual Attributes getAttributes(string name) => getAttributes(name, null);

        // DNS: PTR answers for reverse names (in-addr.arpa / ip6.arpa), A/AAAA for host names, from .NET's resolver.
        public virtual Attributes getAttributes(string name, string[] attrIds)
        {
            // Any non-DNS environment throws CommunicationException. This includes one with no
            // factory, where Java SE throws NoInitialContextException, and an LDAP environment,
            // where a real LDAP factory would connect.
            if (!IsDns) throw Unavailable();
            var result = new BasicAttributes(true);
            bool Wants(string id) => attrIds == null || global::System.Array.Exists(attrIds, a => string.Equals(a, id, global::System.StringComparison.OrdinalIgnoreCase));
            string n = name.TrimEnd('.');
            try
            {
                var ip = Reverse(n);
                if (ip != null)
                {
                    if (Wants("PTR"))
                    {
                        var entry = global::System.Net.Dns.GetHostEntry(ip);
                        if (entry.HostName == ip.ToString()) throw new NameNotFoundException("DNS name not found [response code 3]");
                        result.put("PTR", entry.HostName.TrimEnd('.') + ".");
                    }
                    return result;
                }
                // Forward names are resolved only to addresses. Requested IDs such as MX, TXT or
                // CNAME never give an attribute here, while the JDK DNS provider returns those
                // record types.
                var addresses = global::System.Net.Dns.GetHostAddresses(n);
                var a4 = new BasicAttribute("A");
                var a6 = new BasicAttribute("AAAA");
                foreach (var addr in addresses)
                    (addr.AddressFamily == global::System.Net.Sockets.AddressFamily.InterNetworkV6 ? a6 : a4).add(addr.ToString());
                if (Wants("A") && a4.size() > 0) result.put(a4);
                if (Wants("AAAA") && a6.size() > 0) result.put(a6);
                return result;
            }
            catch (global::System.Net.Sockets.SocketException e) { var ne = new NameNotFoundException("DNS name not found: " + name); ne.setRootCause(e); throw ne; }
        }

        private static global::System.Net.IPAddress Reverse(string n)
        {
            if (n.EndsWith(".in-addr.arpa", global::System.StringComparison.OrdinalIgnoreCase))
            {
                string[] parts = n.Substring(0, n.Length - 13).Split('.');
                global::System.Array.Reverse(parts);
                return global::System.Net.IPAddress.TryParse(string.Join(".", parts), out var ip) ? ip : null;
            }
            if (n.EndsWith(".ip6.arpa", global::System.StringComparison.OrdinalIgnoreCase))
            {
                string[] nibbles = n.Substring(0, n.Length - 9).Split('.');
                if (nibbles.Length != 32) return null;
                global::System.Array.Reverse(nibbles);
                var sb = new global::System.Text.StringBuilder();
                for (int i = 0; i < 32; i++) { sb.Append(nibbles[i]); if (i % 4 == 3 && i < 31) sb.Append(':'); }
                return global::System.Net.IPAddress.TryParse(sb.ToString(), out var ip) ? ip : null;
            }
            return null;
        }

        /// <summary>
        /// All three search overloads throw CommunicationException whatever the environment; an
        /// LDAP provider would run the search.
        /// </summary>
        public virtual NamingEnumeration search(string name, Attributes matchingAttributes) => throw Unavailable();
        public virtual NamingEnumeration search(string name, Attributes matchingAttributes, string[] attributesToReturn) => throw Unavailable();
        public virtual NamingEnumeration search(string name, string filter, SearchControls cons) => throw Unavailable();
    }
}
