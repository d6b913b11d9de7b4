/*
 * Makes the now label bold on hover and plain on exit. A click chooses the current moment:
 * viewDate and initialDate become now, the spinner shows it, and the dialog is hidden without
 * being disposed.
 */
using java.awt;
using java.awt.@event;
using java.util;
using javax.swing;

namespace cytanor.viewer;

internal class NowLabelListener : MouseAdapter
{
	internal DateWindow owner;

	internal NowLabelListener(DateWindow dw)
	{
		owner = dw;
	}

	public override void mouseEntered(MouseEvent e)
	{
		DateWindow.GetNowLabel(owner).setFont(DateWindow.GetNowLabel(owner).getFont().deriveFont(java.awt.Font.BOLD));
		DateWindow.GetNowLabel(owner).repaint();
	}

	public override void mouseClicked(MouseEvent e)
	{
		DateWindow.SetViewDate(owner, DateWindow.SetInitialDate(owner, Calendar.getInstance().getTime()));
		// Replaces the grid dates with a one-element array so selectedIndex 0 points at today's
		// date for getSelected.
		DateWindow.SetCalendarDates(owner, new Date[1] { Calendar.getInstance().getTime() });
		DateWindow.SetSelectedIndex(owner, 0);
		DateWindow.GetTimeSpinner(owner).setValue(DateWindow.GetViewDate(owner));
		owner.setVisible(false);
	}

	public override void mouseExited(MouseEvent e)
	{
		DateWindow.GetNowLabel(owner).setFont(DateWindow.GetNowLabel(owner).getFont().deriveFont(java.awt.Font.PLAIN));
		DateWindow.GetNowLabel(owner).repaint();
	}
}
