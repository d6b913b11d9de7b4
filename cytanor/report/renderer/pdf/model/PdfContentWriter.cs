/*
 * Builds a PDF page content stream in an in-memory buffer, one operator per line, from path,
 * colour, line-style, text, transform and marked-content calls. Each public writer method writes
 * its operands and operator after `WriteIndent`, then ends with a newline byte. The paired calls
 * `SaveGraphicsState`/`RestoreGraphicsState`, `BeginText`/`EndText` and
 * `BeginMarkedContent`/`EndMarkedContent` raise and lower the shared `indentLevel`, so callers
 * must keep them balanced. A system property read once at class load turns on indentation and
 * `WriteComment` output. `AppendShape` turns Java2D shapes into path operators, and `GetData`
 * hands the finished bytes to the base stream object.
 */
using System;
using cytanor.lib.util;
using cytanor.shared.utils;
using java.awt;
using java.awt.geom;
using java.io;
using java.lang;
using java.util;

namespace cytanor.report.renderer.pdf.model
{
	public class PdfContentWriter : StreamObject
	{
		/// <summary>
		/// Enum-style line join choices; the private code (0, 1 or 2) is the integer written as the
		/// operand by `SetLineJoin`.
		/// </summary>
		public sealed class LineJoin : java.lang.Enum
		{
			internal static LineJoin MiterInstance;

			internal static LineJoin RoundInstance;

			internal static LineJoin BevelInstance;

			private int code;

			/// <summary>
			/// Empty, but calling it runs the static constructor first if it has not yet run, so
			/// the three instances exist.
			/// </summary>
			public static void EnsureInitialized()
			{
			}

			internal static int GetCode(LineJoin lineJoin)
			{
				return lineJoin.code;
			}

			private LineJoin(string name, int ordinal, int code)
				: base(name, ordinal)
			{
				this.code = code;
			}

			public static LineJoin Miter
			{
				get { return MiterInstance; }
			}

			public static LineJoin Round
			{
				get { return RoundInstance; }
			}

			public static LineJoin Bevel
			{
				get { return BevelInstance; }
			}

			static LineJoin()
			{
				MiterInstance = new LineJoin("MITER", 0, 0);
				RoundInstance = new LineJoin("ROUND", 1, 1);
				BevelInstance = new LineJoin("BEVEL", 2, 2);
			}
		}

		/// <summary>
		/// Enum-style line cap choices; the private code (0, 1 or 2) is the integer written as the
		/// operand by `SetLineCap`.
		/// </summary>
		public sealed class LineCap : java.lang.Enum
		{
			internal static LineCap ButtCapInstance;

			internal static LineCap RoundCapInstance;

			internal static LineCap SquareCapInstance;

			private int code;

			public static void EnsureInitialized()
			{
			}

			internal static int GetCode(LineCap lineCap)
			{
				return lineCap.code;
			}

			private LineCap(string name, int ordinal, int code)
				: base(name, ordinal)
			{
				this.code = code;
			}

			public static LineCap ButtCap
			{
				get { return ButtCapInstance; }
			}

			public static LineCap RoundCap
			{
				get { return RoundCapInstance; }
			}

			public static LineCap SquareCap
			{
				get { return SquareCapInstance; }
			}

			static LineCap()
			{
				ButtCapInstance = new LineCap("BUTT_CAP", 0, 0);
				RoundCapInstance = new LineCap("ROUND_CAP", 1, 1);
				SquareCapInstance = new LineCap("SQUARE_CAP", 2, 2);
			}
		}

		/// <summary>
		/// Set once in the static constructor; when false, `WriteIndent` writes nothing and
		/// `WriteComment` drops its text.
		/// </summary>
		private static bool humanReadable;

		/// <summary>
		/// Receives every operator this writer emits; `GetData`, `GetStream` and `AppendTo` expose
		/// its contents.
		/// </summary>
		private MemoryStream stream;

		/// <summary>
		/// Starts at 1 and moves with each begin/end pair; `WriteIndent` writes two spaces per
		/// level.
		/// </summary>
		private int indentLevel;

		public static void EnsureInitialized()
		{
		}

		public PdfContentWriter(PdfContext context, PdfObject.ObjectKind kind)
			: base(context, kind)
		{
			stream = new MemoryStream();
			indentLevel = 1;
		}

		/// <summary>
		/// Writes an empty dash array with phase 0, which gives the same bytes as
		/// `SetDashPattern(0)` called with a null or empty array.
		/// </summary>
		public virtual void ResetDashPattern()
		{
			WriteIndent();
			stream.writeASCII("[] 0");
			stream.write(32);
			stream.write(100);
			stream.write(10);
		}

		public virtual void Stroke()
		{
			WriteIndent();
			stream.write(83);
			stream.write(10);
		}

		public virtual void Clip()
		{
			WriteIndent();
			stream.write(87);
			stream.write(10);
		}

		public virtual void EndPath()
		{
			WriteIndent();
			stream.write(110);
			stream.write(10);
		}

		public virtual void SaveGraphicsState()
		{
			WriteIndent();
			stream.write(113);
			stream.write(10);
			// Raised after the operator is written, so the operator stays at the outer level while
			// everything up to the matching restore is indented one level deeper.
			indentLevel++;
		}

		public virtual void RestoreGraphicsState()
		{
			// Lowered before writing, so the restore operator lines up with its matching save.
			indentLevel--;
			WriteIndent();
			stream.write(81);
			stream.write(10);
		}

		/// <summary>
		/// Each element of `farr` is written followed by a space, then the closing bracket and the
		/// phase `f`. A null or empty `farr` yields an empty array.
		/// </summary>
		public virtual void SetDashPattern(float f, params float[] farr)
		{
			WriteIndent();
			stream.writeASCII("[");
			if (farr != null)
			{
				for (int i = 0; i < farr.Length; i++)
				{
					stream.writeFloatAsString(farr[i]);
					stream.write(32);
				}
			}
			stream.writeASCII("] ");
			stream.writeFloatAsString(f);
			stream.write(32);
			stream.write(100);
			stream.write(10);
		}

		public virtual void SetLineCap(LineCap lineCap)
		{
			WriteIndent();
			stream.writeIntAsString(LineCap.GetCode(lineCap));
			stream.write(32);
			stream.write(74);
			stream.write(10);
		}

		/// <summary>
		/// Copies this writer's buffered bytes onto the end of the target's buffer; the target's
		/// indent level plays no part.
		/// </summary>
		public virtual void AppendTo(PdfContentWriter target)
		{
			stream.writeTo(target.stream);
		}

		/// <summary>
		/// Operands are x, y, width and height, written as two pairs.
		/// </summary>
		public virtual void AppendRectangle(double d1, double d2, double d3, double d4)
		{
			WriteIndent();
			WritePoint(d1, d2);
			WritePoint(d3, d4);
			stream.writeASCII("re");
			stream.write(10);
		}

		/// <summary>
		/// The six values are written in order as the operands of `cm`, each followed by a space.
		/// </summary>
		public virtual void SetTransformMatrix(double d1, double d2, double d3, double d4, double d5, double d6)
		{
			WriteIndent();
			stream.writeDoubleAsString(d1, 6);
			stream.write(32);
			stream.writeDoubleAsString(d2, 6);
			stream.write(32);
			stream.writeDoubleAsString(d3, 6);
			stream.write(32);
			stream.writeDoubleAsString(d4, 6);
			stream.write(32);
			stream.writeDoubleAsString(d5, 6);
			stream.write(32);
			stream.writeDoubleAsString(d6, 6);
			stream.write(32);
			stream.writeASCII("cm");
			stream.write(10);
		}

		public virtual void FillPath(bool b)
		{
			// When `b` is true, one extra byte follows the fill operator byte, selecting its
			// alternate form.
			int num = b ? 1 : 0;
			WriteIndent();
			stream.write(102);
			if (num != 0)
			{
				stream.write(42);
			}
			stream.write(10);
		}

		public virtual void MoveTo(double d1, double d2)
		{
			WriteIndent();
			WritePoint(d1, d2);
			stream.write(109);
			stream.write(10);
		}

		/// <summary>
		/// Splits on '\n' and, for non-empty input, drops trailing empty lines, so "a\n\n" gives
		/// one comment line. An empty string still gives one empty comment. Each line gets the
		/// comment-marker byte, and any character below 32 or above 127 is replaced by one
		/// substitute byte, so line breaks and non-ASCII text cannot escape the comment.
		/// </summary>
		public virtual void WriteComment(string str)
		{
			if (humanReadable)
			{
				string[] array = str.Split('\n');
				int num = array.Length;
				if (str.Length > 0)
				{
					while (num > 0 && array[num - 1].Length == 0)
					{
						num--;
					}
				}
				for (int i = 0; i < num; i++)
				{
					string str2 = array[i];
					WriteIndent();
					stream.write(37);
					for (int j = 0; j < str2.Length; j++)
					{
						int num2 = str2[j];
						if (num2 < 32 || num2 > 127)
						{
							stream.write(95);
						}
						else
						{
							stream.write(num2);
						}
					}
					stream.write(10);
				}
			}
		}

		/// <summary>
		/// The name is written after a slash and is not escaped, so it must already be a valid PDF
		/// name.
		/// </summary>
		public virtual void DrawXObject(string str)
		{
			WriteIndent();
			stream.write(47);
			stream.writeASCII(str);
			stream.write(32);
			stream.writeASCII("Do");
			stream.write(10);
		}

		public virtual void SetExtGState(string str)
		{
			WriteIndent();
			stream.write(47);
			stream.writeASCII(str);
			stream.writeASCII(" gs");
			stream.write(10);
		}

		public virtual void LineTo(double d1, double d2)
		{
			WriteIndent();
			WritePoint(d1, d2);
			stream.write(108);
			stream.write(10);
		}

		/// <summary>
		/// Walks the shape's path with no transform and tracks the current point (num, num2), which
		/// the quadratic case needs. An empty path still writes a move to the origin and a close,
		/// so a following paint or clip operator has a path to act on.
		/// </summary>
		public virtual bool AppendShape(Shape s)
		{
			PathIterator pathIterator = s.getPathIterator(null);
			double[] array = new double[6];
			double num = 0.0;
			double num2 = 0.0;
			if (pathIterator.isDone())
			{
				MoveTo(0.0, 0.0);
				ClosePath();
			}
			while (!pathIterator.isDone())
			{
				// Segment types follow the `PathIterator` constants: 0 move, 1 line, 2 quadratic,
				// 3 cubic, 4 close. Any other value throws.
				int num3 = pathIterator.currentSegment(array);
				double num4 = array[0];
				double num5 = array[1];
				switch (num3)
				{
				case 0:
				{
					MoveTo(num4, num5);
					num = num4;
					num2 = num5;
					break;
				}
				case 1:
				{
					LineTo(num4, num5);
					num = num4;
					num2 = num5;
					break;
				}
				case 2:
				{
					// Raises the quadratic to a cubic: each control point lies two thirds of the
					// way from an end point toward the quadratic control point. For example, start
					// (0,0), control (3,3) and end (6,0) give controls (2,2) and (4,2).
					double num7 = (num + num4 * 2.0) / 3.0;
					double num8 = (num2 + num5 * 2.0) / 3.0;
					double num9 = (array[2] + num4 * 2.0) / 3.0;
					double num10 = (array[3] + num5 * 2.0) / 3.0;
					double num6 = array[2];
					double num11 = array[3];
					CurveTo(num7, num8, num9, num10, num6, num11);
					num = array[2];
					num2 = array[3];
					break;
				}
				case 3:
				{
					CurveTo(num4, num5, array[2], array[3], array[4], array[5]);
					num = array[4];
					num2 = array[5];
					break;
				}
				case 4:
					ClosePath();
					break;
				default:
				{
					throw new IllegalArgumentException(new StringBuilder().append("SegmentType:").append(num3).toString());
				}
				}
				pathIterator.next();
			}
			// True when the iterator reports winding rule 0, the even-odd rule; false for
			// non-zero.
			return pathIterator.getWindingRule() == 0;
		}

		/// <summary>
		/// The colour is a packed int; `WriteColor` writes its RGB components and the uppercase
		/// operator sets the stroking colour.
		/// </summary>
		public virtual void SetStrokeColor(int i)
		{
			WriteIndent();
			WriteColor(i);
			stream.writeASCII("RG");
			stream.write(10);
		}

		/// <summary>
		/// Same as `SetStrokeColor`, but the lowercase operator sets the fill colour.
		/// </summary>
		public virtual void SetFillColor(int i)
		{
			WriteIndent();
			WriteColor(i);
			stream.writeASCII("rg");
			stream.write(10);
		}

		public virtual void SetLineWidth(double d)
		{
			WriteIndent();
			stream.writeDoubleAsString(d, 6);
			stream.write(32);
			stream.write(119);
			stream.write(10);
		}

		public virtual void SetLineJoin(LineJoin lineJoin)
		{
			WriteIndent();
			stream.writeIntAsString(LineJoin.GetCode(lineJoin));
			stream.write(32);
			stream.write(106);
			stream.write(10);
		}

		/// <summary>
		/// Selects the Pattern colour space and the named pattern for both stroking (CS/SCN) and
		/// non-stroking (cs/scn) painting.
		/// </summary>
		public virtual void SetPatternColor(string str)
		{
			WriteIndent();
			stream.writeASCII("/Pattern CS /");
			stream.writeASCII(str);
			stream.writeASCII(" SCN\n");
			WriteIndent();
			stream.writeASCII("/Pattern cs /");
			stream.writeASCII(str);
			stream.writeASCII(" scn\n");
		}

		/// <summary>
		/// Writes the transform's components in PDF matrix order a b c d e f: scaleX, shearY,
		/// shearX, scaleY, translateX, translateY.
		/// </summary>
		public virtual void ConcatMatrix(AffineTransform at)
		{
			WriteIndent();
			stream.writeDoubleAsString(at.getScaleX(), 6);
			stream.write(32);
			stream.writeDoubleAsString(at.getShearY(), 6);
			stream.write(32);
			stream.writeDoubleAsString(at.getShearX(), 6);
			stream.write(32);
			stream.writeDoubleAsString(at.getScaleY(), 6);
			stream.write(32);
			stream.writeDoubleAsString(at.getTranslateX(), 6);
			stream.write(32);
			stream.writeDoubleAsString(at.getTranslateY(), 6);
			stream.write(32);
			stream.writeASCII("cm");
			stream.write(10);
		}

		/// <summary>
		/// Returns the live buffer, not a copy, so writes through it land between this writer's own
		/// operators.
		/// </summary>
		public virtual MemoryStream GetStream()
		{
			return stream;
		}

		public virtual void ClosePath()
		{
			WriteIndent();
			stream.write(104);
			stream.write(10);
		}

		public virtual void BeginText()
		{
			WriteIndent();
			stream.writeASCII("BT");
			stream.write(10);
			// Text objects indent their contents like graphics-state blocks; `EndText` must follow
			// to restore the level.
			indentLevel++;
		}

		public virtual void EndText()
		{
			indentLevel--;
			WriteIndent();
			stream.writeASCII("ET");
			stream.write(10);
		}

		/// <summary>
		/// The font resource encodes the string into the buffer itself, so the encoding is decided
		/// by the font and not by this writer.
		/// </summary>
		public virtual void ShowText(string str, PdfFontResource font)
		{
			WriteIndent();
			font.WriteText(str, stream);
			stream.writeASCII(" Tj\n");
		}

		public virtual void SetTextRenderMode(int i)
		{
			WriteIndent();
			stream.writeIntAsString(i);
			stream.write(32);
			stream.writeASCII("Tr");
			stream.write(10);
		}

		/// <summary>
		/// Same operand order as `ConcatMatrix`, but `Tm` sets the text matrix instead of
		/// concatenating to the current transform.
		/// </summary>
		public virtual void SetTextMatrix(AffineTransform at)
		{
			WriteIndent();
			stream.writeDoubleAsString(at.getScaleX(), 6);
			stream.write(32);
			stream.writeDoubleAsString(at.getShearY(), 6);
			stream.write(32);
			stream.writeDoubleAsString(at.getShearX(), 6);
			stream.write(32);
			stream.writeDoubleAsString(at.getScaleY(), 6);
			stream.write(32);
			stream.writeDoubleAsString(at.getTranslateX(), 6);
			stream.write(32);
			stream.writeDoubleAsString(at.getTranslateY(), 6);
			stream.write(32);
			stream.writeASCII("Tm");
			stream.write(10);
		}

		/// <summary>
		/// The size arrives in twips and is written through the stream's twips-to-points
		/// conversion.
		/// </summary>
		public virtual void SetFont(string str, int i)
		{
			WriteIndent();
			stream.write(47);
			stream.writeASCII(str);
			stream.write(32);
			stream.writeTwipsAsPoints(i);
			stream.write(32);
			stream.writeASCII("Tf");
			stream.write(10);
		}

		/// <summary>
		/// Called at the start of every operator line; in compact mode it writes nothing.
		/// </summary>
		private void WriteIndent()
		{
			if (humanReadable)
			{
				for (int i = 0; i < indentLevel; i++)
				{
					stream.write(32);
					stream.write(32);
				}
			}
		}

		public virtual void CurveTo(double d1, double d2, double d3, double d4, double d5, double d6)
		{
			WriteIndent();
			WritePoint(d1, d2);
			WritePoint(d3, d4);
			WritePoint(d5, d6);
			stream.write(99);
			stream.write(10);
		}

		/// <summary>
		/// Each coordinate is followed by a space, so the operator can be appended directly after
		/// the last point.
		/// </summary>
		private void WritePoint(double d1, double d2)
		{
			stream.writeDoubleAsString(d1, 6);
			stream.write(32);
			stream.writeDoubleAsString(d2, 6);
			stream.write(32);
		}

		/// <summary>
		/// Divides each 0–255 component by 255 to get the 0–1 range PDF colour operands use; for
		/// example, a component of 255 becomes 1 and 128 becomes about 0.502.
		/// </summary>
		private void WriteColor(int i)
		{
			stream.writeDoubleAsString(ColorUtils.getRed(i) / 255.0, 6);
			stream.write(32);
			stream.writeDoubleAsString(ColorUtils.getGreen(i) / 255.0, 6);
			stream.write(32);
			stream.writeDoubleAsString(ColorUtils.getBlue(i) / 255.0, 6);
			stream.write(32);
		}

		protected internal override byte[] GetData()
		{
			return stream.toByteArray();
		}

		public virtual void SetCharSpacing(double d)
		{
			WriteIndent();
			stream.writeDoubleAsString(d, 6);
			stream.write(32);
			stream.writeASCII("Tc");
			stream.write(10);
		}

		/// <summary>
		/// Always uses the fixed tag /Tx with no property list; `EndMarkedContent` must close it.
		/// </summary>
		public virtual void BeginMarkedContent()
		{
			WriteIndent();
			stream.writeASCII("/Tx BMC");
			stream.write(10);
			indentLevel++;
		}

		public virtual void EndMarkedContent()
		{
			indentLevel--;
			WriteIndent();
			stream.writeASCII("EMC");
			stream.write(10);
		}

		static PdfContentWriter()
		{
			// Runs base-class set-up before this class reads its setting. Only the exact value
			// "true" for pdf.humanreadable enables readable output, and a missing property means
			// false. Later changes to the property have no effect.
			StreamObject.InitializeClass();
			humanReadable = "true".Equals(java.lang.System.getProperty("pdf.humanreadable", ""));
		}
	}
}
