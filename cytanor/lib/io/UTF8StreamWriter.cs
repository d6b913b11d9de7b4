/*
 * Encodes UTF-16 chars written through the java.io.Writer API as UTF-8 bytes, passed to the
 * wrapped stream one byte per call. Every char path (append, and write of arrays or strings) ends
 * in write(int). write(int) joins a high surrogate with the following low surrogate into one code
 * point and hands each code point to writeCodePoint, which emits 1 to 4 bytes. A high surrogate
 * waits in highSurrogate until the next char arrives, so flush and close first write out a lone
 * pending one. No other data is held here.
 */
using System;

namespace cytanor.lib.io
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class UTF8StreamWriter : global::java.io.Writer
    {
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private global::java.io.OutputStream output;
    
        /// <summary>
        /// The pending high surrogate, or 0 when none waits. 0 works as the marker because high
        /// surrogates lie in 0xD800–0xDBFF.
        /// </summary>
        private int highSurrogate;
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 98, 105, 104 })]
        public UTF8StreamWriter(global::java.io.OutputStream output)
        {
            this.output = output;
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 117, 97, 75, 100, 142, 159, 20 })]
        public override global::java.io.Writer append(global::java.lang.CharSequence csq)
        {
            // A null sequence writes the four chars "null", as java.io.Writer.append does.
            if (csq.ToObject() == null)
            {
                write("null");
            }
            else
            {
                append(csq, 0, csq.length());
            }
            return this;
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 105, 130, 103, 110 })]
        public override void close()
        {
            // A pending high surrogate is written before the stream closes, so it is not lost.
            flushSurrogate();
            output.close();
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 110, 98, 103, 110 })]
        public override void flush()
        {
            flushSurrogate();
            output.flush();
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 162, 137, 114, 137, 117, 123, 137, 118, 120, 184, 120, 121, 120, 248, 69 })]
        private void writeCodePoint(int i)
        {
            // The byte count follows the code point range: below 128 one byte, below 2048 two,
            // below 65536 three, else four. The lead byte's top bits (110, 1110, 11110) encode
            // that count, and each following byte carries 6 bits under the 10 prefix.
            if (i < 128)
            {
                output.write(i);
            }
            else
            {
                if (i < 2048)
                {
                    output.write((192 | (i >> 6)));
                    output.write((128 | (i & 0x3F)));
                }
                else
                {
                    if (i < 65536)
                    {
                        // Example: U+20AC (8364) gives 224|2 = 0xE2, then 128|(130&63) = 0x82,
                        // then 128|44 = 0xAC.
                        output.write((224 | (i >> 12)));
                        output.write((128 | ((i >> 6) & 0x3F)));
                        output.write((128 | (i & 0x3F)));
                    }
                    else
                    {
                        // The & 7 keeps only the top 3 of the 21 code point bits for the lead
                        // byte.
                        output.write((240 | ((i >> 18) & 7)));
                        output.write((128 | ((i >> 12) & 0x3F)));
                        output.write((128 | ((i >> 6) & 0x3F)));
                        output.write((128 | (i & 0x3F)));
                    }
                }
            }
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 114, 129, 75, 100, 142, 101, 191, 3 })]
        public override global::java.io.Writer append(global::java.lang.CharSequence csq, int start, int end)
        {
            if (csq.ToObject() == null)
            {
                write("null");
            }
            else
            {
                // Each char goes through write(int), so a surrogate pair split across two append
                // calls is still joined.
                while (start < end)
                {
                    write(csq.charAt(start++));
                }
            }
            return this;
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 108, 162, 105, 109, 136 })]
        public virtual void flushSurrogate()
        {
            // A high surrogate with no partner is encoded on its own. Its value is below 65536, so
            // that takes three bytes.
            if (this.highSurrogate != 0)
            {
                this.writeCodePoint(this.highSurrogate);
                this.highSurrogate = 0;
            }
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 128, 162, 105, 106, 159, 3, 141, 104, 106, 106, 138, 139 })]
        public override void write(int ch)
        {
            if (this.highSurrogate != 0)
            {
                if (global::java.lang.Character.isLowSurrogate((char)ch))
                {
                    // Example: 0xD83D then 0xDE00 gives ((0x3D << 10) | 0x200) + 0x10000 =
                    // 0x1F600, which takes four bytes.
                    ch = ((((this.highSurrogate & 0x3FF) << 10) | (ch & 0x3FF)) + 65536);
                }
                else
                {
                    // Without a low surrogate, the pending one is written alone. The new char is
                    // then written directly below, even if it is itself a high surrogate.
                    this.writeCodePoint(this.highSurrogate);
                }
                this.highSurrogate = 0;
                this.writeCodePoint(ch);
            }
            else
            {
                if (global::java.lang.Character.isHighSurrogate((char)ch))
                {
                    this.highSurrogate = ch;
                }
                else
                {
                    // The cast keeps only the low 16 bits of the int, matching the
                    // java.io.Writer.write(int) contract.
                    this.writeCodePoint((ushort)ch);
                }
            }
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 123, 162, 101, 101, 145 })]
        public override void write(char[] cbuf, int off, int len)
        {
            // Chars off through off+len-1 are written one at a time; a len of 0 or less writes
            // nothing.
            int num = off + len;
            while (off < num)
            {
                write(cbuf[off++]);
            }
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 120, 130, 101, 101, 149 })]
        public override void write(global::System.String str, int off, int len)
        {
            // Each char goes through write(int), so surrogate pairs in the string are joined as in
            // the other write paths.
            int num = off + len;
            while (off < num)
            {
                write(global::java.lang.String.instancehelper_charAt(str, off++));
            }
        }
    }
}
