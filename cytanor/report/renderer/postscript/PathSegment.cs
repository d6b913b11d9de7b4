/*
 * Builds and writes vector paths as flat lists of PathSegment records, where Kind sets each
 * record's meaning. Kinds 0 and 1 start a subpath at PointX/PointY, and 0 also marks that subpath
 * for closing. Kind 3 is a straight line to the point, Kind 2 a cubic curve through two control
 * points to the point, and Kind 4 ends the list. The Create methods fill fixed-size lists for
 * lines, rectangles and rounded rectangles, and FromShape/FromShapeScaled turn a java.awt Shape's
 * path iterator into the same form. WritePath walks a list up to its Kind 4 entry, emitting
 * coordinates and an operator byte per segment, and the fill methods add a fill operator after it.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.shared.utils;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.renderer.postscript
{
	[SourceFile("SourceFile")]
	internal class PathSegment : global::java.lang.Object
	{
		/// <summary>
		/// Any value other than 0 to 4 makes WritePath throw a RuntimeException when it reaches the
		/// segment.
		/// </summary>
		internal int Kind;

		internal double ControlX1;

		internal double ControlY1;

		internal double ControlX2;

		internal double ControlY2;

		internal double PointX;

		internal double PointY;

		[LineNumberTable(14)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PathSegment()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 15, 162, 105, 137, 163, 99, 109, 109, 159,
			2, 100, 105, 105, 169, 99, 110, 105, 110, 105,
			105, 137, 134, 100, 105, 105, 169, 99, 110, 105,
			110, 105, 105, 105, 134, 110, 105, 110, 105, 105,
			105, 134, 110, 105, 110, 105, 110, 105, 110, 105,
			110, 105, 110, 105, 105, 105, 131, 145, 178, 100,
			105, 139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WritePath(MemoryStream output, ItemList path)
		{
			// These two bytes are written even when the first segment is already the terminator,
			// so an empty path still produces output.
			output.write(110);
			output.write(10);
			// closeSubpath stays true while the current subpath was opened by Kind 0, and decides
			// whether byte 104 is written before the next subpath starts or after the last
			// segment.
			bool closeSubpath = false;
			int index = 0;
			// The list is read from index 0 up to the first Kind 4 entry; segments after it are
			// never written.
			PathSegment segment = path.ElementAt(index++);
			while (segment.Kind != 4)
			{
				switch (segment.Kind)
				{
				case 1:
					if (closeSubpath)
					{
						output.write(32);
						output.write(104);
						output.write(10);
					}
					closeSubpath = false;
					output.writeDoubleAsString(segment.PointX, 1);
					output.write(32);
					output.writeDoubleAsString(segment.PointY, 1);
					output.write(32);
					output.write(109);
					output.write(10);
					break;
				// Example: Kinds 0, 3, 3, 0, 3, 4 write the first point, two lines, then byte 104
				// before the second start point because the first subpath was opened with Kind 0,
				// and byte 104 again after the loop for the second subpath.
				case 0:
					if (closeSubpath)
					{
						output.write(32);
						output.write(104);
						output.write(10);
					}
					closeSubpath = true;
					output.writeDoubleAsString(segment.PointX, 1);
					output.write(32);
					output.writeDoubleAsString(segment.PointY, 1);
					output.write(32);
					output.write(109);
					output.write(10);
					break;
				case 3:
					output.writeDoubleAsString(segment.PointX, 1);
					output.write(32);
					output.writeDoubleAsString(segment.PointY, 1);
					output.write(32);
					output.write(108);
					output.write(10);
					break;
				// Only the two control points and the end point are stored; the curve begins at
				// the previous segment's point.
				case 2:
					output.writeDoubleAsString(segment.ControlX1, 1);
					output.write(32);
					output.writeDoubleAsString(segment.ControlY1, 1);
					output.write(32);
					output.writeDoubleAsString(segment.ControlX2, 1);
					output.write(32);
					output.writeDoubleAsString(segment.ControlY2, 1);
					output.write(32);
					output.writeDoubleAsString(segment.PointX, 1);
					output.write(32);
					output.writeDoubleAsString(segment.PointY, 1);
					output.write(32);
					output.write(99);
					output.write(10);
					break;
				default:
					throw new global::java.lang.RuntimeException("Internal exception parsing bezier path");
				}
				segment = path.ElementAt(index++);
			}
			if (closeSubpath)
			{
				output.write(104);
				output.write(10);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 162, 104, 110, 112, 112, 110, 112, 112,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ItemList CreateLine(int x1, int y1, int x2, int y2)
		{
			// Three slots are filled by index: a Kind 1 start that is not marked for closing, a
			// Kind 3 line end, and the Kind 4 terminator WritePath needs to stop.
			ItemList path = new ItemList(3);
			path.ElementAt(0).Kind = 1;
			path.ElementAt(0).PointX = x1;
			path.ElementAt(0).PointY = y1;
			path.ElementAt(1).Kind = 3;
			path.ElementAt(1).PointX = x2;
			path.ElementAt(1).PointY = y2;
			path.ElementAt(2).Kind = 4;
			return path;
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 162, 104, 110, 112, 112, 110, 114, 112,
			110, 114, 114, 110, 112, 114, 110, 112, 112, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ItemList CreateRectangle(int x, int y, int width, int height)
		{
			// Six slots: a Kind 0 start, four Kind 3 lines that return to the start corner, and
			// the terminator. Example: (10, 20, 5, 3) visits (10,20), (15,20), (15,23), (10,23),
			// (10,20), and WritePath writes its closing byte after the last line.
			ItemList path = new ItemList(6);
			path.ElementAt(0).Kind = 0;
			path.ElementAt(0).PointX = x;
			path.ElementAt(0).PointY = y;
			path.ElementAt(1).Kind = 3;
			path.ElementAt(1).PointX = x + width;
			path.ElementAt(1).PointY = y;
			path.ElementAt(2).Kind = 3;
			path.ElementAt(2).PointX = x + width;
			path.ElementAt(2).PointY = y + height;
			path.ElementAt(3).Kind = 3;
			path.ElementAt(3).PointX = x;
			path.ElementAt(3).PointY = y + height;
			path.ElementAt(4).Kind = 3;
			path.ElementAt(4).PointX = x;
			path.ElementAt(4).PointY = y;
			path.ElementAt(5).Kind = 4;
			return path;
		}

		[LineNumberTable(new byte[]
		{
			159, 122, 98, 101, 99, 100, 132, 101, 99, 100,
			164, 106, 106, 102, 132, 102, 228, 69, 105, 105,
			105, 105, 103, 135, 102, 105, 105, 134, 105, 102,
			102, 137, 102, 105, 105, 134, 105, 102, 102, 169,
			108, 110, 114, 105, 105, 105, 105, 102, 105, 105,
			134, 105, 102, 102, 137, 102, 105, 105, 134, 105,
			102, 102, 137, 106, 164, 112, 117, 117, 103, 112,
			117, 117, 117, 117, 117, 117, 103, 107, 112, 117,
			117, 135, 112, 117, 117, 117, 117, 117, 117, 103,
			107, 112, 117, 117, 135, 112, 117, 117, 117, 117,
			117, 117, 103, 107, 112, 117, 117, 135, 112, 117,
			117, 117, 117, 117, 117, 103, 107, 112, 117, 117,
			135, 112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ItemList CreateRoundedRectangle(int x1, int y1, int x2, int y2, global::cytanor.report.Element element, int arcWidth, int arcHeight)
		{
			// The swaps leave y1 as the larger y and x1 as the smaller x, so the corner arrays
			// below can rely on that order whatever order the caller used.
			if (y1 < y2)
			{
				int temp = y1;
				y1 = y2;
				y2 = temp;
			}
			if (x1 > x2)
			{
				int temp2 = x1;
				x1 = x2;
				x2 = temp2;
			}
			int width = global::java.lang.Math.abs(x2 - x1);
			int height = global::java.lang.Math.abs(y2 - y1);
			// Arcs are clamped to the box, so each radius is at most half the width or height and
			// opposite corner arcs can at most meet.
			if (arcWidth > width)
			{
				arcWidth = width;
			}
			if (arcHeight > height)
			{
				arcHeight = height;
			}
			int[] startX = new int[4];
			int[] startY = new int[4];
			int[] endX = new int[4];
			int[] endY = new int[4];
			// Example: arcWidth 20 and arcHeight 10 give radiusX 10 and radiusY 5 by integer
			// division, so corner 0 runs from (x1, y1 - 5) to (x1 + 10, y1).
			int radiusX = arcWidth / 2;
			int radiusY = arcHeight / 2;
			// Corners 0 to 3 go around the box: x1 side to y1 side, y1 to x2, x2 to y2, y2 back to
			// x1. Each corner ends on the same edge where the next one starts.
			startX[0] = x1;
			startY[0] = y1 - radiusY;
			endX[0] = x1 + radiusX;
			endY[0] = y1;
			startX[1] = x2 - radiusX;
			startY[1] = y1;
			endX[1] = x2;
			endY[1] = startY[0];
			startX[2] = x2;
			startY[2] = y2 + radiusY;
			endX[2] = startX[1];
			endY[2] = y2;
			startX[3] = endX[0];
			startY[3] = y2;
			endX[3] = x1;
			endY[3] = startY[2];
			// Control points lie on the box edges, offset from each corner by this fraction of the
			// radius, with the y offset further scaled by 3/4. Example: radius 10 gives d2i(5.236)
			// = 5 in x and 5 * 3 / 4 = 3 in y.
			double factor = global::System.Math.PI / 6.0;
			int controlOffsetX = ByteCodeHelper.d2i(radiusX * factor);
			int controlOffsetY = ByteCodeHelper.d2i(radiusY * factor) * 3 / 4;
			int[] controlX1 = new int[4];
			int[] controlY1 = new int[4];
			int[] controlX2 = new int[4];
			int[] controlY2 = new int[4];
			controlX1[0] = x1;
			controlY1[0] = y1 - controlOffsetY;
			controlX2[0] = x1 + controlOffsetX;
			controlY2[0] = y1;
			controlX1[1] = x2 - controlOffsetX;
			controlY1[1] = y1;
			controlX2[1] = x2;
			controlY2[1] = y1 - controlOffsetY;
			controlX1[2] = x2;
			controlY1[2] = y2 + controlOffsetY;
			controlX2[2] = x2 - controlOffsetX;
			controlY2[2] = y2;
			controlX1[3] = x1 + controlOffsetX;
			controlY1[3] = y2;
			controlX2[3] = x1;
			controlY2[3] = y2 + controlOffsetY;
			// Ten slots fit the largest case: one start, four curves, four connecting lines and
			// the terminator. index counts the slots used, and unused slots sit after the
			// terminator, where WritePath never reads.
			ItemList path = new ItemList(10);
			int index = 0;
			path.ElementAt(index).Kind = 0;
			path.ElementAt(index).PointX = startX[0];
			path.ElementAt(index).PointY = startY[0];
			index++;
			path.ElementAt(index).Kind = 2;
			path.ElementAt(index).ControlX1 = controlX1[0];
			path.ElementAt(index).ControlY1 = controlY1[0];
			path.ElementAt(index).ControlX2 = controlX2[0];
			path.ElementAt(index).ControlY2 = controlY2[0];
			path.ElementAt(index).PointX = endX[0];
			path.ElementAt(index).PointY = endY[0];
			index++;
			// A straight edge is added only where two arcs do not already meet. Example: width 20
			// with arcWidth 20 makes both ends x1 + 10 and adds no line, while width 21 leaves a
			// 1-unit line.
			if (endX[0] != startX[1])
			{
				path.ElementAt(index).Kind = 3;
				path.ElementAt(index).PointX = startX[1];
				path.ElementAt(index).PointY = startY[1];
				index++;
			}
			path.ElementAt(index).Kind = 2;
			path.ElementAt(index).ControlX1 = controlX1[1];
			path.ElementAt(index).ControlY1 = controlY1[1];
			path.ElementAt(index).ControlX2 = controlX2[1];
			path.ElementAt(index).ControlY2 = controlY2[1];
			path.ElementAt(index).PointX = endX[1];
			path.ElementAt(index).PointY = endY[1];
			index++;
			if (endY[1] != startY[2])
			{
				path.ElementAt(index).Kind = 3;
				path.ElementAt(index).PointX = startX[2];
				path.ElementAt(index).PointY = startY[2];
				index++;
			}
			path.ElementAt(index).Kind = 2;
			path.ElementAt(index).ControlX1 = controlX1[2];
			path.ElementAt(index).ControlY1 = controlY1[2];
			path.ElementAt(index).ControlX2 = controlX2[2];
			path.ElementAt(index).ControlY2 = controlY2[2];
			path.ElementAt(index).PointX = endX[2];
			path.ElementAt(index).PointY = endY[2];
			index++;
			if (endX[2] != startX[3])
			{
				path.ElementAt(index).Kind = 3;
				path.ElementAt(index).PointX = startX[3];
				path.ElementAt(index).PointY = startY[3];
				index++;
			}
			path.ElementAt(index).Kind = 2;
			path.ElementAt(index).ControlX1 = controlX1[3];
			path.ElementAt(index).ControlY1 = controlY1[3];
			path.ElementAt(index).ControlX2 = controlX2[3];
			path.ElementAt(index).ControlY2 = controlY2[3];
			path.ElementAt(index).PointX = endX[3];
			path.ElementAt(index).PointY = endY[3];
			index++;
			// The last edge returns to the Kind 0 start point, so WritePath closes the outline
			// once it reaches the terminator.
			if (endY[3] != startY[0])
			{
				path.ElementAt(index).Kind = 3;
				path.ElementAt(index).PointX = startX[0];
				path.ElementAt(index).PointY = startY[0];
				index++;
			}
			path.ElementAt(index).Kind = 4;
			return path;
		}

		[LineNumberTable(new byte[]
		{
			159, 46, 161, 67, 168, 137, 104, 132, 108, 136,
			170, 223, 2, 100, 139, 137, 113, 113, 198, 105,
			113, 113, 198, 169, 107, 102, 134, 112, 240, 75,
			107, 107, 113, 177, 113, 113, 198, 105, 113, 113,
			113, 113, 113, 113, 195, 103, 108, 105, 169, 243,
			70, 105, 103, 134, 107, 105, 116, 104, 105, 117,
			117, 105, 104, 105, 105, 131, 104, 105, 169
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ItemList FromShape(global::java.awt.Shape shape, int offsetX, int offsetY, bool closePath)
		{
			// Six floats hold the largest PathIterator step, a cubic's three points.
			float[] coords = new float[6];
			global::java.awt.geom.PathIterator pathIterator = shape.getPathIterator(null);
			ItemList path = new ItemList(0);
			while (true)
			{
				if (pathIterator.isDone())
				{
					break;
				}
				PathSegment segment = new PathSegment();
				// Cases follow java.awt.geom.PathIterator segment types (0 move, 1 line, 2
				// quadratic, 3 cubic, 4 close) and map them to this class's Kind codes.
				switch (pathIterator.currentSegment(coords))
				{
				case 0:
					if (closePath)
					{
						segment.Kind = 0;
					}
					else
					{
						segment.Kind = 1;
					}
					segment.PointX = coords[0] + offsetX;
					segment.PointY = coords[1] + offsetY;
					break;
				case 1:
					segment.Kind = 3;
					segment.PointX = coords[0] + offsetX;
					segment.PointY = coords[1] + offsetY;
					break;
				case 2:
				{
					segment.Kind = 2;
					// A quadratic step is stored as a cubic whose control points lie two thirds of
					// the way from each end point to the quadratic control point. If no point
					// exists yet the segment is added with no coordinates.
					int last = path.Size() - 1;
					if (last < 0)
					{
						break;
					}
					double previousX = path.ElementAt(last).PointX;
					double previousY = path.ElementAt(last).PointY;
					double quadX = coords[0] + offsetX;
					double quadY = coords[1] + offsetY;
					segment.PointX = coords[2] + offsetX;
					segment.PointY = coords[3] + offsetY;
					segment.ControlX1 = previousX + 2.0 * (quadX - previousX) / 3.0;
					segment.ControlY1 = previousY + 2.0 * (quadY - previousY) / 3.0;
					segment.ControlX2 = segment.PointX + 2.0 * (quadX - segment.PointX) / 3.0;
					segment.ControlY2 = segment.PointY + 2.0 * (quadY - segment.PointY) / 3.0;
					break;
				}
				case 3:
					segment.Kind = 2;
					segment.ControlX1 = coords[0] + offsetX;
					segment.ControlY1 = coords[1] + offsetY;
					segment.ControlX2 = coords[2] + offsetX;
					segment.ControlY2 = coords[3] + offsetY;
					segment.PointX = coords[4] + offsetX;
					segment.PointY = coords[5] + offsetY;
					break;
				case 4:
					// A close step is dropped unless it is the iterator's last step. The iterator
					// is advanced here because continue skips the next() call at the bottom of the
					// loop.
					pathIterator.next();
					if (!pathIterator.isDone())
					{
						continue;
					}
					// For a final close, a terminator is stored and the first segment is forced to
					// Kind 0, so WritePath closes the first subpath even when closePath was false.
					segment.Kind = 4;
					path.Add(segment);
					path.ElementAt(0).Kind = 0;
					continue;
				}
				path.Add(segment);
				pathIterator.next();
			}
			// If the iterator ended without a close step, a Kind 1 segment at the first point and
			// a terminator are appended. An empty shape yields just the terminator, so the result
			// always ends in Kind 4.
			int lastIndex = path.Size() - 1;
			if (lastIndex >= 0)
			{
				if (path.ElementAt(lastIndex).Kind != 4)
				{
					PathSegment closing = new PathSegment();
					closing.Kind = 1;
					closing.PointX = path.ElementAt(0).PointX;
					closing.PointY = path.ElementAt(0).PointY;
					path.Add(closing);
					PathSegment end = new PathSegment();
					end.Kind = 4;
					path.Add(end);
				}
			}
			else
			{
				PathSegment end2 = new PathSegment();
				end2.Kind = 4;
				path.Add(end2);
			}
			return path;
		}

		[LineNumberTable(new byte[]
		{
			159, 77, 161, 67, 168, 137, 104, 132, 108, 136,
			170, 223, 2, 100, 139, 137, 120, 120, 198, 105,
			120, 120, 198, 169, 107, 102, 134, 112, 240, 75,
			107, 107, 120, 184, 120, 120, 198, 105, 120, 120,
			120, 120, 120, 120, 195, 103, 108, 105, 169, 243,
			70, 105, 103, 134, 107, 105, 116, 104, 105, 117,
			117, 105, 104, 105, 105, 131, 104, 105, 169
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ItemList FromShapeScaled(global::java.awt.Shape shape, int offsetX, int offsetY, bool closePath)
		{
			// Same conversion as FromShape, except each coordinate is multiplied by 15 before the
			// offset is added; example: 2.5 with offset 10 becomes 47.5.
			float[] coords = new float[6];
			global::java.awt.geom.PathIterator pathIterator = shape.getPathIterator(null);
			ItemList path = new ItemList(0);
			while (true)
			{
				if (pathIterator.isDone())
				{
					break;
				}
				PathSegment segment = new PathSegment();
				switch (pathIterator.currentSegment(coords))
				{
				case 0:
					if (closePath)
					{
						segment.Kind = 0;
					}
					else
					{
						segment.Kind = 1;
					}
					segment.PointX = (coords[0] * 15f) + offsetX;
					segment.PointY = (coords[1] * 15f) + offsetY;
					break;
				case 1:
					segment.Kind = 3;
					segment.PointX = (coords[0] * 15f) + offsetX;
					segment.PointY = (coords[1] * 15f) + offsetY;
					break;
				case 2:
				{
					segment.Kind = 2;
					// The quadratic is raised to a cubic as in FromShape. Example: previous (0,0),
					// scaled control (3,3) and end (6,0) give controls (2,2) and (4,2).
					int last = path.Size() - 1;
					if (last < 0)
					{
						break;
					}
					double previousX = path.ElementAt(last).PointX;
					double previousY = path.ElementAt(last).PointY;
					double quadX = (coords[0] * 15f) + offsetX;
					double quadY = (coords[1] * 15f) + offsetY;
					segment.PointX = (coords[2] * 15f) + offsetX;
					segment.PointY = (coords[3] * 15f) + offsetY;
					segment.ControlX1 = previousX + 2.0 * (quadX - previousX) / 3.0;
					segment.ControlY1 = previousY + 2.0 * (quadY - previousY) / 3.0;
					segment.ControlX2 = segment.PointX + 2.0 * (quadX - segment.PointX) / 3.0;
					segment.ControlY2 = segment.PointY + 2.0 * (quadY - segment.PointY) / 3.0;
					break;
				}
				case 3:
					segment.Kind = 2;
					segment.ControlX1 = (coords[0] * 15f) + offsetX;
					segment.ControlY1 = (coords[1] * 15f) + offsetY;
					segment.ControlX2 = (coords[2] * 15f) + offsetX;
					segment.ControlY2 = (coords[3] * 15f) + offsetY;
					segment.PointX = (coords[4] * 15f) + offsetX;
					segment.PointY = (coords[5] * 15f) + offsetY;
					break;
				case 4:
					pathIterator.next();
					if (!pathIterator.isDone())
					{
						continue;
					}
					segment.Kind = 4;
					path.Add(segment);
					path.ElementAt(0).Kind = 0;
					continue;
				}
				path.Add(segment);
				pathIterator.next();
			}
			int lastIndex = path.Size() - 1;
			if (lastIndex >= 0)
			{
				if (path.ElementAt(lastIndex).Kind != 4)
				{
					PathSegment closing = new PathSegment();
					closing.Kind = 1;
					closing.PointX = path.ElementAt(0).PointX;
					closing.PointY = path.ElementAt(0).PointY;
					path.Add(closing);
					PathSegment end = new PathSegment();
					end.Kind = 4;
					path.Add(end);
				}
			}
			else
			{
				PathSegment end2 = new PathSegment();
				end2.Kind = 4;
				path.Add(end2);
			}
			return path;
		}

		[LineNumberTable(new byte[]
		{
			158, 249, 66, 105, 110, 162, 195, 137, 136, 105,
			101, 137, 107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WriteColoredFill(MemoryStream output, ItemList path, int windingRule, int color)
		{
			// A fully transparent color writes only a PostScript comment line and returns,
			// emitting neither path nor fill operator.
			if (global::cytanor.lib.util.ColorUtils.getAlpha(color) == 0)
			{
				output.writeString("%transparent color\n");
				return;
			}
			int currentColor = -1;
			// The color comes before the path, and the fill bytes after it: 102, then 42 when
			// windingRule is anything but 1, then 10.
			PostScriptColorWriter.WriteColor(output, currentColor, color);
			WritePath(output, path);
			output.write(102);
			if (windingRule != 1)
			{
				output.write(42);
			}
			output.write(10);
		}

		[LineNumberTable(new byte[]
		{
			158, 242, 130, 136, 105, 101, 137, 107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WriteFill(MemoryStream output, ItemList path, int windingRule)
		{
			// Same path and fill bytes as WriteColoredFill, without the alpha check or any color
			// output.
			WritePath(output, path);
			output.write(102);
			if (windingRule != 1)
			{
				output.write(42);
			}
			output.write(10);
		}
	}
}
