/*
 * Parses DNS wire-format data from a byte array: single bytes, big-endian 16- and 32-bit integers,
 * raw byte runs, UTF-8-style text and dotted names with compression pointers. Every multi-byte
 * reader is built on readByteChecked, which turns end of data into EOFException. readName records
 * each label's position, and the full name that follows it, in nameCache. Later compression
 * pointers in the same stream can then be resolved. Names must therefore be read in stream order
 * for pointers to hit the cache.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.lib.io;

namespace cytanor.mdns
{ 
    [SourceFile("SourceFile")]
    public class MDNSInputStream : cytanor.lib.io.FastByteArrayInputStream
    { 
        /// <summary>
        /// Maps the stream position of a label's length byte to the dotted name from that label to
        /// the end, trailing dot included. readName fills it and looks it up when a pointer names
        /// that position.
        /// </summary>
        [Signature("Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/String;>;")]
        private java.util.Map nameCache; 

        [LineNumberTable(new byte[] 
                                {
            159, 114, 66, 104, 101, 140
                                })]
        [Throws(new string[] { 
            "java.io.IOException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int readByteChecked()
        { 
            // read() returns -1 at end of data and 0..255 otherwise, so turning -1 into
            // EOFException lets callers shift and OR bytes without checking for it.
            int b = this.read();
            if (b < 0) 
            { 
                throw new java.io.EOFException();
            } 
            return b;
        } 
        
        [LineNumberTable(new byte[] 
                                {
            159, 126, 162, 104, 106, 104, 255, 40, 74, 198, 
            114, 101, 163, 127, 0, 101, 101, 163, 114, 165, 
            234, 33, 234, 97
                                })]
        [Throws(new string[] { 
            "java.io.IOException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string readUTF(int len)
        { 
            java.lang.StringBuilder stringbuilder = new java.lang.StringBuilder(len);
	// len counts bytes, not characters. Each extra byte a multi-byte sequence consumes also
	// advances i, so a two-byte sequence adds 2 to i but only one char to the result.
	int i = 0;
            while (true) 
            { 
                if (i >= len) 
                { 
                    break;
                } 
                int j = this.readByteChecked();
                // The high nibble of the lead byte picks the sequence form. Example: bytes 0xC3
                // 0xA9 take case 12, giving (0x03 << 6) | 0x29 = 0xE9.
                switch (j >> 4)
                { 
                    case 0: 
                    case 1: 
                    case 2: 
                    case 3: 
                    case 4: 
                    case 5: 
                    case 6: 
                    case 7: 
                        // Lead bytes 0x00-0x7F are single-byte characters used as they are.
                        break;

                    case 12: 
                    case 13:
                        j = (j & 31) << 6 | this.readByteChecked() & 63;
                        i++;
                        break;

                    case 14: 
                        // Three-byte form: four bits come from the lead byte and six from each of
                        // the next two bytes.
                        j = (j & 15) << 12 | (this.readByteChecked() & 63) << 6 | this.readByteChecked() & 63;
                        i++;
                        i++;
                        break;

                    default: 
                        // Lead bytes 0x80-0xBF and 0xF0-0xFF land here: six bits of the lead byte
                        // and the low four bits of the next byte form the value.
                        j = (j & 63) << 4 | this.readByteChecked() & 15;
                        i++;
                        break;
                } 
                stringbuilder.append((char)j);
		i++;
            } 
            return stringbuilder.toString();
        } 

        [LineNumberTable(35)]
        [Throws(new string[] { 
            "java.io.IOException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int readUnsignedShort()
        { 
            // Big-endian: C# evaluates operands left to right, so the first byte read is the high
            // one. Bytes 0x01 0x02 give 258.
            return this.readByteChecked() << 8 | this.readByteChecked();
        } 

        [LineNumberTable(new byte[] 
                                {
            159, 136, 98, 236, 55, 236, 74
                                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MDNSInputStream(byte[] buffer, int offset, int length) : base(buffer, offset, length)
        { 
            // Each stream starts with an empty cache, so pointers only resolve to names read
            // earlier through this same instance.
            this.nameCache = new java.util.HashMap();
        }

        [LineNumberTable(45)]
        [Throws(new string[] { 
            "java.io.IOException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int readInt()
        { 
            // Combines two shorts, high one first. The result is a signed int, so bytes 0xFF 0xFF
            // 0xFF 0xFF yield -1.
            return this.readUnsignedShort() << 16 | this.readUnsignedShort();
        } 

        [LineNumberTable(new byte[] 
                                {
            159, 129, 130, 104, 107
                                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] readBytes(int len)
        { 
            // Copies the next len bytes into a new array using the base stream's bulk read.
            byte[] abyte0 = new byte[len];
            base.read(abyte0, 0, len);
            return abyte0;
        } 

        [LineNumberTable(new byte[] 
                                {
            159, 111, 130, 103, 103, 99, 103, 104, 100, 100, 
            134, 109, 107, 127, 4, 106, 127, 6, 107, 99, 118, 102, 
            112, 122, 101, 136, 106, 127, 6, 107, 99, 131, 102, 127, 
            6, 127, 2, 99
                                })]
        [Throws(new string[] { 
            "java.io.IOException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string readName()
        { 
            // Maps each label's position within this name to a builder holding the name from that
            // label onward. Every later label or pointer text is appended to all of them.
            java.util.HashMap hashmap = new java.util.HashMap();
            java.lang.StringBuilder stringbuilder = new java.lang.StringBuilder();
            // Set to 1 once a pointer has been followed, because a pointer always ends the name.
            int i = 0;
            while (i == 0)
            { 
                int k = this.readByteChecked();
                if (k == 0) 
                { 
                    break;
                } 
                // Top two bits clear means a plain label of k bytes; any other value is read as a
                // 14-bit pointer.
                if ((k & 192) == 0) 
                { 
                    // Position of the length byte just read. Example: for _http._tcp.local
                    // starting at 12, labels sit at 12, 18 and 23, ending as 12 →
                    // "_http._tcp.local.", 18 → "_tcp.local." and 23 → "local.".
                    int i1 = base.pos - 1;
                    string s1 = (new java.lang.StringBuilder()).append(this.readUTF(k)).append(".").toString();
                    stringbuilder.append(s1);

                    foreach (object stringbuilder1 in hashmap.values())
                    { 
                        java.lang.StringBuilder stringbuilder2 = (java.lang.StringBuilder)stringbuilder1;
                        stringbuilder2.append(s1);
                    }
                    hashmap.put(java.lang.Integer.valueOf(i1), new java.lang.StringBuilder(s1));
                } 
                else 
                {
                    // Pointer offset: the low six bits of the first byte and all of the second.
                    // Bytes 0xC0 0x12 give 18, which in the example above resolves to
                    // "_tcp.local.".
                    int j = (k & 63) << 8 | this.readByteChecked();
                    string s = (string)this.nameCache.get(java.lang.Integer.valueOf(j));
                    // A pointer to a position not in the cache contributes nothing instead of
                    // failing.
                    if (s == null)
                    { 
                        s = "";
                    } 
                    stringbuilder.append(s);

                    foreach (object stringbuilder1 in hashmap.values())
                    { 
                        java.lang.StringBuilder stringbuilder2 = (java.lang.StringBuilder)stringbuilder1;
                        stringbuilder2.append(s);
                    } 
                    i = 1;
                } 
            } 

            // The cache is written only after the whole name has been read, so each entry holds
            // its complete suffix.
            foreach (object obj in hashmap.keySet())
            { 
                java.lang.Integer integer1 = (java.lang.Integer)obj;
                this.nameCache.put(integer1, ((java.lang.StringBuilder)hashmap.get(integer1)).toString());
            } 

            // The returned name keeps a trailing dot after its last label.
            return stringbuilder.toString();
        } 
    } 
} 
