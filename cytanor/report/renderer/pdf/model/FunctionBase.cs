/*
 * Base for PDF function dictionaries written as indirect objects. It keeps the function type and a
 * single input domain and writes /FunctionType and /Domain. Subclasses such as ColorRampFunction
 * call it first and then append their own keys.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model
{
	[SourceFile("SourceFile")]
	public abstract class FunctionBase : PdfDictionary
	{
		private int functionType;

		private float domainMin;

		private float domainMax;

		[LineNumberTable(new byte[] { 159, 137, 130, 111, 104, 105, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal FunctionBase(PdfContext context, int i, float f1, float f2)
			: base(context, PdfObject.ObjectKind.Indirect)
		{
			functionType = i;
			domainMin = f1;
			domainMax = f2;
		}

		[LineNumberTable(new byte[] { 159, 131, 162, 108, 109, 108, 109, 105, 109, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void WriteBody(MemoryStream ms)
		{
			// The output has the form "/FunctionType 2 /Domain [0 1]" followed by a newline, with
			// the numbers formatted by writeFloatAsString.
			ms.writeASCII("/FunctionType ");
			ms.writeIntAsString(functionType);
			ms.writeASCII(" /Domain [");
			ms.writeFloatAsString(domainMin);
			ms.write(32);
			ms.writeFloatAsString(domainMax);
			ms.writeASCII("]\n");
		}
	}
}
