/*
 * Holds an error message, and optionally an error code, and presents them as a picture. When asked
 * for an image, it renders the localized message through DecoderFactory's error image. When asked
 * for bytes and none were supplied, it encodes that image as PNG. Serialization extends the base
 * class data with the message string only. So after a round trip the error code is null and
 * getReportException falls back to the generic form.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using java.awt;
using java.awt.image;
using java.io;
using java.lang;
using javax.imageio;
using cytanor.error;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report;
using cytanor.report.i18n;

namespace cytanor.report.encode {
    [SourceFile("SourceFile")]
    [Serializable]
    public class ErrDecoder : PictureDecoderBase
    {
        #region Constructors
        [LineNumberTable(new byte[] {159, 124, 66, 105, 149})] [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ReportException getReportException() {
            return errorCode != null
                ? ReportExceptionFactory.createReportException(errorCode, new object[0])
                : ReportExceptionFactory.createReportException(ReportErrorCode.fes,
                    new object[1] {(object) errorMessage});
        }
        
        [LineNumberTable(new byte[] {159, 128, 98, 108, 105, 104, 111})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ErrDecoder(byte[] buffer, int offset, int length, ErrorCode errorCode)
          : base(buffer, offset, length)
        {
            
            // The message is taken from the code right away, so getErrorMessage and the rendered
            // image still work after serialization drops the code.
            this.errorCode = errorCode;
            this.errorMessage = errorCode.getMsg(new object[0]);
        }
        
        [LineNumberTable(new byte[] {159, 131, 98, 108, 105})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ErrDecoder(byte[] buffer, int offset, int length, string errMsg)
          : base(buffer, offset, length)
        {
            
            errorMessage = errMsg;
        }
        #endregion
        
        #region Fields
        /// <summary>
        /// Used as a lookup key by getLocalizedErrorMessage and also returned raw by
        /// getErrorMessage.
        /// </summary>
        private string errorMessage;
        /// <summary>
        /// Not written by writeExternal, so it is null on any deserialized instance.
        /// </summary>
        private ErrorCode errorCode;
        #endregion
        
        #region Properties
        #endregion
        
        #region Methods
        
        [LineNumberTable(new byte[] {159, 134, 98, 105, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ErrDecoder(string errMsg)
        {
            this.errorMessage = errMsg;
        }
        
        [LineNumberTable(64)]
        public virtual string getErrorMessage() => this.errorMessage;

        [LineNumberTable(118)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getLocalizedErrorMessage() => Msg.getMsg(errorMessage, new object[0]);
        
        [LineNumberTable(new byte[] {159, 135, 130, 105})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ErrDecoder()
        {
        }
        
        [LineNumberTable(82)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Image decodeImage(int width, int height) {
            // The rendered image shows the localized text, not the raw stored message.
            return DecoderFactory.getErrorImage(getLocalizedErrorMessage(), width, height);
        }
        
        [LineNumberTable(new byte[] {159, 120, 130, 108, 108, 135, 115, 191, 0, 3,
            98, 167})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override byte[] getBuffer()
        {
            
            // Bytes are produced only once, and only when none were supplied at construction; the
            // PNG is then kept in the inherited buffer.
            if (this.buffer == null)
            {
                // The image is requested at a fixed 100 by 100 through the cached base path, so a
                // prior getImage call of another size may supply it.
                Image image = this.getImage(100, 100);
                ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
                try
                {
                    // The cast requires the error image to be a RenderedImage. On IOException the
                    // trace is printed and the method returns whatever buffer holds, possibly
                    // null.
                    ImageIO.write((RenderedImage) image, "PNG", byteArrayOutputStream);
                    this.buffer = byteArrayOutputStream.toByteArray();
                }
                catch (IOException ex)
                {
                    BaseUtils.printStackTrace(ex);
                }
            }
            return this.buffer;
        }
        
        [LineNumberTable(new byte[] {159, 116, 130, 104, 111})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void writeExternal(ObjectOutput @out)
        {
            base.writeExternal(@out);
            // Written after the base fields, so readExternal must read it in the same position.
            @out.writeObject(errorMessage);

            return;
        }
        
        [LineNumberTable(new byte[] {159, 114, 98, 104, 114})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void readExternal(ObjectInput @in)
        {
            base.readExternal(@in);
            this.errorMessage = (string) @in.readObject();
        }
        
        [LineNumberTable(124)]
        public override bool isAutoScaledAndAligned() => true;

        [HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ErrDecoder(SerializationInfo info, StreamingContext context) : this() => ikvm.@internal.Serialization.readObject(this, info);
        #endregion
    }
}
