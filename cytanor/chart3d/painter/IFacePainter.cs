namespace cytanor.chart3d.painter
{
	/// <summary>
	/// A painter of a 3-D chart style: an ILinePainter paints bars, an IPolygonPainter surface
	/// patches (see Plot3D).
	/// </summary>
	public interface IFacePainter
	{
	}
}
