/*
 * Builds a bar's faces as an eight-sided prism. CreateOctagon makes two octagonal outlines, one
 * from bar corner 1 and one from corner 5. BuildFaces joins matching vertices of the two outlines
 * into side quads and adds both octagons as caps. The sides cycle through four shades derived from
 * the plot's paint, while the caps get two others. Every face is given a reference point with
 * SetPosition.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace cytanor.chart3d.painter
{
	[SourceFile("SourceFile")]
	internal class CylinderPainter2 : SurfacePainterBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(15)]
		internal CylinderPainter2()
		{
		}

		/// <summary>
		/// Because CreateOctagon always returns eight points, the result always holds 10 faces.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 66, 121, 104, 104, 104, 201, 107, 106,
			127, 2, 201, 107, 106, 127, 2, 169, 107, 110,
			116, 127, 18, 112, 154, 109, 131, 108, 131, 108,
			131, 108, 227, 69, 127, 4, 127, 4, 127, 2,
			246, 40, 236, 91, 109, 111, 105, 139
		})]
		public override geom.Polygon3D[] BuildFaces(geom.Bar3D bar, geom.Chart3DRenderer renderer, chart3d.PlotView view)
		{
			java.awt.Paint paint = view.Plot().getPaint(bar.getRow(), bar.getColumn());
			java.awt.Paint lessBrighter = cytanor.jfree.chart.plot.PlotUtilities.getLessBrighter(paint);
			java.awt.Paint lessDarker = cytanor.jfree.chart.plot.PlotUtilities.getLessDarker(paint);
			java.awt.Paint brighter = cytanor.jfree.chart.plot.PlotUtilities.getBrighter(paint);
			java.awt.Paint darker = cytanor.jfree.chart.plot.PlotUtilities.getDarker(paint);
			geom.Point4D[] firstOutline = this.CreateOctagon(bar, true);
			geom.Polygon3D firstCap = new geom.Polygon3D(firstOutline);
			// The cap's reference point is vertex 2 moved forward by half of E, the radius that
			// CreateOctagon puts vertex 2 before the centre Z.
			firstCap.SetPosition(firstOutline[2].OffsetZ((double)bar.GetWidth() / 2.0));
			firstCap.setPaint(lessDarker);
			geom.Point4D[] secondOutline = this.CreateOctagon(bar, false);
			geom.Polygon3D secondCap = new geom.Polygon3D(secondOutline);
			secondCap.SetPosition(secondOutline[2].OffsetZ((double)bar.GetWidth() / 2.0));
			secondCap.setPaint(brighter);
			// There is one side per outline vertex, which makes eight sides.
			geom.Polygon3D[] sides = new geom.Polygon3D[firstOutline.Length];
			int index = 0;
			while (index < sides.Length)
			{
				// The index wraps at the end, so side 7 uses next = 0 and the ring closes back to
				// the first vertex.
				int next = (index + 1) % sides.Length;
				// The vertex order first[i], second[i], second[next], first[next] walks around the
				// quad without crossing its edges.
				sides[index] = new geom.Polygon3D(new geom.Point4D[4]
				{
					firstOutline[index],
					secondOutline[index],
					secondOutline[next],
					firstOutline[next]
				});
				// Shades repeat every four sides. Sides 0 and 4 are darker, 1 and 5 lessBrighter,
				// 2 and 6 the base paint, and 3 and 7 lessDarker.
				switch (index % 4)
				{
				case 0:
					sides[index].setPaint(darker);
					break;
				case 1:
					sides[index].setPaint(lessBrighter);
					break;
				case 2:
					sides[index].setPaint(paint);
					break;
				case 3:
					sides[index].setPaint(lessDarker);
					break;
				}
				// A side's reference point uses the midpoint of its edge in X and Z, taken from
				// the first outline. Its Y lies halfway along the depth, starting from corner 1's
				// Y.
				double centerX = (double)(firstOutline[index].X() + firstOutline[next].X()) / 2.0;
				double centerZ = (double)(firstOutline[index].Z() + firstOutline[next].Z()) / 2.0;
				double centerY = (double)bar.GetCorner(1).Y() + (double)bar.GetDepth() / 2.0;
				sides[index].SetPosition(geom.Point4D.FromCoords(centerX, centerY, centerZ));
				index++;
			}
			// Sides fill indices 0–7, the first cap goes at index 8 and the second cap at index 9.
			geom.Polygon3D[] faces = new geom.Polygon3D[sides.Length + 2];
			Array.Copy(sides, 0, faces, 0, sides.Length);
			faces[sides.Length] = firstCap;
			faces[sides.Length + 1] = secondCap;
			return faces;
		}

		/// <summary>
		/// Places eight vertices on a circle of radius width/2 around (corner.X + width/2, corner.Z
		/// + height/2), all at the corner's Y. The centre Z uses the height while the radius uses
		/// the width.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 120, 65, 67, 136, 117, 137, 123, 123, 148, 108, 104, 116, 116, 117, 106,
			248, 58, 236, 73
		})]
		private geom.Point4D[] CreateOctagon(geom.Bar3D bar, bool first)
		{
			geom.Point4D[] points = new geom.Point4D[8];
			geom.Point4D corner = (first ? bar.GetCorner(1) : bar.GetCorner(5));
			double y = corner.Y();
			double centerX = (double)corner.X() + (double)bar.GetWidth() / 2.0;
			double centerZ = (double)corner.Z() + (double)bar.GetHeight() / 2.0;
			double radius = (double)bar.GetWidth() / 2.0;
			int step = 0;
			// Steps 0–4 cover 0° to 180° in 45° steps, filling points[step] with Z = centerZ −
			// sin·r. Steps 1–3 also fill the mirror point points[8 − step] with Z = centerZ +
			// sin·r. For example, at step 2 (90°) points[2] sits at centerZ − r and points[6] at
			// centerZ + r. Steps 0 and 4 lie on the centre line, so they have no mirror.
			while (step <= 4)
			{
				int angle = step * 45;
				double offsetX = java.lang.Math.cos(java.lang.Math.toRadians(angle)) * radius;
				double offsetZ = java.lang.Math.sin(java.lang.Math.toRadians(angle)) * radius;
				points[step] = geom.Point4D.FromCoords(centerX + offsetX, y, centerZ - offsetZ);
				switch (step)
				{
				case 0:
				case 4:
					break;
				default:
					points[points.Length - step] = geom.Point4D.FromCoords(centerX + offsetX, y, centerZ + offsetZ);
					break;
				}
				step++;
			}
			return points;
		}
	}
}
