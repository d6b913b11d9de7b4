/*
 * Draws group-tree rows with one extra highlighted row, whose index arrives through property
 * change events. Each render first lets the default renderer set up the row, then overrides
 * border, colors and icon based on selection, the highlighted index and the node's view state.
 */
using System;

namespace cytanor.viewer.customui
{
	
	[Serializable]
	public class HighlightTreeCellRenderer:javax.swing.tree.DefaultTreeCellRenderer, java.beans.PropertyChangeListener
	{
		private int highlightedRow;
		private java.awt.Color selectedBackground = null;
		private java.awt.Color plainBackground = null;
		private java.awt.Color selectedForeground = null;
		private java.awt.Color plainForeground = null;
		private javax.swing.border.Border highlightBorder = null;
		
		public HighlightTreeCellRenderer()
		{
			// The value -1 matches no row, so nothing is highlighted until the first event
			// arrives.
			highlightedRow = - 1;
			highlightBorder = new DashedBorder(GroupTreePanel.groupIcon.getIconWidth());
			// The colors are captured once here, so later changes to the renderer's defaults do
			// not reach rendering.
			selectedBackground = this.copyColor(getBackgroundSelectionColor());
			plainBackground = this.copyColor(getBackgroundNonSelectionColor());
			selectedForeground = this.copyColor(getTextSelectionColor());
			plainForeground = this.copyColor(getTextNonSelectionColor());
		}
		
		private bool hasMagnifier(System.Object obj)
		{
			javax.swing.tree.DefaultMutableTreeNode defaultmutabletreenode = (javax.swing.tree.DefaultMutableTreeNode) obj;
			if (defaultmutabletreenode.getUserObject() is ViewState)
			{
				ViewState state = (ViewState) defaultmutabletreenode.getUserObject();
				if (state.GetLevel() == 3)
				{
					return true;
				}
			}
			return false;
		}
		
		private java.awt.Color copyColor(java.awt.Color color)
		{
			if (color == null)
			{
				// A missing color becomes fully transparent black, and any other color is copied
				// with its alpha kept.
				return new java.awt.Color(0, 0, 0, 0);
			}
			return new java.awt.Color(color.getRGB(), true);
		}
		
		public override java.awt.Component getTreeCellRendererComponent(javax.swing.JTree jtree, System.Object obj, bool flag, bool flag1, bool flag2, int i, bool flag3)
		{
			int n = flag ? 1 : 0;
			int n1 = flag1 ? 1 : 0;
			int n2 = flag2 ? 1 : 0;
			int n3 = flag3 ? 1 : 0;
			base.getTreeCellRendererComponent(jtree, obj, n != 0, n1 != 0, n2 != 0, i, n3 != 0);
			// The dashed highlight shows only on an unselected row; a selected row that is also
			// highlighted renders like any other selected row.
			if ((n == 0) && (highlightedRow == i))
			{
				this.setBorder(highlightBorder);
				setBackground(plainBackground);
				this.setForeground(plainForeground);
			}
			else
			{
				this.setBorder(null);
				setBackground((n == 0)?plainBackground:selectedBackground);
				this.setForeground((n == 0)?plainForeground:selectedForeground);
			}
			// The renderer is made opaque so that it fills its own background with the color set
			// above.
			this.setOpaque(true);
			if (hasMagnifier(obj))
			{
				this.setIcon(GroupTreePanel.magnifierIcon);
			}
			else
			{
				if (n1 != 0)
				{
					this.setIcon(GroupTreePanel.expandedGroupIcon);
				}
				else
				{
					this.setIcon(GroupTreePanel.groupIcon);
				}
			}
			return this;
		}
		
		public virtual void  propertyChange(java.beans.PropertyChangeEvent propertychangeevent)
		{
			// The event's new value must be an Integer row index; nothing is repainted here, so
			// the change appears on the next render.
			highlightedRow = ((java.lang.Integer) propertychangeevent.getNewValue()).intValue();
		}
	}
}
