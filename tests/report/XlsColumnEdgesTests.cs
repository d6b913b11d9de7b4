using Xunit;

namespace tests.report
{
    // Column edges of the XLS export's sheet layout: an edge near an existing one shares its column, and an element's
    // right edge never snaps onto the edge it must stay apart from (its own left edge). A float cell keeps its cents, and
    // an empty text cell its string's length and option byte.
    public class XlsColumnEdgesTests
    {
        [Fact]
        public void NearEdgesShareAColumnButNotTheExcludedOne()
        {
            var columns = new cytanor.report.SpanTracker();
            Assert.Equal(1000, columns.AddPosition(1000, 160));
            Assert.Equal(1000, columns.AddPosition(1100, 160));
            Assert.Equal(1, columns.size());

            // The right edge of an element starting at 1000 may not fall onto 1000 itself.
            Assert.Equal(1080, columns.AddPositionNear(1080, 1000, 0, 160));
            Assert.Equal(2, columns.size());
            Assert.Equal(1, columns.IndexOf(1080));
            Assert.Equal(0, columns.IndexAtOrBefore(1050));
            Assert.Equal(-1, columns.IndexAtOrBefore(999));
        }

        // A float amount whose cents need more bits than an RK record keeps (12345678 hundredths) keeps its cents.
        [Fact]
        public void FloatCellKeepsTheCentsOfASixDigitAmount()
        {
            var ms = new cytanor.shared.utils.MemoryStream();
            new cytanor.report.ExcelCell(1, 1, new[] { 15 }, 6, java.lang.Float.valueOf(123456.78f)).WriteCell(ms);
            byte[] record = ms.toByteArray();
            double value = System.BitConverter.ToUInt16(record, 0) == 0x27E
                ? System.BitConverter.Int64BitsToDouble((long)(System.BitConverter.ToInt32(record, 10) & ~3) << 32) / 100
                : System.BitConverter.ToDouble(record, 10);
            Assert.Equal(123456.78, value, 2);
        }

        // An empty text cell is a LABEL record whose string still holds its length and option byte: 9 bytes of body.
        [Fact]
        public void EmptyTextCellKeepsItsStringHeader()
        {
            var ms = new cytanor.shared.utils.MemoryStream();
            new cytanor.report.ExcelCell(1, 1, new[] { 15 }, 11, "").WriteCell(ms);
            Assert.Equal(new byte[] { 0x04, 0x02, 9, 0, 0, 0, 0, 0, 15, 0, 0, 0, 0 }, ms.toByteArray());
        }
    }
}
