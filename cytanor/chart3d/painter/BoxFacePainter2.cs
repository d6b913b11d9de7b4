/*
 * Turns one bar into seven flat faces of a box with the vertical edge at the fourth and eighth
 * corners cut off diagonally, and gives each face a shade of the series paint. The faces go back
 * through the SurfacePainterBase contract, whose Paint depth-sorts and fills them. Each face
 * carries a position point, and the sort in ShapePainter projects that point, so the order of the
 * returned array does not decide what is drawn on top.
 */
namespace cytanor.chart3d.painter;

internal class BoxFacePainter2 : SurfacePainterBase
{
	internal BoxFacePainter2()
	{
	}

	public override geom.Polygon3D[] BuildFaces(geom.Bar3D bar, geom.Chart3DRenderer renderer, PlotView view)
	{
		java.awt.Paint paint = view.Plot().getPaint(bar.getRow(), bar.getColumn());
		java.awt.Paint lessBrighter = cytanor.jfree.chart.plot.PlotUtilities.getLessBrighter(paint);
		java.awt.Paint lessDarker = cytanor.jfree.chart.plot.PlotUtilities.getLessDarker(paint);
		java.awt.Paint brighter = cytanor.jfree.chart.plot.PlotUtilities.getBrighter(paint);
		geom.Point4D d = bar.GetCorner(0);
		geom.Point4D d2 = bar.GetCorner(1);
		geom.Point4D d3 = bar.GetCorner(2);
		geom.Point4D d4 = bar.GetCorner(3);
		geom.Point4D d5 = bar.GetCorner(4);
		geom.Point4D d6 = bar.GetCorner(5);
		geom.Point4D d7 = bar.GetCorner(6);
		geom.Point4D d8 = bar.GetCorner(7);
		// The bevel is chosen so that the diagonal cut, bevel·√2 long when both axes use the same
		// width, equals the straight edge left over: width 10 gives bevel ≈ 4.142 and rest ≈ 5.858
		// ≈ 4.142·√2.
		double bevel = bar.GetWidth() / (java.lang.Math.sqrt(2.0) + 1.0);
		double rest = bar.GetWidth() - bevel;
		geom.Point4D cutBackZ = d4.OffsetZ(-bevel);
		geom.Point4D cutBackX = d4.OffsetX(-bevel);
		geom.Point4D cutTopZ = d8.OffsetZ(-bevel);
		geom.Point4D cutTopX = d8.OffsetX(-bevel);
		geom.Polygon3D e = new geom.Polygon3D(new geom.Point4D[4] { d2, d6, d7, d3 });
		geom.Polygon3D e2 = new geom.Polygon3D(new geom.Point4D[4] { d, d5, d6, d2 });
		geom.Polygon3D e3 = new geom.Polygon3D(new geom.Point4D[4] { d3, d7, cutTopZ, cutBackZ });
		geom.Polygon3D e4 = new geom.Polygon3D(new geom.Point4D[4] { d, d5, cutTopX, cutBackX });
		geom.Polygon3D e5 = new geom.Polygon3D(new geom.Point4D[5] { d5, d6, d7, cutTopZ, cutTopX });
		geom.Polygon3D e6 = new geom.Polygon3D(new geom.Point4D[5] { d, d2, d3, cutBackZ, cutBackX });
		geom.Polygon3D e7 = new geom.Polygon3D(new geom.Point4D[4] { cutBackX, cutTopX, cutTopZ, cutBackZ });
		e.setPaint(paint);
		e2.setPaint(paint);
		// The top face (e5) gets the brighter shade, and the faces beside the cut get the lighter
		// or darker variants. The remaining faces keep the plain paint.
		e3.setPaint(lessDarker);
		e4.setPaint(lessBrighter);
		e5.setPaint(brighter);
		e6.setPaint(lessDarker);
		e7.setPaint(paint);
		double halfWidth = bar.GetWidth() / 2.0;
		double halfHeight = bar.GetHeight() / 2.0;
		double halfDepth = bar.GetDepth() / 2.0;
		// Positions are the points the depth sort projects; e3 and e4 sit midway along the
		// straight part left after the cut (rest / 2), and e7 sits on the diagonal.
		e.SetPosition(d2.OffsetX(halfWidth).OffsetY(halfHeight));
		e2.SetPosition(d2.OffsetZ(halfDepth).OffsetY(halfHeight));
		e3.SetPosition(d3.OffsetZ(rest / 2.0).OffsetY(halfHeight));
		e4.SetPosition(d.OffsetX(rest / 2.0).OffsetY(halfHeight));
		e5.SetPosition(d6.OffsetX(bevel).OffsetZ(bevel));
		e6.SetPosition(d2.OffsetX(bevel).OffsetZ(bevel));
		e7.SetPosition(d4.OffsetX(-bevel / 2.0).OffsetZ(-bevel / 2.0).OffsetY(halfHeight));
		return new geom.Polygon3D[7] { e, e2, e3, e4, e5, e6, e7 };
	}
}
