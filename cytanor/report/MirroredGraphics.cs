using java.awt;

namespace cytanor.report
{
	/// <summary>
	/// Graphics for a right-to-left report: everything drawn is mirrored over the given width
	/// (x becomes width - x), so a chart's layout runs from right to left, while text still reads
	/// left to right: a string is drawn unmirrored where its mirrored image would lie.
	/// </summary>
	public class MirroredGraphics : cytanor.shared.utils.LayerGraphics2D
	{
		public MirroredGraphics(Graphics2D graphics, double width)
			: base(Mirror(graphics, width))
		{
		}

		private static Graphics2D Mirror(Graphics2D graphics, double width)
		{
			Graphics2D mirrored = (Graphics2D)graphics.create();
			mirrored.translate(width, 0.0);
			mirrored.scale(-1.0, 1.0);
			return mirrored;
		}

		public override void drawString(string str, float x, float y)
		{
			java.awt.geom.AffineTransform saved = getTransform();
			// Flipped back around the string's own extent: it starts where the mirrored string ends.
			translate(x + getFontMetrics().stringWidth(str), y);
			scale(-1.0, 1.0);
			base.drawString(str, 0f, 0f);
			setTransform(saved);
		}

		public override void drawString(string str, int x, int y)
		{
			drawString(str, x, y);
		}
	}
}
