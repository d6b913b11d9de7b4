// Stand-in for java.awt.image.ColorModel and its direct, indexed and component forms: real pixel <-> colour conversion.
namespace java.awt.image
{
    public abstract partial class ColorModel : java.lang.Object, Transparency
    {
        protected int pixel_bits;
        protected int transferType;
        internal int[] nBits;
        internal bool supportsAlpha, isAlphaPremultiplied_;
        internal int transparency, numComponents;
        internal color.ColorSpace colorSpace;
        private static ColorModel rgbDefault;

        public ColorModel(int bits) : this(bits, new[] { 8, 8, 8, 8 }, color.ColorSpace.getInstance(color.ColorSpace.CS_sRGB), true, false, Transparency.__Fields.TRANSLUCENT, TransferTypeFor(bits)) { }
        protected ColorModel(int pixel_bits, int[] bits, color.ColorSpace cspace, bool hasAlpha, bool isAlphaPremultiplied, int transparency, int transferType)
        {
            this.pixel_bits = pixel_bits; nBits = bits == null ? null : (int[])bits.Clone(); colorSpace = cspace;
            supportsAlpha = hasAlpha; isAlphaPremultiplied_ = isAlphaPremultiplied; this.transparency = transparency; this.transferType = transferType;
            numComponents = cspace.getNumComponents() + (hasAlpha ? 1 : 0);
        }
        internal static int TransferTypeFor(int bits) => bits <= 8 ? DataBuffer.TYPE_BYTE : bits <= 16 ? DataBuffer.TYPE_USHORT : DataBuffer.TYPE_INT;
        public static ColorModel getRGBdefault() => rgbDefault ??= new DirectColorModel(32, 0x00ff0000, 0x0000ff00, 0x000000ff, unchecked((int)0xff000000));

        public bool hasAlpha() => supportsAlpha;
        public bool isAlphaPremultiplied() => isAlphaPremultiplied_;
        public int getTransferType() => transferType;
        public virtual int getPixelSize() => pixel_bits;
        public virtual int getComponentSize(int componentIdx) => nBits[componentIdx];
        public virtual int[] getComponentSize() => nBits == null ? null : (int[])nBits.Clone();
        public virtual int getTransparency() => transparency;
        public virtual int getNumComponents() => numComponents;
        public virtual int getNumColorComponents() => colorSpace.getNumComponents();
        public color.ColorSpace getColorSpace() => colorSpace;

        public abstract int getRed(int pixel);
        public abstract int getGreen(int pixel);
        public abstract int getBlue(int pixel);
        public abstract int getAlpha(int pixel);
        public virtual int getRGB(int pixel) => (getAlpha(pixel) << 24) | (getRed(pixel) << 16) | (getGreen(pixel) << 8) | getBlue(pixel);
        public virtual int getRed(object inData) => getRed(SampleModel.GetArr(inData, 0));
        public virtual int getGreen(object inData) => getGreen(SampleModel.GetArr(inData, 0));
        public virtual int getBlue(object inData) => getBlue(SampleModel.GetArr(inData, 0));
        public virtual int getAlpha(object inData) => getAlpha(SampleModel.GetArr(inData, 0));
        public virtual int getRGB(object inData) => (getAlpha(inData) << 24) | (getRed(inData) << 16) | (getGreen(inData) << 8) | getBlue(inData);
        public virtual object getDataElements(int rgb, object pixel) => throw new java.lang.UnsupportedOperationException("This method is not supported by this color model.");
        public virtual int[] getComponents(int pixel, int[] components, int offset) => throw new java.lang.UnsupportedOperationException("This method is not supported by this color model.");
        public virtual int[] getComponents(object pixel, int[] components, int offset) => throw new java.lang.UnsupportedOperationException("This method is not supported by this color model.");
        public virtual int getDataElement(int[] components, int offset) => throw new java.lang.UnsupportedOperationException("This method is not supported by this color model.");
        public virtual object getDataElements(int[] components, int offset, object obj) => throw new java.lang.UnsupportedOperationException("This method is not supported by this color model.");
        public virtual WritableRaster createCompatibleWritableRaster(int w, int h) => throw new java.lang.UnsupportedOperationException("This method is not supported by this color model");
        public virtual SampleModel createCompatibleSampleModel(int w, int h) => throw new java.lang.UnsupportedOperationException("This method is not supported by this color model");
        public virtual bool isCompatibleRaster(Raster raster) => throw new java.lang.UnsupportedOperationException("This method has not been implemented for this ColorModel.");
        public virtual bool isCompatibleSampleModel(SampleModel sm) => throw new java.lang.UnsupportedOperationException("This method is not supported by this color model");
        /// <summary>
        /// No model in this stub overrides this, so every model returns itself and leaves the
        /// raster untouched. Java's base class throws UnsupportedOperationException, and its direct
        /// and component models rescale the raster samples by alpha and return a model with the new
        /// premultiplied state.
        /// </summary>
        public virtual ColorModel coerceData(WritableRaster raster, bool isAlphaPremultiplied) => this;
        /// <summary>
        /// No subclass overrides this, so every model in this stub returns null. Java's packed and
        /// component models with alpha return a single-band child raster over the alpha samples.
        /// </summary>
        public virtual WritableRaster getAlphaRaster() => null;
        public override string toString() => "ColorModel: #pixelBits = " + pixel_bits + " numComponents = " + numComponents + " color space = " + colorSpace + " transparency = " + transparency + " has alpha = " + supportsAlpha + " isAlphaPre = " + isAlphaPremultiplied_;
    }

    public abstract partial class PackedColorModel : ColorModel
    {
        internal int[] maskArray, maskOffsets;
        internal float[] scaleFactors;
        private static int[] Bits(int[] masks)
        {
            var b = new int[masks.Length];
            for (int i = 0; i < masks.Length; i++) b[i] = global::System.Numerics.BitOperations.PopCount((uint)masks[i]);
            return b;
        }
        public PackedColorModel(color.ColorSpace space, int bits, int rmask, int gmask, int bmask, int amask, bool isAlphaPremultiplied, int trans, int transferType)
            : base(bits, Bits(amask == 0 ? new[] { rmask, gmask, bmask } : new[] { rmask, gmask, bmask, amask }), space, amask != 0, isAlphaPremultiplied, trans, transferType)
        {
            maskArray = amask == 0 ? new[] { rmask, gmask, bmask } : new[] { rmask, gmask, bmask, amask };
            maskOffsets = new int[maskArray.Length]; scaleFactors = new float[maskArray.Length];
            for (int i = 0; i < maskArray.Length; i++)
            {
                int m = maskArray[i], off = 0;
                if (m != 0) while ((m & 1) == 0) { m = (int)((uint)m >> 1); off++; }
                maskOffsets[i] = off; scaleFactors[i] = nBits[i] == 0 ? 1f : 255f / ((1 << nBits[i]) - 1);
            }
        }
        public int getMask(int index) => maskArray[index];
        public int[] getMasks() => (int[])maskArray.Clone();
        internal int Comp(int pixel, int i)
        {
            int v = (int)((uint)(pixel & maskArray[i]) >> maskOffsets[i]);
            return nBits[i] == 8 ? v : (int)(v * scaleFactors[i] + 0.5f);
        }
        public override SampleModel createCompatibleSampleModel(int w, int h) => new SinglePixelPackedSampleModel(transferType, w, h, maskArray);
        /// <summary>
        /// Only the sample model type, band count and transfer type are checked here. Java's
        /// PackedColorModel also requires each bit mask to equal this model's mask. In this stub a
        /// packed raster with the red and blue masks swapped still counts as compatible.
        /// </summary>
        public override bool isCompatibleSampleModel(SampleModel sm) => sm is SinglePixelPackedSampleModel s && s.getNumBands() == maskArray.Length && s.getTransferType() == transferType;
    }

    public partial class DirectColorModel : PackedColorModel
    {
        public DirectColorModel(int bits, int rmask, int gmask, int bmask) : this(bits, rmask, gmask, bmask, 0) { }
        public DirectColorModel(int bits, int rmask, int gmask, int bmask, int amask)
            : base(color.ColorSpace.getInstance(color.ColorSpace.CS_sRGB), bits, rmask, gmask, bmask, amask, false, amask == 0 ? Transparency.__Fields.OPAQUE : Transparency.__Fields.TRANSLUCENT, TransferTypeFor(bits)) { }
        public DirectColorModel(color.ColorSpace space, int bits, int rmask, int gmask, int bmask, int amask, bool isAlphaPremultiplied, int transferType)
            : base(space, bits, rmask, gmask, bmask, amask, isAlphaPremultiplied, amask == 0 ? Transparency.__Fields.OPAQUE : Transparency.__Fields.TRANSLUCENT, transferType) { }
        public int getRedMask() => maskArray[0];
        public int getGreenMask() => maskArray[1];
        public int getBlueMask() => maskArray[2];
        public int getAlphaMask() => supportsAlpha ? maskArray[3] : 0;
        private int Unpremul(int c, int pixel)
        {
            if (!isAlphaPremultiplied_ || !supportsAlpha) return c;
            int a = getAlpha(pixel);
            return a == 0 ? 0 : global::System.Math.Min(255, (c * 255 + a / 2) / a);
        }
        public override int getRed(int pixel) => Unpremul(Comp(pixel, 0), pixel);
        public override int getGreen(int pixel) => Unpremul(Comp(pixel, 1), pixel);
        public override int getBlue(int pixel) => Unpremul(Comp(pixel, 2), pixel);
        public override int getAlpha(int pixel) => supportsAlpha ? Comp(pixel, 3) : 255;
        public override int getRGB(int pixel) => (getAlpha(pixel) << 24) | (getRed(pixel) << 16) | (getGreen(pixel) << 8) | getBlue(pixel);
        public override object getDataElements(int rgb, object pixel)
        {
            int a = (int)((uint)rgb >> 24), r = (rgb >> 16) & 0xff, g = (rgb >> 8) & 0xff, b = rgb & 0xff;
            if (isAlphaPremultiplied_ && supportsAlpha) { r = r * a / 255; g = g * a / 255; b = b * a / 255; }
            int[] c = supportsAlpha ? new[] { r, g, b, a } : new[] { r, g, b };
            int p = 0;
            for (int i = 0; i < c.Length; i++)
            {
                int v = nBits[i] == 8 ? c[i] : (int)(c[i] / scaleFactors[i] + 0.5f);
                p |= (v << maskOffsets[i]) & maskArray[i];
            }
            pixel ??= SampleModel.NewArray(transferType, 1);
            SampleModel.SetArr(pixel, 0, p);
            return pixel;
        }
        public override int[] getComponents(int pixel, int[] components, int offset)
        {
            components ??= new int[offset + numComponents];
            for (int i = 0; i < numComponents; i++) components[offset + i] = (int)((uint)(pixel & maskArray[i]) >> maskOffsets[i]);
            return components;
        }
        public override int[] getComponents(object pixel, int[] components, int offset) => getComponents(SampleModel.GetArr(pixel, 0), components, offset);
        public override int getDataElement(int[] components, int offset)
        {
            int p = 0;
            for (int i = 0; i < numComponents; i++) p |= (components[offset + i] << maskOffsets[i]) & maskArray[i];
            return p;
        }
        public override object getDataElements(int[] components, int offset, object obj)
        {
            obj ??= SampleModel.NewArray(transferType, 1);
            SampleModel.SetArr(obj, 0, getDataElement(components, offset));
            return obj;
        }
        public override WritableRaster createCompatibleWritableRaster(int w, int h)
        {
            if (w <= 0 || h <= 0) throw new java.lang.IllegalArgumentException("Width (" + w + ") and height (" + h + ") cannot be <= 0");
            return Raster.createPackedRaster(transferType, w, h, maskArray, null);
        }
        public override bool isCompatibleRaster(Raster raster) => isCompatibleSampleModel(raster.getSampleModel());
        public override string toString() => "DirectColorModel: rmask=" + java.lang.Integer.toHexString(getRedMask()) + " gmask=" + java.lang.Integer.toHexString(getGreenMask()) + " bmask=" + java.lang.Integer.toHexString(getBlueMask()) + " amask=" + java.lang.Integer.toHexString(getAlphaMask());
    }

    public partial class IndexColorModel : ColorModel
    {
        private int[] rgb;
        private int map_size, transparent_index = -1;
        private static int[] Bits8(bool alpha) => alpha ? new[] { 8, 8, 8, 8 } : new[] { 8, 8, 8 };
        public IndexColorModel(int bits, int size, byte[] r, byte[] g, byte[] b) : this(bits, size, r, g, b, (byte[])null) { }
        public IndexColorModel(int bits, int size, byte[] r, byte[] g, byte[] b, int trans) : this(bits, size, r, g, b, (byte[])null) { SetTransparentPixel(trans); }
        public IndexColorModel(int bits, int size, byte[] r, byte[] g, byte[] b, byte[] a)
            : base(bits, Bits8(true), color.ColorSpace.getInstance(color.ColorSpace.CS_sRGB), true, false, Transparency.__Fields.OPAQUE, TransferTypeFor(bits))
        {
            CheckBits(bits); var c = new int[size];
            for (int i = 0; i < size; i++) c[i] = ((a == null ? 0xff : a[i] & 0xff) << 24) | ((r[i] & 0xff) << 16) | ((g[i] & 0xff) << 8) | (b[i] & 0xff);
            SetRGBs(c);
        }
        public IndexColorModel(int bits, int size, byte[] cmap, int start, bool hasalpha) : this(bits, size, cmap, start, hasalpha, -1) { }
        public IndexColorModel(int bits, int size, byte[] cmap, int start, bool hasalpha, int trans)
            : base(bits, Bits8(true), color.ColorSpace.getInstance(color.ColorSpace.CS_sRGB), true, false, Transparency.__Fields.OPAQUE, TransferTypeFor(bits))
        {
            CheckBits(bits); var c = new int[size]; int j = start;
            for (int i = 0; i < size; i++)
            {
                int r = cmap[j++] & 0xff, g = cmap[j++] & 0xff, b = cmap[j++] & 0xff, a = hasalpha ? cmap[j++] & 0xff : 0xff;
                c[i] = (a << 24) | (r << 16) | (g << 8) | b;
            }
            SetRGBs(c); SetTransparentPixel(trans);
        }
        public IndexColorModel(int bits, int size, int[] cmap, int start, bool hasalpha, int trans, int transferType)
            : base(bits, Bits8(true), color.ColorSpace.getInstance(color.ColorSpace.CS_sRGB), true, false, Transparency.__Fields.OPAQUE, transferType)
        {
            CheckBits(bits); var c = new int[size];
            for (int i = 0; i < size; i++) c[i] = hasalpha ? cmap[start + i] : (unchecked((int)0xff000000) | cmap[start + i]);
            SetRGBs(c); SetTransparentPixel(trans);
        }
        private static void CheckBits(int bits) { if (bits < 1 || bits > 16) throw new java.lang.IllegalArgumentException("Number of bits must be between 1 and 16."); }
        private void SetRGBs(int[] c)
        {
            rgb = c; map_size = c.Length; bool anyTrans = false, anyTranslucent = false;
            foreach (int v in c) { int a = (int)((uint)v >> 24); if (a == 0) anyTrans = true; else if (a != 255) anyTranslucent = true; }
            transparency = anyTranslucent ? Transparency.__Fields.TRANSLUCENT : anyTrans ? Transparency.__Fields.BITMASK : Transparency.__Fields.OPAQUE;
            supportsAlpha = transparency != Transparency.__Fields.OPAQUE;
            numComponents = supportsAlpha ? 4 : 3;
            for (int i = 0; i < c.Length; i++) if ((int)((uint)c[i] >> 24) == 0) { transparent_index = i; break; }
        }
        private void SetTransparentPixel(int trans)
        {
            if (trans >= 0 && trans < map_size) { rgb[trans] &= 0x00ffffff; transparent_index = trans; SetRGBs(rgb); transparent_index = trans; }
        }
        public int getMapSize() => map_size;
        public int getTransparentPixel() => transparent_index;
        public void getReds(byte[] r) { for (int i = 0; i < map_size; i++) r[i] = (byte)(rgb[i] >> 16); }
        public void getGreens(byte[] g) { for (int i = 0; i < map_size; i++) g[i] = (byte)(rgb[i] >> 8); }
        public void getBlues(byte[] b) { for (int i = 0; i < map_size; i++) b[i] = (byte)rgb[i]; }
        public void getAlphas(byte[] a) { for (int i = 0; i < map_size; i++) a[i] = (byte)((uint)rgb[i] >> 24); }
        public void getRGBs(int[] a) => global::System.Array.Copy(rgb, a, map_size);
        private int Entry(int pixel) => rgb[pixel < map_size ? pixel : 0];
        public override int getRed(int pixel) => (Entry(pixel) >> 16) & 0xff;
        public override int getGreen(int pixel) => (Entry(pixel) >> 8) & 0xff;
        public override int getBlue(int pixel) => Entry(pixel) & 0xff;
        public override int getAlpha(int pixel) => (int)((uint)Entry(pixel) >> 24);
        public override int getRGB(int pixel) => Entry(pixel);
        public override object getDataElements(int argb, object pixel)
        {
            int best = 0, bestD = int.MaxValue, a = (int)((uint)argb >> 24), r = (argb >> 16) & 0xff, g = (argb >> 8) & 0xff, b = argb & 0xff;
            if (a == 0 && transparent_index >= 0) best = transparent_index;
            else
                for (int i = 0; i < map_size; i++)
                {
                    int c = rgb[i];
                    if (c == argb) { best = i; break; }
                    int dr = ((c >> 16) & 0xff) - r, dg = ((c >> 8) & 0xff) - g, db = (c & 0xff) - b, da = (int)((uint)c >> 24) - a;
                    int d = dr * dr + dg * dg + db * db + da * da;
                    if (d < bestD) { bestD = d; best = i; }
                }
            pixel ??= SampleModel.NewArray(transferType, 1);
            SampleModel.SetArr(pixel, 0, best);
            return pixel;
        }
        public override int[] getComponents(int pixel, int[] components, int offset)
        {
            components ??= new int[offset + numComponents];
            components[offset] = getRed(pixel); components[offset + 1] = getGreen(pixel); components[offset + 2] = getBlue(pixel);
            if (supportsAlpha && components.Length - offset > 3) components[offset + 3] = getAlpha(pixel);
            return components;
        }
        public override int[] getComponents(object pixel, int[] components, int offset) => getComponents(SampleModel.GetArr(pixel, 0), components, offset);
        public override WritableRaster createCompatibleWritableRaster(int w, int h)
            => pixel_bits is 1 or 2 or 4 ? Raster.createPackedRaster(DataBuffer.TYPE_BYTE, w, h, 1, pixel_bits, null)
             : pixel_bits <= 8 ? Raster.createInterleavedRaster(DataBuffer.TYPE_BYTE, w, h, 1, null)
             : Raster.createInterleavedRaster(DataBuffer.TYPE_USHORT, w, h, 1, null);
        public override SampleModel createCompatibleSampleModel(int w, int h) => createCompatibleWritableRaster(w, h).getSampleModel();
        public override bool isCompatibleRaster(Raster raster) => raster.getNumBands() == 1 && raster.getSampleModel().getSampleSize(0) >= pixel_bits;
        public override bool isCompatibleSampleModel(SampleModel sm) => sm.getNumBands() == 1 && sm.getTransferType() == transferType;
        public virtual BufferedImage convertToIntDiscrete(Raster raster, bool forceARGB)
        {
            var img = new BufferedImage(raster.getWidth(), raster.getHeight(), forceARGB || supportsAlpha ? BufferedImage.TYPE_INT_ARGB : BufferedImage.TYPE_INT_RGB);
            for (int y = 0; y < raster.getHeight(); y++) for (int x = 0; x < raster.getWidth(); x++) img.setRGB(x, y, getRGB(raster.getSample(raster.getMinX() + x, raster.getMinY() + y, 0)));
            return img;
        }
        public override string toString() => "IndexColorModel: #pixelBits = " + pixel_bits + " numComponents = " + numComponents + " transparency = " + transparency + " transIndex   = " + transparent_index + " has alpha = " + supportsAlpha + " isAlphaPre = " + isAlphaPremultiplied_;
    }

    public partial class ComponentColorModel : ColorModel
    {
        private static int[] DefaultBits(color.ColorSpace cs, bool alpha, int transferType)
        {
            int n = cs.getNumComponents() + (alpha ? 1 : 0), s = DataBuffer.getDataTypeSize(transferType);
            var b = new int[n]; for (int i = 0; i < n; i++) b[i] = s; return b;
        }
        private static int Sum(int[] b) { int s = 0; foreach (int v in b) s += v; return s; }
        public ComponentColorModel(color.ColorSpace colorSpace, int[] bits, bool hasAlpha, bool isAlphaPremultiplied, int transparency, int transferType)
            : base(Sum(bits ?? DefaultBits(colorSpace, hasAlpha, transferType)), bits ?? DefaultBits(colorSpace, hasAlpha, transferType), colorSpace, hasAlpha, isAlphaPremultiplied, transparency, transferType) { }
        public ComponentColorModel(color.ColorSpace colorSpace, bool hasAlpha, bool isAlphaPremultiplied, int transparency, int transferType)
            : this(colorSpace, null, hasAlpha, isAlphaPremultiplied, transparency, transferType) { }
        private int To8(int v, int i) { int bits = nBits[i]; return bits == 8 ? v : bits > 8 ? v >> (bits - 8) : (int)(v * 255.0 / ((1 << bits) - 1) + 0.5); }
        private int From8(int v, int i) { int bits = nBits[i]; return bits == 8 ? v : bits > 8 ? (v << (bits - 8)) | (v >> (16 - bits)) : (int)(v * ((1 << bits) - 1) / 255.0 + 0.5); }
        private int ColorComp(object inData, int i)
        {
            int v = To8(SampleModel.GetArr(inData, i), i);
            if (isAlphaPremultiplied_ && supportsAlpha) { int a = getAlpha(inData); v = a == 0 ? 0 : global::System.Math.Min(255, v * 255 / a); }
            return v;
        }
        private bool Gray => colorSpace.getNumComponents() == 1;
        /// <summary>
        /// The int is treated as the first sample of a pixel, whatever the number of components.
        /// Java's ComponentColorModel throws IllegalArgumentException from the int forms when a
        /// pixel has more than one component.
        /// </summary>
        public override int getRed(int pixel) => getRed(new int[] { pixel });
        public override int getGreen(int pixel) => getGreen(new int[] { pixel });
        public override int getBlue(int pixel) => getBlue(new int[] { pixel });
        public override int getAlpha(int pixel) => supportsAlpha ? getAlpha(new int[] { 0, pixel }) : 255;
        public override int getRed(object inData) => ColorComp(inData, 0);
        public override int getGreen(object inData) => ColorComp(inData, Gray ? 0 : 1);
        public override int getBlue(object inData) => ColorComp(inData, Gray ? 0 : 2);
        public override int getAlpha(object inData) => supportsAlpha ? To8(SampleModel.GetArr(inData, numComponents - 1), numComponents - 1) : 255;
        public override object getDataElements(int rgb, object pixel)
        {
            pixel ??= SampleModel.NewArray(transferType, numComponents);
            int a = (int)((uint)rgb >> 24), r = (rgb >> 16) & 0xff, g = (rgb >> 8) & 0xff, b = rgb & 0xff;
            if (isAlphaPremultiplied_ && supportsAlpha) { r = r * a / 255; g = g * a / 255; b = b * a / 255; }
            // Gray uses a fixed integer weighting of the gamma-encoded sRGB bytes. For example,
            // pure red 255 gives (77 * 255 + 128) >> 8 = 77, and white gives (256 * 255 + 128) >>
            // 8 = 255. Java converts through its gray colour space, so its gray values can differ.
            if (Gray) SampleModel.SetArr(pixel, 0, From8((77 * r + 150 * g + 29 * b + 128) >> 8, 0));
            else { SampleModel.SetArr(pixel, 0, From8(r, 0)); SampleModel.SetArr(pixel, 1, From8(g, 1)); SampleModel.SetArr(pixel, 2, From8(b, 2)); }
            if (supportsAlpha) SampleModel.SetArr(pixel, numComponents - 1, From8(a, numComponents - 1));
            return pixel;
        }
        public override int[] getComponents(object pixel, int[] components, int offset)
        {
            components ??= new int[offset + numComponents];
            for (int i = 0; i < numComponents; i++) components[offset + i] = SampleModel.GetArr(pixel, i);
            return components;
        }
        public override object getDataElements(int[] components, int offset, object obj)
        {
            obj ??= SampleModel.NewArray(transferType, numComponents);
            for (int i = 0; i < numComponents; i++) SampleModel.SetArr(obj, i, components[offset + i]);
            return obj;
        }
        public override WritableRaster createCompatibleWritableRaster(int w, int h)
        {
            var off = new int[numComponents]; for (int i = 0; i < numComponents; i++) off[i] = i;
            return Raster.createInterleavedRaster(transferType, w, h, w * numComponents, numComponents, off, null);
        }
        public override SampleModel createCompatibleSampleModel(int w, int h)
        {
            var off = new int[numComponents]; for (int i = 0; i < numComponents; i++) off[i] = i;
            return new PixelInterleavedSampleModel(transferType, w, h, numComponents, w * numComponents, off);
        }
        /// <summary>
        /// Only the band count and transfer type are compared. Java also requires a
        /// ComponentSampleModel whose sample sizes can hold each component's bits.
        /// </summary>
        public override bool isCompatibleRaster(Raster raster) => raster.getNumBands() == numComponents && raster.getTransferType() == transferType;
        public override bool isCompatibleSampleModel(SampleModel sm) => sm is ComponentSampleModel && sm.getNumBands() == numComponents && sm.getTransferType() == transferType;
    }
}
