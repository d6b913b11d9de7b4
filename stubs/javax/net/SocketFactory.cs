// Stand-in for javax.net.SocketFactory and ServerSocketFactory over java.net sockets.
namespace javax.net
{
    public abstract partial class SocketFactory : java.lang.Object
    {
        protected SocketFactory() { }
        private static SocketFactory def;
        public static SocketFactory getDefault() => def ??= new Plain();
        /// <summary>
        /// Returns an unconnected socket for every subclass. The JDK base method throws
        /// SocketException unless a subclass overrides it.
        /// </summary>
        public virtual java.net.Socket createSocket() => new java.net.Socket();
        public abstract java.net.Socket createSocket(string host, int port);
        public abstract java.net.Socket createSocket(string host, int port, java.net.InetAddress localHost, int localPort);
        public abstract java.net.Socket createSocket(java.net.InetAddress host, int port);
        public abstract java.net.Socket createSocket(java.net.InetAddress address, int port, java.net.InetAddress localAddress, int localPort);
        private sealed class Plain : SocketFactory
        {
            public override java.net.Socket createSocket(string host, int port) => new java.net.Socket(host, port);
            public override java.net.Socket createSocket(string host, int port, java.net.InetAddress localHost, int localPort)
            {
                var s = new java.net.Socket(); s.bind(new java.net.InetSocketAddress(localHost, localPort)); s.connect(new java.net.InetSocketAddress(host, port)); return s;
            }
            public override java.net.Socket createSocket(java.net.InetAddress host, int port) => new java.net.Socket(host, port);
            public override java.net.Socket createSocket(java.net.InetAddress address, int port, java.net.InetAddress localAddress, int localPort)
            {
                var s = new java.net.Socket(); s.bind(new java.net.InetSocketAddress(localAddress, localPort)); s.connect(new java.net.InetSocketAddress(address, port)); return s;
            }
        }
    }

    public abstract partial class ServerSocketFactory : java.lang.Object
    {
        protected ServerSocketFactory() { }
        public static ServerSocketFactory getDefault() => new Plain();
        /// <summary>
        /// Returns an unbound server socket. The JDK base method throws SocketException unless a
        /// subclass overrides it.
        /// </summary>
        public virtual java.net.ServerSocket createServerSocket() => new java.net.ServerSocket();
        public abstract java.net.ServerSocket createServerSocket(int port);
        private sealed class Plain : ServerSocketFactory
        {
            public override java.net.ServerSocket createServerSocket(int port) => new java.net.ServerSocket(port);
        }
    }
}
