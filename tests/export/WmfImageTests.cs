using Xunit;

namespace tests.export
{
    // Images go into RTF documents as WMF bitmap records written by the WmfEncoder.
    public class WmfImageTests
    {
        // A 3-byte-per-pixel image is written as a 24-bit bitmap with its colours.
        [Fact]
        public void ThreeByteImageIsWrittenAs24BitBitmap()
        {
            var image = new java.awt.image.BufferedImage(3, 2, java.awt.image.BufferedImage.TYPE_3BYTE_BGR);
            image.setRGB(0, 0, unchecked((int)0xFFFF0000));
            var encoder = new cytanor.report.encode.WmfEncoder();
            Assert.True(encoder.WriteImage(image, 0, 0));
            var wmf = encoder.GetBytes();
            // The bitmap header follows the 18-byte file header and the origin, stretch-mode and
            // bitmap record fields (10 + 10 + 28 bytes); its bit count sits 14 bytes in.
            Assert.Equal(24, wmf[66 + 14]);
            // Rows are written bottom-up, 12 bytes each (9 padded to 4), after the 40-byte header:
            // the top-left pixel is the first of the second row, in blue, green, red order.
            Assert.Equal(new byte[] { 0, 0, 0xFF }, wmf[(106 + 12)..(106 + 15)]);
        }
    }
}
