/*
 * Provides AWT image helpers: waiting for an image to load, making blank transparent or triangle
 * images, and encoding an image as a PNG data URI. The static constructor creates the Panel that
 * MediaTracker needs as its owner component and the byte prefix written before the Base64 PNG
 * data. HostComponent exposes that same Panel.
 */
namespace cytanor.report.util
{
    using java.awt;
    using java.awt.geom;
    using java.awt.image;
    using java.io;
    using java.lang;
    using javax.imageio;

    public class ImageUtils : Object
    {
        internal static byte[] PngDataPrefix;

        [global::System.NonSerialized]
        internal static Component HostPanel;

        public static void InitializeStatics()
        {
        }

        /// <summary>
        /// Registers the image with a tracker owned by HostPanel, waits up to 10 seconds and
        /// returns the MediaTracker status bits. An exception during the wait is logged as a
        /// warning when warnings are on, and the status is still returned, so callers check the
        /// bits rather than catch an exception.
        /// </summary>
        public static int WaitForImage(Image i)
        {
            MediaTracker mediaTracker = new MediaTracker(HostPanel);
            try
            {
                mediaTracker.addImage(i, 0);
                mediaTracker.waitForAll(10000L);
                return mediaTracker.statusAll(false);
            }
            catch (Exception ex)
            {
                if (BaseUtils.isWarning())
                {
                    BaseUtils.warning(ex);
                }
            }
            return mediaTracker.statusAll(false);
        }

        /// <summary>
        /// Returns an i1 by i2 image in which every pixel is white with alpha 0. Type 2 is
        /// BufferedImage.TYPE_INT_ARGB, which keeps that alpha.
        /// </summary>
        public static Image CreateTransparentImage(int i1, int i2)
        {
            BufferedImage bufferedImage = new BufferedImage(i1, i2, 2);
            Graphics2D graphics2D = (Graphics2D)bufferedImage.getGraphics();
            graphics2D.setColor(new Color(1f, 1f, 1f, 0f));
            graphics2D.fillRect(0, 0, i1, i2);
            graphics2D.dispose();
            return bufferedImage;
        }

        /// <summary>
        /// Draws an anti-aliased filled triangle inset 2 pixels from each edge: b1 true points it
        /// down with the flat side at the top, and false points it up. When b2 is set, a fixed text
        /// marker is cut out of the triangle as transparent pixels.
        /// </summary>
        public static BufferedImage CreateTriangleImage(int i1, int i2, Color c, bool b1, bool b2)
        {
            int num = (!b1) ? 0 : 1;
            bool flag = b2;
            Color color = c;
            BufferedImage bufferedImage = new BufferedImage(i1, i2, 2);
            Graphics2D graphics2D = bufferedImage.createGraphics();
            GeneralPath generalPath = new GeneralPath();
            if (num != 0)
            {
                generalPath.moveTo(2f, 2f);
                generalPath.lineTo(i1 - 2, 2f);
                generalPath.lineTo((float)(i1 / 2f), i2 - 2);
            }
            else
            {
                generalPath.moveTo(2f, i2 - 2);
                generalPath.lineTo(i1 - 2, i2 - 2);
                generalPath.lineTo((float)(i1 / 2f), 2f);
            }
            generalPath.closePath();
            graphics2D.setRenderingHint(RenderingHints.KEY_ANTIALIASING, RenderingHints.VALUE_ANTIALIAS_ON);
            graphics2D.setColor(color);
            graphics2D.fill(generalPath);
            if (flag)
            {
                // Rule 1 is AlphaComposite.CLEAR, so the drawn glyphs erase pixels to full
                // transparency instead of painting color.
                graphics2D.setComposite(AlphaComposite.getInstance(1));
                string text = "α＃";
                Font font = new Font("Sans Serif", Font.BOLD, 12);
                Rectangle2D stringBounds = font.getStringBounds(text, graphics2D.getFontRenderContext());
                // Scale factor that fits the text into half the width and half the height.
                // Example: i1 = i2 = 20 with 12pt bounds of 30 by 15 gives min(20/60, 20/30) =
                // 1/3, a 4pt font.
                double n = Math.min(i1 /
                                    (2.0 * stringBounds.getWidth()),
                    i2 / (2.0 * stringBounds.getHeight()));
                Font font2 = font.deriveFont((float)(n * font.getSize2D()));
                Rectangle2D stringBounds2 = font2.getStringBounds(text, graphics2D.getFontRenderContext());
                graphics2D.setFont(font2);
                int n2 = (int)(i1 - stringBounds2.getWidth()) / 2;
                // getY is negative and equals the ascent above the baseline; height plus getY is
                // the descent. The baseline sits one pixel inside the triangle's wide edge: at 1 +
                // ascent for a downward triangle and at i2 - 1 - descent for an upward one.
                int n3 = (int)Math.round(Math.abs(stringBounds2.getY()));
                int n4 = (int)Math.ceil(stringBounds2.getHeight() + stringBounds2.getY());
                int n5 = ((num != 0) ? (1 + n3) : (i2 - 1 - n4));
                graphics2D.drawString(text, n2, n5);
            }
            graphics2D.dispose();
            return bufferedImage;
        }

        /// <summary>
        /// Returns the bytes of a PNG data URI. The prefix goes straight into the buffer, then
        /// ImageIO writes the PNG through a MIME Base64 encoder wrapping the same buffer, which
        /// breaks lines every 76 characters.
        /// </summary>
        public static byte[] ToPngBase64Bytes(BufferedImage bi)
        {
            ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
            byteArrayOutputStream.write(PngDataPrefix);
            OutputStream outputStream = java.util.Base64.getMimeEncoder().wrap(byteArrayOutputStream);
            ImageIO.write(bi, "png", outputStream);
            // Closing the encoder writes its final padded block; calling toByteArray before this
            // would miss the tail.
            outputStream.close();
            return byteArrayOutputStream.toByteArray();
        }

        static ImageUtils()
        {
            PngDataPrefix = BaseUtils.getBytes("data:image/png;base64,");
            HostPanel = new Panel();
        }

        internal ImageUtils()
        {
        }

        public static Component HostComponent
        {
            get
            {
                return HostPanel;
            }
        }
    }
}
