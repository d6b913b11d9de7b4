// Stand-in for java.awt.image ImageFilter, RGBImageFilter and FilteredImageSource: the producer/consumer filter chain, run for real.
namespace java.awt.image
{
    public partial class ImageFilter : java.lang.Object, ImageConsumer, java.lang.Cloneable.__Interface
    {
        protected ImageConsumer consumer;
        public ImageFilter() { }
        public virtual ImageFilter getFilterInstance(ImageConsumer ic)
        {
            var instance = (ImageFilter)clone();
            instance.consumer = ic;
            return instance;
        }
        public virtual void setDimensions(int width, int height) => consumer.setDimensions(width, height);
        /// <summary>
        /// Java clones the table and adds this filter's toString() under the "filters" key before
        /// passing it on; this stub forwards the table unchanged.
        /// </summary>
        public virtual void setProperties(java.util.Hashtable props) => consumer.setProperties(props);
        public virtual void setColorModel(ColorModel model) => consumer.setColorModel(model);
        public virtual void setHints(int hints) => consumer.setHints(hints);
        public virtual void setPixels(int x, int y, int w, int h, ColorModel model, byte[] pixels, int off, int scansize) => consumer.setPixels(x, y, w, h, model, pixels, off, scansize);
        public virtual void setPixels(int x, int y, int w, int h, ColorModel model, int[] pixels, int off, int scansize) => consumer.setPixels(x, y, w, h, model, pixels, off, scansize);
        public virtual void imageComplete(int status) => consumer.imageComplete(status);
        public virtual void resendTopDownLeftRight(ImageProducer ip) => ip.requestTopDownLeftRightResend(this);
        public override object clone() => MemberwiseClone();
    }

    public abstract partial class RGBImageFilter : ImageFilter
    {
        protected ColorModel origmodel, newmodel;
        protected bool canFilterIndexColorModel;
        protected RGBImageFilter() { }
        public override void setColorModel(ColorModel model)
        {
            if (canFilterIndexColorModel && model is IndexColorModel icm)
            {
                var newcm = filterIndexColorModel(icm);
                substituteColorModel(model, newcm);
                consumer.setColorModel(newcm);
            }
            else consumer.setColorModel(ColorModel.getRGBdefault());
        }
        public virtual void substituteColorModel(ColorModel oldcm, ColorModel newcm) { origmodel = oldcm; newmodel = newcm; }
        public virtual IndexColorModel filterIndexColorModel(IndexColorModel icm)
        {
            int n = icm.getMapSize(); var rgb = new int[n]; icm.getRGBs(rgb);
            for (int i = 0; i < n; i++) rgb[i] = filterRGB(-1, -1, rgb[i]);
            return new IndexColorModel(icm.getPixelSize(), n, rgb, 0, true, icm.getTransparentPixel(), icm.getTransferType());
        }
        public virtual void filterRGBPixels(int x, int y, int w, int h, int[] pixels, int off, int scansize)
        {
            int index = off;
            for (int cy = 0; cy < h; cy++)
            {
                for (int cx = 0; cx < w; cx++) { pixels[index] = filterRGB(x + cx, y + cy, pixels[index]); index++; }
                index += scansize - w;
            }
            consumer.setPixels(x, y, w, h, ColorModel.getRGBdefault(), pixels, off, scansize);
        }
        public override void setPixels(int x, int y, int w, int h, ColorModel model, byte[] pixels, int off, int scansize)
        {
            if (model == origmodel && newmodel != null) { consumer.setPixels(x, y, w, h, newmodel, pixels, off, scansize); return; }
            var filtered = new int[w]; int index = off;
            for (int cy = 0; cy < h; cy++)
            {
                for (int cx = 0; cx < w; cx++) filtered[cx] = model.getRGB(pixels[index + cx] & 0xff);
                index += scansize;
                filterRGBPixels(x, y + cy, w, 1, filtered, 0, w);
            }
        }
        public override void setPixels(int x, int y, int w, int h, ColorModel model, int[] pixels, int off, int scansize)
        {
            if (model == origmodel && newmodel != null) { consumer.setPixels(x, y, w, h, newmodel, pixels, off, scansize); return; }
            var filtered = new int[w]; int index = off;
            for (int cy = 0; cy < h; cy++)
            {
                for (int cx = 0; cx < w; cx++) filtered[cx] = model.getRGB(pixels[index + cx]);
                index += scansize;
                filterRGBPixels(x, y + cy, w, 1, filtered, 0, w);
            }
        }
        public abstract int filterRGB(int x, int y, int rgb);
    }

    public partial class FilteredImageSource : java.lang.Object, ImageProducer
    {
        private readonly ImageProducer src;
        private readonly ImageFilter filter;
        private readonly global::System.Collections.Generic.Dictionary<ImageConsumer, ImageFilter> proxies = new();
        public FilteredImageSource(ImageProducer orig, ImageFilter imgf) { src = orig; filter = imgf; }
        private ImageFilter Proxy(ImageConsumer ic)
        {
            lock (proxies) { if (!proxies.TryGetValue(ic, out var f)) proxies[ic] = f = filter.getFilterInstance(ic); return f; }
        }
        /// <summary>
        /// Every call reaches src.addConsumer, even for a consumer already added. Java forwards it
        /// only the first time a consumer is seen.
        /// </summary>
        public virtual void addConsumer(ImageConsumer ic) => src.addConsumer(Proxy(ic));
        public virtual bool isConsumer(ImageConsumer ic) { lock (proxies) return proxies.ContainsKey(ic); }
        public virtual void removeConsumer(ImageConsumer ic)
        {
            ImageFilter f; lock (proxies) { if (!proxies.TryGetValue(ic, out f)) return; proxies.Remove(ic); }
            src.removeConsumer(f);
        }
        public virtual void startProduction(ImageConsumer ic) => src.startProduction(Proxy(ic));
        public virtual void requestTopDownLeftRightResend(ImageConsumer ic) { ImageFilter f; lock (proxies) proxies.TryGetValue(ic, out f); if (f != null) f.resendTopDownLeftRight(src); }
    }
}
