/*
 * A mouse click cancels the date picker: its selection index becomes -1 and the window is hidden.
 */
using java.awt;
using java.awt.@event;

namespace cytanor.viewer;

internal class CancelClickListener : MouseAdapter
{
	internal DateWindow owner;

	internal CancelClickListener(DateWindow dw)
	{
		owner = dw;
	}

	public override void mouseClicked(MouseEvent e)
	{
		// Clears the selection so getSelected returns null.
		DateWindow.SetSelectedIndex(owner, -1);
		// The window is only hidden here, not disposed as the Escape action does.
		owner.setVisible(false);
	}
}
