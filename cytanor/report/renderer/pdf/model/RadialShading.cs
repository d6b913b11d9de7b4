/*
 * Writes a PDF radial shading (ShadingType 3) in the DeviceRGB color space between two circles,
 * each given by a centre and a radius. The domain is fixed at 0 to 1, painting extends past both
 * circles, and the color function writes itself after the /Function key.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.shared.utils;
using IKVM.Attributes;
using IKVM.Runtime;
using Console = System.Console;
namespace cytanor.report.renderer.pdf.model;

[SourceFile("SourceFile")]
public class RadialShading : PdfDictionary
{
	private double startX;

	private double startY;

	private double endX;

	private double endY;

	private double domainStart;

	private double domainEnd;

	private FunctionBase function;

	private double startRadius;

	private double endRadius;

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 135, 98, 239, 46, 249, 83, 106, 106, 107,
		107, 107, 107, 105
	})]
	public RadialShading(PdfContext context, double x0, double y0, double r0, double x1, double y1, double r1, FunctionBase function)
		: base(context, PdfObject.ObjectKind.Direct)
	{
		// No member changes these bounds, so the function is always sampled over 0 to 1.
		domainStart = 0.0;
		domainEnd = 1.0;
		startX = x0;
		startY = y0;
		startRadius = r0;
		endX = x1;
		endY = y1;
		endRadius = r1;
		this.function = function;
	}

	[LineNumberTable(new byte[]
	{
		159, 129, 66, 108, 110, 105, 110, 105, 110, 105,
		110, 105, 110, 105, 110, 105, 108, 110, 105, 110,
		105, 140, 108, 108, 111
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal override void WriteBody(MemoryStream ms)
	{
		// Coordinates follow PDF's radial layout: the start circle x0 y0 r0, then the end circle
		// x1 y1 r1.
		ms.writeASCII("  /ShadingType 3\n  /ColorSpace /DeviceRGB\n  /Coords [ ");
		ms.writeDoubleAsString(startX, 6);
		ms.write(32);
		ms.writeDoubleAsString(startY, 6);
		ms.write(32);
		ms.writeDoubleAsString(startRadius, 6);
		ms.write(32);
		ms.writeDoubleAsString(endX, 6);
		ms.write(32);
		ms.writeDoubleAsString(endY, 6);
		ms.write(32);
		ms.writeDoubleAsString(endRadius, 6);
		ms.write(32);
		ms.writeASCII(" ]\n  /Domain [");
		ms.writeDoubleAsString(domainStart, 6);
		ms.write(32);
		ms.writeDoubleAsString(domainEnd, 6);
		ms.write(32);
		ms.writeASCII("] \n");
		// Extends the shading beyond both the start circle and the end circle, which PDF otherwise
		// leaves unpainted.
		ms.writeASCII("  /Extend [ true true ]\n");
		ms.writeASCII("  /Function ");
		// The function writes its own representation directly after the key, so its form is
		// decided by the FunctionBase instance passed to the constructor.
		function.WriteTo(ms);
	}
}
