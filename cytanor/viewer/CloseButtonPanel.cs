/*
 * Paints the normal panel and then draws a small black X from two doubled diagonal lines; clicks
 * are handled by the listener DateWindow attaches.
 */
using java.awt;
using javax.swing;

namespace cytanor.viewer;

[System.Serializable]
internal class CloseButtonPanel : JPanel
{
	internal DateWindow owner;

	internal CloseButtonPanel(DateWindow dw)
	{
		owner = dw;
	}

	public override void paint(Graphics g)
	{
		base.paint(g);
		g.setColor(Color.BLACK);
		g.drawLine(1, 1, 7, 8);
		g.drawLine(2, 1, 8, 8);
		g.drawLine(8, 1, 2, 8);
		g.drawLine(7, 1, 1, 8);
	}
}
