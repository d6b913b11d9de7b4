// Stand-in for java.awt.image.Raster and WritableRaster: a rectangle of pixels over a DataBuffer and SampleModel.
namespace java.awt.image
{
    public partial class Raster : java.lang.Object
    {
        protected SampleModel sampleModel;
        protected DataBuffer dataBuffer;
        protected int minX, minY, width, height, sampleModelTranslateX, sampleModelTranslateY, numBands, numDataElements;
        protected Raster parent;

        protected Raster(SampleModel sampleModel, Point origin) : this(sampleModel, sampleModel.createDataBuffer(), new Rectangle(origin.x, origin.y, sampleModel.getWidth(), sampleModel.getHeight()), origin, null) { }
        protected Raster(SampleModel sampleModel, DataBuffer dataBuffer, Point origin) : this(sampleModel, dataBuffer, new Rectangle(origin.x, origin.y, sampleModel.getWidth(), sampleModel.getHeight()), origin, null) { }
        protected Raster(SampleModel sampleModel, DataBuffer dataBuffer, Rectangle aRegion, Point sampleModelTranslate, Raster parent)
        {
            if (sampleModel == null || dataBuffer == null || aRegion == null || sampleModelTranslate == null) throw new java.lang.NullPointerException("null argument");
            this.sampleModel = sampleModel; this.dataBuffer = dataBuffer;
            minX = aRegion.x; minY = aRegion.y; width = aRegion.width; height = aRegion.height;
            if (width <= 0 || height <= 0) throw new RasterFormatException("negative or zero " + (width <= 0 ? "width" : "height"));
            sampleModelTranslateX = sampleModelTranslate.x; sampleModelTranslateY = sampleModelTranslate.y;
            numBands = sampleModel.getNumBands(); numDataElements = sampleModel.getNumDataElements(); this.parent = parent;
        }

        public static WritableRaster createWritableRaster(SampleModel sm, Point location) => new WritableRaster(sm, location ?? new Point(0, 0));
        public static WritableRaster createWritableRaster(SampleModel sm, DataBuffer db, Point location) => new WritableRaster(sm, db, location ?? new Point(0, 0));
        public static Raster createRaster(SampleModel sm, DataBuffer db, Point location) => new WritableRaster(sm, db, location ?? new Point(0, 0));
        public static WritableRaster createInterleavedRaster(int dataType, int w, int h, int bands, Point location)
        {
            var off = new int[bands]; for (int i = 0; i < bands; i++) off[i] = i;
            return createInterleavedRaster(dataType, w, h, w * bands, bands, off, location);
        }
        public static WritableRaster createInterleavedRaster(int dataType, int w, int h, int scanlineStride, int pixelStride, int[] bandOffsets, Point location)
        {
            var sm = new PixelInterleavedSampleModel(dataType, w, h, pixelStride, scanlineStride, bandOffsets);
            return new WritableRaster(sm, location ?? new Point(0, 0));
        }
        public static WritableRaster createInterleavedRaster(DataBuffer db, int w, int h, int scanlineStride, int pixelStride, int[] bandOffsets, Point location)
            => new WritableRaster(new PixelInterleavedSampleModel(db.getDataType(), w, h, pixelStride, scanlineStride, bandOffsets), db, location ?? new Point(0, 0));
        public static WritableRaster createBandedRaster(int dataType, int w, int h, int bands, Point location) => new WritableRaster(new BandedSampleModel(dataType, w, h, bands), location ?? new Point(0, 0));
        public static WritableRaster createPackedRaster(int dataType, int w, int h, int[] bandMasks, Point location) => new WritableRaster(new SinglePixelPackedSampleModel(dataType, w, h, bandMasks), location ?? new Point(0, 0));
        public static WritableRaster createPackedRaster(int dataType, int w, int h, int bands, int bitsPerBand, Point location)
        {
            if (bands == 1) return new WritableRaster(new MultiPixelPackedSampleModel(dataType, w, h, bitsPerBand), location ?? new Point(0, 0));
            // No check guards the sizes here; Java throws IllegalArgumentException when
            // bitsPerBand is not positive or bands times bitsPerBand exceeds the data type's size.
            var masks = new int[bands]; int mask = (1 << bitsPerBand) - 1, shift = (bands - 1) * bitsPerBand;
            for (int i = 0; i < bands; i++) { masks[i] = mask << shift; shift -= bitsPerBand; }
            return createPackedRaster(dataType, w, h, masks, location);
        }
        public static WritableRaster createPackedRaster(DataBuffer db, int w, int h, int scanlineStride, int[] bandMasks, Point location)
            => new WritableRaster(new SinglePixelPackedSampleModel(db.getDataType(), w, h, scanlineStride, bandMasks), db, location ?? new Point(0, 0));
        public static WritableRaster createPackedRaster(DataBuffer db, int w, int h, int bitsPerPixel, Point location)
            => new WritableRaster(new MultiPixelPackedSampleModel(db.getDataType(), w, h, bitsPerPixel), db, location ?? new Point(0, 0));

        public Raster getParent() => parent;
        public int getSampleModelTranslateX() => sampleModelTranslateX;
        public int getSampleModelTranslateY() => sampleModelTranslateY;
        public virtual WritableRaster createCompatibleWritableRaster() => new WritableRaster(sampleModel.createCompatibleSampleModel(width, height), new Point(0, 0));
        public virtual WritableRaster createCompatibleWritableRaster(int w, int h) => new WritableRaster(sampleModel.createCompatibleSampleModel(w, h), new Point(0, 0));
        public virtual WritableRaster createCompatibleWritableRaster(Rectangle rect) => createCompatibleWritableRaster(rect.x, rect.y, rect.width, rect.height);
        public virtual WritableRaster createCompatibleWritableRaster(int x, int y, int w, int h) { var r = createCompatibleWritableRaster(w, h); return r.createWritableChild(0, 0, w, h, x, y, null); }
        public virtual Raster createTranslatedChild(int childMinX, int childMinY) => createChild(minX, minY, width, height, childMinX, childMinY, null);
        public virtual Raster createChild(int parentX, int parentY, int w, int h, int childMinX, int childMinY, int[] bandList)
        {
            if (parentX < minX || parentY < minY || parentX + w > minX + width || parentY + h > minY + height) throw new RasterFormatException("(parentX + width) is outside raster");
            var sm = bandList == null ? sampleModel : sampleModel.createSubsetSampleModel(bandList);
            int dx = childMinX - parentX, dy = childMinY - parentY;
            return new WritableRaster(sm, dataBuffer, new Rectangle(childMinX, childMinY, w, h), new Point(sampleModelTranslateX + dx, sampleModelTranslateY + dy), this);
        }
        public Rectangle getBounds() => new Rectangle(minX, minY, width, height);
        public int getMinX() => minX;
        public int getMinY() => minY;
        public int getWidth() => width;
        public int getHeight() => height;
        public int getNumBands() => numBands;
        public int getNumDataElements() => numDataElements;
        public int getTransferType() => sampleModel.getTransferType();
        public DataBuffer getDataBuffer() => dataBuffer;
        public SampleModel getSampleModel() => sampleModel;
        protected void Check(int x, int y, int w = 1, int h = 1)
        {
            if (x < minX || y < minY || x + w > minX + width || y + h > minY + height) throw new java.lang.ArrayIndexOutOfBoundsException("Coordinate out of bounds!");
        }
        public virtual object getDataElements(int x, int y, object outData) { Check(x, y); return sampleModel.getDataElements(x - sampleModelTranslateX, y - sampleModelTranslateY, outData, dataBuffer); }
        public virtual object getDataElements(int x, int y, int w, int h, object outData) { Check(x, y, w, h); return sampleModel.getDataElements(x - sampleModelTranslateX, y - sampleModelTranslateY, w, h, outData, dataBuffer); }
        public virtual int[] getPixel(int x, int y, int[] iArray) { Check(x, y); return sampleModel.getPixel(x - sampleModelTranslateX, y - sampleModelTranslateY, iArray, dataBuffer); }
        public virtual float[] getPixel(int x, int y, float[] fArray) { Check(x, y); return sampleModel.getPixel(x - sampleModelTranslateX, y - sampleModelTranslateY, fArray, dataBuffer); }
        public virtual double[] getPixel(int x, int y, double[] dArray) { Check(x, y); return sampleModel.getPixel(x - sampleModelTranslateX, y - sampleModelTranslateY, dArray, dataBuffer); }
        public virtual int[] getPixels(int x, int y, int w, int h, int[] iArray) { Check(x, y, w, h); return sampleModel.getPixels(x - sampleModelTranslateX, y - sampleModelTranslateY, w, h, iArray, dataBuffer); }
        public virtual int getSample(int x, int y, int b) { Check(x, y); return sampleModel.getSample(x - sampleModelTranslateX, y - sampleModelTranslateY, b, dataBuffer); }
        public virtual float getSampleFloat(int x, int y, int b) { Check(x, y); return sampleModel.getSampleFloat(x - sampleModelTranslateX, y - sampleModelTranslateY, b, dataBuffer); }
        public virtual double getSampleDouble(int x, int y, int b) { Check(x, y); return sampleModel.getSampleDouble(x - sampleModelTranslateX, y - sampleModelTranslateY, b, dataBuffer); }
        public virtual int[] getSamples(int x, int y, int w, int h, int b, int[] iArray) { Check(x, y, w, h); return sampleModel.getSamples(x - sampleModelTranslateX, y - sampleModelTranslateY, w, h, b, iArray, dataBuffer); }
    }

    public partial class WritableRaster : Raster
    {
        protected internal WritableRaster(SampleModel sampleModel, Point origin) : base(sampleModel, origin) { }
        protected internal WritableRaster(SampleModel sampleModel, DataBuffer dataBuffer, Point origin) : base(sampleModel, dataBuffer, origin) { }
        protected internal WritableRaster(SampleModel sampleModel, DataBuffer dataBuffer, Rectangle aRegion, Point sampleModelTranslate, Raster parent) : base(sampleModel, dataBuffer, aRegion, sampleModelTranslate, parent) { }
        public virtual WritableRaster getWritableParent() => parent as WritableRaster;
        public virtual WritableRaster createWritableTranslatedChild(int childMinX, int childMinY) => createWritableChild(minX, minY, width, height, childMinX, childMinY, null);
        public virtual WritableRaster createWritableChild(int parentX, int parentY, int w, int h, int childMinX, int childMinY, int[] bandList) => (WritableRaster)createChild(parentX, parentY, w, h, childMinX, childMinY, bandList);
        public virtual void setDataElements(int x, int y, object inData) { Check(x, y); sampleModel.setDataElements(x - sampleModelTranslateX, y - sampleModelTranslateY, inData, dataBuffer); }
        public virtual void setDataElements(int x, int y, int w, int h, object inData) { Check(x, y, w, h); sampleModel.setDataElements(x - sampleModelTranslateX, y - sampleModelTranslateY, w, h, inData, dataBuffer); }
        public virtual void setDataElements(int dstX, int dstY, Raster inRaster)
        {
            int w = inRaster.getWidth(), h = inRaster.getHeight(), sx = inRaster.getMinX(), sy = inRaster.getMinY();
            object row = null;
            for (int j = 0; j < h; j++) { row = inRaster.getDataElements(sx, sy + j, w, 1, row); setDataElements(dstX, dstY + j, w, 1, row); }
        }
        public virtual void setRect(Raster srcRaster) => setRect(0, 0, srcRaster);
        /// <summary>
        /// Every copy goes through int arrays whatever the data type; Java's setRect copies float
        /// and double rasters through float and double arrays.
        /// </summary>
        public virtual void setRect(int dx, int dy, Raster src)
        {
            int dstOffX = dx + src.getMinX(), dstOffY = dy + src.getMinY();
            int x0 = global::System.Math.Max(dstOffX, minX), y0 = global::System.Math.Max(dstOffY, minY);
            int x1 = global::System.Math.Min(dstOffX + src.getWidth(), minX + width), y1 = global::System.Math.Min(dstOffY + src.getHeight(), minY + height);
            if (x1 <= x0 || y1 <= y0) return;
            int[] px = null;
            for (int y = y0; y < y1; y++) { px = src.getPixels(x0 - dx, y - dy, x1 - x0, 1, px); setPixels(x0, y, x1 - x0, 1, px); }
        }
        public virtual void setPixel(int x, int y, int[] iArray) { Check(x, y); sampleModel.setPixel(x - sampleModelTranslateX, y - sampleModelTranslateY, iArray, dataBuffer); }
        public virtual void setPixel(int x, int y, float[] fArray) { Check(x, y); sampleModel.setPixel(x - sampleModelTranslateX, y - sampleModelTranslateY, fArray, dataBuffer); }
        public virtual void setPixel(int x, int y, double[] dArray) { Check(x, y); sampleModel.setPixel(x - sampleModelTranslateX, y - sampleModelTranslateY, dArray, dataBuffer); }
        public virtual void setPixels(int x, int y, int w, int h, int[] iArray) { Check(x, y, w, h); sampleModel.setPixels(x - sampleModelTranslateX, y - sampleModelTranslateY, w, h, iArray, dataBuffer); }
        public virtual void setSample(int x, int y, int b, int s) { Check(x, y); sampleModel.setSample(x - sampleModelTranslateX, y - sampleModelTranslateY, b, s, dataBuffer); }
        public virtual void setSample(int x, int y, int b, float s) { Check(x, y); sampleModel.setSample(x - sampleModelTranslateX, y - sampleModelTranslateY, b, s, dataBuffer); }
        public virtual void setSample(int x, int y, int b, double s) { Check(x, y); sampleModel.setSample(x - sampleModelTranslateX, y - sampleModelTranslateY, b, s, dataBuffer); }
        public virtual void setSamples(int x, int y, int w, int h, int b, int[] iArray) { Check(x, y, w, h); sampleModel.setSamples(x - sampleModelTranslateX, y - sampleModelTranslateY, w, h, b, iArray, dataBuffer); }
    }
}
