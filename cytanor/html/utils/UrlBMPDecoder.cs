/*
 * Feeds a BMPDecoder from a URL stream. decodeImage opens the connection and keeps its stream in
 * input while the base decoder runs, then closes it. The overridden readByte, readShort, readInt,
 * readRGB24 and skipBytes pull from that stream and fail while it is not open. Each read fills a
 * fixed-size scratch array through doRead and assembles the value little-endian, so a short stream
 * raises an IOException instead of yielding partial values.
 */
using j = global::java;
using System.Runtime.CompilerServices;


#pragma warning disable 109

namespace cytanor.html.utils
{
    public class UrlBMPDecoder : BMPDecoder
    {

        #region Static & implementation fields
        
        private j.net.URL location;

        private j.io.InputStream input;

        /// <summary>
        /// Scratch buffers sized to each kind of read and reused on every call.
        /// </summary>
        private byte[] intArray;
        
        private byte[] rgb24Array;
        
        private byte[] shortArray;
        
        private byte[] byteArray;
        
        /// <summary>
        /// Byte count gathered by the last doRead.
        /// </summary>
        private int readLen;
        
        private long skipLen;
        #endregion

        #region Methods
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void doRead(byte[] target) {
            if (input == null)
            {
                throw new j.io.IOException("Socket not yet open.");
            }
            
            readLen = input.read(target, 0, target.Length);
            // A -1 from the first read is counted as zero bytes, not as a negative count.
            if (readLen < 0) {
                readLen = 0;
            }
            if (readLen < target.Length) {
                int num = input.read(target, readLen, target.Length - readLen);
                while (num >= 0 && readLen < target.Length)
                {
                    try
                    {
                        j.lang.Thread.sleep(1L);
                    }
                    catch (j.lang.InterruptedException)
                    {
                    }
                    readLen += num;
                    if (target.Length > readLen)
                    {
                        num = input.read(target, readLen, target.Length - readLen);
                    }
                }
            }

            // Reached when the stream ended before the buffer filled.
            if (readLen < target.Length)
            {
                throw new j.io.IOException("Premature end of image data.");
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UrlBMPDecoder(j.net.URL location)
        {
            intArray = new byte[4];
            rgb24Array = new byte[3];
            shortArray = new byte[2];
            byteArray = new byte[1];
            this.location = location;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override j.awt.Image decodeImage(int suggestedWidth, int suggestedHeight)
        {
            j.net.URLConnection uRLConnection = this.location.openConnection();
            uRLConnection.connect();
            this.input = uRLConnection.getInputStream();
            j.awt.Image image = base.decodeImage(suggestedWidth, suggestedHeight);
            this.input.close();
            return image;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override byte readByte() {
            this.doRead(this.byteArray);
            return this.byteArray[0];
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override int readInt() {
            this.doRead(this.intArray);
            // Little-endian, with the top byte cast to sbyte so its sign carries into the result.
            // Bytes 01 00 00 80 give 1 + (-128 << 24) = -2147483647.
            return this.intArray[0] + (this.intArray[1] << 8) + (this.intArray[2] << 16) + ((sbyte)this.intArray[3] << 24);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override int readShort() {
            this.doRead(this.shortArray);
            // A signed little-endian 16-bit value. Bytes FF FF give 255 + (-1 << 8) = -1.
            return this.shortArray[0] + ((sbyte)this.shortArray[1] << 8);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override int readRGB24() {
            this.doRead(this.rgb24Array);
            // Bytes arrive in blue, green, red order and are packed as opaque ARGB, with -16777216
            // as the alpha mask 0xFF000000. Bytes 10 20 30 give 0xFF302010.
            return -16777216 | this.rgb24Array[0] | this.rgb24Array[1] << 8 | this.rgb24Array[2] << 16;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void skipBytes(int count) {
            if (count == 0) {
                return;
            }
            // A skip shorter than requested is treated as the end of the data.
            this.skipLen = this.input.skip((long)count);
            if (this.skipLen < (long)count)
            {
                throw new j.io.IOException("Premature end of image data.");
            }
        }
        #endregion
    }
}
