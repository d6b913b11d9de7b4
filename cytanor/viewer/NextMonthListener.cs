/*
 * Button action for a DateWindow that moves the viewed date forward one month through a Calendar,
 * then asks the window to redraw its calendar.
 */
using java.awt.@event;
using java.util;

namespace cytanor.viewer;

internal class NextMonthListener : object, ActionListener, EventListener
{
	internal DateWindow owner;

	internal NextMonthListener(DateWindow dw)
	{
		owner = dw;
	}

	public virtual void actionPerformed(ActionEvent e)
	{
		Calendar instance = Calendar.getInstance();
		instance.setTime(DateWindow.GetViewDate(owner));
		// Calendar.add clamps the day, so 31 January moves to 28 or 29 February.
		instance.add(Calendar.MONTH, 1);
		DateWindow.SetViewDate(owner, instance.getTime());
		owner.RefreshCalendar();
	}
}
