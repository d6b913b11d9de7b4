/*
 * Represents an IPv6 address record for a domain. It keeps the address given at construction and
 * writes that address's raw bytes as the record data. It reports type 28 and prints the base
 * record text followed by the address.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using System.Runtime.CompilerServices;

namespace cytanor.mdns.record
{ 
    /// <summary>
    /// An IPv6 host address record, always written as 16 bytes.
    /// </summary>
    [SourceFile("SourceFile")]
    public class AAAARecord : Record
    { 
        /// <summary>
        /// Declared as InetAddress, though the only constructor sets it from an Inet6Address.
        /// </summary>
        private java.net.InetAddress address; 

        [LineNumberTable(new byte[] 
                                {
            159, 137, 66, 106, 104
                                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AAAARecord(string domain, java.net.Inet6Address inetAddress) : base(domain)
        { 
            // Stored as given, with no check or copy.
            this.address = inetAddress;
        } 

        [LineNumberTable(new byte[] 
                                {
            159, 136, 162, 109, 103, 99, 105, 104, 102, 140, 229, 60, 231, 72, 100, 108
                                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void writeData(MDNSOutputStream mdnsos)
        { 
            // Raw address bytes in network byte order; for the Inet6Address that the constructor
            // takes this is already 16 bytes, so the branch below is skipped.
            byte[] abyte0 = this.address.getAddress();
            // A shorter address, such as a 4-byte IPv4 one, gets rebuilt into 16 bytes.
            if (abyte0.Length < 16)
            { 
                byte[] abyte1 = abyte0;
                abyte0 = new byte[16];
		int i = 0;
                while (true)
                { 
                    if (i >= 16) 
                    { 
                        break;
                    } 
                    if (i < 11) 
                    { 
                        abyte0[i] = abyte1[i - 12];
                    } 
                    else 
                    { 
                        abyte0[i] = 0;
                    }
                    i++;
                } 
            } 
            // The write length comes from the array itself, not from a fixed 16.
            int j = abyte0.Length;
            mdnsos.write(abyte0, 0, j);
        } 

        [LineNumberTable(46)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        { 
            // The base record text, one space, then the address in InetAddress's own string form.
            return ((((new java.lang.StringBuilder()).append(base.toString()).append(" ").append(this.address))
                .toString()));
        } 

        [LineNumberTable(52)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int getType()
        { 
            // 28 is the DNS resource-record type code for AAAA.
            return 28;
        } 

        [LineNumberTable(60)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.net.InetAddress getAddress()
        { 
            // Returns the same reference the constructor stored.
            return this.address;
        } 
    } 
} 
