using java.awt;

namespace cytanor.report.renderer.doc
{
	/// <summary>The drawing surface of a format: pictures, free graphics and error boxes.</summary>
	public interface IGraphicsSurface
	{
		byte[] RenderImage(Image image, byte[] data, string text1, Rectangle bounds, Rectangle clip, BoxStyle style, string text2, string text3, string text4);
		Graphics2D CreateGraphics(int x, int y, int width, int height, BoxStyle style, string text1, string text2);
		void DrawError(Graphics2D graphics, global::java.lang.Exception exception);
	}
}
