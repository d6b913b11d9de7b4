/*
 * Handles the mouse on the date window's year label: hovering makes the label bold and leaving
 * makes it plain again, while a click puts the editable year field in the header beside the month
 * label. It reads these widgets through the owning DateWindow's static accessors.
 */
using java.awt;
using java.awt.@event;
using javax.swing;
using javax.swing.text;

namespace cytanor.viewer;

internal class YearLabelListener : MouseAdapter
{
	internal DateWindow owner;

	internal YearLabelListener(DateWindow dw)
	{
		owner = dw;
	}

	public override void mouseEntered(MouseEvent e)
	{
		// deriveFont keeps the current font's family and size and changes only its style, so
		// mouseExited can undo it.
		DateWindow.GetYearLabel(owner).setFont(DateWindow.GetYearLabel(owner).getFont().deriveFont(java.awt.Font.BOLD));
		DateWindow.GetYearLabel(owner).repaint();
	}

	/// <summary>
	/// Swaps the year label for the editable field and selects its text so typing replaces the
	/// year.
	/// </summary>
	public override void mouseClicked(MouseEvent e)
	{
		DateWindow.SetHeaderComponents(owner, DateWindow.GetMonthLabel(owner), DateWindow.GetYearField(owner));
		DateWindow.GetYearField(owner).requestFocus();
		DateWindow.GetYearField(owner).selectAll();
	}

	public override void mouseExited(MouseEvent e)
	{
		DateWindow.GetYearLabel(owner).setFont(DateWindow.GetYearLabel(owner).getFont().deriveFont(java.awt.Font.PLAIN));
		DateWindow.GetYearLabel(owner).repaint();
	}
}
