using java.awt.image;
using java.net;
using javax.imageio;
using Xunit;

namespace tests.html
{
    // An image given as a data: URL (as <img src="data:image/png;base64,..."> carries it) is read by
    // ImageIO through the URL's own handler.
    public class DataImageTests
    {
        [Fact]
        public void DataPngDecodesToItsPixels()
        {
            var image = new BufferedImage(2, 1, BufferedImage.TYPE_INT_RGB);
            image.setRGB(0, 0, 0xff0000);
            image.setRGB(1, 0, 0x0000ff);
            var png = new java.io.ByteArrayOutputStream();
            ImageIO.write(image, "png", png);
            string spec = "data:image/png;base64," + System.Convert.ToBase64String(png.toByteArray());
            BufferedImage read = ImageIO.read(new URL(null, spec, new cytanor.protocol.data.Handler()));
            Assert.Equal(2, read.getWidth());
            Assert.Equal(unchecked((int)0xffff0000), read.getRGB(0, 0));
            Assert.Equal(unchecked((int)0xff0000ff), read.getRGB(1, 0));
        }
    }
}
