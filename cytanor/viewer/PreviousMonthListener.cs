/*
 * Moves the grid back one month; Calendar.add keeps the day in range, so 31 March 2024 becomes 29
 * February before RefreshCalendar redraws.
 */
using java.awt.@event;
using java.util;

namespace cytanor.viewer;

internal class PreviousMonthListener : object, ActionListener, EventListener
{
	internal DateWindow owner;

	internal PreviousMonthListener(DateWindow dw)
	{
		owner = dw;
	}

	public virtual void actionPerformed(ActionEvent e)
	{
		Calendar instance = Calendar.getInstance();
		instance.setTime(DateWindow.GetViewDate(owner));
		instance.add(Calendar.MONTH, -1);
		DateWindow.SetViewDate(owner, instance.getTime());
		owner.RefreshCalendar();
	}
}
