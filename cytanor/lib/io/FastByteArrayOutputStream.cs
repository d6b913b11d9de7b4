/*
 * Accumulates written bytes in memory and never copies earlier data when it grows. A full block
 * moves to a list and a new, larger block becomes current. The bytes written so far are the listed
 * blocks in order, followed by buf[0..count). filledBufferSum holds the listed blocks' total
 * length, so size() needs no walk. toByteArray, writeTo and toString read that sequence without
 * changing it, and reset discards it but keeps the current block. close does nothing, so writes
 * after close still succeed.
 */
using System;

namespace cytanor.lib.io
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class FastByteArrayOutputStream : global::java.io.OutputStream
    {
        /// <summary>
        /// Full blocks in write order. The list is null until the first block fills, and again
        /// after reset.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/util/LinkedList<[B>;")]
        private global::java.util.LinkedList buffers;
    
        private byte[] buf;
    
        private int count;
    
        /// <summary>
        /// Total length of the blocks in buffers. Each listed block is completely filled, so this
        /// is also their byte count.
        /// </summary>
        private int filledBufferSum;
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 162, 110 })]
        public FastByteArrayOutputStream() : this(8192)
        {
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 130, 173, 131, 105, 141, 105, 109, 108, 102, 195, 149 })]
        public virtual byte[] toByteArray()
        {
            // Each full block is copied whole, then only the used part of the current block, so
            // the result length equals size().
            byte[] numArray = new byte[this.size()];
            int num = 0;
            if (this.buffers != null)
            {
                global::java.util.Iterator iterator = this.buffers.iterator();
                while (true)
                {
                    if (iterator.hasNext())
                    {
                        byte[] array = (byte[])iterator.next();
                        global::java.lang.System.arraycopy(array, 0, numArray, num, array.Length);
                        num += array.Length;
                        continue;
                    }
                    break;
                }
            }
            global::java.lang.System.arraycopy(this.buf, 0, numArray, num, this.count);
            return numArray;
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 162, 105, 109 })]
        public FastByteArrayOutputStream(int blockSize)
        {
            // blockSize sets only the first block; later blocks are sized by addBuffer.
            buf = new byte[blockSize];
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 115, 98, 109 })]
        public override void write(byte[] b)
        {
            write(b, 0, b.Length);
        }
    
        [global::IKVM.Attributes.LineNumberTable(53)]
        public override void close()
        {
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 118, 66, 112, 200, 125 })]
        public override void write(int datum)
        {
            // A new block is added only when a byte arrives and the current one is full.
            // addBuffer(1) then yields double the old size.
            if (count == buf.Length)
            {
                addBuffer(1);
            }
            buf[count++] = (byte)datum;
        }
    
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 94, 162, 104, 104, 104 })]
        public virtual void reset()
        {
            // The current block is kept, so after growth it stays at its last, larger size. Its
            // old bytes are not cleared, only overwritten, since just buf[0..count) is ever read.
            this.count = 0;
            this.filledBufferSum = 0;
            this.buffers = null;
        }
    
        [global::IKVM.Attributes.LineNumberTable(45)]
        public virtual int size()
        {
            return this.filledBufferSum + this.count;
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 99, 98, 105, 172, 146, 117, 107, 101, 131, 109, 104 })]
        protected internal virtual void addBuffer(int minNeeded)
        {
            if (this.buffers == null)
            {
                this.buffers = new global::java.util.LinkedList();
            }
            // Both callers reach this only when count equals buf.Length, so the whole block is
            // data and can be listed as it is.
            this.buffers.addLast(this.buf);
            this.filledBufferSum = (this.filledBufferSum + this.buf.Length);
            // The next size is double the current one, raised to minNeeded if that is larger. For
            // example, 8192 grows to 16384, but a full 8192 block with 100000 bytes still to write
            // gets a 100000-byte block.
            int val = this.buf.Length << 1;
            if (val < minNeeded)
            {
                val = minNeeded;
            }
            this.buf = new byte[val];
            this.count = 0;
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 113, 98, 112, 140, 105, 207, 106, 104, 169, 138, 101, 163, 117, 102, 111, 102, 104, 131, 117, 175 })]
        public override void write(byte[] data, int offset, int length)
        {
            // Bounds are checked before any copy, so a rejected call leaves the stream unchanged.
            if (offset < 0 || offset + length > data.Length || length < 0)
            {
                throw new global::java.lang.IndexOutOfBoundsException();
            }
            int num = this.buf.Length;
            // Data that fits is placed with one copy. Otherwise the loop fills the current block,
            // adds a new one and repeats until no bytes remain.
            if (this.count + length > num)
            {
                do
                {
                    // Trace with 4-byte blocks, count 3 and 6 bytes to write: the first pass
                    // copies 1 byte and fills the block. The second adds an 8-byte block (double,
                    // above the 5 left) and copies 5, leaving filledBufferSum 4, count 5 and size
                    // 9.
                    if (this.count == num)
                    {
                        this.addBuffer(length);
                        num = this.buf.Length;
                    }
                    // The chunk is the free space in the current block, capped by the bytes still
                    // to write.
                    int num2 = num - this.count;
                    if (length < num2)
                    {
                        num2 = length;
                    }
                    global::java.lang.System.arraycopy(data, offset, this.buf, this.count, num2);
                    offset += num2;
                    this.count += num2;
                    length -= num2;
                }
                while (length > 0);
            }
            else
            {
                global::java.lang.System.arraycopy(data, offset, this.buf, this.count, length);
                this.count += length;
            }
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(88)]
        public override global::System.String toString()
        {
            // The bytes are decoded with the platform default charset, as the
            // java.lang.String(byte[]) constructor does.
            return global::java.lang.String.newhelper(this.toByteArray());
        }
    
        [System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 103, 98, 105, 127, 2, 107, 195, 118 })]
        public virtual void writeTo(global::java.io.OutputStream @out)
        {
            // Produces the same byte sequence as toByteArray, sent block by block with no combined
            // copy.
            if (this.buffers != null)
            {
                global::java.util.Iterator iterator = this.buffers.iterator();
                while (true)
                {
                    if (iterator.hasNext())
                    {
                        byte[] array = (byte[])iterator.next();
                        @out.write(array, 0, array.Length);
                        continue;
                    }
                    break;
                }
            }
            @out.write(this.buf, 0, this.count);
        }
    }
}
