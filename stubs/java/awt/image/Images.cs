// Stand-in for java.awt.image VolatileImage, MemoryImageSource and PixelGrabber, and the toolkit's decoded image.
namespace java.awt.image
{
    public abstract partial class VolatileImage : Image, Transparency
    {
        public const int IMAGE_OK = 0, IMAGE_RESTORED = 1, IMAGE_INCOMPATIBLE = 2;
        protected int transparency = Transparency.__Fields.TRANSLUCENT;
        protected VolatileImage() { }
        public abstract BufferedImage getSnapshot();
        public abstract int getWidth();
        public abstract int getHeight();
        public override ImageProducer getSource() => getSnapshot().getSource();
        public override Graphics getGraphics() => createGraphics();
        public abstract Graphics2D createGraphics();
        public abstract int validate(GraphicsConfiguration gc);
        public abstract bool contentsLost();
        public virtual int getTransparency() => transparency;

        internal sealed class Impl : VolatileImage
        {
            private readonly BufferedImage img;
            internal Impl(BufferedImage img) { this.img = img; transparency = img.getTransparency(); }
            public override BufferedImage getSnapshot() { var c = new BufferedImage(img.getWidth(), img.getHeight(), img.getType() == 0 ? BufferedImage.TYPE_INT_ARGB : img.getType()); c.createGraphics().drawImage(img, 0, 0, null); return c; }
            public override int getWidth() => img.getWidth();
            public override int getHeight() => img.getHeight();
            public override int getWidth(ImageObserver o) => img.getWidth();
            public override int getHeight(ImageObserver o) => img.getHeight();
            public override object getProperty(string name, ImageObserver o) => img.getProperty(name);
            public override Graphics2D createGraphics() => img.createGraphics();
            /// <summary>
            /// The pixels live in an ordinary BufferedImage, so validate always answers IMAGE_OK
            /// and contentsLost always false, while a Java VolatileImage can report IMAGE_RESTORED
            /// or IMAGE_INCOMPATIBLE and lose its contents.
            /// </summary>
            public override int validate(GraphicsConfiguration gc) => IMAGE_OK;
            public override bool contentsLost() => false;
        }
    }

    public partial class MemoryImageSource : java.lang.Object, ImageProducer
    {
        private readonly int width, height, offset, scan;
        private readonly ColorModel model;
        private object pixels;
        private readonly java.util.Hashtable properties;
        private readonly global::System.Collections.Generic.List<ImageConsumer> consumers = new();
        private bool animating, fullbuffers;
        public MemoryImageSource(int w, int h, ColorModel cm, byte[] pix, int off, int scan) : this(w, h, cm, (object)pix, off, scan, null) { }
        public MemoryImageSource(int w, int h, ColorModel cm, byte[] pix, int off, int scan, java.util.Hashtable props) : this(w, h, cm, (object)pix, off, scan, props) { }
        public MemoryImageSource(int w, int h, ColorModel cm, int[] pix, int off, int scan) : this(w, h, cm, (object)pix, off, scan, null) { }
        public MemoryImageSource(int w, int h, ColorModel cm, int[] pix, int off, int scan, java.util.Hashtable props) : this(w, h, cm, (object)pix, off, scan, props) { }
        public MemoryImageSource(int w, int h, int[] pix, int off, int scan) : this(w, h, ColorModel.getRGBdefault(), (object)pix, off, scan, null) { }
        public MemoryImageSource(int w, int h, int[] pix, int off, int scan, java.util.Hashtable props) : this(w, h, ColorModel.getRGBdefault(), (object)pix, off, scan, props) { }
        private MemoryImageSource(int w, int h, ColorModel cm, object pix, int off, int scan, java.util.Hashtable props)
        { width = w; height = h; model = cm; pixels = pix; offset = off; this.scan = scan; properties = props; }
        public virtual void addConsumer(ImageConsumer ic) { lock (consumers) { if (consumers.Contains(ic)) return; consumers.Add(ic); } Send(ic); }
        public virtual bool isConsumer(ImageConsumer ic) { lock (consumers) return consumers.Contains(ic); }
        public virtual void removeConsumer(ImageConsumer ic) { lock (consumers) consumers.Remove(ic); }
        public virtual void startProduction(ImageConsumer ic) => addConsumer(ic);
        /// <summary>
        /// Resends the whole image, whereas Java's MemoryImageSource ignores this request.
        /// </summary>
        public virtual void requestTopDownLeftRightResend(ImageConsumer ic) => Send(ic);
        public virtual void setAnimated(bool animated) { animating = animated; }
        public virtual void setFullBufferUpdates(bool fullbuffers) { this.fullbuffers = fullbuffers; }
        /// <summary>
        /// Resends all pixels to each registered consumer even when setAnimated(true) was never
        /// called; Java's newPixels methods act only on an animated source.
        /// </summary>
        public virtual void newPixels() { ImageConsumer[] cs; lock (consumers) cs = consumers.ToArray(); foreach (var c in cs) Send(c); }
        /// <summary>
        /// The rectangle is ignored and the full image is resent; Java sends just that rectangle
        /// unless full-buffer updates are on.
        /// </summary>
        public virtual void newPixels(int x, int y, int w, int h) => newPixels();
        public virtual void newPixels(int x, int y, int w, int h, bool framenotify) => newPixels();
        /// <summary>
        /// Only the array is swapped: newmodel, offset and scansize are ignored and the old model,
        /// offset and scan stay in use, while Java takes all four.
        /// </summary>
        public virtual void newPixels(byte[] newpix, ColorModel newmodel, int offset, int scansize) { pixels = newpix; newPixels(); }
        public virtual void newPixels(int[] newpix, ColorModel newmodel, int offset, int scansize) { pixels = newpix; newPixels(); }
        private void Send(ImageConsumer ic)
        {
            ic.setDimensions(width, height);
            if (properties != null) ic.setProperties(properties);
            ic.setColorModel(model);
            ic.setHints(ImageConsumer.__Fields.TOPDOWNLEFTRIGHT | ImageConsumer.__Fields.COMPLETESCANLINES | ImageConsumer.__Fields.SINGLEPASS | (animating ? 0 : ImageConsumer.__Fields.SINGLEFRAME));
            if (pixels is byte[] b) ic.setPixels(0, 0, width, height, model, b, offset, scan);
            else ic.setPixels(0, 0, width, height, model, (int[])pixels, offset, scan);
            ic.imageComplete(animating ? ImageConsumer.__Fields.SINGLEFRAMEDONE : ImageConsumer.__Fields.STATICIMAGEDONE);
        }
        // The image this source describes, in ARGB.
        internal BufferedImage ToImage()
        {
            var img = new BufferedImage(global::System.Math.Max(1, width), global::System.Math.Max(1, height), BufferedImage.TYPE_INT_ARGB);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = offset + y * scan + x;
                    int p = pixels is byte[] b ? b[i] & 0xff : ((int[])pixels)[i];
                    img.setRGB(x, y, model.getRGB(p));
                }
            return img;
        }
    }

    // Collects the pixels an ImageProducer sends.
    internal sealed class PixelCollector : java.lang.Object, ImageConsumer
    {
        internal int width = -1, height = -1, status;
        internal int[] argb;
        private ColorModel model;
        public void setDimensions(int w, int h) { width = w; height = h; argb = new int[global::System.Math.Max(0, w * h)]; }
        public void setProperties(java.util.Hashtable props) { }
        public void setColorModel(ColorModel m) => model = m;
        public void setHints(int hintflags) { }
        public void setPixels(int x, int y, int w, int h, ColorModel m, byte[] pixels, int off, int scansize)
        { for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) argb[(y + j) * width + x + i] = m.getRGB(pixels[off + j * scansize + i] & 0xff); }
        public void setPixels(int x, int y, int w, int h, ColorModel m, int[] pixels, int off, int scansize)
        { for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) argb[(y + j) * width + x + i] = m.getRGB(pixels[off + j * scansize + i]); }
        public void imageComplete(int s) => status = s;
        internal static BufferedImage Collect(ImageProducer p)
        {
            if (p is MemoryImageSource ms) return ms.ToImage();
            var c = new PixelCollector();
            p.startProduction(c);
            p.removeConsumer(c);
            if (c.width <= 0 || c.height <= 0) return null;
            var img = new BufferedImage(c.width, c.height, BufferedImage.TYPE_INT_ARGB);
            img.setRGB(0, 0, c.width, c.height, c.argb, 0, c.width);
            return img;
        }
    }

    public partial class PixelGrabber : java.lang.Object, ImageConsumer
    {
        private readonly ImageProducer producer;
        private readonly int dstX, dstY;
        private int dstW, dstH, dstOff, dstScan;
        private int[] pixels;
        private readonly bool forceRGB;
        private int status;
        public PixelGrabber(Image img, int x, int y, int w, int h, int[] pix, int off, int scansize) : this(img.getSource(), x, y, w, h, pix, off, scansize) { }
        public PixelGrabber(ImageProducer ip, int x, int y, int w, int h, int[] pix, int off, int scansize)
        { producer = ip; dstX = x; dstY = y; dstW = w; dstH = h; pixels = pix; dstOff = off; dstScan = scansize; forceRGB = true; }
        public PixelGrabber(Image img, int x, int y, int w, int h, bool forceRGB)
        { producer = img.getSource(); dstX = x; dstY = y; dstW = w; dstH = h; this.forceRGB = forceRGB; }
        public virtual bool grabPixels() => grabPixels(0);
        /// <summary>
        /// The timeout is ignored and the image is gathered at once, synchronously, also when
        /// startGrabbing calls this, so no call ever returns false for a timeout as Java's
        /// grabPixels(ms) can.
        /// </summary>
        public virtual bool grabPixels(long ms)
        {
            var img = PixelCollector.Collect(producer);
            if (img == null) { status = ImageObserver.__Fields.ABORT; return false; }
            if (dstW < 0) dstW = img.getWidth() - dstX;
            if (dstH < 0) dstH = img.getHeight() - dstY;
            if (pixels == null) { pixels = new int[dstW * dstH]; dstOff = 0; dstScan = dstW; }
            for (int j = 0; j < dstH; j++)
                for (int i = 0; i < dstW; i++)
                {
                    int sx = dstX + i, sy = dstY + j;
                    if (sx >= 0 && sy >= 0 && sx < img.getWidth() && sy < img.getHeight()) pixels[dstOff + j * dstScan + i] = img.getRGB(sx, sy);
                }
            status = ImageObserver.__Fields.ALLBITS | ImageObserver.__Fields.WIDTH | ImageObserver.__Fields.HEIGHT;
            return true;
        }
        public virtual void startGrabbing() => grabPixels();
        public virtual void abortGrabbing() => status = ImageObserver.__Fields.ABORT;
        public virtual int getStatus() => status;
        public virtual int status_() => status;
        public virtual int getWidth() => dstW;
        public virtual int getHeight() => dstH;
        public virtual object getPixels() => pixels;
        /// <summary>
        /// Always the default RGB model with int ARGB pixels, even for a grabber built with
        /// forceRGB false, where Java can keep the image's own model.
        /// </summary>
        public virtual ColorModel getColorModel() => ColorModel.getRGBdefault();
        /// <summary>
        /// These callbacks do nothing, so data a producer pushes straight into this grabber is
        /// dropped; Java's PixelGrabber fills its buffer from them.
        /// </summary>
        public virtual void setDimensions(int width, int height) { }
        public virtual void setProperties(java.util.Hashtable props) { }
        public virtual void setColorModel(ColorModel model) { }
        public virtual void setHints(int hints) { }
        public virtual void setPixels(int x, int y, int w, int h, ColorModel model, byte[] pixels, int off, int scansize) { }
        public virtual void setPixels(int x, int y, int w, int h, ColorModel model, int[] pixels, int off, int scansize) { }
        public virtual void imageComplete(int status) { }
    }
}

namespace java.awt
{
    // An image made by the Toolkit: from an ImageProducer or from encoded bytes.
    internal sealed class ToolkitImage : Image
    {
        private readonly image.ImageProducer producer;
        private image.BufferedImage decoded;
        private bool failed;
        internal ToolkitImage(image.ImageProducer producer) { this.producer = producer; }
        internal ToolkitImage(image.BufferedImage decoded, bool failed) { this.decoded = decoded; this.failed = failed; producer = decoded?.getSource(); }
        internal image.BufferedImage Buffered()
        {
            if (decoded == null && !failed) { decoded = image.PixelCollector.Collect(producer); failed = decoded == null; }
            if (decoded == null) throw new java.lang.IllegalArgumentException("image could not be decoded");
            return decoded;
        }
        internal bool Failed { get { if (decoded == null && !failed) try { Buffered(); } catch (java.lang.IllegalArgumentException) { } return failed; } }
        public override int getWidth(image.ImageObserver observer) => Failed ? -1 : decoded.getWidth();
        public override int getHeight(image.ImageObserver observer) => Failed ? -1 : decoded.getHeight();
        public override image.ImageProducer getSource() => producer ?? Buffered().getSource();
        public override Graphics getGraphics() => throw new java.lang.UnsupportedOperationException("getGraphics() not valid for images created with createImage(producer)");
        public override object getProperty(string name, image.ImageObserver observer) => Failed ? UndefinedProperty : decoded.getProperty(name);
    }
}
