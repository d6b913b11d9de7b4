// Stand-in for the java.awt.image interfaces: ImageObserver, ImageProducer, ImageConsumer, RenderedImage, WritableRenderedImage, BufferedImageOp, RasterOp, TileObserver.
namespace java.awt.image
{
    public partial interface ImageObserver
    {
        bool imageUpdate(Image img, int infoflags, int x, int y, int width, int height);
        public static partial class __Fields
        {
            public const int WIDTH = 1, HEIGHT = 2, PROPERTIES = 4, SOMEBITS = 8, FRAMEBITS = 16, ALLBITS = 32, ERROR = 64, ABORT = 128;
        }
    }

    public partial interface ImageProducer
    {
        void addConsumer(ImageConsumer ic);
        bool isConsumer(ImageConsumer ic);
        void removeConsumer(ImageConsumer ic);
        void startProduction(ImageConsumer ic);
        void requestTopDownLeftRightResend(ImageConsumer ic);
    }

    public partial interface ImageConsumer
    {
        void setDimensions(int width, int height);
        void setProperties(java.util.Hashtable props);
        void setColorModel(ColorModel model);
        void setHints(int hintflags);
        void setPixels(int x, int y, int w, int h, ColorModel model, byte[] pixels, int off, int scansize);
        void setPixels(int x, int y, int w, int h, ColorModel model, int[] pixels, int off, int scansize);
        void imageComplete(int status);
        public static partial class __Fields
        {
            public const int RANDOMPIXELORDER = 1, TOPDOWNLEFTRIGHT = 2, COMPLETESCANLINES = 4, SINGLEPASS = 8, SINGLEFRAME = 16,
                IMAGEERROR = 1, SINGLEFRAMEDONE = 2, STATICIMAGEDONE = 3, IMAGEABORTED = 4;
        }
    }

    public partial interface RenderedImage
    {
        ColorModel getColorModel();
        SampleModel getSampleModel();
        int getWidth();
        int getHeight();
        int getMinX();
        int getMinY();
        int getNumXTiles();
        int getNumYTiles();
        int getMinTileX();
        int getMinTileY();
        int getTileWidth();
        int getTileHeight();
        int getTileGridXOffset();
        int getTileGridYOffset();
        Raster getTile(int tileX, int tileY);
        Raster getData();
        Raster getData(Rectangle rect);
        WritableRaster copyData(WritableRaster raster);
        string[] getPropertyNames();
        object getProperty(string name);
        java.util.Vector getSources();
    }

    public partial interface WritableRenderedImage : RenderedImage
    {
        WritableRaster getWritableTile(int tileX, int tileY);
        void releaseWritableTile(int tileX, int tileY);
        bool isTileWritable(int tileX, int tileY);
        void setData(Raster r);
    }

    public partial interface TileObserver { void tileUpdate(WritableRenderedImage source, int tileX, int tileY, bool willBeWritable); }

    public partial interface BufferedImageOp
    {
        BufferedImage filter(BufferedImage src, BufferedImage dest);
        geom.Rectangle2D getBounds2D(BufferedImage src);
        BufferedImage createCompatibleDestImage(BufferedImage src, ColorModel destCM);
        geom.Point2D getPoint2D(geom.Point2D srcPt, geom.Point2D dstPt);
        RenderingHints getRenderingHints();
    }

    public partial interface RasterOp
    {
        WritableRaster filter(Raster src, WritableRaster dest);
        geom.Rectangle2D getBounds2D(Raster src);
        WritableRaster createCompatibleDestRaster(Raster src);
        geom.Point2D getPoint2D(geom.Point2D srcPt, geom.Point2D dstPt);
        RenderingHints getRenderingHints();
    }
}
