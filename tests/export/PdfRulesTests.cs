using cytanor.report.renderer.pdf.font;
using cytanor.report.renderer.pdf.sec;
using cytanor.report.renderer.pdf.writers;
using Xunit;

namespace tests.export
{
    // Rules the pdf export rests on: the /P permission value of an encrypted document, the width
    // tables of the Asian fonts, and the frame header read when a jpeg is embedded as it is.
    public class PdfRulesTests
    {
        [Fact]
        public void PermissionValueKeepsReservedBitsAndSetsGrantedOnes()
        {
            Assert.Equal(-3904, PermissionFlags.GetPermissionFlags(false, false, false, false, false, false, false, false));
            Assert.Equal(-3904 | 4 | 16, PermissionFlags.GetPermissionFlags(true, true, false, false, false, false, false, false));
            Assert.Equal(-4, PermissionFlags.GetPermissionFlags(true, true, true, true, true, true, true, true));
        }

        [Fact]
        public void WidthTableGivesListsAndRangesAndRejectsMissingBracket()
        {
            short[] widths = WidthTableParser.ParseWidths("[32[250 333]65 70 600]", 1000);
            Assert.Equal(250, widths[32]);
            Assert.Equal(333, widths[33]);
            Assert.Equal(600, widths[65]);
            Assert.Equal(600, widths[70]);
            Assert.Equal(1000, widths[71]);
            Assert.Throws<java.lang.IllegalStateException>(() => WidthTableParser.ParseWidths("32[250]", 1000));
        }

        [Fact]
        public void JpegFrameHeaderGivesSizeAndComponents()
        {
            var image = new java.awt.image.BufferedImage(7, 5, java.awt.image.BufferedImage.TYPE_INT_RGB);
            var bytes = new java.io.ByteArrayOutputStream();
            Assert.True(javax.imageio.ImageIO.write(image, "jpg", bytes));
            ImageInfo info = new JpegDecoder(bytes.toByteArray(), 7, 5).ReadImageInfo();
            Assert.NotNull(info);
            Assert.Equal(7, info.Width());
            Assert.Equal(5, info.Height());
            Assert.Equal(3, info.Depth());

            var png = new java.io.ByteArrayOutputStream();
            javax.imageio.ImageIO.write(image, "png", png);
            Assert.Null(new JpegDecoder(png.toByteArray(), 7, 5).ReadImageInfo());
        }

        // Pieces of a signature's signer info, written as the pdf signature writes them: the SHA-1 digest algorithm and
        // the issuer (an empty name, already DER) with serial number 1000, in one sequence.
        [Fact]
        public void SignerInfoPiecesEncodeAsDer()
        {
            var writer = new cytanor.report.asn1.DerWriter();
            var sequence = writer.BeginSequence(null);
            new cytanor.report.asn1.AlgorithmIdentifier("1.3.14.3.2.26", null).Encode(writer, sequence);
            new cytanor.report.asn1.IssuerAndSerial(new byte[] { 0x30, 0x00 }, java.math.BigInteger.valueOf(1000)).Encode(writer, sequence);
            Assert.Equal(new byte[] { 0x30, 0x13, 0x30, 0x09, 0x06, 0x05, 0x2B, 0x0E, 0x03, 0x02, 0x1A, 0x05, 0x00, 0x30, 0x06, 0x30, 0x00, 0x02, 0x02, 0x03, 0xE8 },
                writer.GetEncoded().toByteArray());
        }
    }
}
