using cytanor.lib.swing.ico;
using Xunit;

namespace tests.lib
{
    // Window icons: a bitmap icon entry decodes bottom-up with its palette and transparency mask.
    public class IconTests
    {
        [Fact]
        public void DecodesPaletteBitmapWithMask()
        {
            var b = new System.Collections.Generic.List<byte>();
            void S(int v) { b.Add((byte)v); b.Add((byte)(v >> 8)); }
            void I(int v) { S(v); S(v >> 16); }
            S(0); S(1); S(1);                                   // icon header, one image
            b.AddRange(new byte[] { 2, 2, 2, 0 }); S(1); S(1); I(40 + 8 + 8 + 8); I(22);
            I(40); I(2); I(4); S(1); S(1); I(0); I(0); I(0); I(0); I(2); I(0);   // 1-bit, 2 colours
            b.AddRange(new byte[] { 0, 0, 255, 0, 0, 255, 0, 0 });             // red, green (BGRx)
            b.AddRange(new byte[] { 0x40, 0, 0, 0, 0x80, 0, 0, 0 });           // bottom row 0,1; top row 1,0
            b.AddRange(new byte[] { 0x00, 0, 0, 0, 0x40, 0, 0, 0 });           // top row: second pixel transparent
            var images = ICODecoder.read(new java.io.ByteArrayInputStream(b.ToArray()));
            var img = (java.awt.image.BufferedImage)images.get(0);
            Assert.Equal(2, img.getWidth());
            Assert.Equal(unchecked((int)0xFFFF0000), img.getRGB(0, 1));
            Assert.Equal(unchecked((int)0xFF00FF00), img.getRGB(1, 1));
            Assert.Equal(unchecked((int)0xFF00FF00), img.getRGB(0, 0));
            Assert.Equal(0, img.getRGB(1, 0) >> 24);
        }
    }
}
