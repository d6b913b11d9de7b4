namespace cytanor.report.encode
{
    /// <summary>
    /// Decodes PNG, GIF and JPEG pictures (the formats the image reader knows) from the picture
    /// bytes.
    /// </summary>
    public class GifJpegDecoder : PictureDecoderBase
    {
        public GifJpegDecoder()
        {
        }

        public GifJpegDecoder(byte[] buffer, int offset, int length)
            : base(buffer, offset, length)
        {
        }

        internal override java.awt.Image decodeImage(int width, int height)
        {
            java.awt.image.BufferedImage image = javax.imageio.ImageIO.read(new java.io.ByteArrayInputStream(buffer, offset, length));
            if (image == null)
            {
                throw new java.io.IOException("The picture data is no PNG, GIF or JPEG image.");
            }
            return image;
        }
    }
}
