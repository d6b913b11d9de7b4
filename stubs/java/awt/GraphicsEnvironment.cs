// Stand-in for java.awt.GraphicsEnvironment, GraphicsDevice and GraphicsConfiguration: a headless environment whose fonts are the system's.
namespace java.awt
{
    public abstract partial class GraphicsEnvironment : java.lang.Object
    {
        private static GraphicsEnvironment localEnv;
        protected GraphicsEnvironment() { }
        public static GraphicsEnvironment getLocalGraphicsEnvironment() => localEnv ??= new Headless();
        // As the JDK: the java.awt.headless property decides; without it there is no display here, so headless.
        public static bool isHeadless() { string p = java.lang.System.getProperty("java.awt.headless"); return p == null || java.lang.Boolean.parseBoolean(p); }
        /// <summary>
        /// Fixed true here, whatever the java.awt.headless property says; the JDK's default follows
        /// that property.
        /// </summary>
        public virtual bool isHeadlessInstance() => true;
        public static void checkHeadless() { if (isHeadless()) throw new HeadlessException(); }
        public abstract GraphicsDevice[] getScreenDevices();
        public abstract GraphicsDevice getDefaultScreenDevice();
        public abstract Graphics2D createGraphics(image.BufferedImage img);
        public abstract Font[] getAllFonts();
        public abstract string[] getAvailableFontFamilyNames();
        public abstract string[] getAvailableFontFamilyNames(java.util.Locale l);
        /// <summary>
        /// Registers nothing: any non-null font gives true and null gives false, where the JDK
        /// throws NullPointerException for null and hands the font to its font manager otherwise.
        /// </summary>
        public virtual bool registerFont(Font font) => font != null;
        public virtual void preferLocaleFonts() { }
        public virtual void preferProportionalFonts() { }
        public virtual Point getCenterPoint() => throw new HeadlessException();
        public virtual Rectangle getMaximumWindowBounds() => throw new HeadlessException();

        private sealed class Headless : GraphicsEnvironment
        {
            private static readonly string[] logical = { Font.DIALOG, Font.DIALOG_INPUT, Font.MONOSPACED, Font.SANS_SERIF, Font.SERIF };
            public override GraphicsDevice[] getScreenDevices() => throw new HeadlessException();
            public override GraphicsDevice getDefaultScreenDevice() => throw new HeadlessException();
            public override Graphics2D createGraphics(image.BufferedImage img) => img.createGraphics();
            public override string[] getAvailableFontFamilyNames() => getAvailableFontFamilyNames(null);
            /// <summary>
            /// The locale is ignored, so names are never localized as the JDK's are.
            /// </summary>
            public override string[] getAvailableFontFamilyNames(java.util.Locale l)
            {
                var set = new global::System.Collections.Generic.SortedSet<string>(global::System.StringComparer.OrdinalIgnoreCase);
                foreach (var f in FontSupport.Families() ?? new string[0]) set.Add(f);
                foreach (var f in logical) set.Add(f);
                var a = new string[set.Count]; set.CopyTo(a); return a;
            }
            public override Font[] getAllFonts()
            {
                var names = getAvailableFontFamilyNames();
                var fonts = new Font[names.Length];
                // One size-1 Font per family name; the JDK's getAllFonts gives one per font face.
                for (int i = 0; i < names.Length; i++) fonts[i] = new Font(names[i], Font.PLAIN, 1);
                return fonts;
            }
        }
    }

    public abstract partial class GraphicsDevice : java.lang.Object
    {
        public const int TYPE_RASTER_SCREEN = 0, TYPE_PRINTER = 1, TYPE_IMAGE_BUFFER = 2;
        protected GraphicsDevice() { }
        public abstract int getType();
        public abstract string getIDstring();
        public abstract GraphicsConfiguration[] getConfigurations();
        public abstract GraphicsConfiguration getDefaultConfiguration();
    }

    public abstract partial class GraphicsConfiguration : java.lang.Object
    {
        protected GraphicsConfiguration() { }
        public abstract GraphicsDevice getDevice();
        /// <summary>
        /// Always an RGB image, where the JDK builds the image from this configuration's
        /// getColorModel().
        /// </summary>
        public virtual image.BufferedImage createCompatibleImage(int width, int height) => new image.BufferedImage(width, height, image.BufferedImage.TYPE_INT_RGB);
        public virtual image.BufferedImage createCompatibleImage(int width, int height, int transparency)
            => new image.BufferedImage(width, height, transparency == Transparency.__Fields.OPAQUE ? image.BufferedImage.TYPE_INT_RGB : image.BufferedImage.TYPE_INT_ARGB);
        public virtual image.VolatileImage createCompatibleVolatileImage(int width, int height) => new image.VolatileImage.Impl(createCompatibleImage(width, height));
        public virtual image.VolatileImage createCompatibleVolatileImage(int width, int height, int transparency) => new image.VolatileImage.Impl(createCompatibleImage(width, height, transparency));
        public abstract image.ColorModel getColorModel();
        public abstract image.ColorModel getColorModel(int transparency);
        public abstract geom.AffineTransform getDefaultTransform();
        public abstract geom.AffineTransform getNormalizingTransform();
        public abstract Rectangle getBounds();

        internal sealed class Image : GraphicsConfiguration
        {
            private readonly image.BufferedImage img;
            internal Image(image.BufferedImage img) { this.img = img; }
            public override GraphicsDevice getDevice() => new Device(this);
            public override image.ColorModel getColorModel() => img.getColorModel();
            public override image.ColorModel getColorModel(int transparency) => transparency == Transparency.__Fields.OPAQUE ? new image.DirectColorModel(24, 0xff0000, 0xff00, 0xff) : image.ColorModel.getRGBdefault();
            public override geom.AffineTransform getDefaultTransform() => new geom.AffineTransform();
            public override geom.AffineTransform getNormalizingTransform() => new geom.AffineTransform();
            public override Rectangle getBounds() => new Rectangle(0, 0, img.getWidth(), img.getHeight());
        }
        private sealed class Device : GraphicsDevice
        {
            private readonly GraphicsConfiguration gc;
            internal Device(GraphicsConfiguration gc) { this.gc = gc; }
            public override int getType() => TYPE_IMAGE_BUFFER;
            public override string getIDstring() => "BufferedImageDevice";
            public override GraphicsConfiguration[] getConfigurations() => new[] { gc };
            public override GraphicsConfiguration getDefaultConfiguration() => gc;
        }
    }
}
