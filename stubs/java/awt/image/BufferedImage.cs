// Stand-in for java.awt.image.BufferedImage: real pixels in a WritableRaster with the ColorModel of each TYPE_*.
namespace java.awt.image
{
    public partial class BufferedImage : Image, WritableRenderedImage, Transparency
    {
        public const int TYPE_CUSTOM = 0, TYPE_INT_RGB = 1, TYPE_INT_ARGB = 2, TYPE_INT_ARGB_PRE = 3, TYPE_INT_BGR = 4, TYPE_3BYTE_BGR = 5, TYPE_4BYTE_ABGR = 6,
            TYPE_4BYTE_ABGR_PRE = 7, TYPE_USHORT_565_RGB = 8, TYPE_USHORT_555_RGB = 9, TYPE_BYTE_GRAY = 10, TYPE_USHORT_GRAY = 11, TYPE_BYTE_BINARY = 12, TYPE_BYTE_INDEXED = 13;
        private readonly int imageType;
        private readonly ColorModel colorModel;
        private readonly WritableRaster raster;
        private readonly java.util.HashMap properties;
        private int[] argbFast; // the int array when pixels are packed ARGB/RGB at offset 0
        private int fastStride;

        public BufferedImage(int width, int height, int imageType)
        {
            if (width <= 0 || height <= 0) throw new java.lang.IllegalArgumentException("Width (" + width + ") and height (" + height + ") cannot be <= 0");
            this.imageType = imageType;
            var srgb = color.ColorSpace.getInstance(color.ColorSpace.CS_sRGB);
            switch (imageType)
            {
                case TYPE_INT_RGB: colorModel = new DirectColorModel(24, 0x00ff0000, 0x0000ff00, 0x000000ff, 0); break;
                case TYPE_INT_ARGB: colorModel = ColorModel.getRGBdefault(); break;
                case TYPE_INT_ARGB_PRE: colorModel = new DirectColorModel(srgb, 32, 0x00ff0000, 0x0000ff00, 0x000000ff, unchecked((int)0xff000000), true, DataBuffer.TYPE_INT); break;
                case TYPE_INT_BGR: colorModel = new DirectColorModel(24, 0x000000ff, 0x0000ff00, 0x00ff0000); break;
                case TYPE_3BYTE_BGR:
                    colorModel = new ComponentColorModel(srgb, new[] { 8, 8, 8 }, false, false, Transparency.__Fields.OPAQUE, DataBuffer.TYPE_BYTE);
                    raster = Raster.createInterleavedRaster(DataBuffer.TYPE_BYTE, width, height, width * 3, 3, new[] { 2, 1, 0 }, null); break;
                case TYPE_4BYTE_ABGR:
                case TYPE_4BYTE_ABGR_PRE:
                    colorModel = new ComponentColorModel(srgb, new[] { 8, 8, 8, 8 }, true, imageType == TYPE_4BYTE_ABGR_PRE, Transparency.__Fields.TRANSLUCENT, DataBuffer.TYPE_BYTE);
                    raster = Raster.createInterleavedRaster(DataBuffer.TYPE_BYTE, width, height, width * 4, 4, new[] { 3, 2, 1, 0 }, null); break;
                case TYPE_BYTE_GRAY: colorModel = new ComponentColorModel(color.ColorSpace.getInstance(color.ColorSpace.CS_GRAY), new[] { 8 }, false, true, Transparency.__Fields.OPAQUE, DataBuffer.TYPE_BYTE); break;
                case TYPE_USHORT_GRAY: colorModel = new ComponentColorModel(color.ColorSpace.getInstance(color.ColorSpace.CS_GRAY), new[] { 16 }, false, true, Transparency.__Fields.OPAQUE, DataBuffer.TYPE_USHORT); break;
                case TYPE_BYTE_BINARY: colorModel = new IndexColorModel(1, 2, new byte[] { 0, 0xff }, new byte[] { 0, 0xff }, new byte[] { 0, 0xff }); break;
                case TYPE_BYTE_INDEXED:
                    {
                        var cmap = new int[256]; int i = 0;
                        for (int r = 0; r < 256; r += 51) for (int g = 0; g < 256; g += 51) for (int b = 0; b < 256; b += 51) cmap[i++] = (r << 16) | (g << 8) | b;
                        int grayIncr = 256 / (256 - i), gray = grayIncr * 3;
                        for (; i < 256; i++) { cmap[i] = (gray << 16) | (gray << 8) | gray; gray += grayIncr; }
                        colorModel = new IndexColorModel(8, 256, cmap, 0, false, -1, DataBuffer.TYPE_BYTE); break;
                    }
                case TYPE_USHORT_565_RGB: colorModel = new DirectColorModel(16, 0xf800, 0x07e0, 0x001f); break;
                case TYPE_USHORT_555_RGB: colorModel = new DirectColorModel(15, 0x7c00, 0x03e0, 0x001f); break;
                default: throw new java.lang.IllegalArgumentException("Unknown image type " + imageType);
            }
            raster ??= colorModel.createCompatibleWritableRaster(width, height);
            properties = null;
            Init();
        }
        public BufferedImage(int width, int height, int imageType, IndexColorModel cm)
        {
            if (imageType != TYPE_BYTE_BINARY && imageType != TYPE_BYTE_INDEXED) throw new java.lang.IllegalArgumentException("Unknown image type " + imageType);
            this.imageType = imageType; colorModel = cm;
            int bits = cm.getMapSize() <= 2 ? 1 : cm.getMapSize() <= 4 ? 2 : cm.getMapSize() <= 16 ? 4 : 8;
            raster = imageType == TYPE_BYTE_BINARY && bits < 8 ? Raster.createPackedRaster(DataBuffer.TYPE_BYTE, width, height, 1, bits, null) : Raster.createInterleavedRaster(DataBuffer.TYPE_BYTE, width, height, 1, null);
            Init();
        }
        public BufferedImage(ColorModel cm, WritableRaster raster, bool isRasterPremultiplied, java.util.Hashtable properties)
        {
            if (!cm.isCompatibleRaster(raster)) throw new java.lang.IllegalArgumentException("Raster " + raster + " is incompatible with ColorModel " + cm);
            if (raster.getMinX() != 0 || raster.getMinY() != 0) throw new java.lang.IllegalArgumentException("Raster " + raster + " has minX or minY not equal to zero: " + raster.getMinX() + " " + raster.getMinY());
            // The properties argument is not stored, so getProperty gives UndefinedProperty for
            // every name in this stub. Java keeps the table and looks names up in it.
            colorModel = cm; this.raster = raster; imageType = DetectType(cm, raster);
            Init();
        }
        private static int DetectType(ColorModel cm, WritableRaster raster)
        {
            if (cm is DirectColorModel d && raster.getTransferType() == DataBuffer.TYPE_INT)
            {
                if (d.getRedMask() == 0xff0000 && d.getGreenMask() == 0xff00 && d.getBlueMask() == 0xff)
                    return d.getAlphaMask() == unchecked((int)0xff000000) ? (d.isAlphaPremultiplied() ? TYPE_INT_ARGB_PRE : TYPE_INT_ARGB) : d.getAlphaMask() == 0 ? TYPE_INT_RGB : TYPE_CUSTOM;
                if (d.getRedMask() == 0xff && d.getGreenMask() == 0xff00 && d.getBlueMask() == 0xff0000 && d.getAlphaMask() == 0) return TYPE_INT_BGR;
            }
            if (cm is IndexColorModel && raster.getNumBands() == 1) return raster.getSampleModel() is MultiPixelPackedSampleModel ? TYPE_BYTE_BINARY : TYPE_BYTE_INDEXED;
            if (cm is ComponentColorModel && raster.getSampleModel() is PixelInterleavedSampleModel pism && raster.getTransferType() == DataBuffer.TYPE_BYTE)
            {
                var offs = pism.getBandOffsets();
                if (cm.getNumComponents() == 1 && cm.getColorSpace().getType() == color.ColorSpace.TYPE_GRAY) return TYPE_BYTE_GRAY;
                if (offs.Length == 3 && offs[0] == 2 && offs[1] == 1 && offs[2] == 0 && pism.getPixelStride() == 3) return TYPE_3BYTE_BGR;
                if (offs.Length == 4 && offs[0] == 3 && offs[1] == 2 && offs[2] == 1 && offs[3] == 0 && pism.getPixelStride() == 4) return cm.isAlphaPremultiplied() ? TYPE_4BYTE_ABGR_PRE : TYPE_4BYTE_ABGR;
            }
            return TYPE_CUSTOM;
        }
        private void Init()
        {
            if ((imageType == TYPE_INT_ARGB || imageType == TYPE_INT_RGB) && raster.getDataBuffer() is DataBufferInt dbi && raster.getSampleModel() is SinglePixelPackedSampleModel sp
                && raster.getParent() == null && dbi.getOffset() == 0)
            { argbFast = dbi.getData(); fastStride = sp.getScanlineStride(); }
        }

        public virtual int getType() => imageType;
        public virtual ColorModel getColorModel() => colorModel;
        public virtual WritableRaster getRaster() => raster;
        /// <summary>
        /// Only component models get an alpha child raster here. For packed alpha types such as
        /// TYPE_INT_ARGB this stub returns null, while Java returns a single-band child over the
        /// alpha samples, obtained through the colour model.
        /// </summary>
        public virtual WritableRaster getAlphaRaster() => colorModel.hasAlpha() && colorModel is ComponentColorModel ? raster.createWritableChild(0, 0, getWidth(), getHeight(), 0, 0, new[] { raster.getNumBands() - 1 }) : null;
        public virtual int getWidth() => raster.getWidth();
        public virtual int getHeight() => raster.getHeight();
        public override int getWidth(ImageObserver observer) => raster.getWidth();
        public override int getHeight(ImageObserver observer) => raster.getHeight();
        public virtual SampleModel getSampleModel() => raster.getSampleModel();
        public virtual int getMinX() => raster.getMinX();
        public virtual int getMinY() => raster.getMinY();
        public virtual int getNumXTiles() => 1;
        public virtual int getNumYTiles() => 1;
        public virtual int getMinTileX() => 0;
        public virtual int getMinTileY() => 0;
        public virtual int getTileWidth() => raster.getWidth();
        public virtual int getTileHeight() => raster.getHeight();
        public virtual int getTileGridXOffset() => raster.getSampleModelTranslateX();
        public virtual int getTileGridYOffset() => raster.getSampleModelTranslateY();
        public virtual Raster getTile(int tileX, int tileY)
        {
            if (tileX == 0 && tileY == 0) return raster;
            throw new java.lang.ArrayIndexOutOfBoundsException("BufferedImages only have one tile with index 0,0");
        }
        public virtual WritableRaster getWritableTile(int tileX, int tileY) => raster;
        public virtual void releaseWritableTile(int tileX, int tileY) { }
        public virtual bool isTileWritable(int tileX, int tileY) => tileX == 0 && tileY == 0;
        public virtual bool hasTileWriters() => true;
        public virtual Point[] getWritableTileIndices() => new[] { new Point(0, 0) };
        public override ImageCapabilities getCapabilities(GraphicsConfiguration gc) => new ImageCapabilities(false);
        public virtual Raster getData()
        {
            var wr = raster.createCompatibleWritableRaster(raster.getWidth(), raster.getHeight());
            wr.setDataElements(0, 0, raster);
            return wr;
        }
        public virtual Raster getData(Rectangle rect)
        {
            var wr = raster.createCompatibleWritableRaster(rect.width, rect.height);
            object row = null;
            for (int j = 0; j < rect.height; j++) { row = raster.getDataElements(rect.x, rect.y + j, rect.width, 1, row); wr.setDataElements(0, j, rect.width, 1, row); }
            return wr.createTranslatedChild(rect.x, rect.y);
        }
        public virtual WritableRaster copyData(WritableRaster outRaster)
        {
            if (outRaster == null) return (WritableRaster)getData();
            int w = global::System.Math.Min(outRaster.getWidth(), getWidth()), h = global::System.Math.Min(outRaster.getHeight(), getHeight());
            object row = null;
            for (int j = 0; j < h; j++) { row = raster.getDataElements(outRaster.getMinX(), outRaster.getMinY() + j, w, 1, row); outRaster.setDataElements(outRaster.getMinX(), outRaster.getMinY() + j, w, 1, row); }
            return outRaster;
        }
        public virtual void setData(Raster r) => raster.setRect(r);
        public virtual string[] getPropertyNames() => null;
        public virtual object getProperty(string name)
        {
            if (name == null) throw new java.lang.NullPointerException("null property name is not allowed");
            return properties?.get(name) ?? UndefinedProperty;
        }
        public override object getProperty(string name, ImageObserver observer) => getProperty(name);
        public virtual java.util.Vector getSources() => null;
        public virtual bool isAlphaPremultiplied() => colorModel.isAlphaPremultiplied();
        /// <summary>
        /// In this stub the body is empty, so the samples and the colour model keep their
        /// premultiplied state. Java multiplies or divides the raster samples by alpha when the
        /// requested state differs.
        /// </summary>
        public virtual void coerceData(bool isAlphaPremultiplied) { }
        public virtual int getTransparency() => colorModel.getTransparency();
        /// <summary>
        /// The pixels are copied into a MemoryImageSource when this is called, so later drawing
        /// into the image is not seen by consumers of the returned source. Java's source reads the
        /// image at the time it produces.
        /// </summary>
        public override ImageProducer getSource() => new MemoryImageSource(getWidth(), getHeight(), ColorModel.getRGBdefault(), getRGB(0, 0, getWidth(), getHeight(), null, 0, getWidth()), 0, getWidth());
        public virtual void addTileObserver(TileObserver to) { }
        public virtual void removeTileObserver(TileObserver to) { }

        public virtual int getRGB(int x, int y)
        {
            if (argbFast != null)
            {
                if ((uint)x >= (uint)getWidth() || (uint)y >= (uint)getHeight()) throw new java.lang.ArrayIndexOutOfBoundsException("Coordinate out of bounds!");
                int p = argbFast[y * fastStride + x];
                return imageType == TYPE_INT_RGB ? p | unchecked((int)0xff000000) : p;
            }
            return colorModel.getRGB(raster.getDataElements(x, y, null));
        }
        public virtual int[] getRGB(int startX, int startY, int w, int h, int[] rgbArray, int offset, int scansize)
        {
            rgbArray ??= new int[offset + h * scansize];
            for (int y = 0; y < h; y++) for (int x = 0; x < w; x++) rgbArray[offset + y * scansize + x] = getRGB(startX + x, startY + y);
            return rgbArray;
        }
        public virtual void setRGB(int x, int y, int rgb)
        {
            if (argbFast != null)
            {
                if ((uint)x >= (uint)getWidth() || (uint)y >= (uint)getHeight()) throw new java.lang.ArrayIndexOutOfBoundsException("Coordinate out of bounds!");
                argbFast[y * fastStride + x] = imageType == TYPE_INT_RGB ? rgb & 0xffffff : rgb;
                return;
            }
            lock (this) raster.setDataElements(x, y, colorModel.getDataElements(rgb, null));
        }
        public virtual void setRGB(int startX, int startY, int w, int h, int[] rgbArray, int offset, int scansize)
        {
            for (int y = 0; y < h; y++) for (int x = 0; x < w; x++) setRGB(startX + x, startY + y, rgbArray[offset + y * scansize + x]);
        }

        public virtual BufferedImage getSubimage(int x, int y, int w, int h)
        {
            var child = raster.createWritableChild(x, y, w, h, 0, 0, null);
            return new BufferedImage(colorModel, child, colorModel.isAlphaPremultiplied(), null);
        }

        public override Graphics getGraphics() => createGraphics();
        public virtual Graphics2D createGraphics() => new ImageGraphics(this);
        public override string toString() => "BufferedImage@" + java.lang.Integer.toHexString(hashCode()) + ": type = " + imageType + " " + colorModel + " " + raster;

        // Blends src over this image's pixel (SrcOver), or replaces it (Src).
        internal void Blend(int x, int y, int argb, float extraAlpha, bool srcOnly)
        {
            if ((uint)x >= (uint)getWidth() || (uint)y >= (uint)getHeight()) return;
            int sa = (int)(((uint)argb >> 24) * extraAlpha + 0.5f);
            if (srcOnly || sa >= 255) { setRGB(x, y, (argb & 0xffffff) | (sa << 24)); return; }
            if (sa == 0) return;
            int d = getRGB(x, y), da = (int)((uint)d >> 24);
            float a = sa / 255f, b = da / 255f * (1 - a), oa = a + b;
            int C(int shift) => oa <= 0 ? 0 : (int)((((argb >> shift) & 0xff) * a + ((d >> shift) & 0xff) * b) / oa + 0.5f);
            setRGB(x, y, ((int)(oa * 255 + 0.5f) << 24) | (C(16) << 16) | (C(8) << 8) | C(0));
        }

        internal static BufferedImage From(Image img)
        {
            if (img is BufferedImage bi) return bi;
            if (img is ToolkitImage ti) return ti.Buffered();
            if (img is VolatileImage vi) return vi.getSnapshot();
            throw new java.lang.IllegalArgumentException("unsupported image " + img);
        }
        internal BufferedImage Scaled(int width, int height, bool smooth)
        {
            var dst = new BufferedImage(width, height, colorModel.hasAlpha() ? TYPE_INT_ARGB : TYPE_INT_RGB);
            int sw = getWidth(), sh = getHeight();
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    if (!smooth) { dst.setRGB(x, y, getRGB(x * sw / width, y * sh / height)); continue; }
                    int x0 = x * sw / width, x1 = global::System.Math.Max(x0 + 1, (x + 1) * sw / width), y0 = y * sh / height, y1 = global::System.Math.Max(y0 + 1, (y + 1) * sh / height);
                    long a = 0, r = 0, g = 0, b = 0; int n = 0;
                    for (int yy = y0; yy < y1 && yy < sh; yy++) for (int xx = x0; xx < x1 && xx < sw; xx++) { int p = getRGB(xx, yy); a += (int)((uint)p >> 24); r += (p >> 16) & 0xff; g += (p >> 8) & 0xff; b += p & 0xff; n++; }
                    dst.setRGB(x, y, (int)((a / n) << 24 | (r / n) << 16 | (g / n) << 8 | (b / n)));
                }
            return dst;
        }
    }
}
