// Stand-in for java.net addresses and interfaces: InetAddress/Inet4Address/Inet6Address, SocketAddress/InetSocketAddress,
// NetworkInterface and the protocol family, over System.Net.
using SN = global::System.Net;

namespace java.net
{
    public partial class InetAddress : java.lang.Object, java.io.Serializable.__Interface
    {
        internal readonly SN.IPAddress __ip;
        private string hostName;
        private protected InetAddress(SN.IPAddress ip, string host) { __ip = ip; hostName = host; }
        internal static InetAddress __of(SN.IPAddress ip, string host = null)
        {
            if (ip.IsIPv4MappedToIPv6) ip = ip.MapToIPv4();
            return ip.AddressFamily == SN.Sockets.AddressFamily.InterNetworkV6 ? new Inet6Address(ip, host) : new Inet4Address(ip, host);
        }

        public static InetAddress getByName(string host) => getAllByName(host)[0];
        public static InetAddress[] getAllByName(string host)
        {
            if (string.IsNullOrEmpty(host)) return new[] { getLoopbackAddress() };
            string h = host.StartsWith("[") && host.EndsWith("]") ? host.Substring(1, host.Length - 2) : host;
            if (SN.IPAddress.TryParse(h, out var ip) && (h.Contains(':') || global::System.Text.RegularExpressions.Regex.IsMatch(h, @"^\d+(\.\d+){0,3}$"))) return new[] { __of(ip) };
            try
            {
                var addrs = SN.Dns.GetHostAddresses(h);
                if (addrs.Length == 0) throw new UnknownHostException(host);
                var r = new InetAddress[addrs.Length];
                for (int i = 0; i < addrs.Length; i++) r[i] = __of(addrs[i], host);
                global::System.Array.Sort(r, (a, b) => (a is Inet4Address ? 0 : 1).CompareTo(b is Inet4Address ? 0 : 1));
                return r;
            }
            catch (SN.Sockets.SocketException) { throw new UnknownHostException(host + ": Name or service not known"); }
            catch (global::System.ArgumentException) { throw new UnknownHostException(host); }
        }
        public static InetAddress getByAddress(byte[] addr) => getByAddress(null, addr);
        public static InetAddress getByAddress(string host, byte[] addr)
        {
            if (addr == null || (addr.Length != 4 && addr.Length != 16)) throw new UnknownHostException("addr is of illegal length");
            return __of(new SN.IPAddress(addr), host);
        }
        public static InetAddress getLocalHost()
        {
            string name = SN.Dns.GetHostName();
            try
            {
                var addrs = SN.Dns.GetHostAddresses(name);
                foreach (var a in addrs) if (a.AddressFamily == SN.Sockets.AddressFamily.InterNetwork) return __of(a, name);
                if (addrs.Length > 0) return __of(addrs[0], name);
            }
            catch (SN.Sockets.SocketException) { }
            return __of(SN.IPAddress.Loopback, name);
        }
        public static InetAddress getLoopbackAddress() => __of(SN.IPAddress.Loopback, "localhost");

        public virtual byte[] getAddress() => __ip.GetAddressBytes();
        public virtual string getHostAddress() => __ip.AddressFamily == SN.Sockets.AddressFamily.InterNetworkV6 ? Inet6Address.full(__ip) : __ip.ToString();
        public virtual string getHostName()
        {
            if (hostName != null) return hostName;
            try { hostName = SN.Dns.GetHostEntry(__ip).HostName; } catch (global::System.Exception) { hostName = getHostAddress(); }
            return hostName;
        }
        public virtual string getCanonicalHostName()
        {
            try { return SN.Dns.GetHostEntry(__ip).HostName; } catch (global::System.Exception) { return getHostAddress(); }
        }
        public virtual bool isLoopbackAddress() => SN.IPAddress.IsLoopback(__ip);
        public virtual bool isAnyLocalAddress() => __ip.Equals(SN.IPAddress.Any) || __ip.Equals(SN.IPAddress.IPv6Any);
        public virtual bool isLinkLocalAddress() { byte[] b = getAddress(); return b.Length == 4 ? b[0] == 169 && b[1] == 254 : __ip.IsIPv6LinkLocal; }
        public virtual bool isSiteLocalAddress() { byte[] b = getAddress(); return b.Length == 4 ? b[0] == 10 || (b[0] == 172 && (b[1] & 0xF0) == 16) || (b[0] == 192 && b[1] == 168) : __ip.IsIPv6SiteLocal; }
        public virtual bool isMulticastAddress() { byte[] b = getAddress(); return b.Length == 4 ? (b[0] & 0xF0) == 224 : __ip.IsIPv6Multicast; }
        /// <summary>
        /// Ping failures and any exception, including one from a negative timeout, give false here;
        /// Java instead throws IllegalArgumentException for a negative timeout and IOException on a
        /// network error.
        /// </summary>
        public virtual bool isReachable(int timeout)
        {
            try { using var p = new SN.NetworkInformation.Ping(); return p.Send(__ip, timeout).Status == SN.NetworkInformation.IPStatus.Success; }
            catch (global::System.Exception) { return false; }
        }
        /// <summary>
        /// IPAddress.Equals also compares the IPv6 scope id, so two IPv6 addresses with the same
        /// bytes but different scopes are unequal here, while Java's Inet6Address compares only the
        /// address bytes.
        /// </summary>
        public override bool equals(object o) => o is InetAddress a && a.__ip.Equals(__ip);
        public override int hashCode() => __ip.GetHashCode();
        public override string toString() => (hostName ?? "") + "/" + getHostAddress();
    }

    public sealed partial class Inet4Address : InetAddress
    {
        internal Inet4Address(SN.IPAddress ip, string host) : base(ip, host) { }
    }

    public sealed partial class Inet6Address : InetAddress
    {
        internal Inet6Address(SN.IPAddress ip, string host) : base(ip, host) { }
        internal static string full(SN.IPAddress ip)
        {
            byte[] b = ip.GetAddressBytes();
            var parts = new string[8];
            for (int i = 0; i < 8; i++) parts[i] = ((b[2 * i] << 8) | b[2 * i + 1]).ToString("x");
            return string.Join(":", parts) + (ip.ScopeId != 0 ? "%" + ip.ScopeId : "");
        }
        public int getScopeId() => (int)__ip.ScopeId;
    }

    public abstract partial class SocketAddress : java.lang.Object, java.io.Serializable.__Interface { }

    public partial class InetSocketAddress : SocketAddress
    {
        private readonly InetAddress addr;
        private readonly string host;
        private readonly int port;
        public InetSocketAddress(int port) : this(InetAddress.__of(SN.IPAddress.Any), port) { }
        public InetSocketAddress(InetAddress addr, int port)
        {
            if (port < 0 || port > 0xFFFF) throw new java.lang.IllegalArgumentException("port out of range:" + port);
            this.addr = addr ?? InetAddress.__of(SN.IPAddress.Any); this.port = port;
        }
        public InetSocketAddress(string hostname, int port)
        {
            if (port < 0 || port > 0xFFFF) throw new java.lang.IllegalArgumentException("port out of range:" + port);
            if (hostname == null) throw new java.lang.IllegalArgumentException("hostname can't be null");
            this.port = port; host = hostname;
            try { addr = InetAddress.getByName(hostname); } catch (UnknownHostException) { addr = null; }
        }
        /// <summary>
        /// Unlike Java's createUnresolved, this path does not check the port range or reject a null
        /// host name.
        /// </summary>
        private InetSocketAddress(string hostname, int port, bool unresolved) { host = hostname; this.port = port; }
        public static InetSocketAddress createUnresolved(string host, int port) => new InetSocketAddress(host, port, true);
        public int getPort() => port;
        public InetAddress getAddress() => addr;
        public string getHostName() => host ?? addr?.getHostName();
        public string getHostString() => host ?? addr?.getHostAddress();
        public bool isUnresolved() => addr == null;
        internal SN.IPEndPoint __endpoint() => addr == null ? throw new UnknownHostException(host) : new SN.IPEndPoint(addr.__ip, port);
        public override bool equals(object o) => o is InetSocketAddress s && s.port == port && (addr != null ? addr.equals(s.addr) : s.addr == null && string.Equals(host, s.host, global::System.StringComparison.OrdinalIgnoreCase));
        public override int hashCode() => (addr != null ? addr.hashCode() : java.lang.String.instancehelper_hashCode(host.ToLowerInvariant())) + port;
        public override string toString() => (addr == null ? host + "/<unresolved>" : addr.toString()) + ":" + port;
    }

    public partial interface ProtocolFamily { string name(); }
    public sealed partial class StandardProtocolFamily : java.lang.Enum, ProtocolFamily
    {
        private StandardProtocolFamily(string n, int o) : base(n, o) { }
        public static readonly StandardProtocolFamily INET = new StandardProtocolFamily("INET", 0), INET6 = new StandardProtocolFamily("INET6", 1), UNIX = new StandardProtocolFamily("UNIX", 2);
        public static StandardProtocolFamily[] values() => new[] { INET, INET6, UNIX };
        public static StandardProtocolFamily valueOf(string name) => global::System.Array.Find(values(), v => v.name() == name) ?? throw new java.lang.IllegalArgumentException("No enum constant java.net.StandardProtocolFamily." + name);
        public enum __Enum { INET, INET6, UNIX }
    }

    public sealed partial class InterfaceAddress : java.lang.Object
    {
        private readonly InetAddress address; private readonly short prefix;
        internal InterfaceAddress(InetAddress a, short prefix) { address = a; this.prefix = prefix; }
        public InetAddress getAddress() => address;
        public short getNetworkPrefixLength() => prefix;
        public override string toString() => address + "/" + prefix;
    }

    public sealed partial class NetworkInterface : java.lang.Object
    {
        private readonly SN.NetworkInformation.NetworkInterface ni;
        private readonly int index;
        private NetworkInterface(SN.NetworkInformation.NetworkInterface ni, int index) { this.ni = ni; this.index = index; }
        private static NetworkInterface[] all()
        {
            var l = SN.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            var r = new NetworkInterface[l.Length];
            // The index is the 1-based position in the .NET interface list, not the operating
            // system's interface index that Java reports, so it can change when interfaces are
            // added or removed.
            for (int i = 0; i < l.Length; i++) r[i] = new NetworkInterface(l[i], i + 1);
            return r;
        }
        public static java.util.Enumeration getNetworkInterfaces() => new Enum(all());
        public static NetworkInterface getByName(string name) => global::System.Array.Find(all(), n => n.getName() == name);
        public static NetworkInterface getByIndex(int index) => global::System.Array.Find(all(), n => n.index == index);
        public static NetworkInterface getByInetAddress(InetAddress addr)
        {
            foreach (var n in all()) foreach (var a in n.addresses()) if (a.equals(addr)) return n;
            return null;
        }
        private global::System.Collections.Generic.List<InetAddress> addresses()
        {
            var r = new global::System.Collections.Generic.List<InetAddress>();
            try { foreach (var u in ni.GetIPProperties().UnicastAddresses) r.Add(InetAddress.__of(u.Address)); } catch (global::System.Exception) { }
            return r;
        }
        public string getName() => ni.Name;
        public string getDisplayName() => ni.Description;
        public int getIndex() => index;
        public java.util.Enumeration getInetAddresses() => new Enum(addresses().ToArray());
        public byte[] getHardwareAddress() { var b = ni.GetPhysicalAddress().GetAddressBytes(); return b.Length == 0 ? null : b; }
        public bool isUp() => ni.OperationalStatus == SN.NetworkInformation.OperationalStatus.Up || (ni.NetworkInterfaceType == SN.NetworkInformation.NetworkInterfaceType.Loopback && ni.OperationalStatus == SN.NetworkInformation.OperationalStatus.Unknown);
        public bool isLoopback() => ni.NetworkInterfaceType == SN.NetworkInformation.NetworkInterfaceType.Loopback;
        /// <summary>
        /// This stub always reports no virtual interface and no parent, where Java returns true and
        /// the parent for subinterfaces.
        /// </summary>
        public bool isVirtual() => false;
        public bool isPointToPoint() => ni.NetworkInterfaceType == SN.NetworkInformation.NetworkInterfaceType.Ppp;
        public bool supportsMulticast() => ni.SupportsMulticast;
        public int getMTU() { try { return ni.GetIPProperties().GetIPv4Properties()?.Mtu ?? -1; } catch (global::System.Exception) { return -1; } }
        public NetworkInterface getParent() => null;
        public override bool equals(object o) => o is NetworkInterface n && n.ni.Id == ni.Id;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(ni.Name);
        public override string toString() => "name:" + getName() + " (" + getDisplayName() + ")";

        private sealed class Enum : java.lang.Object, java.util.Enumeration
        {
            private readonly object[] items; private int i;
            internal Enum(object[] items) { this.items = items; }
            public bool hasMoreElements() => i < items.Length;
            public object nextElement() => i < items.Length ? items[i++] : throw new java.util.NoSuchElementException();
        }
    }
}
