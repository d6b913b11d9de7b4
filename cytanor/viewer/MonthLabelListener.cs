using java.awt;
using java.awt.@event;
using javax.swing;

namespace cytanor.viewer;

internal class MonthLabelListener : MouseAdapter
{
	internal DateWindow owner;

	internal MonthLabelListener(DateWindow dw)
	{
		owner = dw;
	}

	public override void mouseEntered(MouseEvent e)
	{
		((JComponent)DateWindow.GetMonthLabel(owner)).setFont(((Component)DateWindow.GetMonthLabel(owner)).getFont().deriveFont(java.awt.Font.BOLD));
		((Component)DateWindow.GetMonthLabel(owner)).repaint();
	}

	/// <summary>
	/// Swaps the month label for the combo box and opens its list at once.
	/// </summary>
	public override void mouseClicked(MouseEvent e)
	{
		DateWindow.SetHeaderComponents(owner, (Component)DateWindow.GetMonthComboBox(owner), (Component)DateWindow.GetYearLabel(owner));
		DateWindow.GetMonthComboBox(owner).setPopupVisible(true);
	}

	public override void mouseExited(MouseEvent e)
	{
		((JComponent)DateWindow.GetMonthLabel(owner)).setFont(((Component)DateWindow.GetMonthLabel(owner)).getFont().deriveFont(java.awt.Font.PLAIN));
		((Component)DateWindow.GetMonthLabel(owner)).repaint();
	}
}
