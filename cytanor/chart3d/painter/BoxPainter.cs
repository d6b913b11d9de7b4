/*
 * Paints a box-shaped surface patch as up to four quadrilateral sides plus the quad on corners
 * 4–7, which is split into two triangles. Every face gets the plot's paint for the patch's row and
 * column. The patch's shape code picks which sides are shown, and a dataset with exactly two
 * columns or two rows forces one side on. The faces go to ShapePainter.PaintPolygons in a fixed
 * order.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace cytanor.chart3d.painter
{
	[Implements(new string[] { "cytanor.chart3d.painter.b" })]
	[SourceFile("SourceFile")]
	internal class BoxPainter : IPolygonPainter, IFacePainter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		internal BoxPainter()
		{
		}

		// Builds all six polygons before deciding which to paint. Only the side flags vary between
		// calls, so the two triangles are painted in every case.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 98, 104, 109, 141, 148, 106, 106, 106,
			106, 106, 106, 106, 138, 127, 3, 127, 3, 127,
			3, 159, 3, 125, 157, 105, 105, 105, 105, 105,
			137, 100, 100, 100, 132, 159, 17, 100, 131, 100,
			131, 100, 131, 100, 131, 100, 100, 131, 100, 100,
			131, 100, 100, 131, 100, 100, 227, 70, 101, 164,
			101, 196, 101, 148, 101, 212, 153, 101, 148, 101,
			182
		})]
		public virtual void Paint(geom.SurfacePatch patch, geom.Chart3DRenderer renderer, chart3d.PlotView view)
		{
			Plot3D plot3D = view.Plot();
			// The row and column counts are read only for the checks below against the value 2.
			int rowCount = plot3D.getDataset().getRowCount();
			int columnCount = plot3D.getDataset().getColumnCount();
			java.awt.Paint paint = plot3D.getPaint(patch.getRow(), patch.getColumn());
			geom.Point4D corner0 = patch.CornerAt(0);
			geom.Point4D corner1 = patch.CornerAt(1);
			geom.Point4D corner2 = patch.CornerAt(2);
			geom.Point4D corner3 = patch.CornerAt(3);
			geom.Point4D corner4 = patch.CornerAt(4);
			geom.Point4D corner5 = patch.CornerAt(5);
			geom.Point4D corner6 = patch.CornerAt(6);
			geom.Point4D corner7 = patch.CornerAt(7);
			// Each side joins one edge of corners 0–3 to the matching edge of corners 4–7. For
			// example, sideB runs 0, 4, 5, 1, linking edge 0–1 to edge 4–5.
			geom.Polygon3D sideA = new geom.Polygon3D(new geom.Point4D[4] { corner1, corner5, corner6, corner2 });
			geom.Polygon3D sideB = new geom.Polygon3D(new geom.Point4D[4] { corner0, corner4, corner5, corner1 });
			geom.Polygon3D sideC = new geom.Polygon3D(new geom.Point4D[4] { corner2, corner6, corner7, corner3 });
			geom.Polygon3D sideD = new geom.Polygon3D(new geom.Point4D[4] { corner0, corner4, corner7, corner3 });
			// The quad 4-5-6-7 is cut along its diagonal 4–6 into triangles 4-5-6 and 4-6-7.
			geom.Polygon3D topFirstHalf = new geom.Polygon3D(new geom.Point4D[3] { corner4, corner5, corner6 });
			geom.Polygon3D topSecondHalf = new geom.Polygon3D(new geom.Point4D[3] { corner4, corner6, corner7 });
			sideA.setPaint(paint);
			sideB.setPaint(paint);
			sideC.setPaint(paint);
			sideD.setPaint(paint);
			topFirstHalf.setPaint(paint);
			topSecondHalf.setPaint(paint);
			// These are int flags, where any nonzero value means the side is painted.
			int showSideA = 0;
			int showSideB = 0;
			int showSideC = 0;
			int showSideD = 0;
			// Codes 1–4 show one side and codes 5–8 show two; code 7, for example, shows D and B.
			// Any other code leaves every flag at 0, so only the triangles are drawn unless a
			// count check below applies.
			switch (patch.ShapeCode())
			{
			case 1:
				showSideB = 1;
				break;
			case 2:
				showSideA = 1;
				break;
			case 3:
				showSideC = 1;
				break;
			case 4:
				showSideD = 1;
				break;
			case 5:
				showSideA = 1;
				showSideB = 1;
				break;
			case 6:
				showSideA = 1;
				showSideC = 1;
				break;
			case 7:
				showSideD = 1;
				showSideB = 1;
				break;
			case 8:
				showSideD = 1;
				showSideC = 1;
				break;
			}
			// These checks run after the switch, so they can only add a side, never remove one
			// chosen by the shape code.
			if (columnCount == 2)
			{
				showSideC = 1;
			}
			if (rowCount == 2)
			{
				showSideA = 1;
			}
			// The calls run in the order A, B, triangles, C, D. Each call gets its own new array
			// and the flag false.
			if (showSideA != 0)
			{
				ShapePainter.PaintPolygons(new geom.Polygon3D[1] { sideA }, renderer, view, false);
			}
			if (showSideB != 0)
			{
				ShapePainter.PaintPolygons(new geom.Polygon3D[1] { sideB }, renderer, view, false);
			}
			ShapePainter.PaintPolygons(new geom.Polygon3D[2] { topFirstHalf, topSecondHalf }, renderer, view, false);
			if (showSideC != 0)
			{
				ShapePainter.PaintPolygons(new geom.Polygon3D[1] { sideC }, renderer, view, false);
			}
			if (showSideD != 0)
			{
				ShapePainter.PaintPolygons(new geom.Polygon3D[1] { sideD }, renderer, view, false);
			}
		}
	}
}
