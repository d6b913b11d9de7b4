/*
 * Mouse handler for a DateWindow's month label. Hovering shows the label in bold and leaving
 * restores the plain style. A click replaces the label in the header with the month combo box
 * beside the year label. It reaches the window's parts only through DateWindow's static accessors.
 */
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
		// deriveFont keeps the label's family and size and changes only the style.
		DateWindow.GetMonthLabel(owner).setFont(DateWindow.GetMonthLabel(owner).getFont().deriveFont(java.awt.Font.BOLD));
		DateWindow.GetMonthLabel(owner).repaint();
	}

	/// <summary>
	/// Swaps the month label for the combo box and opens its list at once.
	/// </summary>
	public override void mouseClicked(MouseEvent e)
	{
		DateWindow.SetHeaderComponents(owner, DateWindow.GetMonthComboBox(owner), DateWindow.GetYearLabel(owner));
		DateWindow.GetMonthComboBox(owner).setPopupVisible(true);
	}

	public override void mouseExited(MouseEvent e)
	{
		DateWindow.GetMonthLabel(owner).setFont(DateWindow.GetMonthLabel(owner).getFont().deriveFont(java.awt.Font.PLAIN));
		DateWindow.GetMonthLabel(owner).repaint();
	}
}
