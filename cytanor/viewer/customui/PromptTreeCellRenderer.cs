/*
 * Renders prompt tree rows with the default look, then replaces the icon and text with those of
 * the node's PromptData.
 */
using System;

namespace cytanor.viewer.customui
{
	[Serializable]
	public class PromptTreeCellRenderer : javax.swing.tree.DefaultTreeCellRenderer
	{
		public PromptTreeCellRenderer()
		{
		}
		
		public override java.awt.Component getTreeCellRendererComponent(javax.swing.JTree jtree, System.Object obj, bool flag, bool flag1, bool flag2, int i, bool flag3)
		{
			int n = flag ? 1 : 0;
			int n1 = flag1 ? 1 : 0;
			int n2 = flag2 ? 1 : 0;
			int n3 = flag3 ? 1 : 0;
			base.getTreeCellRendererComponent(jtree, obj, n != 0, n1 != 0, n2 != 0, i, n3 != 0);
			// Nodes must be DefaultMutableTreeNode instances holding PromptData or null; a null
			// user object keeps the default icon and text.
			javax.swing.tree.DefaultMutableTreeNode defaultmutabletreenode = (javax.swing.tree.DefaultMutableTreeNode) obj;
			PromptData promptdata = (PromptData) defaultmutabletreenode.getUserObject();
			if (promptdata != null)
			{
				this.setIcon(promptdata.getIcon());
				this.setText(promptdata.ToString());
			}
			return this;
		}
	}
}
