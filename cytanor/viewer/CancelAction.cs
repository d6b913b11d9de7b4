/*
 * Closes the popup with no choice: selectedIndex becomes -1, so getSelected returns null, then the
 * dialog is hidden and disposed.
 */
using java.awt;
using java.awt.@event;
using javax.swing;

namespace cytanor.viewer;

[System.Serializable]
internal class CancelAction : AbstractAction
{
	internal DateWindow owner;

	internal CancelAction(DateWindow dw)
	{
		owner = dw;
	}

	public override void actionPerformed(ActionEvent e)
	{
		DateWindow.SetSelectedIndex(owner, -1);
		owner.setVisible(false);
		owner.dispose();
	}
}
