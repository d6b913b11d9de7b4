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
		((JComponent)DateWindow.GetYearLabel(owner)).setFont(((Component)DateWindow.GetYearLabel(owner)).getFont().deriveFont(java.awt.Font.BOLD));
		((Component)DateWindow.GetYearLabel(owner)).repaint();
	}

	/// <summary>
	/// Swaps the year label for the editable field and selects its text so typing replaces the
	/// year.
	/// </summary>
	public override void mouseClicked(MouseEvent e)
	{
		DateWindow.SetHeaderComponents(owner, (Component)DateWindow.GetMonthLabel(owner), (Component)DateWindow.GetYearField(owner));
		((JComponent)DateWindow.GetYearField(owner)).requestFocus();
		((JTextComponent)DateWindow.GetYearField(owner)).selectAll();
	}

	public override void mouseExited(MouseEvent e)
	{
		((JComponent)DateWindow.GetYearLabel(owner)).setFont(((Component)DateWindow.GetYearLabel(owner)).getFont().deriveFont(java.awt.Font.PLAIN));
		((Component)DateWindow.GetYearLabel(owner)).repaint();
	}
}
