/*
 * Shared base for picture decoders, holding a byte range given by buffer, offset and length. It
 * lazily builds one cached image through the subclass's decodeImage. Decoding failures become an
 * error image rather than an exception. Identity is based on the bytes: hashCode and equals both
 * cover the entire buffer array, not just the offset and length window. Externalization writes
 * buffer, offset and length in that order, and subclasses append their own fields after calling
 * the base. The cached image, its size and the hash are not serialized and are rebuilt on demand.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using java.awt;
using java.awt.image;
using java.io;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report;
namespace cytanor.report.encode {
    [Implements(new string[] {"cytanor.report.encode.c"})]
    [SourceFile("SourceFile")] [Serializable]
    public abstract class PictureDecoderBase : java.lang.Object, IPictureData, PictureMetaData, java.io.Externalizable, java.io.Serializable.__Interface, ISerializable
    {
        
        #region Constructors
        [LineNumberTable(new byte[] {159, 133, 66, 233, 54, 232, 75, 104, 104, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PictureDecoderBase(byte[] buffer, int offset, int length)
        {
            // Zero marks the hash as not yet computed.
            this.hashValue = 0;
            this.buffer = buffer;
            this.offset = offset;
            this.length = length;
        }
        
        [HideFromJava]
        protected PictureDecoderBase(SerializationInfo info, StreamingContext context) : this() => ikvm.@internal.Serialization.readObject(this, info);
        [LineNumberTable(new byte[] {159, 134, 98, 233, 57, 232, 72})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PictureDecoderBase() => this.hashValue = 0;
        #endregion
        
        #region Fields
        // Transient cache; after deserialization it is null, and the next getImage decodes again.
        [NonSerialized]
        private Image image;
        [NonSerialized]
        private int imageWidth;
        [NonSerialized]
        private int imageHeight;
        [NonSerialized]
        private int hashValue;
        // Shared with subclasses, which read it directly; ErrDecoder also fills it lazily.
        protected internal byte[] buffer;
        protected internal int length;
        protected internal int offset;
        #endregion
        
        #region Properties
        #endregion
        
        #region Methods

        [LineNumberTable(new byte[] {159, 118, 130, 123, 169})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Image getImage(int w, int h)
        {
            
            // A null image or a size that differs from the recorded one sends the call to
            // loadImage.
            if (image == null || w != imageWidth || h != imageHeight)
            {
                loadImage(w, h);
            }
            return image;
        }
        
        [LineNumberTable(new byte[] {159, 126, 66, 137, 111, 104, 223, 0, 227, 61,
            98, 103, 180})]
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        private void loadImage(int width, int height)
        {
            // Decoding happens only while no image is cached, so once an image exists, loadImage
            // leaves it and its recorded size unchanged.
            if (image == null)
            {
                try
                {
                    image = decodeImage(width, height);
                    imageWidth = width;
                    imageHeight = height;
                }
                catch (java.lang.Exception exception)
                {
                    // Any Java exception from decodeImage is logged and replaced by an error
                    // image. The recorded width and height are not updated in that case.
                    BaseUtils.error(exception);
                    image = DecoderFactory.getErrorImage(exception.getLocalizedMessage(), width, height);
                }
            }
        }
        
        [LineNumberTable(new byte[] {159, 106, 66, 105, 136, 109, 57, 167})]
        public override int hashCode()
        {
            
            // A hash that works out to exactly zero is indistinguishable from "not computed" and
            // is recomputed on every call.
            if (this.hashValue != 0)
            {
                return this.hashValue;
            }
            for (var i = 0; i < buffer.Length; i++)
            {
                // Java-style polynomial hash over signed bytes, wrapping on overflow. For example,
                // bytes {1, 2} give (0*31 + 1)*31 + 2 = 33.
                this.hashValue = this.hashValue*31 + (sbyte) buffer[i];
            }
            return this.hashValue;
        }
        
        [LineNumberTable(new byte[] {159, 93, 66, 105, 105, 105, 105, 141, 173})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal static Image scaleDownKeepAspectRatio(Image img, int maxWidth, int maxHeight)
        {
            var width = img.getWidth(null);
            var height = img.getHeight(null);
            if (width > maxWidth || height > maxHeight)
            {
                // Cross-multiplication compares width/maxWidth with height/maxHeight without
                // division. For example, 400x200 into 100x100 has 400*100 > 200*100, so the width
                // is fixed at 100 and AWT derives the height, giving 50.
                if (width*maxHeight > height*maxWidth)
                {
                    return img.getScaledInstance(maxWidth, -1, 1);
                }
                return img.getScaledInstance(-1, maxHeight, 1);
            }
            // Images already within both limits are returned unscaled, never enlarged.
            return img;
        }
        
        [LineNumberTable(new byte[] {159, 130, 98, 104, 104, 104})]
        public virtual void setBuffer(byte[] buffer, int offset, int length)
        {
            // The cached image and hash are not cleared here, so a decoder that already produced
            // either keeps returning it.
            this.buffer = buffer;
            this.offset = offset;
            this.length = length;
        }
        
        [LineNumberTable(60)]
        public virtual byte[] getBuffer() => this.buffer;

        [LineNumberTable(81)]
        public virtual double getResolutionScaleX() => 1.0;

        [LineNumberTable(90)]
        public virtual double getResolutionScaleY() => 1.0;

        [LineNumberTable(108)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getWidth()
        {
            // The pixel width of a 100 by 100 request is scaled by 15; for example, 80 pixels
            // become 1200.
            return getImage(100, 100).getWidth(null)*15;
        }

        [LineNumberTable(114)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getHeight()
        {
            return getImage(100, 100).getHeight(null)*15;
        }
        
        [LineNumberTable(new byte[] {159, 110, 130, 109, 109, 111})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void writeExternal(ObjectOutput @out)
        {
            // Field order here must match readExternal, and subclasses append their data after
            // this call.
            @out.writeObject(buffer);
            @out.writeInt(offset);
            @out.writeInt(length);

            return;
        }
        
        [LineNumberTable(new byte[] {159, 108, 98, 119, 109, 109})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void readExternal(ObjectInput @in)
        {
            this.buffer = (byte[]) @in.readObject();
            this.offset = @in.readInt();
            this.length = @in.readInt();
        }
        
        [LineNumberTable(new byte[] {159, 104, 162, 111, 131, 104, 111, 131, 113, 131,
            109, 115, 3, 231, 69})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool equals(object o)
        {
            // Only decoders of exactly the same runtime class can be equal.
            if (!ReferenceEquals(o.GetType(), GetType()))
            {
                return false;
            }
            var other = (PictureDecoderBase) o;
            // Unequal hashes rule out a match before the byte-by-byte comparison.
            if (other.hashCode() != hashCode())
            {
                return false;
            }
            if (other.buffer.Length != buffer.Length)
            {
                return false;
            }
            for (var i = 0; i < buffer.Length; i++)
            {
                if ((sbyte) other.buffer[i] != (sbyte) buffer[i])
                {
                    return false;
                }
            }
            return true;
        }
        
        [LineNumberTable(176)]
        public virtual bool isMultiPage() => false;

        [LineNumberTable(182)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Image createThumbnail(int maxWidth, int maxHeight)
        {
            // The image is requested at the maximum size, then scaled down only if the decoder
            // returned something larger.
            return scaleDownKeepAspectRatio(getImage(maxWidth, maxHeight), maxWidth, maxHeight);
        }

        [LineNumberTable(211)]
        public virtual bool isAutoScaledAndAligned() => false;
        
        [HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator java.io.Serializable(PictureDecoderBase value) => java.io.Serializable.Cast(value);

        [HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

        [HideFromJava]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }

        // Subclasses produce the image here. Exceptions may be thrown, because loadImage converts
        // them into an error image.
        [Modifiers(Modifiers.Abstract)]
        [ThrowsAttribute(new string[] {"java.lang.Exception"})]
        internal abstract Image decodeImage(int width, int height);
        #endregion
    }
}
