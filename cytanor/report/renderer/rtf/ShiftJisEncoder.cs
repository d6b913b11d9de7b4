/*
 * Encoder for code page 932 whose character ranges come from six CharMapping objects built once in
 * the static constructor and shared by every instance through the base constructor.
 */
using cytanor.report.renderer.rtf.intervals932;

namespace cytanor.report.renderer.rtf
{
	internal class ShiftJisEncoder : EncodingBase
	{
		private static CharMapping[] ranges;

		public ShiftJisEncoder() : base(global::cytanor.report.renderer.rtf.ShiftJisEncoder.ranges)
		{
		}

		internal override int GetCodePage()
		{
			return 932;
		}

		static ShiftJisEncoder()
		{
			// The ranges are stored in this order, not in name order, and EncodingBase receives
			// the array as built.
			CharMapping[] array = new CharMapping[6];
			array[0] = new SjisRangeOne();
			array[1] = new SjisRangeFour();
			array[2] = new SjisRangeTwo();
			array[3] = new SjisRangeThree();
			array[4] = new SjisRangeFive();
			array[5] = new SjisRangeSix();
			global::cytanor.report.renderer.rtf.ShiftJisEncoder.ranges = array;
		}
	}
}
