/*
 * Keeps the IPv4 address given for a domain and uses it as the record's data, in its printed form
 * and behind its type.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;

namespace cytanor.mdns.record
{ 
    /// <summary>
    /// An IPv4 host address record.
    /// </summary>
    [SourceFile("SourceFile")]
    public class ARecord : Record
    { 
        /// <summary>
        /// Typed as Inet4Address, whose getAddress yields 4 bytes; writeData depends on that
        /// length.
        /// </summary>
        private java.net.Inet4Address address; 

        [LineNumberTable(new byte[] 
                                {
            159, 138, 162, 106, 104
                                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ARecord(string domain, java.net.Inet4Address inetAddress) : base(domain)
        { 
            // Stored as given, with no check or copy; it never changes afterwards.
            this.address = inetAddress;
        } 

        [LineNumberTable(46)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.net.Inet4Address getAddress()
        { 
            return this.address;
        } 

        [LineNumberTable(new byte[] 
                                {
            159, 136, 130, 118
                                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void writeData(MDNSOutputStream mdnsos)
        { 
            // Writes exactly the 4 address bytes. That is the length Record.read requires for type
            // A.
            mdnsos.write(this.getAddress().getAddress(), 0, 4);
        } 

        [LineNumberTable(32)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        { 
            // The base record text, one space, then the address in InetAddress's string form.
            return ((((new java.lang.StringBuilder()).append(base.toString()).append(" ").append(this.getAddress()))
                .toString()));
        } 

        [LineNumberTable(38)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int getType()
        { 
            // Returns the shared Record constant rather than a literal, so this type and the one
            // Record checks cannot drift apart.
            return Record.TYPE_A;
        } 
    } 
} 
