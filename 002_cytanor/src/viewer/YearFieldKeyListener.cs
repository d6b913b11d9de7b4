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
		// Key code 10 is Enter. Text that is not a number leaves viewDate unchanged, but the
		// calendar still refreshes.
		if (e.getKeyCode() == 10)
		{
			Calendar instance = Calendar.getInstance();
			try
			{
				instance.set(new Integer(((JTextComponent)DateWindow.GetYearField(owner)).getText()).intValue(), DateWindow.GetViewDate(owner).getMonth(), DateWindow.GetViewDate(owner).getDate());
				DateWindow.SetViewDate(owner, instance.getTime());
			}
			catch (NumberFormatException)
			{
			}
			owner.RefreshCalendar();
		}
	}
}
