using cytanor.shared.utils;
using Xunit;

namespace tests.report
{
    // The viewer's token format as the export writers build it in a MemoryStream: variable-length
    // ints (leading zero bits give the length, 0 is -1, 00001xxx.. carry negatives), strings as a
    // length plus big-endian UTF-16 chars (-1 for null), and a length prefix inserted in front of a
    // token's content once it is written.
    public class TokenEncodingTests
    {
        private static byte[] Ints(params int[] values)
        {
            var ms = new MemoryStream();
            foreach (var v in values) ms.writeUTF8Int(v);
            return ms.toByteArray();
        }

        [Fact]
        public void VariableLengthIntsUseTheViewersLengthMarkers()
        {
            Assert.Equal(new byte[] { 0x00 }, Ints(-1));
            Assert.Equal(new byte[] { 0x81 }, Ints(1));
            Assert.Equal(new byte[] { 0x40, 0xC8 }, Ints(200));
            Assert.Equal(new byte[] { 0x21, 0x00, 0x00 }, Ints(0x10000));
            Assert.Equal(new byte[] { 0x0B }, Ints(-5));
            Assert.Equal(new byte[] { 0x07, 0x38 }, Ints(-200));
        }

        [Fact]
        public void TokenContentGetsItsLengthInsertedInFront()
        {
            var ms = new MemoryStream();
            ms.writeUTF8Int(0);
            int start = ms.size();
            ms.writeStringJava2("Ab");
            ms.writeStringJava2(new java.lang.CharSequence());
            ms.insertUTF8Int(start, ms.size() - start);
            Assert.Equal(new byte[] { 0x80, 0x86, 0x82, 0x00, 0x41, 0x00, 0x62, 0x00 }, ms.toByteArray());
        }
    }
}
