/*
 * Unwraps a picture embedded in an OLE object record and delegates rendering to whichever decoder
 * DecoderFactory picks for the inner bytes. A private index field is the read cursor shared by
 * readString, readShort and readInt. Each helper reads at index and advances it. decodeImage
 * resets the cursor to offset and walks the header, the type, class and prog id strings, and the
 * data block size. It then hands that byte range to the factory. When no usable inner decoder
 * exists, it returns an ErrDecoder image naming the three identifiers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using java.awt;
using java.awt.image;
using java.io;
using java.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report;

namespace cytanor.report.encode {
    [SourceFile("SourceFile")]
    [Serializable]
    public class OLEDecoder : PictureDecoderBase
    {
        #region Constructors
        [LineNumberTable(new byte[] {159, 119, 162, 118, 111})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string readString(int i) {
            // Builds the string from i - 1 bytes but advances the cursor by i, so the last byte of
            // each length-counted field is left out of the text.
            string result = java.lang.String.newhelper(buffer, index, i - 1);
            index += i;
            return result;
        }
        
        [LineNumberTable(new byte[] {159, 116, 130, 101, 131, 106, 107, 3, 232, 69})] [MethodImpl(MethodImplOptions.NoInlining)]
        private int findNull(int i) {
            // A negative start, such as a -1 returned by an earlier search, yields -1 without
            // scanning.
            if (i < 0) {
                return -1;
            }
            for (;i < length; ++i) {
                if ((sbyte) buffer[i] == 0)
                    return i;
            }
            return -1;
        }
        
        [LineNumberTable(new byte[] {159, 122, 162, 127, 2, 111})] [MethodImpl(MethodImplOptions.NoInlining)]
        private int readShort() {
            // Signed little-endian 16-bit read: the low byte is unsigned and the high byte signed.
            // For example, FE FF gives 254 + (-1 << 8) = -2.
            var result = buffer[index] + ((sbyte) buffer[index + 1] << 8);
            index += 2;
            return result;
        }
        
        [LineNumberTable(new byte[] {159, 120, 98, 127, 40, 111})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int readInt() {
            // Little-endian 32-bit read; only the top byte is sign-extended, so the result is a
            // signed int.
            var result = buffer[index] + (buffer[index + 1] << 8) + (buffer[index + 2] << 16) + ((sbyte) buffer[index + 3] << 24);
            index += 4;
            return result;
        }
        
        [LineNumberTable(new byte[] {159, 136, 66, 105})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OLEDecoder()
        {
        }

        [LineNumberTable(new byte[] {159, 135, 66, 108})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OLEDecoder(byte[] buffer, int offset, int length)
          : base(buffer, offset, length)
        {
        }
        
        [LineNumberTable(new byte[] {159, 134, 162, 109, 111, 104, 106, 143, 104, 104,
            111, 106, 106, 104, 127, 2, 159, 2, 104, 111, 105, 111, 107, 104,
            159, 2, 111, 105, 104, 159, 44, 127, 67, 111, 111, 109, 109, 110,
            103, 111, 137, 118, 110, 127, 3, 104, 146})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Image decodeImage(int w, int h)
        {
            // The cursor is reset so repeated decodes start from the record beginning.
            this.index = this.offset;
            this.index += 2;
            var headerSize = this.readShort();
            // The header size counts from just after its own field, so nextBlock is where the
            // second block starts.
            var nextBlock = this.index + headerSize;
            this.index += 4;
            var typeLength = this.readShort();
            var classLength = this.readShort();
            this.index += 8;
            var oleType = this.readString(typeLength);
            var oleClass = this.readString(classLength);
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug(new StringBuilder().append("oleType:").append(oleType).toString());
                BaseUtils.debug(new StringBuilder().append("oleClass:").append(oleClass).toString());
            }
            // Jumps past the rest of the header regardless of how far the string reads went.
            this.index = nextBlock;
            this.index += 4;
            var progIdLength = this.readShort();
            this.index += 2;
            var progId = this.readString(progIdLength);
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug(new StringBuilder().append("oleProgId:").append(progId).toString());
            }
            this.index += 8;
            var blockSize = this.readInt();
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug(new StringBuilder().append("OLE format: length=").append(this.length).append(" ,idx=").append(this.index).append(" ,blocksize=").append(blockSize).toString());
            }
            // The block must fit inside length from the current cursor. The thrown
            // RuntimeException is caught by the base loadImage, which turns it into an error
            // image.
            if (blockSize + this.index > this.length)
            {
                var message = new StringBuilder().append("Error in OLE format: length=").append(this.length).append(" ,idx=").append(this.index).append(" ,blocksize=").append(blockSize).toString();
                throw new RuntimeException(message);
            }
            // For this object type, the payload sits behind further fields. Three zero bytes are
            // found in turn, then the next zero at least 9 bytes beyond the third, and data starts
            // 5 bytes after that.
            if ("Objekt-Manager-Shellobjekt".Equals(oleType))
            {
                    var first = findNull(index);
                    var second = findNull(first + 1);
                    var third = findNull(second + 1);
                    var dataStart = findNull(third + 9);
                    dataStart += 5;
                    // The block shrinks by the bytes skipped. For example, index 100 with
                    // dataStart 140 reduces blockSize by 40.
                    blockSize += index - dataStart;
                    index = dataStart;
            }
            var decoder = DecoderFactory.getDecoder(this.buffer, this.index, blockSize);
            // An ErrDecoder result counts as failure too, so the user sees the OLE identifiers
            // rather than the inner decoder's generic message.
            if (decoder == null || decoder is ErrDecoder)
            {
                var errMsg = cytanor.report.i18n.Msg.getMsg("UnknownOleType", new object[]
                {
                    oleType,
                    oleClass,
                    progId
                });
                BaseUtils.info(errMsg);
                return new ErrDecoder(errMsg).getImage(w, h);
            }
            return decoder.getImage(w, h);
        }
        
        [HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected OLEDecoder(SerializationInfo info, StreamingContext context)
          : this()
        {
            Serialization.readObject(this, info);
        }
        #endregion
        
        #region Fields
        /// <summary>
        /// Read cursor, shared by every read helper.
        /// </summary>
        private int index;
        #endregion
        
        #region Properties
        #endregion
        
        #region Methods
        #endregion
    }
}
