namespace cytanor.report.encode
{
    /// <summary>
    /// The decoder registered for picture data starting with "ra". Nothing in this program writes
    /// such data and its layout is not known here, so decoding reports the picture as unreadable
    /// (the picture base then shows its error picture).
    /// </summary>
    public class RawDecoder : PictureDecoderBase
    {
        public RawDecoder()
        {
        }

        internal override java.awt.Image decodeImage(int width, int height)
        {
            throw new java.io.IOException("Raw picture data (\"ra\") can't be decoded.");
        }
    }
}
