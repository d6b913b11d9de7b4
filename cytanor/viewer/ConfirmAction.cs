/*
 * Accepts the popup: if nothing is chosen it selects cell 0, so getSelected reads index 0 instead
 * of returning null, then hides and disposes the dialog.
 */
using java.awt;
using java.awt.@event;
using javax.swing;

namespace cytanor.viewer;

[System.Serializable]
internal class ConfirmAction : AbstractAction
{
	internal DateWindow owner;

	internal ConfirmAction(DateWindow dw)
	{
		owner = dw;
	}

	public override void actionPerformed(ActionEvent arg0)
	{
		if (DateWindow.GetSelectedIndex(owner) == -1)
		{
			DateWindow.SetSelectedIndex(owner, 0);
		}
		owner.setVisible(false);
		owner.dispose();
	}
}
