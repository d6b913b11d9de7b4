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
		// getYear counts from 1900. set does not clamp, so the day is limited to the length
		// of the picked month.
		instance.set(DateWindow.GetViewDate(owner).getYear() + 1900, DateWindow.GetMonthComboBox(owner).getSelectedIndex(), 1);
		instance.set(Calendar.DAY_OF_MONTH, System.Math.Min(DateWindow.GetViewDate(owner).getDate(), instance.getActualMaximum(Calendar.DAY_OF_MONTH)));
		DateWindow.SetViewDate(owner, instance.getTime());
		owner.RefreshCalendar();
	}
}
