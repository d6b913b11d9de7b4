// Stand-in for java.awt.image.SampleModel and its component, banded, interleaved and packed forms: real sample addressing.
namespace java.awt.image
{
    public abstract partial class SampleModel : java.lang.Object
    {
        protected int width, height, numBands, dataType;
        public SampleModel(int dataType, int w, int h, int numBands)
        {
            if (w <= 0 || h <= 0) throw new java.lang.IllegalArgumentException("Width (" + w + ") and height (" + h + ") must be > 0");
            if ((long)w * h >= int.MaxValue) throw new java.lang.IllegalArgumentException("Dimensions (width=" + w + " height=" + h + ") are too large");
            if (numBands <= 0) throw new java.lang.IllegalArgumentException("Number of bands must be > 0");
            // The data type is stored unchecked here, unlike Java's SampleModel, which throws
            // IllegalArgumentException for a type outside the DataBuffer types. In this stub an
            // unknown type is rejected only later, for example by NewArray or NewBuffer.
            this.dataType = dataType; width = w; height = h; this.numBands = numBands;
        }
        public int getWidth() => width;
        public int getHeight() => height;
        public int getNumBands() => numBands;
        public int getDataType() => dataType;
        public virtual int getTransferType() => dataType;
        public virtual int getNumDataElements() => numBands;
        public abstract int getSample(int x, int y, int b, DataBuffer data);
        public abstract void setSample(int x, int y, int b, int s, DataBuffer data);
        public virtual float getSampleFloat(int x, int y, int b, DataBuffer data) => getSample(x, y, b, data);
        public virtual double getSampleDouble(int x, int y, int b, DataBuffer data) => getSample(x, y, b, data);
        public virtual void setSample(int x, int y, int b, float s, DataBuffer data) => setSample(x, y, b, (int)s, data);
        public virtual void setSample(int x, int y, int b, double s, DataBuffer data) => setSample(x, y, b, (int)s, data);
        public abstract int[] getSampleSize();
        public abstract int getSampleSize(int band);
        public abstract SampleModel createCompatibleSampleModel(int w, int h);
        public abstract SampleModel createSubsetSampleModel(int[] bands);
        public abstract DataBuffer createDataBuffer();
        public virtual int[] getPixel(int x, int y, int[] iArray, DataBuffer data)
        {
            var p = iArray ?? new int[numBands];
            for (int i = 0; i < numBands; i++) p[i] = getSample(x, y, i, data);
            return p;
        }
        public virtual float[] getPixel(int x, int y, float[] fArray, DataBuffer data)
        {
            var p = fArray ?? new float[numBands];
            for (int i = 0; i < numBands; i++) p[i] = getSampleFloat(x, y, i, data);
            return p;
        }
        public virtual double[] getPixel(int x, int y, double[] dArray, DataBuffer data)
        {
            var p = dArray ?? new double[numBands];
            for (int i = 0; i < numBands; i++) p[i] = getSampleDouble(x, y, i, data);
            return p;
        }
        public virtual void setPixel(int x, int y, int[] iArray, DataBuffer data) { for (int i = 0; i < numBands; i++) setSample(x, y, i, iArray[i], data); }
        public virtual void setPixel(int x, int y, float[] fArray, DataBuffer data) { for (int i = 0; i < numBands; i++) setSample(x, y, i, fArray[i], data); }
        public virtual void setPixel(int x, int y, double[] dArray, DataBuffer data) { for (int i = 0; i < numBands; i++) setSample(x, y, i, dArray[i], data); }
        public virtual int[] getPixels(int x, int y, int w, int h, int[] iArray, DataBuffer data)
        {
            var p = iArray ?? new int[numBands * w * h]; int k = 0;
            for (int j = y; j < y + h; j++) for (int i = x; i < x + w; i++) for (int b = 0; b < numBands; b++) p[k++] = getSample(i, j, b, data);
            return p;
        }
        public virtual void setPixels(int x, int y, int w, int h, int[] iArray, DataBuffer data)
        {
            int k = 0;
            for (int j = y; j < y + h; j++) for (int i = x; i < x + w; i++) for (int b = 0; b < numBands; b++) setSample(i, j, b, iArray[k++], data);
        }
        public virtual int[] getSamples(int x, int y, int w, int h, int b, int[] iArray, DataBuffer data)
        {
            var p = iArray ?? new int[w * h]; int k = 0;
            for (int j = y; j < y + h; j++) for (int i = x; i < x + w; i++) p[k++] = getSample(i, j, b, data);
            return p;
        }
        public virtual void setSamples(int x, int y, int w, int h, int b, int[] iArray, DataBuffer data)
        {
            int k = 0;
            for (int j = y; j < y + h; j++) for (int i = x; i < x + w; i++) setSample(i, j, b, iArray[k++], data);
        }

        // Data elements: an array of the transfer type holding getNumDataElements() values for one pixel.
        internal static object NewArray(int transferType, int n) => transferType switch
        {
            DataBuffer.TYPE_BYTE => new byte[n], DataBuffer.TYPE_USHORT or DataBuffer.TYPE_SHORT => new short[n], DataBuffer.TYPE_INT => new int[n],
            DataBuffer.TYPE_FLOAT => new float[n], DataBuffer.TYPE_DOUBLE => new double[n], _ => throw new java.lang.UnsupportedOperationException("Unsupported data type " + transferType)
        };
        internal static int GetArr(object a, int i) => a switch
        {
            byte[] b => b[i] & 0xff, short[] s => s[i] & 0xffff, int[] n => n[i], float[] f => (int)f[i], double[] d => (int)d[i],
            sbyte[] sb => sb[i] & 0xff, _ => throw new java.lang.ClassCastException("Unsupported data array")
        };
        internal static void SetArr(object a, int i, int v)
        {
            switch (a)
            {
                case byte[] b: b[i] = (byte)v; break;
                case short[] s: s[i] = (short)v; break;
                case int[] n: n[i] = v; break;
                case float[] f: f[i] = v; break;
                case double[] d: d[i] = v; break;
                default: throw new java.lang.ClassCastException("Unsupported data array");
            }
        }
        public virtual object getDataElements(int x, int y, object obj, DataBuffer data)
        {
            int n = getNumDataElements();
            obj ??= NewArray(getTransferType(), n);
            for (int i = 0; i < n; i++) SetArr(obj, i, getSample(x, y, i, data));
            return obj;
        }
        public virtual void setDataElements(int x, int y, object obj, DataBuffer data)
        {
            int n = getNumDataElements();
            for (int i = 0; i < n; i++) setSample(x, y, i, GetArr(obj, i), data);
        }
        public virtual object getDataElements(int x, int y, int w, int h, object obj, DataBuffer data)
        {
            int n = getNumDataElements(); obj ??= NewArray(getTransferType(), n * w * h);
            var one = NewArray(getTransferType(), n); int k = 0;
            for (int j = y; j < y + h; j++) for (int i = x; i < x + w; i++) { getDataElements(i, j, one, data); for (int e = 0; e < n; e++) SetArr(obj, k++, GetArr(one, e)); }
            return obj;
        }
        public virtual void setDataElements(int x, int y, int w, int h, object obj, DataBuffer data)
        {
            int n = getNumDataElements(); var one = NewArray(getTransferType(), n); int k = 0;
            for (int j = y; j < y + h; j++) for (int i = x; i < x + w; i++) { for (int e = 0; e < n; e++) SetArr(one, e, GetArr(obj, k++)); setDataElements(i, j, one, data); }
        }
        internal static DataBuffer NewBuffer(int dataType, int size, int banks) => dataType switch
        {
            DataBuffer.TYPE_BYTE => new DataBufferByte(size, banks), DataBuffer.TYPE_USHORT => new DataBufferUShort(size, banks), DataBuffer.TYPE_SHORT => new DataBufferShort(size, banks),
            DataBuffer.TYPE_INT => new DataBufferInt(size, banks), DataBuffer.TYPE_FLOAT => new DataBufferFloat(size, banks), DataBuffer.TYPE_DOUBLE => new DataBufferDouble(size, banks),
            _ => throw new java.lang.IllegalArgumentException("Unsupported data type " + dataType)
        };
    }

    public partial class ComponentSampleModel : SampleModel
    {
        protected int[] bandOffsets, bankIndices;
        protected int numBanks, scanlineStride, pixelStride;
        public ComponentSampleModel(int dataType, int w, int h, int pixelStride, int scanlineStride, int[] bandOffsets) : this(dataType, w, h, pixelStride, scanlineStride, new int[bandOffsets.Length], bandOffsets) { }
        public ComponentSampleModel(int dataType, int w, int h, int pixelStride, int scanlineStride, int[] bankIndices, int[] bandOffsets) : base(dataType, w, h, bandOffsets.Length)
        {
            if (pixelStride < 0) throw new java.lang.IllegalArgumentException("Pixel stride must be >= 0");
            if (scanlineStride < 0) throw new java.lang.IllegalArgumentException("Scanline stride must be >= 0");
            if (bankIndices.Length != bandOffsets.Length) throw new java.lang.IllegalArgumentException("Offsets array must match bank indices array");
            this.pixelStride = pixelStride; this.scanlineStride = scanlineStride;
            this.bandOffsets = (int[])bandOffsets.Clone(); this.bankIndices = (int[])bankIndices.Clone();
            // A negative bank index is accepted here and does not raise numBanks, unlike Java's
            // ComponentSampleModel, which throws IllegalArgumentException for any bank index below
            // zero.
            int maxBank = 0; foreach (int b in bankIndices) maxBank = global::System.Math.Max(maxBank, b);
            numBanks = maxBank + 1;
        }
        protected int Index(int x, int y, int b) => y * scanlineStride + x * pixelStride + bandOffsets[b];
        public override int getSample(int x, int y, int b, DataBuffer data)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) throw new java.lang.ArrayIndexOutOfBoundsException("Coordinate out of bounds!");
            return data.getElem(bankIndices[b], Index(x, y, b));
        }
        public override void setSample(int x, int y, int b, int s, DataBuffer data)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) throw new java.lang.ArrayIndexOutOfBoundsException("Coordinate out of bounds!");
            data.setElem(bankIndices[b], Index(x, y, b), s);
        }
        /// <summary>
        /// The four float and double accessors here skip the coordinate check that getSample and
        /// setSample make. Java's ComponentSampleModel also throws ArrayIndexOutOfBoundsException
        /// for an out-of-range x or y in these overloads.
        /// </summary>
        public override float getSampleFloat(int x, int y, int b, DataBuffer data) => data.getElemFloat(bankIndices[b], Index(x, y, b));
        public override double getSampleDouble(int x, int y, int b, DataBuffer data) => data.getElemDouble(bankIndices[b], Index(x, y, b));
        public override void setSample(int x, int y, int b, float s, DataBuffer data) => data.setElemFloat(bankIndices[b], Index(x, y, b), s);
        public override void setSample(int x, int y, int b, double s, DataBuffer data) => data.setElemDouble(bankIndices[b], Index(x, y, b), s);
        public override int[] getSampleSize() { var s = new int[numBands]; for (int i = 0; i < numBands; i++) s[i] = getSampleSize(i); return s; }
        public override int getSampleSize(int band) => DataBuffer.getDataTypeSize(dataType);
        public int[] getBandOffsets() => (int[])bandOffsets.Clone();
        public int[] getBankIndices() => (int[])bankIndices.Clone();
        public int getScanlineStride() => scanlineStride;
        public int getPixelStride() => pixelStride;
        public int getOffset(int x, int y) => y * scanlineStride + x * pixelStride + bandOffsets[0];
        public int getOffset(int x, int y, int b) => Index(x, y, b);
        public override int getNumDataElements() => numBands;
        public override SampleModel createCompatibleSampleModel(int w, int h)
        {
            var order = new int[numBands];
            int minOff = int.MaxValue; foreach (int o in bandOffsets) minOff = global::System.Math.Min(minOff, o);
            var offs = new int[numBands]; for (int i = 0; i < numBands; i++) offs[i] = bandOffsets[i] - minOff;
            return new ComponentSampleModel(dataType, w, h, pixelStride, pixelStride * w, bankIndices, offs);
        }
        public override SampleModel createSubsetSampleModel(int[] bands)
        {
            var nb = new int[bands.Length]; var no = new int[bands.Length];
            for (int i = 0; i < bands.Length; i++) { nb[i] = bankIndices[bands[i]]; no[i] = bandOffsets[bands[i]]; }
            return new ComponentSampleModel(dataType, width, height, pixelStride, scanlineStride, nb, no);
        }
        public override DataBuffer createDataBuffer()
        {
            int maxOff = 0; foreach (int o in bandOffsets) maxOff = global::System.Math.Max(maxOff, o);
            int size = (height - 1) * scanlineStride + (width - 1) * pixelStride + maxOff + 1;
            return NewBuffer(dataType, size, numBanks);
        }
        public override bool equals(object o) => o is ComponentSampleModel c && c.GetType() == GetType() && c.width == width && c.height == height && c.numBands == numBands && c.dataType == dataType
            && c.pixelStride == pixelStride && c.scanlineStride == scanlineStride && global::System.Linq.Enumerable.SequenceEqual(c.bandOffsets, bandOffsets) && global::System.Linq.Enumerable.SequenceEqual(c.bankIndices, bankIndices);
        public override int hashCode() => width ^ (height << 8) ^ (numBands << 16) ^ (dataType << 24) ^ pixelStride ^ scanlineStride;
    }

    public partial class PixelInterleavedSampleModel : ComponentSampleModel
    {
        /// <summary>
        /// The constructor adds no checks of its own. Java's PixelInterleavedSampleModel throws
        /// IllegalArgumentException when the spread of band offsets exceeds the pixel or scanline
        /// stride, or when pixelStride times width exceeds the scanline stride.
        /// </summary>
        public PixelInterleavedSampleModel(int dataType, int w, int h, int pixelStride, int scanlineStride, int[] bandOffsets) : base(dataType, w, h, pixelStride, scanlineStride, bandOffsets) { }
        public override SampleModel createCompatibleSampleModel(int w, int h)
        {
            int minOff = int.MaxValue; foreach (int o in bandOffsets) minOff = global::System.Math.Min(minOff, o);
            var offs = new int[numBands]; for (int i = 0; i < numBands; i++) offs[i] = bandOffsets[i] - minOff;
            return new PixelInterleavedSampleModel(dataType, w, h, pixelStride, pixelStride * w, offs);
        }
        public override SampleModel createSubsetSampleModel(int[] bands)
        {
            var no = new int[bands.Length]; for (int i = 0; i < bands.Length; i++) no[i] = bandOffsets[bands[i]];
            return new PixelInterleavedSampleModel(dataType, width, height, pixelStride, scanlineStride, no);
        }
    }

    public sealed partial class BandedSampleModel : ComponentSampleModel
    {
        private static int[] Seq(int n) { var a = new int[n]; for (int i = 0; i < n; i++) a[i] = i; return a; }
        public BandedSampleModel(int dataType, int w, int h, int numBands) : base(dataType, w, h, 1, w, Seq(numBands), new int[numBands]) { }
        public BandedSampleModel(int dataType, int w, int h, int scanlineStride, int[] bankIndices, int[] bandOffsets) : base(dataType, w, h, 1, scanlineStride, bankIndices, bandOffsets) { }
        /// <summary>
        /// The compatible model here gets one bank per band with zero offsets, whatever the current
        /// bank indices are. Java's BandedSampleModel keeps the bank indices of the source model.
        /// </summary>
        public override SampleModel createCompatibleSampleModel(int w, int h) => new BandedSampleModel(dataType, w, h, numBands);
        public override SampleModel createSubsetSampleModel(int[] bands)
        {
            var nb = new int[bands.Length]; var no = new int[bands.Length];
            for (int i = 0; i < bands.Length; i++) { nb[i] = bankIndices[bands[i]]; no[i] = bandOffsets[bands[i]]; }
            return new BandedSampleModel(dataType, width, height, scanlineStride, nb, no);
        }
        public override DataBuffer createDataBuffer()
        {
            int maxOff = 0; foreach (int o in bandOffsets) maxOff = global::System.Math.Max(maxOff, o);
            // The size here is scanlineStride*(height-1)+width+largest band offset per bank, while
            // Java's BandedSampleModel allocates scanlineStride*height elements per bank. For
            // example, width 4, height 3, scanline stride 6 and offsets of 0 give 16 elements here
            // and 18 in Java.
            return NewBuffer(dataType, scanlineStride * (height - 1) + width + maxOff, numBanks);
        }
    }

    public partial class SinglePixelPackedSampleModel : SampleModel
    {
        private readonly int[] bitMasks, bitOffsets, bitSizes;
        private readonly int scanlineStride;
        public SinglePixelPackedSampleModel(int dataType, int w, int h, int[] bitMasks) : this(dataType, w, h, w, bitMasks) { }
        public SinglePixelPackedSampleModel(int dataType, int w, int h, int scanlineStride, int[] bitMasks) : base(dataType, w, h, bitMasks.Length)
        {
            if (dataType != DataBuffer.TYPE_BYTE && dataType != DataBuffer.TYPE_USHORT && dataType != DataBuffer.TYPE_INT) throw new java.lang.IllegalArgumentException("Unsupported data type " + dataType);
            this.scanlineStride = scanlineStride; this.bitMasks = (int[])bitMasks.Clone();
            bitOffsets = new int[numBands]; bitSizes = new int[numBands];
            for (int i = 0; i < numBands; i++)
            {
                int m = bitMasks[i], off = 0, size = 0;
                // A mask whose set bits are not contiguous is accepted here, taking offset and
                // size from its lowest run of ones, unlike Java's SinglePixelPackedSampleModel,
                // which throws IllegalArgumentException. For example, mask 0b1011 gives offset 0
                // and size 2 here.
                if (m != 0) { while ((m & 1) == 0) { m = (int)((uint)m >> 1); off++; } while ((m & 1) == 1) { m = (int)((uint)m >> 1); size++; } }
                bitOffsets[i] = off; bitSizes[i] = size;
            }
        }
        public override int getNumDataElements() => 1;
        public override int getSample(int x, int y, int b, DataBuffer data)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) throw new java.lang.ArrayIndexOutOfBoundsException("Coordinate out of bounds!");
            return (int)((uint)(data.getElem(y * scanlineStride + x) & bitMasks[b]) >> bitOffsets[b]);
        }
        public override void setSample(int x, int y, int b, int s, DataBuffer data)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) throw new java.lang.ArrayIndexOutOfBoundsException("Coordinate out of bounds!");
            int off = y * scanlineStride + x;
            int v = data.getElem(off);
            v &= ~bitMasks[b]; v |= (s << bitOffsets[b]) & bitMasks[b];
            data.setElem(off, v);
        }
        public override object getDataElements(int x, int y, object obj, DataBuffer data)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) throw new java.lang.ArrayIndexOutOfBoundsException("Coordinate out of bounds!");
            obj ??= NewArray(getTransferType(), 1);
            SetArr(obj, 0, data.getElem(y * scanlineStride + x));
            return obj;
        }
        public override void setDataElements(int x, int y, object obj, DataBuffer data)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) throw new java.lang.ArrayIndexOutOfBoundsException("Coordinate out of bounds!");
            data.setElem(y * scanlineStride + x, GetArr(obj, 0));
        }
        public override int[] getSampleSize() => (int[])bitSizes.Clone();
        public override int getSampleSize(int band) => bitSizes[band];
        public int[] getBitMasks() => (int[])bitMasks.Clone();
        public int[] getBitOffsets() => (int[])bitOffsets.Clone();
        public int getScanlineStride() => scanlineStride;
        public int getOffset(int x, int y) => y * scanlineStride + x;
        public override SampleModel createCompatibleSampleModel(int w, int h) => new SinglePixelPackedSampleModel(dataType, w, h, bitMasks);
        public override SampleModel createSubsetSampleModel(int[] bands)
        {
            var m = new int[bands.Length]; for (int i = 0; i < bands.Length; i++) m[i] = bitMasks[bands[i]];
            return new SinglePixelPackedSampleModel(dataType, width, height, scanlineStride, m);
        }
        public override DataBuffer createDataBuffer() => NewBuffer(dataType, scanlineStride * (height - 1) + width, 1);
        public override bool equals(object o) => o is SinglePixelPackedSampleModel s && s.width == width && s.height == height && s.dataType == dataType && s.scanlineStride == scanlineStride && global::System.Linq.Enumerable.SequenceEqual(s.bitMasks, bitMasks);
        public override int hashCode() => width ^ (height << 8) ^ (numBands << 16) ^ (dataType << 24) ^ scanlineStride;
    }

    public partial class MultiPixelPackedSampleModel : SampleModel
    {
        private readonly int pixelBitStride, bitMask, pixelsPerDataElement, dataElementSize, dataBitOffset, scanlineStride;
        public MultiPixelPackedSampleModel(int dataType, int w, int h, int numberOfBits)
            : this(dataType, w, h, numberOfBits, (w * numberOfBits + DataBuffer.getDataTypeSize(dataType) - 1) / DataBuffer.getDataTypeSize(dataType), 0) { }
        public MultiPixelPackedSampleModel(int dataType, int w, int h, int numberOfBits, int scanlineStride, int dataBitOffset) : base(dataType, w, h, 1)
        {
            if (dataType != DataBuffer.TYPE_BYTE && dataType != DataBuffer.TYPE_USHORT && dataType != DataBuffer.TYPE_INT) throw new java.lang.IllegalArgumentException("Unsupported data type " + dataType);
            dataElementSize = DataBuffer.getDataTypeSize(dataType);
            pixelsPerDataElement = dataElementSize / numberOfBits;
            if (pixelsPerDataElement * numberOfBits != dataElementSize) throw new RasterFormatException("MultiPixelPackedSampleModel does not allow pixels to span data element boundaries");
            pixelBitStride = numberOfBits; this.scanlineStride = scanlineStride; this.dataBitOffset = dataBitOffset;
            bitMask = (1 << numberOfBits) - 1;
        }
        /// <summary>
        /// getTransferType is not overridden, so it returns the data type and the inherited
        /// getDataElements fills an array of that type. Java's MultiPixelPackedSampleModel returns
        /// the smallest of byte, ushort or int that holds pixelBitStride bits. For example, a
        /// TYPE_INT model with 1-bit pixels gives an int[] here and a byte[] in Java.
        /// </summary>
        public override int getNumDataElements() => 1;
        public override int getSample(int x, int y, int b, DataBuffer data)
        {
            if (x < 0 || y < 0 || x >= width || y >= height || b != 0) throw new java.lang.ArrayIndexOutOfBoundsException("Coordinate out of bounds!");
            int bitnum = dataBitOffset + x * pixelBitStride;
            int element = data.getElem(y * scanlineStride + bitnum / dataElementSize);
            int shift = dataElementSize - (bitnum & (dataElementSize - 1)) - pixelBitStride;
            return (element >> shift) & bitMask;
        }
        public override void setSample(int x, int y, int b, int s, DataBuffer data)
        {
            if (x < 0 || y < 0 || x >= width || y >= height || b != 0) throw new java.lang.ArrayIndexOutOfBoundsException("Coordinate out of bounds!");
            int bitnum = dataBitOffset + x * pixelBitStride;
            int index = y * scanlineStride + bitnum / dataElementSize;
            int shift = dataElementSize - (bitnum & (dataElementSize - 1)) - pixelBitStride;
            int element = data.getElem(index);
            element &= ~(bitMask << shift); element |= (s & bitMask) << shift;
            data.setElem(index, element);
        }
        public override int[] getSampleSize() => new[] { pixelBitStride };
        public override int getSampleSize(int band) => pixelBitStride;
        public int getPixelBitStride() => pixelBitStride;
        public int getScanlineStride() => scanlineStride;
        public int getDataBitOffset() => dataBitOffset;
        public int getOffset(int x, int y) => y * scanlineStride + (x * pixelBitStride + dataBitOffset) / dataElementSize;
        public int getBitOffset(int x) => (x * pixelBitStride + dataBitOffset) % dataElementSize;
        public override SampleModel createCompatibleSampleModel(int w, int h) => new MultiPixelPackedSampleModel(dataType, w, h, pixelBitStride);
        public override SampleModel createSubsetSampleModel(int[] bands)
        {
            if (bands != null && bands.Length != 1) throw new RasterFormatException("MultiPixelPackedSampleModel has only one band.");
            return createCompatibleSampleModel(width, height);
        }
        public override DataBuffer createDataBuffer() => NewBuffer(dataType, scanlineStride * height, 1);
    }

    public partial class RasterFormatException : java.lang.RuntimeException
    {
        public RasterFormatException(string s) : base(s) { }
    }
}
