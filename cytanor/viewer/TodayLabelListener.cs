/*
 * Mouse handler for a DateWindow's today label. Hovering bolds it and leaving restores the plain
 * style. A click sets the view and initial dates to now, makes now the only calendar date, selects
 * it and hides the window.
 */
using java.awt;
using java.awt.@event;
using java.util;
using javax.swing;

namespace cytanor.viewer;

internal class TodayLabelListener : MouseAdapter
{
	internal DateWindow owner;

	internal TodayLabelListener(DateWindow dw)
	{
		owner = dw;
	}

	public override void mouseEntered(MouseEvent e)
	{
		DateWindow.GetTodayLabel(owner).setFont(DateWindow.GetTodayLabel(owner).getFont().deriveFont(java.awt.Font.BOLD));
		DateWindow.GetTodayLabel(owner).repaint();
	}

	/// <summary>
	/// Points the picker at today, using a one-element date array so that index 0 resolves to the
	/// current time.
	/// </summary>
	public override void mouseClicked(MouseEvent e)
	{
		DateWindow.SetViewDate(owner, DateWindow.SetInitialDate(owner, Calendar.getInstance().getTime()));
		// This is a separate getInstance call from the one above, so the array's date can be a few
		// milliseconds later than the view date.
		DateWindow.SetCalendarDates(owner, new Date[1] { Calendar.getInstance().getTime() });
		DateWindow.SetSelectedIndex(owner, 0);
		owner.setVisible(false);
	}

	public override void mouseExited(MouseEvent e)
	{
		DateWindow.GetTodayLabel(owner).setFont(DateWindow.GetTodayLabel(owner).getFont().deriveFont(java.awt.Font.PLAIN));
		DateWindow.GetTodayLabel(owner).repaint();
	}
}
