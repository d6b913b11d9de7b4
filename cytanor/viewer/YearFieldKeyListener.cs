using java.awt.@event;
using java.lang;
using java.util;
using javax.swing.text;

namespace cytanor.viewer;

internal class YearFieldKeyListener : KeyAdapter
{
	internal DateWindow owner;

	internal YearFieldKeyListener(DateWindow dw)
	{
		owner = dw;
	}

	public override void keyPressed(KeyEvent e)
	{
		// Text that is not a number leaves viewDate unchanged, but the
		// calendar still refreshes.
		if (e.getKeyCode() == KeyEvent.VK_ENTER)
		{
			Calendar instance = Calendar.getInstance();
			try
			{
				// The day is limited to the length of the month in the typed year, so 29 February
				// does not roll over into March.
				instance.set(new Integer(DateWindow.GetYearField(owner).getText()).intValue(), DateWindow.GetViewDate(owner).getMonth(), 1);
				instance.set(Calendar.DAY_OF_MONTH, System.Math.Min(DateWindow.GetViewDate(owner).getDate(), instance.getActualMaximum(Calendar.DAY_OF_MONTH)));
				DateWindow.SetViewDate(owner, instance.getTime());
			}
			catch (NumberFormatException)
			{
			}
			owner.RefreshCalendar();
		}
	}
}
