/*
 * Writes a draw:path shape from a Java2D PathIterator. The constructor stores the iterator and a
 * close flag and passes bounds, style and transform to the TransformedShape base. WriteAttributes
 * emits the whole element at once: the style name, position and size from the bounds, a viewBox
 * sized to the bounds, the svg:d path data built by BuildPathData, and the transform via
 * WriteTransform. WriteOpen writes nothing. Path coordinates and viewBox extents pass through the
 * same ToCentimeterScale and FormatThousandths conversion, so the points and the box share one
 * unit.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.report;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.od;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt.geom;
using java.lang;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class PathElement : TransformedShape
	{
		/// <summary>
		/// BuildPathData advances this iterator to its end, and PathIterator offers no way to
		/// rewind it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private PathIterator pathIterator;

		/// <summary>
		/// When true, Z is appended to the path data if the iterator produced no close segment of
		/// its own.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool closePath;

		[LineNumberTable(new byte[]
		{
			159, 121, 130, 99, 103, 104, 140, 137, 159, 1,
			109, 117, 109, 117, 134, 109, 117, 109, 117, 134,
			109, 117, 109, 117, 109, 117, 109, 117, 134, 109,
			117, 109, 117, 109, 117, 109, 117, 109, 117, 109,
			117, 131, 109, 163, 103, 109, 102, 108, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string BuildPathData(PathIterator iterator)
		{
			// Records whether the iterator already closed the path, so a second Z is not appended
			// at the end.
			bool hasClose = false;
			StringBuilder stringBuilder = new StringBuilder();
			// Six slots hold the largest segment, a cubic curve with two control points and an end
			// point; move and line use the first two, quadratic the first four.
			double[] array = new double[6];
			while (true)
			{
				if (iterator.isDone())
				{
					break;
				}
				// Segment codes follow PathIterator: 0 move, 1 line, 2 quadratic, 3 cubic, 4
				// close. Each becomes the matching SVG command letter followed by its converted
				// and formatted coordinates.
				switch (iterator.currentSegment(array))
				{
				case 0:
					stringBuilder.append("M ");
					stringBuilder.append(OdFormatter.FormatThousandths(OdFormatter.ToCentimeterScale(array[0])));
					stringBuilder.append(" ");
					stringBuilder.append(OdFormatter.FormatThousandths(OdFormatter.ToCentimeterScale(array[1])));
					break;
				case 1:
					stringBuilder.append("L ");
					stringBuilder.append(OdFormatter.FormatThousandths(OdFormatter.ToCentimeterScale(array[0])));
					stringBuilder.append(" ");
					stringBuilder.append(OdFormatter.FormatThousandths(OdFormatter.ToCentimeterScale(array[1])));
					break;
				case 2:
					stringBuilder.append("Q ");
					stringBuilder.append(OdFormatter.FormatThousandths(OdFormatter.ToCentimeterScale(array[0])));
					stringBuilder.append(" ");
					stringBuilder.append(OdFormatter.FormatThousandths(OdFormatter.ToCentimeterScale(array[1])));
					stringBuilder.append(" ");
					stringBuilder.append(OdFormatter.FormatThousandths(OdFormatter.ToCentimeterScale(array[2])));
					stringBuilder.append(" ");
					stringBuilder.append(OdFormatter.FormatThousandths(OdFormatter.ToCentimeterScale(array[3])));
					break;
				case 3:
					stringBuilder.append("C ");
					stringBuilder.append(OdFormatter.FormatThousandths(OdFormatter.ToCentimeterScale(array[0])));
					stringBuilder.append(" ");
					stringBuilder.append(OdFormatter.FormatThousandths(OdFormatter.ToCentimeterScale(array[1])));
					stringBuilder.append(" ");
					stringBuilder.append(OdFormatter.FormatThousandths(OdFormatter.ToCentimeterScale(array[2])));
					stringBuilder.append(" ");
					stringBuilder.append(OdFormatter.FormatThousandths(OdFormatter.ToCentimeterScale(array[3])));
					stringBuilder.append(" ");
					stringBuilder.append(OdFormatter.FormatThousandths(OdFormatter.ToCentimeterScale(array[4])));
					stringBuilder.append(" ");
					stringBuilder.append(OdFormatter.FormatThousandths(OdFormatter.ToCentimeterScale(array[5])));
					break;
				case 4:
					// Close takes no coordinates.
					stringBuilder.append("Z");
					hasClose = true;
					break;
				}
				iterator.next();
				// A space follows every segment, including the last. A move then a line yields "M
				// a b L c d " before trimming.
				stringBuilder.append(" ");
			}
			// Example: two line segments with closePath true and no close segment give "M ... L
			// ... Z"; if the iterator already emitted Z, nothing is added.
			if (closePath && !hasClose)
			{
				stringBuilder.append("Z");
			}
			// Trim removes the trailing space left after the final segment.
			return stringBuilder.toString().Trim();
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 129, 68, 111, 104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PathElement(OdsWriter writer, GraphicStyle style, PathIterator iterator, Rectangle2D bounds, AffineTransform transform, bool closed)
			: base(writer, style, bounds, transform)
		{
			this.pathIterator = iterator;
			this.closePath = closed;
		}

		/// <summary>
		/// Nothing is emitted at open; WriteAttributes writes the whole element.
		/// </summary>
		[LineNumberTable(40)]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		internal override void WriteOpen()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 162, 232, 81, 104, 108, 114, 104, 119,
			119, 119, 119, 119, 127, 1, 26, 166, 120, 104,
			105
		})]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void WriteAttributes()
		{
			OdsWriter writer = this.GetWriter();
			IStyleOwner style = this.GetStyle();
			// The element is started and ended inside this method, so it is self-contained.
			writer.StartElement("draw:path");
			writer.WriteAttribute("draw:style-name", style.getName());
			Rectangle2D rectangle2D = this.GetBounds();
			// Position and size use FormatScaledCentimeters, while the viewBox and the path data
			// use FormatThousandths of ToCentimeterScale.
			writer.WriteAttribute("svg:x", OdFormatter.FormatScaledCentimeters(rectangle2D.getX()));
			writer.WriteAttribute("svg:y", OdFormatter.FormatScaledCentimeters(rectangle2D.getY()));
			writer.WriteAttribute("svg:width", OdFormatter.FormatScaledCentimeters(rectangle2D.getWidth()));
			writer.WriteAttribute("svg:height", OdFormatter.FormatScaledCentimeters(rectangle2D.getHeight()));
			// The viewBox origin is fixed at 0 0 and its extent is the bounds width and height, so
			// path coordinates map onto the shape's box from its top-left corner.
			writer.WriteAttribute("svg:viewBox", new StringBuilder().append("0 0 ").append(OdFormatter.FormatThousandths(OdFormatter.ToCentimeterScale(rectangle2D.getWidth()))).append(" ").append(OdFormatter.FormatThousandths(OdFormatter.ToCentimeterScale(rectangle2D.getHeight()))).toString());
			writer.WriteAttribute("svg:d", this.BuildPathData(this.pathIterator));
			// The transform is written after the geometry attributes and before the element is
			// closed, so it lands on this element.
			this.WriteTransform(writer);
			writer.EndElement();
		}
	}
}
