/*
 * Attaches to one grid cell: hovering tints the cell blue and leaving restores white. A click
 * stores the cell's index as selectedIndex, then hides and disposes the dialog, which ends the
 * modal wait in DateWindow's constructor.
 */
using java.awt;
using java.awt.@event;
using javax.swing;

namespace cytanor.viewer;

internal class DayLabelListener : MouseAdapter
{
	internal DateWindow owner;

	private int index;

	public DayLabelListener(DateWindow dw, int i)
	{
		owner = dw;
		index = i;
	}

	public override void mouseEntered(MouseEvent e)
	{
		if (index != -1)
		{
			DateWindow.GetDayLabels(owner)[index].setBackground(new Color(80, 120, 255));
		}
	}

	public override void mouseExited(MouseEvent e)
	{
		if (index != -1)
		{
			DateWindow.GetDayLabels(owner)[index].setBackground(Color.WHITE);
		}
	}

	public override void mouseClicked(MouseEvent e)
	{
		if (index != -1)
		{
			DateWindow.SetSelectedIndex(owner, index);
			owner.setVisible(false);
			owner.dispose();
		}
	}
}
