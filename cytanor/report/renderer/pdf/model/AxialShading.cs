/*
 * Writes a PDF axial shading dictionary (ShadingType 2, DeviceRGB) whose colour varies along the
 * axis from (x1,y1) to (x2,y2) and is given by a function written inline after the other entries.
 * The constructor fixes the axis and the function and sets the domain to 0..1. SetDomain can
 * replace the domain, but only if it is called before WriteBody.
 */
namespace cytanor.report.renderer.pdf.model
{
	using IKVM.Attributes;

	[SourceFile("SourceFile")]
	public class AxialShading
		: global::cytanor.report.renderer.pdf.model.PdfDictionary
	{
		private double x1;
		private double y1;
		private double x2;
		private double y2;
		private double domainStart;
		private double domainEnd;
		private global::cytanor.report.renderer.pdf.model.FunctionBase function;

		public AxialShading(global::cytanor.report.renderer.pdf.model.PdfContext n, double x1, double y1, double x2, double y2, global::cytanor.report.renderer.pdf.model.FunctionBase t)
			: base(n, global::cytanor.report.renderer.pdf.model.PdfObject.ObjectKind.Direct)
		{
			domainStart = 0.0;
			domainEnd = 1.0;
			this.x1 = x1;
			this.y1 = y1;
			this.x2 = x2;
			this.y2 = y2;
			function = t;
		}

		virtual public void SetDomain(double start, double end)
		{
			domainStart = start;
			domainEnd = end;
		}

		protected internal override void WriteBody(global::cytanor.shared.utils.MemoryStream ms)
		{
			ms.writeASCII("  /ShadingType 2\n  /ColorSpace /DeviceRGB\n  /Coords [ ");
			ms.writeDoubleAsString(x1, 6);
			ms.write(32);
			ms.writeDoubleAsString(y1, 6);
			ms.write(32);
			ms.writeDoubleAsString(x2, 6);
			ms.write(32);
			ms.writeDoubleAsString(y2, 6);
			ms.write(32);
			ms.writeASCII(" ]\n  /Domain [");
			ms.writeDoubleAsString(domainStart, 6);
			ms.write(32);
			ms.writeDoubleAsString(domainEnd, 6);
			ms.write(32);
			ms.writeASCII("] \n");
			// Both ends are extended, so areas before the start and past the end of the axis take
			// the colours at the ends of the domain.
			ms.writeASCII("  /Extend [ true true ]\n");
			ms.writeASCII("  /Function ");
			function.WriteTo(ms);
		}
	}
}
