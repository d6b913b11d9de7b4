// Stand-in for java.net sockets (Socket, ServerSocket, DatagramSocket/Packet, MulticastSocket) over System.Net.Sockets,
// socket options, URLClassLoader, CookieHandler/CookieManager and Authenticator.
using SN = global::System.Net;
using SS = global::System.Net.Sockets;

namespace java.net
{
    internal static class SockErr
    {
        internal static java.io.IOException map(SS.SocketException e) => e.SocketErrorCode switch
        {
            SS.SocketError.ConnectionRefused => new ConnectException("Connection refused"),
            SS.SocketError.TimedOut or SS.SocketError.WouldBlock => new SocketTimeoutException("Read timed out"),
            SS.SocketError.AddressAlreadyInUse => new BindException("Address already in use"),
            SS.SocketError.HostNotFound or SS.SocketError.NoData => new UnknownHostException(e.Message),
            SS.SocketError.HostUnreachable or SS.SocketError.NetworkUnreachable => new NoRouteToHostException(e.Message),
            _ => new SocketException(e.Message)
        };
    }

    public partial class Socket : java.lang.Object, java.io.Closeable
    {
        internal SS.Socket s;
        private java.io.InputStream @in;
        private java.io.OutputStream @out;
        private bool closed;
        public Socket() { }
        internal Socket(SS.Socket s) { this.s = s; }
        public Socket(string host, int port) { connect(new InetSocketAddress(host, port)); }
        public Socket(InetAddress address, int port) { connect(new InetSocketAddress(address, port)); }
        public virtual void connect(SocketAddress endpoint) => connect(endpoint, 0);
        /// <summary>
        /// A null endpoint or a SocketAddress other than InetSocketAddress fails with a .NET
        /// exception from the cast or the call, where Java throws IllegalArgumentException.
        /// </summary>
        public virtual void connect(SocketAddress endpoint, int timeout)
        {
            var ep = ((InetSocketAddress)endpoint).__endpoint();
            s ??= new SS.Socket(ep.AddressFamily, SS.SocketType.Stream, SS.ProtocolType.Tcp);
            try
            {
                if (timeout > 0)
                {
                    var t = s.ConnectAsync(ep);
                    if (!t.Wait(timeout)) { s.Close(); throw new SocketTimeoutException("connect timed out"); }
                }
                else s.Connect(ep);
            }
            catch (global::System.AggregateException e) when (e.InnerException is SS.SocketException se) { throw SockErr.map(se); }
            catch (SS.SocketException e) { throw SockErr.map(e); }
        }
        public virtual void bind(SocketAddress bindpoint)
        {
            var ep = bindpoint == null ? new SN.IPEndPoint(SN.IPAddress.Any, 0) : ((InetSocketAddress)bindpoint).__endpoint();
            s ??= new SS.Socket(ep.AddressFamily, SS.SocketType.Stream, SS.ProtocolType.Tcp);
            try { s.Bind(ep); } catch (SS.SocketException e) { throw SockErr.map(e); }
        }
        private void check() { if (closed) throw new SocketException("Socket is closed"); if (s == null || !s.Connected) throw new SocketException("Socket is not connected"); }
        public virtual java.io.InputStream getInputStream() { check(); return @in ??= new SockIn(this); }
        public virtual java.io.OutputStream getOutputStream() { check(); return @out ??= new SockOut(this); }
        /// <summary>
        /// Before a socket exists, the value is only kept for getSoTimeout, because connect and
        /// bind create the socket without applying it; Java applies a timeout set before connect to
        /// later reads and rejects negative values.
        /// </summary>
        public virtual void setSoTimeout(int timeout) { if (s != null) s.ReceiveTimeout = timeout; else pendingTimeout = timeout; }
        private int pendingTimeout;
        public virtual int getSoTimeout() => s?.ReceiveTimeout ?? pendingTimeout;
        /// <summary>
        /// This and the other option setters below do nothing when no socket exists yet, where Java
        /// keeps such options for the socket it later creates.
        /// </summary>
        public virtual void setTcpNoDelay(bool on) { if (s != null) s.NoDelay = on; }
        public virtual bool getTcpNoDelay() => s?.NoDelay ?? false;
        public virtual void setKeepAlive(bool on) => s?.SetSocketOption(SS.SocketOptionLevel.Socket, SS.SocketOptionName.KeepAlive, on);
        public virtual void setReuseAddress(bool on) => s?.SetSocketOption(SS.SocketOptionLevel.Socket, SS.SocketOptionName.ReuseAddress, on);
        public virtual void setSoLinger(bool on, int linger) { if (s != null) s.LingerState = new SS.LingerOption(on, linger); }
        public virtual void setSendBufferSize(int size) { if (s != null) s.SendBufferSize = size; }
        public virtual void setReceiveBufferSize(int size) { if (s != null) s.ReceiveBufferSize = size; }
        public virtual InetAddress getInetAddress() => s?.RemoteEndPoint is SN.IPEndPoint ep ? InetAddress.__of(ep.Address) : null;
        public virtual InetAddress getLocalAddress() => s?.LocalEndPoint is SN.IPEndPoint ep ? InetAddress.__of(ep.Address) : InetAddress.__of(SN.IPAddress.Any);
        public virtual int getPort() => s?.RemoteEndPoint is SN.IPEndPoint ep ? ep.Port : 0;
        public virtual int getLocalPort() => s?.LocalEndPoint is SN.IPEndPoint ep ? ep.Port : -1;
        public virtual SocketAddress getRemoteSocketAddress() => s?.RemoteEndPoint is SN.IPEndPoint ep ? new InetSocketAddress(InetAddress.__of(ep.Address), ep.Port) : null;
        public virtual SocketAddress getLocalSocketAddress() => s?.LocalEndPoint is SN.IPEndPoint ep ? new InetSocketAddress(InetAddress.__of(ep.Address), ep.Port) : null;
        public virtual bool isConnected() => s != null && s.Connected;
        public virtual bool isBound() => s != null && s.IsBound;
        public virtual bool isClosed() => closed;
        public virtual void shutdownInput() { try { s?.Shutdown(SS.SocketShutdown.Receive); } catch (SS.SocketException e) { throw SockErr.map(e); } }
        public virtual void shutdownOutput() { try { s?.Shutdown(SS.SocketShutdown.Send); } catch (SS.SocketException e) { throw SockErr.map(e); } }
        public virtual void close() { if (closed) return; closed = true; s?.Close(); }
        void global::System.IDisposable.Dispose() => close();
        public override string toString() => s != null && s.Connected ? "Socket[addr=" + getInetAddress() + ",port=" + getPort() + ",localport=" + getLocalPort() + "]" : "Socket[unconnected]";

        private sealed class SockIn : java.io.InputStream
        {
            private readonly Socket o;
            internal SockIn(Socket o) { this.o = o; }
            public override int read() { byte[] b = new byte[1]; return read(b, 0, 1) <= 0 ? -1 : b[0]; }
            public override int read(byte[] b, int off, int len)
            {
                if (len == 0) return 0;
                if (o.closed) throw new SocketException("Socket closed");
                try { int n = o.s.Receive(b, off, len, SS.SocketFlags.None); return n == 0 ? -1 : n; }
                catch (SS.SocketException e) { throw SockErr.map(e); }
                catch (global::System.ObjectDisposedException) { throw new SocketException("Socket closed"); }
            }
            public override int available() => o.closed ? 0 : o.s.Available;
            public override void close() => o.close();
        }
        private sealed class SockOut : java.io.OutputStream
        {
            private readonly Socket o;
            internal SockOut(Socket o) { this.o = o; }
            public override void write(int b) => write(new[] { (byte)b }, 0, 1);
            public override void write(byte[] b, int off, int len)
            {
                if (o.closed) throw new SocketException("Socket closed");
                try { while (len > 0) { int n = o.s.Send(b, off, len, SS.SocketFlags.None); off += n; len -= n; } }
                catch (SS.SocketException e) { throw SockErr.map(e); }
                catch (global::System.ObjectDisposedException) { throw new SocketException("Socket closed"); }
            }
            public override void close() => o.close();
        }
    }

    public partial class ServerSocket : java.lang.Object, java.io.Closeable
    {
        private SS.Socket s;
        private bool closed;
        private int timeout;
        public ServerSocket() { }
        public ServerSocket(int port) : this(port, 50, null) { }
        public ServerSocket(int port, int backlog) : this(port, backlog, null) { }
        public ServerSocket(int port, int backlog, InetAddress bindAddr)
        {
            if (port < 0 || port > 0xFFFF) throw new java.lang.IllegalArgumentException("Port value out of range: " + port);
            bind(new InetSocketAddress(bindAddr ?? InetAddress.__of(SN.IPAddress.Any), port), backlog);
        }
        public virtual void bind(SocketAddress endpoint) => bind(endpoint, 50);
        public virtual void bind(SocketAddress endpoint, int backlog)
        {
            var ep = endpoint == null ? new SN.IPEndPoint(SN.IPAddress.Any, 0) : ((InetSocketAddress)endpoint).__endpoint();
            s ??= new SS.Socket(ep.AddressFamily, SS.SocketType.Stream, SS.ProtocolType.Tcp);
            try { s.Bind(ep); s.Listen(backlog < 1 ? 50 : backlog); } catch (SS.SocketException e) { throw SockErr.map(e); }
        }
        public virtual Socket accept()
        {
            if (closed) throw new SocketException("Socket is closed");
            if (s == null) throw new SocketException("Socket is not bound yet");
            try
            {
                if (timeout > 0 && !s.Poll((int)global::System.Math.Min(int.MaxValue, timeout * 1000L), SS.SelectMode.SelectRead)) throw new SocketTimeoutException("Accept timed out");
                return new Socket(s.Accept());
            }
            catch (SS.SocketException e) { throw closed ? new SocketException("Socket closed") : SockErr.map(e); }
            catch (global::System.ObjectDisposedException) { throw new SocketException("Socket closed"); }
        }
        public virtual void setSoTimeout(int timeout) => this.timeout = timeout;
        public virtual int getSoTimeout() => timeout;
        /// <summary>
        /// The socket created here is always IPv4, so a later bind to an IPv6 endpoint reuses this
        /// socket instead of creating an IPv6 one, unlike Java.
        /// </summary>
        public virtual void setReuseAddress(bool on)
        {
            s ??= new SS.Socket(SS.AddressFamily.InterNetwork, SS.SocketType.Stream, SS.ProtocolType.Tcp);
            s.SetSocketOption(SS.SocketOptionLevel.Socket, SS.SocketOptionName.ReuseAddress, on);
        }
        public virtual int getLocalPort() => s?.LocalEndPoint is SN.IPEndPoint ep ? ep.Port : -1;
        public virtual InetAddress getInetAddress() => s?.LocalEndPoint is SN.IPEndPoint ep ? InetAddress.__of(ep.Address) : null;
        public virtual SocketAddress getLocalSocketAddress() => s?.LocalEndPoint is SN.IPEndPoint ep ? new InetSocketAddress(InetAddress.__of(ep.Address), ep.Port) : null;
        public virtual bool isBound() => s != null && s.IsBound;
        public virtual bool isClosed() => closed;
        public virtual void close() { if (closed) return; closed = true; s?.Close(); }
        void global::System.IDisposable.Dispose() => close();
        public override string toString() => s == null ? "ServerSocket[unbound]" : "ServerSocket[addr=" + getInetAddress() + ",localport=" + getLocalPort() + "]";
    }

    public sealed partial class DatagramPacket : java.lang.Object
    {
        private byte[] buf; private int offset, length; private InetAddress address; private int port = -1;
        public DatagramPacket(byte[] buf, int length) : this(buf, 0, length) { }
        public DatagramPacket(byte[] buf, int offset, int length) { setData(buf, offset, length); }
        public DatagramPacket(byte[] buf, int length, InetAddress address, int port) : this(buf, 0, length) { this.address = address; this.port = port; }
        public DatagramPacket(byte[] buf, int offset, int length, InetAddress address, int port) : this(buf, offset, length) { this.address = address; this.port = port; }
        public DatagramPacket(byte[] buf, int length, SocketAddress address) : this(buf, 0, length) { setSocketAddress(address); }
        public DatagramPacket(byte[] buf, int offset, int length, SocketAddress address) : this(buf, offset, length) { setSocketAddress(address); }
        public InetAddress getAddress() => address;
        public int getPort() => port;
        public byte[] getData() => buf;
        public int getOffset() => offset;
        public int getLength() => length;
        public void setData(byte[] buf) => setData(buf, 0, buf.Length);
        /// <summary>
        /// Neither this nor setLength checks that offset and length fit in the buffer, where Java
        /// throws IllegalArgumentException.
        /// </summary>
        public void setData(byte[] buf, int offset, int length) { this.buf = buf; this.offset = offset; this.length = length; }
        public void setAddress(InetAddress a) => address = a;
        public void setPort(int p) => port = p;
        public void setLength(int l) => length = l;
        public void setSocketAddress(SocketAddress a) { var i = (InetSocketAddress)a; address = i.getAddress(); port = i.getPort(); }
        public SocketAddress getSocketAddress() => new InetSocketAddress(address, port);
    }

    public partial class DatagramSocket : java.lang.Object, java.io.Closeable
    {
        private protected SS.Socket s;
        private bool closed;
        private InetSocketAddress connected;
        public DatagramSocket() : this(new InetSocketAddress(0)) { }
        public DatagramSocket(int port) : this(new InetSocketAddress(port)) { }
        public DatagramSocket(int port, InetAddress laddr) : this(new InetSocketAddress(laddr, port)) { }
        public DatagramSocket(SocketAddress bindaddr)
        {
            // The socket is always IPv4 UDP, so IPv6 bind and send addresses fail here, while Java
            // uses a dual-stack socket where the platform supports it.
            s = new SS.Socket(SS.AddressFamily.InterNetwork, SS.SocketType.Dgram, SS.ProtocolType.Udp);
            if (bindaddr != null) bind(bindaddr);
        }
        public virtual void bind(SocketAddress addr)
        {
            try { s.Bind(((InetSocketAddress)addr).__endpoint()); } catch (SS.SocketException e) { throw SockErr.map(e); }
        }
        /// <summary>
        /// Connecting only records a default destination: receive still accepts packets from any
        /// sender, and send uses the packet's own address when set, where Java restricts both
        /// directions and rejects a mismatching packet address.
        /// </summary>
        public virtual void connect(InetAddress address, int port) => connected = new InetSocketAddress(address, port);
        public virtual void connect(SocketAddress addr) => connected = (InetSocketAddress)addr;
        public virtual void disconnect() => connected = null;
        public virtual void send(DatagramPacket p)
        {
            var a = p.getAddress() != null ? new SN.IPEndPoint(p.getAddress().__ip, p.getPort()) : connected?.__endpoint() ?? throw new java.lang.IllegalArgumentException("Address not set");
            try { s.SendTo(p.getData(), p.getOffset(), p.getLength(), SS.SocketFlags.None, a); } catch (SS.SocketException e) { throw SockErr.map(e); }
        }
        public virtual void receive(DatagramPacket p)
        {
            SN.EndPoint from = new SN.IPEndPoint(SN.IPAddress.Any, 0);
            try
            {
                // The read size is the buffer space after the offset, not the packet's current
                // length as in Java; a datagram larger than that raises an exception instead of
                // being truncated silently.
                int n = s.ReceiveFrom(p.getData(), p.getOffset(), p.getData().Length - p.getOffset(), SS.SocketFlags.None, ref from);
                p.setLength(n);
                var ep = (SN.IPEndPoint)from;
                p.setAddress(InetAddress.__of(ep.Address)); p.setPort(ep.Port);
            }
            catch (SS.SocketException e) { throw closed ? new SocketException("Socket closed") : SockErr.map(e); }
            catch (global::System.ObjectDisposedException) { throw new SocketException("Socket closed"); }
        }
        public virtual void setSoTimeout(int timeout) => s.ReceiveTimeout = timeout;
        public virtual int getSoTimeout() => s.ReceiveTimeout;
        public virtual void setBroadcast(bool on) => s.EnableBroadcast = on;
        public virtual void setReuseAddress(bool on) => s.SetSocketOption(SS.SocketOptionLevel.Socket, SS.SocketOptionName.ReuseAddress, on);
        public virtual int getLocalPort() => s.LocalEndPoint is SN.IPEndPoint ep ? ep.Port : -1;
        public virtual InetAddress getLocalAddress() => s.LocalEndPoint is SN.IPEndPoint ep ? InetAddress.__of(ep.Address) : null;
        public virtual SocketAddress getLocalSocketAddress() => s.LocalEndPoint is SN.IPEndPoint ep ? new InetSocketAddress(InetAddress.__of(ep.Address), ep.Port) : null;
        public virtual bool isBound() => s.IsBound;
        public virtual bool isClosed() => closed;
        public virtual void close() { if (closed) return; closed = true; s.Close(); }
        void global::System.IDisposable.Dispose() => close();
    }

    public partial class MulticastSocket : DatagramSocket
    {
        public MulticastSocket() : base(new InetSocketAddress(0)) { }
        public MulticastSocket(int port) : base(new InetSocketAddress(port)) { }
        public virtual void joinGroup(InetAddress group) => s.SetSocketOption(SS.SocketOptionLevel.IP, SS.SocketOptionName.AddMembership, new SS.MulticastOption(group.__ip));
        public virtual void leaveGroup(InetAddress group) => s.SetSocketOption(SS.SocketOptionLevel.IP, SS.SocketOptionName.DropMembership, new SS.MulticastOption(group.__ip));
        public virtual void setTimeToLive(int ttl) => s.SetSocketOption(SS.SocketOptionLevel.IP, SS.SocketOptionName.MulticastTimeToLive, ttl);
        public virtual int getTimeToLive() => (int)s.GetSocketOption(SS.SocketOptionLevel.IP, SS.SocketOptionName.MulticastTimeToLive);
    }

    public sealed partial class SocketPermission : java.security.Permission
    {
        private readonly string actions;
        public SocketPermission(string host, string action) : base(host) { actions = action; }
        /// <summary>
        /// Only a "*" name or a case-insensitive equal host name implies another permission;
        /// actions, domain wildcards and port ranges are ignored, unlike Java.
        /// </summary>
        public override bool implies(java.security.Permission p) => p is SocketPermission s && (getName() == "*" || string.Equals(getName(), s.getName(), global::System.StringComparison.OrdinalIgnoreCase));
        public override string getActions() => actions;
        public override bool equals(object o) => o is SocketPermission s && s.getName() == getName() && s.actions == actions;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(getName());
    }

    public partial interface SocketOption { string name(); java.lang.Class type(); }
    public sealed partial class StandardSocketOptions : java.lang.Object
    {
        private StandardSocketOptions() { }
        private sealed class Opt : java.lang.Object, SocketOption
        {
            private readonly string n; private readonly java.lang.Class t;
            internal Opt(string n, global::System.Type t) { this.n = n; this.t = java.lang.Class.forType(t); }
            public string name() => n; public java.lang.Class type() => t;
            public override string toString() => n;
        }
        public static readonly SocketOption SO_BROADCAST = new Opt("SO_BROADCAST", typeof(java.lang.Boolean)), SO_KEEPALIVE = new Opt("SO_KEEPALIVE", typeof(java.lang.Boolean)),
            SO_SNDBUF = new Opt("SO_SNDBUF", typeof(java.lang.Integer)), SO_RCVBUF = new Opt("SO_RCVBUF", typeof(java.lang.Integer)), SO_REUSEADDR = new Opt("SO_REUSEADDR", typeof(java.lang.Boolean)),
            SO_LINGER = new Opt("SO_LINGER", typeof(java.lang.Integer)), IP_TOS = new Opt("IP_TOS", typeof(java.lang.Integer)), IP_MULTICAST_IF = new Opt("IP_MULTICAST_IF", typeof(NetworkInterface)),
            IP_MULTICAST_TTL = new Opt("IP_MULTICAST_TTL", typeof(java.lang.Integer)), IP_MULTICAST_LOOP = new Opt("IP_MULTICAST_LOOP", typeof(java.lang.Boolean)), TCP_NODELAY = new Opt("TCP_NODELAY", typeof(java.lang.Boolean));
    }

    public partial class URLClassLoader : java.security.SecureClassLoader, java.io.Closeable
    {
        private readonly global::System.Collections.Generic.List<URL> urls = new global::System.Collections.Generic.List<URL>();
        public URLClassLoader(URL[] urls) : this(urls, java.lang.ClassLoader.getSystemClassLoader()) { }
        public URLClassLoader(URL[] urls, java.lang.ClassLoader parent) : base(parent) { if (urls != null) this.urls.AddRange(urls); }
        public static URLClassLoader newInstance(URL[] urls) => new URLClassLoader(urls);
        public static URLClassLoader newInstance(URL[] urls, java.lang.ClassLoader parent) => new URLClassLoader(urls, parent);
        protected virtual void addURL(URL url) { if (url != null) lock (urls) urls.Add(url); }
        public virtual URL[] getURLs() { lock (urls) return urls.ToArray(); }
        /// <summary>
        /// Every code source is granted AllPermission, where Java grants permissions derived from
        /// the code source's URL.
        /// </summary>
        protected virtual java.security.PermissionCollection getPermissions(java.security.CodeSource codesource) { var p = new java.security.Permissions(); p.add(new java.security.AllPermission()); return p; }
        private global::System.Collections.Generic.IEnumerable<URL> find(string name)
        {
            name = name.TrimStart('/');
            foreach (var u in getURLs())
            {
                URL hit = null;
                try
                {
                    string f = u.getFile();
                    if (u.getProtocol() == "file" && f.EndsWith("/"))
                    {
                        var file = new java.io.File(URLDecoder.decode(f, "UTF-8"), name);
                        if (file.exists()) hit = file.toURI().toURL();
                    }
                    else if (u.getProtocol() == "file")
                    {
                        string path = URLDecoder.decode(f, "UTF-8");
                        if (global::System.IO.File.Exists(path))
                        {
                            using var z = global::System.IO.Compression.ZipFile.OpenRead(path);
                            if (z.GetEntry(name) != null) hit = new URL("jar:" + u.toExternalForm() + "!/" + name);
                        }
                    }
                    else hit = new URL(u, name);
                }
                catch (global::System.Exception) { }
                if (hit != null) yield return hit;
            }
        }
        protected override URL findResource(string name) { foreach (var u in find(name)) return u; return null; }
        protected override java.util.Enumeration findResources(string name) => new __Enum(global::System.Linq.Enumerable.ToArray(global::System.Linq.Enumerable.Cast<object>(find(name))));
        public override java.util.Enumeration getResources(string name)
        {
            var l = new global::System.Collections.Generic.List<object>();
            var p = getParent()?.getResources(name);
            if (p != null) while (p.hasMoreElements()) l.Add(p.nextElement());
            foreach (var u in find(name)) l.Add(u);
            return new __Enum(l.ToArray());
        }
        public virtual void close() { }
        void global::System.IDisposable.Dispose() => close();

        internal sealed class __Enum : java.lang.Object, java.util.Enumeration
        {
            private readonly object[] items; private int i;
            internal __Enum(object[] items) { this.items = items; }
            public bool hasMoreElements() => i < items.Length;
            public object nextElement() => i < items.Length ? items[i++] : throw new java.util.NoSuchElementException();
        }
    }

    public abstract partial class CookieHandler : java.lang.Object
    {
        private static CookieHandler def;
        public static CookieHandler getDefault() => def;
        public static void setDefault(CookieHandler h) => def = h;
        public abstract java.util.Map get(URI uri, java.util.Map requestHeaders);
        public abstract void put(URI uri, java.util.Map responseHeaders);
    }

    public sealed partial class PasswordAuthentication : java.lang.Object
    {
        private readonly string userName; private readonly char[] password;
        public PasswordAuthentication(string userName, char[] password) { this.userName = userName; this.password = (char[])password.Clone(); }
        public string getUserName() => userName;
        public char[] getPassword() => password;
    }

    public abstract partial class Authenticator : java.lang.Object
    {
        private static Authenticator theAuthenticator;
        private string host, prompt, protocol, scheme; private InetAddress site; private int port; private URL url; private RequestorType type;
        public static void setDefault(Authenticator a) => theAuthenticator = a;
        public static Authenticator getDefault() => theAuthenticator;
        public static PasswordAuthentication requestPasswordAuthentication(InetAddress addr, int port, string protocol, string prompt, string scheme)
            => requestPasswordAuthentication(null, addr, port, protocol, prompt, scheme, null, RequestorType.SERVER);
        public static PasswordAuthentication requestPasswordAuthentication(string host, InetAddress addr, int port, string protocol, string prompt, string scheme)
            => requestPasswordAuthentication(host, addr, port, protocol, prompt, scheme, null, RequestorType.SERVER);
        public static PasswordAuthentication requestPasswordAuthentication(string host, InetAddress addr, int port, string protocol, string prompt, string scheme, URL url, RequestorType reqType)
        {
            var a = theAuthenticator;
            if (a == null) return null;
            lock (a)
            {
                a.host = host; a.site = addr; a.port = port; a.protocol = protocol; a.prompt = prompt; a.scheme = scheme; a.url = url; a.type = reqType;
                return a.getPasswordAuthentication();
            }
        }
        protected string getRequestingHost() => host;
        protected InetAddress getRequestingSite() => site;
        protected int getRequestingPort() => port;
        protected string getRequestingProtocol() => protocol;
        protected string getRequestingPrompt() => prompt;
        protected string getRequestingScheme() => scheme;
        protected URL getRequestingURL() => url;
        protected RequestorType getRequestorType() => type;
        protected virtual PasswordAuthentication getPasswordAuthentication() => null;

        public sealed partial class RequestorType : java.lang.Enum
        {
            private RequestorType(string n, int o) : base(n, o) { }
            public static readonly RequestorType PROXY = new RequestorType("PROXY", 0), SERVER = new RequestorType("SERVER", 1);
            public static RequestorType[] values() => new[] { PROXY, SERVER };
            public enum __Enum { PROXY, SERVER }
        }
    }
}
