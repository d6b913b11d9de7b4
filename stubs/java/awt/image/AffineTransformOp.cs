// Stand-in for java.awt.image.AffineTransformOp: transforms image pixels (nearest neighbour sampling for every interpolation type).
namespace java.awt.image
{
    public partial class AffineTransformOp : java.lang.Object, BufferedImageOp, RasterOp
    {
        public const int TYPE_NEAREST_NEIGHBOR = 1, TYPE_BILINEAR = 2, TYPE_BICUBIC = 3;
        private readonly geom.AffineTransform xform;
        private readonly int interpolationType;
        private readonly RenderingHints hints;
        public AffineTransformOp(geom.AffineTransform xform, RenderingHints hints)
        {
            Validate(xform); this.xform = (geom.AffineTransform)xform.clone(); this.hints = hints;
            var v = hints?.get(RenderingHints.KEY_INTERPOLATION);
            interpolationType = v == RenderingHints.VALUE_INTERPOLATION_BILINEAR ? TYPE_BILINEAR : v == RenderingHints.VALUE_INTERPOLATION_BICUBIC ? TYPE_BICUBIC : TYPE_NEAREST_NEIGHBOR;
        }
        public AffineTransformOp(geom.AffineTransform xform, int interpolationType)
        {
            Validate(xform);
            if (interpolationType < TYPE_NEAREST_NEIGHBOR || interpolationType > TYPE_BICUBIC) throw new java.lang.IllegalArgumentException("Unknown interpolation type: " + interpolationType);
            this.xform = (geom.AffineTransform)xform.clone(); this.interpolationType = interpolationType;
        }
        private static void Validate(geom.AffineTransform xform)
        {
            if (global::System.Math.Abs(xform.getDeterminant()) <= double.Epsilon) throw new ImagingOpException("Unable to invert transform " + xform);
        }
        public int getInterpolationType() => interpolationType;
        public geom.AffineTransform getTransform() => (geom.AffineTransform)xform.clone();
        /// <summary>
        /// After the int constructor the hints field is never set, so this returns null. Java
        /// instead returns hints whose interpolation key matches the chosen type.
        /// </summary>
        public RenderingHints getRenderingHints() => hints;
        public geom.Rectangle2D getBounds2D(BufferedImage src) => xform.createTransformedShape(new Rectangle(0, 0, src.getWidth(), src.getHeight())).getBounds2D();
        public geom.Rectangle2D getBounds2D(Raster src) => xform.createTransformedShape(new Rectangle(0, 0, src.getWidth(), src.getHeight())).getBounds2D();
        public geom.Point2D getPoint2D(geom.Point2D srcPt, geom.Point2D dstPt) => xform.transform(srcPt, dstPt);
        public BufferedImage createCompatibleDestImage(BufferedImage src, ColorModel destCM)
        {
            var r = getBounds2D(src).getBounds();
            int w = r.x + r.width, h = r.y + r.height;
            if (w <= 0) throw new RasterFormatException("Transformed width (" + w + ") is less than or equal to 0.");
            if (h <= 0) throw new RasterFormatException("Transformed height (" + h + ") is less than or equal to 0.");
            if (destCM == null) return new BufferedImage(w, h, src.getColorModel().hasAlpha() || interpolationType != TYPE_NEAREST_NEIGHBOR ? BufferedImage.TYPE_INT_ARGB : (src.getType() == BufferedImage.TYPE_CUSTOM ? BufferedImage.TYPE_INT_RGB : src.getType()));
            return new BufferedImage(destCM, destCM.createCompatibleWritableRaster(w, h), destCM.isAlphaPremultiplied(), null);
        }
        public WritableRaster createCompatibleDestRaster(Raster src)
        {
            var r = getBounds2D(src).getBounds();
            return src.createCompatibleWritableRaster(r.x + r.width, r.y + r.height);
        }
        public BufferedImage filter(BufferedImage src, BufferedImage dst)
        {
            if (src == null) throw new java.lang.NullPointerException("src image is null");
            if (src == dst) throw new java.lang.IllegalArgumentException("src image cannot be the same as the dst image");
            dst ??= createCompatibleDestImage(src, null);
            var g = dst.createGraphics();
            g.setComposite(AlphaComposite.Src);
            g.drawImage(src, xform, null);
            return dst;
        }
        public WritableRaster filter(Raster src, WritableRaster dst)
        {
            if (src == null) throw new java.lang.NullPointerException("src image is null");
            dst ??= createCompatibleDestRaster(src);
            // Each destination pixel centre is mapped back through the inverse transform, and the
            // source pixel that contains it is copied. Bilinear and bicubic types therefore sample
            // like nearest neighbour in this stub, unlike Java's AffineTransformOp, which
            // interpolates between neighbouring source pixels for those types.
            geom.AffineTransform inv = xform.createInverse();
            var pt = new double[2]; int[] px = null;
            for (int y = 0; y < dst.getHeight(); y++)
                for (int x = 0; x < dst.getWidth(); x++)
                {
                    pt[0] = x + dst.getMinX() + 0.5; pt[1] = y + dst.getMinY() + 0.5; inv.transform(pt, 0, pt, 0, 1);
                    int u = (int)global::System.Math.Floor(pt[0]), v = (int)global::System.Math.Floor(pt[1]);
                    if (u < src.getMinX() || v < src.getMinY() || u >= src.getMinX() + src.getWidth() || v >= src.getMinY() + src.getHeight()) continue;
                    px = src.getPixel(u, v, px); dst.setPixel(x + dst.getMinX(), y + dst.getMinY(), px);
                }
            return dst;
        }
    }

    public partial class ImagingOpException : java.lang.RuntimeException
    {
        public ImagingOpException(string s) : base(s) { }
    }
}
