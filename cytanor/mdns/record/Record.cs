/*
 * Base type for DNS resource records, holding the shared type and class constants, a parser and a
 * serializer. read consumes one record from an MDNSInputStream, discards class and TTL, and picks
 * a subclass by type. writeTo emits the fixed header and then asks the subclass for its data
 * through writeData. Subclasses supply getType and writeData, and the data layout they write must
 * match what read parses for records to round-trip.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;

namespace cytanor.mdns.record
{ 
    [SourceFile("SourceFile")]
    public abstract class Record : java.lang.Object
    { 
        public const int TYPE_A = 1;
        public const int TYPE_PTR = 12;
        public const int TYPE_TXT = 16;
        public const int TYPE_AAAA = 28;
        public const int TYPE_SRV = 33;
        public const int TYPE_ANY = 255;
        public const int CLASS_INTERNET = 1;
        public const int TTL = 30;

        private string name; 

        public abstract int getType();

        /// <summary>
        /// Subclasses fill in the data bytes here. The base body is reached only when a subclass
        /// does not override it, and it throws.
        /// </summary>
        [Modifiers(Modifiers.Abstract)]
        internal virtual void writeData(MDNSOutputStream mdnsos)
        { 
            throw new java.lang.AbstractMethodError("cytanor.mdns.record.Record.writeData(Lcytanor.mdns.MDNSOutputStream;)V");
        } 

        [LineNumberTable(new byte[] 
                                {
            159, 133, 66, 104, 104, 104, 104, 104, 159, 25, 101, 145, 
            155, 102, 145, 156, 144, 150, 159, 3, 106
                                })]
        [Throws(new string[] { 
            "java.io.IOException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
        public static Record read(MDNSInputStream @in)
        { 
            // Header fields come in wire order: name, type, class, TTL, then data length. Class
            // and TTL are read only to advance the stream.
            string s = @in.readName();
            int i = @in.readUnsignedShort();
            @in.readUnsignedShort();
            @in.readInt();
            // The length of the record data. Only A, AAAA, TXT and unknown types check it or use it.
            int j = @in.readUnsignedShort();
            switch (i)
            { 
                case Record.TYPE_A:
                    // An IPv4 record's data must be exactly four bytes; any other length throws
                    // instead of misreading the next record.
                    if (j != 4)
                    { 
                        throw new java.io.IOException("IPv4 address length != 4");
                    } 
                    else 
                    { 
                        return (new ARecord(s, (java.net.Inet4Address)java.net.InetAddress.getByAddress(@in.readBytes(4))));
                    } 

                case Record.TYPE_AAAA:
                    if (j != 16)
                    { 
                        throw new java.io.IOException("IPv6 address length != 16");
                    } 
                    else 
                    { 
                        return (new AAAARecord(s, (java.net.Inet6Address)java.net.InetAddress.getByAddress(@in.readBytes(16))));
                    } 

                case Record.TYPE_PTR:
                    // PTR and SRV do not check j. They rely on parsing their fields consuming
                    // exactly the data.
                    return (new PtrRecord(s, @in.readName()));

                case Record.TYPE_TXT:
                    // Reads only the first length-prefixed string of the TXT data. Any further
                    // strings are skipped.
                    int k = @in.read();
                    TxtRecord txt = new TxtRecord(s, @in.readUTF(k));
                    // Skips what is left after the length byte and the k text bytes. Example: j =
                    // 10 and k = 6 skips 3 bytes.
                    @in.skip(j - 1 - k);
                    return txt;

                case Record.TYPE_SRV:
                    return (new SrvRecord(s, @in.readUnsignedShort(), @in.readUnsignedShort(), @in.readUnsignedShort(), @in.readName()));

                default:
                    // Unknown types are skipped by their data length and yield null, so a caller
                    // can go on to the next record.
                    @in.skip(j);
                    return null;
            } 
        } 

        [LineNumberTable(new byte[] 
                                {
            159, 125, 130, 105, 104
                                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal Record(string name)
        { 
            this.name = name;
        } 

        [LineNumberTable(new byte[] 
                                {
            159, 123, 162, 109, 109, 108, 137, 103, 104, 136, 105, 109
                                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void writeTo(MDNSOutputStream @out)
        { 
            @out.writeName(this.name);
            @out.writeShort(this.getType());
            // 32769 is 0x8001, which is CLASS_INTERNET with the top bit of the 16-bit class field
            // set.
            @out.writeShort(32769);
            @out.writeInt(Record.TTL);
            // Data goes to a separate stream first because its length has to be written before the
            // data itself.
            MDNSOutputStream mdnsoutputstream = new MDNSOutputStream();
            this.writeData(mdnsoutputstream);
            byte[] abyte0 = mdnsoutputstream.toByteArray();
            @out.writeShort(abyte0.Length);
            @out.write(abyte0, 0, abyte0.Length);
        } 

        [LineNumberTable(97)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getName()
        { 
            return this.name;
        } 

        [LineNumberTable(103)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        { 
            // Produces the runtime class's simple name and the record name, e.g. "PtrRecord
            // [name]".
            return ((((new java.lang.StringBuilder()).append(java.lang.Object.instancehelper_getClass(this).getSimpleName()).append(" [").append(this.name).append("]"))
                .toString()));
        } 
    } 
} 
