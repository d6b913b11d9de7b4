/*
 * Writes the Bounds, Functions and Encode entries of a PDF stitching function after the base
 * entries, with each subfunction written inline.
 */
namespace cytanor.report.renderer.pdf.model
{
	using IKVM.Attributes;

	[SourceFile("SourceFile")]
	public class StitchingFunction2
		: global::cytanor.report.renderer.pdf.model.FunctionBase
	{
		private global::cytanor.report.renderer.pdf.model.FunctionBase[] functions;
		private float[] bounds;

		public StitchingFunction2(global::cytanor.report.renderer.pdf.model.PdfContext context, global::cytanor.report.renderer.pdf.model.FunctionBase[] functions, float[] bounds)
			: base(context, 3, 0f, 1f)
		{
			// k functions need k-1 bounds, one between each pair of neighbours; for example, three
			// functions take two bounds such as [0.3 0.7].
			if (functions.Length - 1 != bounds.Length)
			{
				throw new global::java.lang.IllegalArgumentException();
			}
			this.functions = functions;
			this.bounds = bounds;
		}

		protected internal override void WriteBody(global::cytanor.shared.utils.MemoryStream ms)
		{
			base.WriteBody(ms);
			ms.writeASCII("/Bounds [");
			float[] values = bounds;
			int count = values.Length;
			for (int i = 0; i < count; i++)
			{
				float num = values[i];
				ms.writeFloatAsString(num);
				ms.write(32);
			}
			ms.writeASCII("]\n");
			ms.writeASCII("/Functions [");
			global::cytanor.report.renderer.pdf.model.FunctionBase[] array = functions;
			int num2 = array.Length;
			for (int j = 0; j < num2; j++)
			{
				global::cytanor.report.renderer.pdf.model.FunctionBase t = array[j];
				t.WriteTo(ms);
				ms.write(32);
			}
			ms.writeASCII("]\n");
			ms.writeASCII("/Encode [ ");
			// Every subfunction gets Encode 0 1, so its piece of the domain is mapped onto an
			// input range from 0 to 1.
			for (int j = 0; j < functions.Length; j++)
			{
				ms.writeASCII("0 1 ");
			}
			ms.writeASCII("]\n");
		}
	}
}
