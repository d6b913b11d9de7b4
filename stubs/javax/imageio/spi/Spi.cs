// Stand-in for javax.imageio.spi: the reader and writer providers of the formats the stand-in codes.
namespace javax.imageio.spi
{
    public abstract partial class IIOServiceProvider : java.lang.Object
    {
        /// <summary>
        /// Every provider here reports these fixed values, while Java's no-argument constructor
        /// leaves both fields null for the subclass to set.
        /// </summary>
        protected string vendorName = "stand-in", version = "1.0";
        protected IIOServiceProvider() { }
        public virtual string getVendorName() => vendorName;
        public virtual string getVersion() => version;
        public abstract string getDescription(java.util.Locale locale);
    }

    public abstract partial class ImageReaderWriterSpi : IIOServiceProvider
    {
        protected string[] names, suffixes, MIMETypes;
        protected ImageReaderWriterSpi() { }
        public virtual string[] getFormatNames() => (string[])names.Clone();
        public virtual string[] getFileSuffixes() => suffixes == null ? null : (string[])suffixes.Clone();
        public virtual string[] getMIMETypes() => MIMETypes == null ? null : (string[])MIMETypes.Clone();
        internal void Init(string format)
        {
            names = format switch { "jpeg" => new[] { "JPEG", "jpeg", "JPG", "jpg" }, "tiff" => new[] { "tif", "TIF", "tiff", "TIFF" }, _ => new[] { format, format.ToUpperInvariant() } };
            suffixes = format switch { "jpeg" => new[] { "jpg", "jpeg" }, "tiff" => new[] { "tif", "tiff" }, _ => new[] { format } };
            MIMETypes = new[] { "image/" + format };
        }
    }

    public abstract partial class ImageReaderSpi : ImageReaderWriterSpi
    {
        protected ImageReaderSpi() { }
        public abstract bool canDecodeInput(object source);
        public virtual ImageReader createReaderInstance() => createReaderInstance(null);
        public abstract ImageReader createReaderInstance(object extension);

        internal sealed class Provider : ImageReaderSpi
        {
            private readonly string format;
            internal Provider(string format) { this.format = format; Init(format); }
            public override string getDescription(java.util.Locale locale) => format + " image reader";
            /// <summary>
            /// Any ImageInputStream is accepted whatever its bytes, unlike Java's providers, which
            /// look at the leading bytes of the stream to recognise their format.
            /// </summary>
            public override bool canDecodeInput(object source) => source is stream.ImageInputStream;
            public override ImageReader createReaderInstance(object extension) => new Reader(format);
        }

        internal sealed class Reader : ImageReader
        {
            internal readonly string Format;
            private java.awt.image.BufferedImage image;
            internal Reader(string format) : base(new Provider(format)) { Format = format; }
            public override string getFormatName() => Format;
            public override void setInput(object input, bool seekForwardOnly, bool ignoreMetadata) { base.setInput(input, seekForwardOnly, ignoreMetadata); image = null; }
            private java.awt.image.BufferedImage Image(int index)
            {
                if (input == null) throw new java.lang.IllegalStateException("Input not set!");
                if (index != 0) throw new java.lang.IndexOutOfBoundsException("imageIndex != 0!");
                if (image == null)
                {
                    var iis = (stream.ImageInputStream)input;
                    long pos = iis.getStreamPosition();
                    var bytes = ImageIO.AllBytes(iis);
                    iis.seek(pos);
                    image = java.awt.image.ImageCodec.Decode(bytes) ?? throw new IIOException("Unsupported Image Type");
                }
                return image;
            }
            /// <summary>
            /// Every input counts as exactly one image, so a multi-frame GIF or TIFF, which Java's
            /// readers report as several images, gives 1 here.
            /// </summary>
            public override int getNumImages(bool allowSearch) { if (input == null) throw new java.lang.IllegalStateException("Input not set!"); return 1; }
            public override int getWidth(int imageIndex) => Image(imageIndex).getWidth();
            public override int getHeight(int imageIndex) => Image(imageIndex).getHeight();
            public override java.util.Iterator getImageTypes(int imageIndex)
                => new ImageIO.Iter(new global::System.Collections.Generic.List<object> { ImageTypeSpecifier.createFromRenderedImage(Image(imageIndex)) });
            /// <summary>
            /// Null for every format in this stub, whereas Java's GIF reader, for one, returns
            /// stream metadata.
            /// </summary>
            public override metadata.IIOMetadata getStreamMetadata() => null;
            public override metadata.IIOMetadata getImageMetadata(int imageIndex) { Image(imageIndex); return new metadata.EmptyMetadata(); }
            /// <summary>
            /// Of param only the source region is honoured; subsampling, destination and band
            /// settings, which Java applies, are ignored, and progress goes straight to 100 with a
            /// single update for the whole image.
            /// </summary>
            public override java.awt.image.BufferedImage read(int imageIndex, ImageReadParam param)
            {
                processImageStarted(imageIndex);
                var img = Image(imageIndex);
                var region = param?.getSourceRegion();
                if (region != null) img = img.getSubimage(region.x, region.y, region.width, region.height);
                processImageUpdate(img, 0, 0, img.getWidth(), img.getHeight(), 1, 1, null);
                processImageProgress(100.0f);
                processImageComplete();
                return img;
            }
        }
    }

    public abstract partial class ImageWriterSpi : ImageReaderWriterSpi
    {
        protected ImageWriterSpi() { }
        public abstract bool canEncodeImage(ImageTypeSpecifier type);
        public virtual bool canEncodeImage(java.awt.image.RenderedImage im) => canEncodeImage(ImageTypeSpecifier.createFromRenderedImage(im));
        public virtual ImageWriter createWriterInstance() => createWriterInstance(null);
        public abstract ImageWriter createWriterInstance(object extension);

        internal sealed class Provider : ImageWriterSpi
        {
            private readonly string format;
            internal Provider(string format) { this.format = format; Init(format); }
            public override string getDescription(java.util.Locale locale) => format + " image writer";
            public override bool canEncodeImage(ImageTypeSpecifier type) => !((format == "jpeg" || format == "bmp") && type.getColorModel().hasAlpha());
            public override ImageWriter createWriterInstance(object extension) => new Writer(format);
        }

        internal sealed class Writer : ImageWriter
        {
            internal readonly string Format;
            internal Writer(string format) : base(new Provider(format)) { Format = format; }
            public override ImageWriteParam getDefaultWriteParam() => Format == "jpeg" ? new ImageWriteParam(new[] { "JPEG" }, 0.75f) : new ImageWriteParam((java.util.Locale)null);
            public override metadata.IIOMetadata getDefaultStreamMetadata(ImageWriteParam param) => null;
            public override metadata.IIOMetadata getDefaultImageMetadata(ImageTypeSpecifier imageType, ImageWriteParam param) => new metadata.EmptyMetadata();
            public override void write(metadata.IIOMetadata streamMetadata, IIOImage image, ImageWriteParam param)
            {
                if (output == null) throw new java.lang.IllegalStateException("output == null!");
                if (image == null) throw new java.lang.IllegalArgumentException("image == null!");
                // Rasters are refused for every format, while Java's JPEG writer accepts them.
                if (image.hasRaster()) throw new java.lang.UnsupportedOperationException("Cannot write rasters!");
                // Both metadata arguments are ignored and only the quality is taken from param,
                // with 0.75 when param is null.
                var bytes = ImageIO.Encode(image.getRenderedImage(), Format, param?.EffectiveQuality ?? 0.75f);
                if (bytes == null) throw new IIOException("Bogus input colorspace");
                var os = (stream.ImageOutputStream)output;
                os.write(bytes, 0, bytes.Length);
                os.flush();
            }
        }
    }
}
