/*
 * A type 3 (stitching) function over the domain [-range, range] that repeats one subfunction for
 * each unit interval.
 */
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model
{
	public class StitchingFunction : FunctionBase
	{
		private FunctionBase function;

		private int range;

		public StitchingFunction(PdfContext context, FunctionBase function, int range) : base(context, 3, -range, range)
		{
			this.range = range;
			this.function = function;
		}

		protected internal override void WriteBody(MemoryStream memoryStream)
		{
			base.WriteBody(memoryStream);
			memoryStream.writeASCII("/Bounds [");
			int upper = range;
			int lower = -range;
			// For range 2 the domain is [-2, 2]; this gives four subfunctions and the interior
			// bounds "-1 0 1".
			int functionCount = upper - lower;
			// Bounds are the integers strictly between the domain ends, one fewer than the number
			// of functions.
			for (int bound = lower + 1; bound < upper; bound++)
			{
				memoryStream.writeIntAsString(bound);
				memoryStream.write(32);
			}
			memoryStream.writeASCII("]\n");
			memoryStream.writeASCII("/Functions [");
			for (int i = 0; i < functionCount; i++)
			{
				function.WriteTo(memoryStream);
				memoryStream.write(32);
			}
			memoryStream.writeASCII("]\n");
			memoryStream.writeASCII("/Encode [ ");
			for (int i = 0; i < range; i++)
			{
				memoryStream.writeASCII("1 0 0 1 ");
			}
			memoryStream.writeASCII("]\n");
		}
	}
}
