// Stand-in for javax.imageio: ImageIO, ImageReader, ImageWriter, IIOImage and the read/write params, coding through SkiaSharp (see java.awt.image.ImageCodec).
using global::System.Collections.Generic;

namespace javax.imageio
{
    public sealed partial class ImageIO : java.lang.Object
    {
        private static bool useCache = true;
        private static java.io.File cacheDirectory;
        private static readonly string[] readerFormats = { "jpg", "JPG", "jpeg", "JPEG", "png", "PNG", "gif", "GIF", "bmp", "BMP", "wbmp", "WBMP", "webp" };
        private static readonly string[] writerFormats = { "jpg", "JPG", "jpeg", "JPEG", "png", "PNG", "gif", "GIF", "bmp", "BMP", "tif", "TIF", "tiff", "TIFF" };
        private ImageIO() { }
        public static void scanForPlugins() { }
        public static void setUseCache(bool useCache) => ImageIO.useCache = useCache;
        public static bool getUseCache() => useCache;
        /// <summary>
        /// Java throws IllegalArgumentException when the given file is not a directory; this stub
        /// stores any value, and neither it nor the cache flag affects reading or writing.
        /// </summary>
        public static void setCacheDirectory(java.io.File cacheDirectory) => ImageIO.cacheDirectory = cacheDirectory;
        public static java.io.File getCacheDirectory() => cacheDirectory;
        public static string[] getReaderFormatNames() => (string[])readerFormats.Clone();
        public static string[] getWriterFormatNames() => (string[])writerFormats.Clone();
        public static string[] getReaderFileSuffixes() => new[] { "jpg", "jpeg", "png", "gif", "bmp", "wbmp", "webp" };
        public static string[] getWriterFileSuffixes() => new[] { "jpg", "jpeg", "png", "gif", "bmp", "tif", "tiff" };
        public static string[] getReaderMIMETypes() => new[] { "image/jpeg", "image/png", "image/gif", "image/bmp", "image/webp" };
        public static string[] getWriterMIMETypes() => new[] { "image/jpeg", "image/png", "image/gif", "image/bmp", "image/tiff" };

        public static stream.ImageInputStream createImageInputStream(object input)
        {
            if (input == null) throw new java.lang.IllegalArgumentException("input == null!");
            return input switch
            {
                stream.ImageInputStream iis => iis,
                java.io.InputStream s => new stream.MemoryCacheImageInputStream(s),
                java.io.File f => new stream.FileImageInputStream(f),
                byte[] b => new stream.ByteImageInputStream(b),
                _ => null
            };
        }
        public static stream.ImageOutputStream createImageOutputStream(object output)
        {
            if (output == null) throw new java.lang.IllegalArgumentException("output == null!");
            return output switch
            {
                stream.ImageOutputStream ios => ios,
                java.io.OutputStream s => new stream.MemoryCacheImageOutputStream(s),
                java.io.File f => new stream.FileImageOutputStream(f),
                _ => null
            };
        }

        internal static byte[] AllBytes(stream.ImageInputStream iis)
        {
            if (iis is stream.ImageInputStreamImpl impl)
            {
                var all = impl.All(); long pos = iis.getStreamPosition();
                var r = new byte[global::System.Math.Max(0, all.Length - pos)]; global::System.Array.Copy(all, pos, r, 0, r.Length); return r;
            }
            var ms = new global::System.IO.MemoryStream(); var buf = new byte[8192]; int n;
            while ((n = iis.read(buf, 0, buf.Length)) > 0) ms.Write(buf, 0, n);
            return ms.ToArray();
        }
        private static byte[] Peek(stream.ImageInputStream iis)
        {
            iis.mark();
            var head = new byte[16]; int n = 0, k;
            while (n < head.Length && (k = iis.read(head, n, head.Length - n)) > 0) n += k;
            iis.reset();
            global::System.Array.Resize(ref head, n);
            return head;
        }

        public static java.util.Iterator getImageReaders(object input)
        {
            var l = new List<object>();
            if (input is stream.ImageInputStream iis)
            {
                string fmt = java.awt.image.ImageCodec.Sniff(Peek(iis));
                // TIFF is never offered for reading, though Java's ImageIO reads it, and WebP,
                // which Java's built-in readers lack, is.
                if (fmt != null && fmt != "tiff") l.Add(new spi.ImageReaderSpi.Reader(fmt));
            }
            return new Iter(l);
        }
        public static java.util.Iterator getImageReadersByFormatName(string formatName)
        {
            if (formatName == null) throw new java.lang.IllegalArgumentException("formatName == null!");
            string f = java.awt.image.ImageCodec.Normalize(formatName) ?? (formatName.ToLowerInvariant() == "webp" ? "webp" : null);
            return new Iter(f == null || f == "tiff" ? new List<object>() : new List<object> { new spi.ImageReaderSpi.Reader(f) });
        }
        public static java.util.Iterator getImageReadersBySuffix(string suffix) => getImageReadersByFormatName(suffix);
        public static java.util.Iterator getImageReadersByMIMEType(string mime) => getImageReadersByFormatName(mime?.Replace("image/", ""));
        public static java.util.Iterator getImageWritersByFormatName(string formatName)
        {
            if (formatName == null) throw new java.lang.IllegalArgumentException("formatName == null!");
            string f = java.awt.image.ImageCodec.Normalize(formatName);
            // No WBMP writer is returned here, though Java's ImageIO writes WBMP.
            return new Iter(f == null || f == "wbmp" ? new List<object>() : new List<object> { new spi.ImageWriterSpi.Writer(f) });
        }
        public static java.util.Iterator getImageWritersBySuffix(string suffix) => getImageWritersByFormatName(suffix);
        public static java.util.Iterator getImageWritersByMIMEType(string mime) => getImageWritersByFormatName(mime?.Replace("image/", ""));
        /// <summary>
        /// The image type is ignored, so writers are not filtered by whether they can encode it as
        /// they are in Java.
        /// </summary>
        public static java.util.Iterator getImageWriters(ImageTypeSpecifier type, string formatName) => getImageWritersByFormatName(formatName);
        public static ImageWriter getImageWriter(ImageReader reader) => reader is spi.ImageReaderSpi.Reader r ? new spi.ImageWriterSpi.Writer(r.Format) : null;
        public static ImageReader getImageReader(ImageWriter writer) => writer is spi.ImageWriterSpi.Writer w ? new spi.ImageReaderSpi.Reader(w.Format) : null;

        public static java.awt.image.BufferedImage read(java.io.File input)
        {
            if (input == null) throw new java.lang.IllegalArgumentException("input == null!");
            byte[] data;
            try { data = global::System.IO.File.ReadAllBytes(input.getPath()); }
            catch (global::System.Exception) { throw new IIOException("Can't read input file!"); }
            return java.awt.image.ImageCodec.Decode(data);
        }
        public static java.awt.image.BufferedImage read(java.io.InputStream input)
        {
            if (input == null) throw new java.lang.IllegalArgumentException("input == null!");
            return read(createImageInputStream(input));
        }
        public static java.awt.image.BufferedImage read(java.net.URL input)
        {
            if (input == null) throw new java.lang.IllegalArgumentException("input == null!");
            byte[] data;
            try { data = java.awt.image.ImageCodec.ReadUrl(input); }
            catch (java.io.IOException e) { throw new IIOException("Can't get input stream from URL!", e); }
            if (data == null) throw new IIOException("Can't get input stream from URL!");
            return java.awt.image.ImageCodec.Decode(data);
        }
        public static java.awt.image.BufferedImage read(stream.ImageInputStream stream)
        {
            if (stream == null) throw new java.lang.IllegalArgumentException("stream == null!");
            try { return java.awt.image.ImageCodec.Decode(AllBytes(stream)); }
            finally { stream.close(); }
        }

        private static java.awt.image.BufferedImage Buffered(java.awt.image.RenderedImage im)
        {
            if (im is java.awt.image.BufferedImage bi) return bi;
            var r = im.getData();
            var img = new java.awt.image.BufferedImage(im.getWidth(), im.getHeight(), java.awt.image.BufferedImage.TYPE_INT_ARGB);
            var cm = im.getColorModel();
            for (int y = 0; y < im.getHeight(); y++) for (int x = 0; x < im.getWidth(); x++) img.setRGB(x, y, cm.getRGB(r.getDataElements(r.getMinX() + x, r.getMinY() + y, null)));
            return img;
        }
        internal static byte[] Encode(java.awt.image.RenderedImage im, string formatName, float quality)
        {
            var bytes = java.awt.image.ImageCodec.Encode(Buffered(im), formatName, quality);
            return bytes;
        }
        public static bool write(java.awt.image.RenderedImage im, string formatName, java.io.OutputStream output)
        {
            if (im == null) throw new java.lang.IllegalArgumentException("im == null!");
            if (formatName == null) throw new java.lang.IllegalArgumentException("formatName == null!");
            if (output == null) throw new java.lang.IllegalArgumentException("output == null!");
            var bytes = Encode(im, formatName, 0.75f);
            if (bytes == null) return false;
            foreach (byte b in bytes) output.write(b);
            return true;
        }
        public static bool write(java.awt.image.RenderedImage im, string formatName, java.io.File output)
        {
            if (im == null) throw new java.lang.IllegalArgumentException("im == null!");
            if (formatName == null) throw new java.lang.IllegalArgumentException("formatName == null!");
            if (output == null) throw new java.lang.IllegalArgumentException("output == null!");
            var bytes = Encode(im, formatName, 0.75f);
            if (bytes == null) return false;
            try { global::System.IO.File.WriteAllBytes(output.getPath(), bytes); }
            catch (global::System.Exception e) { throw new IIOException("Can't create an ImageOutputStream!", e); }
            return true;
        }
        public static bool write(java.awt.image.RenderedImage im, string formatName, stream.ImageOutputStream output)
        {
            if (im == null) throw new java.lang.IllegalArgumentException("im == null!");
            if (formatName == null) throw new java.lang.IllegalArgumentException("formatName == null!");
            if (output == null) throw new java.lang.IllegalArgumentException("output == null!");
            var bytes = Encode(im, formatName, 0.75f);
            if (bytes == null) return false;
            output.write(bytes, 0, bytes.Length);
            output.flush();
            return true;
        }

        internal sealed class Iter : java.lang.Object, java.util.Iterator
        {
            private readonly List<object> items; private int i;
            internal Iter(List<object> items) { this.items = items; }
            public bool hasNext() => i < items.Count;
            public object next() => i < items.Count ? items[i++] : throw new java.util.NoSuchElementException();
            public void remove() => throw new java.lang.UnsupportedOperationException();
        }
    }

    public partial class IIOException : java.io.IOException
    {
        public IIOException(string message) : base(message) { }
        public IIOException(string message, global::System.Exception cause) : base(message, cause) { }
    }

    public partial class IIOImage : java.lang.Object
    {
        protected java.awt.image.RenderedImage image;
        protected java.awt.image.Raster raster;
        protected java.util.List thumbnails;
        protected metadata.IIOMetadata metadata;
        public IIOImage(java.awt.image.RenderedImage image, java.util.List thumbnails, metadata.IIOMetadata metadata)
        { this.image = image ?? throw new java.lang.IllegalArgumentException("image == null!"); this.thumbnails = thumbnails; this.metadata = metadata; }
        public IIOImage(java.awt.image.Raster raster, java.util.List thumbnails, metadata.IIOMetadata metadata)
        { this.raster = raster ?? throw new java.lang.IllegalArgumentException("raster == null!"); this.thumbnails = thumbnails; this.metadata = metadata; }
        public virtual java.awt.image.RenderedImage getRenderedImage() => image;
        public virtual void setRenderedImage(java.awt.image.RenderedImage image) { this.image = image ?? throw new java.lang.IllegalArgumentException("image == null!"); raster = null; }
        public virtual bool hasRaster() => raster != null;
        public virtual java.awt.image.Raster getRaster() => raster;
        public virtual metadata.IIOMetadata getMetadata() => metadata;
        public virtual void setMetadata(metadata.IIOMetadata metadata) => this.metadata = metadata;
        /// <summary>
        /// Always 0, whatever thumbnail list was passed, whereas Java returns that list's size.
        /// </summary>
        public virtual int getNumThumbnails() => 0;
    }

    public abstract partial class IIOParam : java.lang.Object
    {
        protected java.awt.Rectangle sourceRegion;
        protected int sourceXSubsampling = 1, sourceYSubsampling = 1;
        protected ImageTypeSpecifier destinationType;
        protected IIOParam() { }
        public virtual void setSourceRegion(java.awt.Rectangle r) => sourceRegion = r == null ? null : new java.awt.Rectangle(r);
        public virtual java.awt.Rectangle getSourceRegion() => sourceRegion == null ? null : new java.awt.Rectangle(sourceRegion);
        /// <summary>
        /// The offsets are discarded and the periods are not checked, whereas Java stores the
        /// offsets and throws for periods below 1.
        /// </summary>
        public virtual void setSourceSubsampling(int sx, int sy, int ox, int oy) { sourceXSubsampling = sx; sourceYSubsampling = sy; }
        public virtual int getSourceXSubsampling() => sourceXSubsampling;
        public virtual int getSourceYSubsampling() => sourceYSubsampling;
        public virtual void setDestinationType(ImageTypeSpecifier t) => destinationType = t;
        public virtual ImageTypeSpecifier getDestinationType() => destinationType;
    }

    public partial class ImageReadParam : IIOParam
    {
        protected java.awt.image.BufferedImage destination;
        public ImageReadParam() { }
        public virtual void setDestination(java.awt.image.BufferedImage destination) => this.destination = destination;
        public virtual java.awt.image.BufferedImage getDestination() => destination;
    }

    public partial class ImageWriteParam : IIOParam
    {
        public const int MODE_DISABLED = 0, MODE_DEFAULT = 1, MODE_EXPLICIT = 2, MODE_COPY_FROM_METADATA = 3;
        protected bool canWriteCompressed_, canWriteProgressive_;
        protected int compressionMode = MODE_COPY_FROM_METADATA, progressiveMode = MODE_COPY_FROM_METADATA;
        protected string[] compressionTypes;
        protected string compressionType;
        protected float compressionQuality = 1.0f;
        protected java.util.Locale locale;
        protected ImageWriteParam() { }
        public ImageWriteParam(java.util.Locale locale) { this.locale = locale; }
        internal ImageWriteParam(string[] types, float defaultQuality) { canWriteCompressed_ = types != null; compressionTypes = types; compressionType = types?[0]; compressionQuality = defaultQuality; }
        public virtual bool canWriteCompressed() => canWriteCompressed_;
        public virtual bool canWriteProgressive() => canWriteProgressive_;
        public virtual void setCompressionMode(int mode)
        {
            if (!canWriteCompressed()) throw new java.lang.UnsupportedOperationException("Compression not supported.");
            if (mode < MODE_DISABLED || mode > MODE_COPY_FROM_METADATA) throw new java.lang.IllegalArgumentException("Illegal value for mode!");
            compressionMode = mode;
        }
        public virtual int getCompressionMode()
        {
            if (!canWriteCompressed()) throw new java.lang.UnsupportedOperationException("Compression not supported.");
            return compressionMode;
        }
        public virtual string[] getCompressionTypes()
        {
            if (!canWriteCompressed()) throw new java.lang.UnsupportedOperationException("Compression not supported");
            return compressionTypes == null ? null : (string[])compressionTypes.Clone();
        }
        private void CheckExplicit()
        {
            if (!canWriteCompressed()) throw new java.lang.UnsupportedOperationException("Compression not supported.");
            if (compressionMode != MODE_EXPLICIT) throw new java.lang.IllegalStateException("Compression mode not MODE_EXPLICIT!");
        }
        public virtual void setCompressionType(string type) { CheckExplicit(); compressionType = type; }
        public virtual string getCompressionType() { CheckExplicit(); return compressionType; }
        public virtual void setCompressionQuality(float quality)
        {
            CheckExplicit();
            if (getCompressionTypes() != null && compressionType == null) throw new java.lang.IllegalStateException("No compression type set!");
            if (quality < 0.0f || quality > 1.0f) throw new java.lang.IllegalArgumentException("Quality out-of-bounds!");
            compressionQuality = quality;
        }
        public virtual float getCompressionQuality() { CheckExplicit(); return compressionQuality; }
        internal float EffectiveQuality => canWriteCompressed_ && compressionMode == MODE_EXPLICIT ? compressionQuality : 0.75f;
        public virtual void setProgressiveMode(int mode) { if (!canWriteProgressive()) throw new java.lang.UnsupportedOperationException("Progressive output not supported"); progressiveMode = mode; }
        public virtual int getProgressiveMode() => progressiveMode;
    }

    public partial class ImageTypeSpecifier : java.lang.Object
    {
        protected java.awt.image.ColorModel colorModel;
        protected java.awt.image.SampleModel sampleModel;
        public ImageTypeSpecifier(java.awt.image.ColorModel colorModel, java.awt.image.SampleModel sampleModel) { this.colorModel = colorModel; this.sampleModel = sampleModel; }
        public ImageTypeSpecifier(java.awt.image.RenderedImage image) : this(image.getColorModel(), image.getSampleModel()) { }
        public static ImageTypeSpecifier createFromRenderedImage(java.awt.image.RenderedImage image) => new ImageTypeSpecifier(image);
        public static ImageTypeSpecifier createFromBufferedImageType(int bufferedImageType) { var i = new java.awt.image.BufferedImage(1, 1, bufferedImageType); return new ImageTypeSpecifier(i); }
        public virtual java.awt.image.ColorModel getColorModel() => colorModel;
        public virtual java.awt.image.SampleModel getSampleModel() => sampleModel;
        public virtual java.awt.image.BufferedImage createBufferedImage(int width, int height)
            => new java.awt.image.BufferedImage(colorModel, colorModel.createCompatibleWritableRaster(width, height), colorModel.isAlphaPremultiplied(), null);
    }

    public abstract partial class ImageReader : java.lang.Object
    {
        protected object input;
        protected bool seekForwardOnly, ignoreMetadata;
        protected int minIndex;
        protected spi.ImageReaderSpi originatingProvider;
        protected ImageReader(spi.ImageReaderSpi originatingProvider) { this.originatingProvider = originatingProvider; }
        public virtual spi.ImageReaderSpi getOriginatingProvider() => originatingProvider;
        public virtual string getFormatName() => originatingProvider?.getFormatNames()[0];
        public virtual void setInput(object input, bool seekForwardOnly, bool ignoreMetadata)
        {
            if (input != null && !(input is stream.ImageInputStream)) throw new java.lang.IllegalArgumentException("Incorrect input type!");
            this.input = input; this.seekForwardOnly = seekForwardOnly; this.ignoreMetadata = ignoreMetadata; minIndex = 0;
        }
        public virtual void setInput(object input, bool seekForwardOnly) => setInput(input, seekForwardOnly, false);
        public virtual void setInput(object input) => setInput(input, false, false);
        public virtual object getInput() => input;
        public virtual bool isSeekForwardOnly() => seekForwardOnly;
        public virtual bool isIgnoringMetadata() => ignoreMetadata;
        public virtual int getMinIndex() => minIndex;
        public virtual ImageReadParam getDefaultReadParam() => new ImageReadParam();
        public abstract int getNumImages(bool allowSearch);
        public abstract int getWidth(int imageIndex);
        public abstract int getHeight(int imageIndex);
        public virtual float getAspectRatio(int imageIndex) => (float)getWidth(imageIndex) / getHeight(imageIndex);
        public abstract java.util.Iterator getImageTypes(int imageIndex);
        public abstract metadata.IIOMetadata getStreamMetadata();
        public abstract metadata.IIOMetadata getImageMetadata(int imageIndex);
        public virtual java.awt.image.BufferedImage read(int imageIndex) => read(imageIndex, null);
        public abstract java.awt.image.BufferedImage read(int imageIndex, ImageReadParam param);
        public virtual IIOImage readAll(int imageIndex, ImageReadParam param) => new IIOImage(read(imageIndex, param), null, getImageMetadata(imageIndex));
        private readonly global::System.Collections.Generic.List<@event.IIOReadProgressListener> progressListeners = new();
        private readonly global::System.Collections.Generic.List<@event.IIOReadUpdateListener> updateListeners = new();
        public virtual void addIIOReadProgressListener(@event.IIOReadProgressListener l) { if (l != null) progressListeners.Add(l); }
        public virtual void removeIIOReadProgressListener(@event.IIOReadProgressListener l) => progressListeners.Remove(l);
        public virtual void removeAllIIOReadProgressListeners() => progressListeners.Clear();
        public virtual void addIIOReadUpdateListener(@event.IIOReadUpdateListener l) { if (l != null) updateListeners.Add(l); }
        public virtual void removeIIOReadUpdateListener(@event.IIOReadUpdateListener l) => updateListeners.Remove(l);
        public virtual void removeAllIIOReadUpdateListeners() => updateListeners.Clear();
        protected void processImageStarted(int imageIndex) { foreach (var l in progressListeners.ToArray()) l.imageStarted(this, imageIndex); }
        protected void processImageProgress(float percentageDone) { foreach (var l in progressListeners.ToArray()) l.imageProgress(this, percentageDone); }
        protected void processImageComplete() { foreach (var l in progressListeners.ToArray()) l.imageComplete(this); }
        protected void processImageUpdate(java.awt.image.BufferedImage theImage, int minX, int minY, int width, int height, int periodX, int periodY, int[] bands)
        { foreach (var l in updateListeners.ToArray()) l.imageUpdate(this, theImage, minX, minY, width, height, periodX, periodY, bands); }
        public virtual void abort() { }
        /// <summary>
        /// Only the input is cleared; Java's reset also drops the locale, all listeners and any
        /// pending abort request.
        /// </summary>
        public virtual void reset() { input = null; }
        public virtual void dispose() { }
    }

    public abstract partial class ImageWriter : java.lang.Object
    {
        protected object output;
        protected spi.ImageWriterSpi originatingProvider;
        protected ImageWriter(spi.ImageWriterSpi originatingProvider) { this.originatingProvider = originatingProvider; }
        public virtual spi.ImageWriterSpi getOriginatingProvider() => originatingProvider;
        public virtual void setOutput(object output)
        {
            if (output != null && !(output is stream.ImageOutputStream)) throw new java.lang.IllegalArgumentException("Illegal output type!");
            this.output = output;
        }
        public virtual object getOutput() => output;
        public virtual ImageWriteParam getDefaultWriteParam() => new ImageWriteParam((java.util.Locale)null);
        public abstract metadata.IIOMetadata getDefaultStreamMetadata(ImageWriteParam param);
        public abstract metadata.IIOMetadata getDefaultImageMetadata(ImageTypeSpecifier imageType, ImageWriteParam param);
        public virtual void write(IIOImage image) => write(null, image, null);
        public virtual void write(java.awt.image.RenderedImage image) => write(null, new IIOImage(image, null, null), null);
        public abstract void write(metadata.IIOMetadata streamMetadata, IIOImage image, ImageWriteParam param);
        public virtual bool canWriteRasters() => false;
        public virtual void abort() { }
        public virtual void reset() { output = null; }
        public virtual void dispose() { }
    }
}
