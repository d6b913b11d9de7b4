using java.awt.@event;
using java.util;

namespace cytanor.viewer;

internal class MonthComboListener : object, ActionListener, EventListener
{
	internal DateWindow owner;

	internal MonthComboListener(DateWindow dw)
	{
		owner = dw;
	}

	public virtual void actionPerformed(ActionEvent e)
	{
		Calendar instance = Calendar.getInstance();
		// getYear counts from 1900. set does not clamp, so day 31 in a 30-day month rolls over
		// into the next month.
		instance.set(DateWindow.GetViewDate(owner).getYear() + 1900, DateWindow.GetMonthComboBox(owner).getSelectedIndex(), DateWindow.GetViewDate(owner).getDate());
		DateWindow.SetViewDate(owner, instance.getTime());
		owner.RefreshCalendar();
	}
}
