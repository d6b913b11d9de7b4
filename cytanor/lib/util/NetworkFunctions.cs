using cytanor.logging;
using java.lang;
using java.net;
using java.util;
using javax.naming;
using javax.naming.directory;

namespace cytanor.lib.util {

    public class NetworkFunctions : Object {

        /// <summary>
        /// The initialized context.
        /// </summary>
        private static InitialDirContext dirContext;

        /// <summary>
        /// Returns the canonical (resolved /w dns) hostname of the host. If the DNS cannot be resolved,
        /// it returns the give host name.
        /// </summary>
        /// <param name="host">The identifying name of the host (host name or IP-adress).</param>
        /// <returns>The canonical host name.</returns>
        public static string getCanonicalHostName( string host ){
            // getAllByName returns at least one address or throws, so index 0 below is valid.
            InetAddress[] inetAddressArray;
            try{
                inetAddressArray = InetAddress.getAllByName( host );
            }
            catch ( UnknownHostException ) {
                return host;
            }
            // The first address with a PTR record wins. Addresses without one are skipped, and
            // other naming errors are logged at debug level.
            foreach ( InetAddress ia in inetAddressArray )
            {
                try{
                    return NetworkFunctions.reverseLookup( ia );
                }
                catch ( NameNotFoundException ) {
                }
                catch ( NamingException ex ){
                    LogManager.getConfigLogger().debug( ex );
                }
            }
            // If no reverse lookup succeeded, this falls back to the platform's own canonical name
            // resolution.
            return inetAddressArray[0].getCanonicalHostName();
        }

        /// <summary>
        /// Returns the DNS directory context, creating it on first use.
        /// </summary>
        /// <returns>The DNS directory context.</returns>
        private static InitialDirContext getDirContext(){
            // The context is created lazily and shared. The check is not synchronized, so
            // concurrent first calls may each create one.
            if ( NetworkFunctions.dirContext == null ){
                var properties = new Properties();
                properties.put( "java.naming.factory.initial", "com.sun.jndi.dns.DnsContextFactory" );
                NetworkFunctions.dirContext = new InitialDirContext( properties );
            }
            return NetworkFunctions.dirContext;
        }

        /// <summary>
        /// Creates one DNS query to look up the reverse hostname for a given IP-Address.
        /// </summary>
        /// <param name="ia">The InetAddress to look up.</param>
        /// <returns>The hostname as String</returns>
        /// <exception cref="NamingException">If an unexpected error occured during the query.</exception>
        private static string reverseLookup( InetAddress ia ){
            byte[] address = ia.getAddress();
            var reversed = new StringBuilder();
            string name;
            if ( ia is Inet4Address ){
                for ( int i = address.Length - 1; i >= 0; i-- ){
                    // This casts a signed byte to int, so octets of 128 or more come out negative.
                    reversed.append(address[i]).append( '.' );
                }
                name = reversed + "in-addr.arpa.";
            }
            else{
                // IPv6 names list nibbles from the last byte: the low nibble first, then the high
                // nibble, each followed by a dot.
                for ( int i = address.Length - 1; i >= 0; i-- ){
                    // ">> 4" on a signed byte keeps the sign, so bytes of 0x80 or more give a
                    // negative high nibble instead of 8 to f.
                    reversed.append( Integer.toHexString( address[i] & 0xF ) ).append( '.' ).append( Integer.toHexString( address[i] >> 4 ) ).append( '.' );
                }
                name = reversed + "ip6.arpa.";
            }
            Attributes attributes = NetworkFunctions.getDirContext().getAttributes( name, new string[] { "PTR" } );
            string ptr = (string)attributes.get( "PTR" ).get();
            // This drops the trailing dot of the fully qualified PTR answer, for example
            // "host.example.com." becomes "host.example.com".
            return ptr.Substring( 0, ptr.Length - 1 );
        }
    }
}
