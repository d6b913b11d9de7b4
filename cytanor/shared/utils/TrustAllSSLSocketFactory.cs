/*
 * Produces TLS sockets whose certificate checks are decided by the trust managers that
 * getTrustManagers returns, by default a single TrustAllTrustManager. The constructor builds a TLS
 * SSLContext around those trust managers once and keeps its socket factory. Every createSocket
 * overload and both cipher-suite queries pass straight through to that factory. getDefault is a
 * static entry point that builds a fresh instance and turns the checked setup exceptions into an
 * unchecked one.
 */
namespace cytanor.shared.utils
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class TrustAllSSLSocketFactory : javax.net.ssl.SSLSocketFactory
    {
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private javax.net.ssl.SSLSocketFactory socketFactory;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws(new string[]
        {
            "java.security.NoSuchAlgorithmException",
            "java.security.KeyManagementException"
        })]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            134,
            66,
            105,
            108,
            111,
            109
        })]
        public TrustAllSSLSocketFactory()
        {
            // getInstance throws NoSuchAlgorithmException when no installed provider supports TLS.
            javax.net.ssl.SSLContext instance = javax.net.ssl.SSLContext.getInstance("TLS");
            // Null key managers and a null random source make the context use the installed
            // providers' defaults, and init throws KeyManagementException on failure.
            // getTrustManagers is called from the constructor, so a subclass override runs before
            // the subclass constructor body and must not depend on state that body sets.
            instance.init(null, this.getTrustManagers(), null);
            this.socketFactory = instance.getSocketFactory();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(58)]
        protected internal virtual javax.net.ssl.TrustManager[] getTrustManagers()
        {
            return new javax.net.ssl.TrustManager[]
            {
                new cytanor.http.security.TrustAllTrustManager()
            };
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            131,
            130,
            127,
            2,
            98
        })]
        public static javax.net.SocketFactory getDefault()
        {
            try
            {
                return new TrustAllSSLSocketFactory();
            }
            catch (global::System.Exception ex)
            {
                // Maps the caught exception to a java.lang.Exception. A null result means it is
                // not one, so the original is rethrown unchanged. Otherwise it is wrapped in a
                // RuntimeException, which turns the checked NoSuchAlgorithmException or
                // KeyManagementException into an unchecked failure.
                java.lang.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                if (exception == null)
                    throw;
                throw new java.lang.RuntimeException(exception);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            126,
            129,
            68
        })]
        public override java.net.Socket createSocket(
          java.net.Socket s,
          string host,
          int port,
          bool autoClose)
        {
            // Layers TLS over the already connected socket s, with host and port naming the remote
            // server; when autoClose is true, closing the returned socket also closes s.
            return this.socketFactory.createSocket(s, host, port, autoClose);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(74)]
        public override string[] getDefaultCipherSuites() => this.socketFactory.getDefaultCipherSuites();

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(82)]
        public override string[] getSupportedCipherSuites() => this.socketFactory.getSupportedCipherSuites();

        /// <summary>
        /// Resolves host and connects to it; a name that cannot be resolved raises
        /// UnknownHostException.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws(new string[]
        {
            "java.io.IOException",
            "java.net.UnknownHostException"
        })]
        [global::IKVM.Attributes.LineNumberTable(90)]
        public override java.net.Socket createSocket(string host, int port) => this.socketFactory.createSocket(host, port);

        /// <summary>
        /// Connects to an address that is already resolved, so no name lookup happens.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
        [global::IKVM.Attributes.LineNumberTable(98)]
        public override java.net.Socket createSocket(
          java.net.InetAddress host,
          int port)
        {
            return this.socketFactory.createSocket(host, port);
        }

        /// <summary>
        /// Also binds the local side to localHost and localPort before connecting to host.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws(new string[]
        {
            "java.io.IOException",
            "java.net.UnknownHostException"
        })]
        [global::IKVM.Attributes.LineNumberTable(106)]
        public override java.net.Socket createSocket(
          string host,
          int port,
          java.net.InetAddress localHost,
          int localPort)
        {
            return this.socketFactory.createSocket(host, port, localHost, localPort);
        }

        /// <summary>
        /// Same as the overload above, but with a resolved remote address in place of a host name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
        [global::IKVM.Attributes.LineNumberTable(114)]
        public override java.net.Socket createSocket(
          java.net.InetAddress address,
          int port,
          java.net.InetAddress localAddress,
          int localPort)
        {
            return this.socketFactory.createSocket(address, port, localAddress, localPort);
        }

        /// <summary>
        /// Returns an unconnected socket, which the caller must connect before use.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
        [global::IKVM.Attributes.LineNumberTable(122)]
        public override java.net.Socket createSocket() => this.socketFactory.createSocket();
    }
}
