using System;

namespace cytanor.lib.swing
{
	/// <summary>
	/// This Class contains Utilities for Swing / AWT GUI.
	/// </summary>
	public class GUIUtilities : global::java.lang.Object
	{
		private sealed class Listener : global::java.lang.Object, global::java.beans.PropertyChangeListener
		{
			public void  propertyChange(global::java.beans.PropertyChangeEvent evt)
			{
				if ("enabled".Equals(evt.getPropertyName()))
				{
					global::javax.swing.JComponent comp = (global::javax.swing.JComponent)evt.getSource();
					// The client property holds either a single JLabel (one label registered) or a
					// JLabel array (several). Both forms have to be handled here.
					object label = comp.getClientProperty(CP_LABEL);
					if (label is global::javax.swing.JLabel)
						((global::javax.swing.JLabel) label).setEnabled(comp.isEnabled());
					else
					{
						global::javax.swing.JLabel[] labels = (global::javax.swing.JLabel[]) label;
						for (int i = 0; i < labels.Length; i++)
							labels[i].setEnabled(comp.isEnabled());
					}
				}
			}
		}
		private const string CP_LABEL = "cp.label";
		private static global::java.awt.geom.AffineTransform transform;
		private static global::java.awt.font.FontRenderContext renderContext;
		private static global::java.beans.PropertyChangeListener enablingListener;
		
		static GUIUtilities()
		{
			transform = new global::java.awt.geom.AffineTransform();
			// An identity transform is used, with antialiasing and fractional metrics on.
			// Measurements therefore give logical font units, not values for any particular
			// screen.
			renderContext = new global::java.awt.font.FontRenderContext(transform, true, true);
			enablingListener = new Listener();
		}
		
		/// <summary>
		/// Create a tree path from the string values of a stored path.
		/// </summary>
		/// <returns>
		/// the path or null if a node was not found
		/// </returns>
		
		private static global::javax.swing.tree.TreePath createPath(global::javax.swing.JTree jt, object[] objarr)
		{
			global::javax.swing.tree.TreeNode root = (global::javax.swing.tree.TreeNode) jt.getModel().getRoot();
			global::javax.swing.tree.TreePath tp = new global::javax.swing.tree.TreePath(root);
			
			// Index 0 is skipped because the root comes from the tree's current model.
			for (int i = 1; i < objarr.Length; i++)
			{
				root = GUIUtilities.getChild(root, (string) objarr[i]);
                if (root == null)
                    return null;
				
				tp = tp.pathByAddingChild(root);
			}
			
			return tp;
		}
		
		/// <summary>
		/// Experimental: Expand all node that has only one children recursiv
		/// </summary>
		/// <param name="tp">
		/// the current path
		/// </param>
		/// <param name="dmtn">
		/// the current node
		/// </param>
		/// <returns>
		/// the path
		/// </returns>
		
		private static global::javax.swing.tree.TreePath expandNode(global::javax.swing.tree.TreePath tp, global::javax.swing.tree.DefaultMutableTreeNode dmtn)
		{
			// Follows a chain of single children downward and returns the path to the last node in
			// that chain. That last node has zero or several children.
			if (dmtn.getChildCount() != 1)
				return tp;
			
			global::javax.swing.tree.DefaultMutableTreeNode childNode = (global::javax.swing.tree.DefaultMutableTreeNode) dmtn.getChildAt(0);
			return GUIUtilities.expandNode(tp.pathByAddingChild(childNode), childNode);
		}
		
		/// <summary>
		/// Expand all nodes to a given level.
		/// </summary>
		/// <param name="tree">
		/// the current tree
		/// </param>
		/// <param name="level">
		/// the maximal depth for expanding
		/// </param>
		
		public static void  expandToLevel(global::javax.swing.JTree tree, int level)
		{
			// The level counts the root's level as 1. A level of 1 or less expands nothing, and a
			// level of 3 makes two passes.
			level--;
			if (level > 0)
			{
				// Rows are walked from the bottom up. Expanding a row inserts its children below
				// it, so going backwards keeps the indices of the rows not yet visited valid. Each
				// pass opens exactly one more level of the rows visible at its start.
				for (int i = tree.getRowCount() - 1; i >= 0; i--)
					tree.expandRow(i);
				GUIUtilities.expandToLevel(tree, level);
			}
		}
		
		/// <summary>
		/// get a child objct with give text from the node
		/// </summary>
		/// <param name="node">
		/// the current node
		/// </param>
		/// <param name="text">
		/// the search text
		/// </param>
		/// <returns>
		/// the founded node
		/// </returns>
		
		public static global::javax.swing.tree.TreeNode getChild(global::javax.swing.tree.TreeNode node, string text)
		{
			for (int i = 0; i < node.getChildCount(); i++)
			{
				global::javax.swing.tree.TreeNode child = node.getChildAt(i);
				if (text.Equals(global::java.lang.String.valueOf(child)))
					return child;
			}
			return null;
		}
		
		/// <summary>
		/// Returns the Frame of a component.
		/// </summary>
		/// <param name="component">
		/// the component
		/// </param>
		/// <returns>
		/// the frame of the 
		/// </returns>
		
		public static global::java.awt.Frame getFrame(global::java.awt.Component component)
		{
			if (component is global::java.awt.Frame)
				return (global::java.awt.Frame) component;
			
			// For a component inside a dialog, the dialog's owner chain is followed until a Frame
			// is found. null is returned when no Frame is reached.
			global::java.awt.Window window = global::javax.swing.SwingUtilities.getWindowAncestor(component);
			if (window is global::java.awt.Dialog)
			{
				global::java.awt.Dialog d = (global::java.awt.Dialog) window;
				global::java.awt.Window owner = d.getOwner();
				if (owner is global::java.awt.Frame)
					return (global::java.awt.Frame) owner;
				// This check stops the method from calling itself again with the same component.
				if (owner != null && owner != component)
					return GUIUtilities.getFrame(owner);
			}
			else if (window is global::java.awt.Frame)
				return (global::java.awt.Frame) window;
			
			return null;
		}
		
		/// <summary>
		/// Returns the string bounds in pixel.
		/// </summary>
		/// <param name="font">
		/// the font of the string
		/// </param>
		/// <param name="str">
		/// the string
		/// </param>
		/// <returns>
		/// the dimension in pixel
		/// </returns>
		public static global::java.awt.Dimension getStringDimensions(global::java.awt.Font font, string str)
		{
			global::java.awt.geom.Rectangle2D rect = font.getStringBounds(str, GUIUtilities.renderContext);
			// Width and height are truncated toward zero, so a fractional width such as 37.8
			// becomes 37.
			return new global::java.awt.Dimension((int) rect.getWidth(), (int) rect.getHeight());
		}
		
		/// <summary>
		/// Compute the selection state of a tree for later restore
		/// </summary>
		/// <seealso cref="setTreeSelectionState(tree, oldstate)">
		/// </seealso>
		
		public static object getTreeSelectionState(global::javax.swing.JTree tree)
		{
			global::javax.swing.tree.TreePath[] selPaths = tree.getSelectionPaths();
			if (selPaths == null || selPaths.Length == 0)
				return null;
			// Each entry holds one selected path, converted to node text in the array returned by
			// getPath().
			global::java.util.Vector state = new global::java.util.Vector();
			for (int i = 0; i < selPaths.Length; i++)
			{
				object[] path = selPaths[i].getPath();
				for (int x = 0; x < path.Length; x++)
				{
					path[x] = global::java.lang.String.valueOf(path[x]);
				}
				
				state.add(path);
			}
			return state;
		}
		
		/// <summary>
		/// Returns true if the MouseEvent was near a line of the start point and
		/// end point.
		/// </summary>
		/// <param name="tx">
		/// the x value for test
		/// </param>
		/// <param name="ty">
		/// the y value for test
		/// </param>
		/// <param name="ax">
		/// the x value of start
		/// </param>
		/// <param name="ay">
		/// the y value of start
		/// </param>
		/// <param name="bx">
		/// the x value of end
		/// </param>
		/// <param name="by">
		/// the y value of end
		/// </param>
		/// <param name="delta">
		/// the maximal distance, default = 1
		/// </param>
		/// <returns>
		/// If true this event was near the line.
        /// </returns>
		public static bool isPointOnLine(int tx, int ty, int ax, int ay, int bx, int by, int delta)
		{
			// A cheap bounding-box test comes first: the box around the segment is widened by
			// delta on every side, and anything outside it is rejected before any floating-point
			// work. This also limits hits to points near the segment itself, not anywhere along
			// the infinite line through it.
			int minX = global::System.Math.Min(ax, bx) - delta;
			int maxX = global::System.Math.Max(ax, bx) + delta;
			int minY = global::System.Math.Min(ay, by) - delta;
			int maxY = global::System.Math.Max(ay, by) + delta;
			
			if (tx < minX || ty < minY || tx > maxX || ty > maxY)
				return false;
			
			//Line: http://de.wikipedia.org/wiki/Hessesche_Normalform
			// Normalize Line
			double lineDx = bx - ax;
			double lineDy = by - ay;
			double lineLength = global::System.Math.Sqrt(lineDx * lineDx + lineDy * lineDy);
			// (ux, uy) is the unit vector from a towards b. The projection below needs unit length
			// so that it gives a distance in pixels.
			double ux = lineDx / lineLength;
			double uy = lineDy / lineLength;
			
			double dx = ax;
			double dy = ay;
			
			double vx = tx - dx;
			double vy = ty - dy;
			
			// vl is the squared distance from a to the test point, and normalVL is the length of
			// its projection onto the line. By Pythagoras, vl - nl is the squared perpendicular
			// distance. Example: a=(0,0), b=(10,0), t=(5,3) gives vl=34, normalVL=5, nl=25, so the
			// distance is sqrt(9)=3.
			double vl = (vx * vx) + (vy * vy);
			double normalVL = vx * ux + vy * uy;
			
			double nl = normalVL * normalVL;
			
			// The tolerance is never below 1 pixel, so a delta of 0 or less still accepts points
			// lying exactly on the line.
			return (global::System.Math.Sqrt(vl - nl) <= global::System.Math.Max(1.0, delta));
		}
		
		/// <summary>
		/// Returns true if the MouseEvent was near a line of the start point and
		/// end point.
		/// </summary>
		/// <param name="test">
		/// The MouseEvent to test
		/// </param>
		/// <param name="start">
		/// the Start Point of the line
		/// </param>
		/// <param name="end">
		/// the End Point of the line
		/// </param>
		/// <param name="delta">
		/// the maximal distance, default = 1
		/// </param>
		/// <returns>
		/// If true this event was near the line.
        /// </returns>
		public static bool isPointOnLine(global::java.awt.Point test, global::java.awt.Point start, global::java.awt.Point end, int delta)
		{
			return GUIUtilities.isPointOnLine(test.x, test.y, start.x, start.y, end.x, end.y, delta);
		}
		
		/// <summary>
		/// Returns true if the MouseEvent was near the path.
		/// </summary>
		/// <param name="x">
		/// the x value for test
		/// </param>
		/// <param name="y">
		/// the y value for test
		/// </param>
		/// <param name="path">
		/// the path
		/// </param>
		/// <param name="delta">
		/// the maximal distance, default = 1
		/// </param>
		/// <returns>
		/// if an line of path was near the mouse
		/// </returns>
		
		public static bool isPointOnPath(int x, int y, global::java.awt.geom.GeneralPath path, int delta)
		{
			global::java.awt.geom.PathIterator it = path.getPathIterator(GUIUtilities.transform);
			double[] current = new double[2];
			double[] next = new double[2];
			
			if (it.isDone())
				return false;
			
			// The segment end points are the coordinates reported by the path iterator, joined in
			// order and truncated to int. Only the first two coordinates of each segment are read,
			// so curves are treated as straight lines to their first control point.
			it.currentSegment(current);
			while (!it.isDone())
			{
				it.currentSegment(next);
				
				if (GUIUtilities.isPointOnLine(x, y, (int) current[0], (int) current[1], (int) next[0], (int) next[1], delta))
					return true;
				
				it.next();
				// The point just tested becomes the start of the next segment.
				global::System.Array.Copy(next, 0, current, 0, next.Length);
			}
			
			return false;
		}
		
		/// <summary>
		/// Returns n if the given MouseEvent is on the lines defined by the point arrays. 
		/// </summary>
		/// <param name="tx">
		/// the x value for test
		/// </param>
		/// <param name="ty">
		/// the y value for test
		/// </param>
		/// <param name="xs">
		/// The x values, [0 - n+1]
		/// </param>
		/// <param name="ys">
		/// the y values, [0 - n+1]
		/// </param>
		/// <param name="delta">
		/// the maximal distance, default = 1
		/// 
		/// </param>
		/// <returns>
		/// the section or -1 if on one was found.
		/// </returns>
		
		public static int isPointOnPath(int tx, int ty, int[] xs, int[] ys, int delta)
		{
			// Segment i-1 runs from point i-1 to point i, and the index of the first segment hit
			// is returned. xs and ys are read in parallel, so ys needs at least as many entries as
			// xs. With fewer than two points, -1 is returned.
			for (int i = 1; i < xs.Length; i++)
			{
				int ax = xs[i - 1];
				int ay = ys[i - 1];
				int bx = xs[i];
				int by = ys[i];
				
				if (GUIUtilities.isPointOnLine(tx, ty, ax, ay, bx, by, delta))
					return i - 1;
			}
			return - 1;
		}
		
		/// <summary>
		/// Restore tree state from tree state computed with
		/// 
		/// </summary>
		/// <seealso cref="getTreeSelectionState(tree)">
		/// </seealso>
		
		public static void  setTreeSelectionState(global::javax.swing.JTree tree, object oldstate)
		{
			global::javax.swing.tree.DefaultTreeSelectionModel mod = (global::javax.swing.tree.DefaultTreeSelectionModel) tree.getSelectionModel();
			// Restored paths are added to any selection already present, not put in its place.
			// Stored paths that can no longer be resolved are silently dropped.
			if (oldstate != null && oldstate is global::java.util.Vector)
			{
				global::java.util.Vector state = (global::java.util.Vector) oldstate;
				global::java.util.ArrayList paths = new global::java.util.ArrayList();
				for (int i = 0; i < state.size(); i++)
				{
					global::javax.swing.tree.TreePath tp = GUIUtilities.createPath(tree, (object[])state.get(i));
					if (tp != null)
						paths.add(tp);
				}
				mod.addSelectionPaths((global::javax.swing.tree.TreePath[])paths.toArray(new global::javax.swing.tree.TreePath[paths.size()]));
			}
		}
		
		private GUIUtilities():base()
		{
		}
		
		/// <summary>
		/// synchronize the enabling of the trigger with the PropertyChangeListener. Labels were enabled if the trigger was
		/// enable but not otherwise.
		/// </summary>
		/// <param name="trigger">
		/// the trigger for enabling
		/// </param>
		/// <param name="labels">
		/// the labels that has the same enabling state
		/// </param>
		
		public static void synchronizeEnabling(global::javax.swing.JComponent trigger, global::javax.swing.JLabel[] labels)
		{
			// The property grows from nothing, to a single label, to an array. New labels are
			// appended, so labels registered earlier keep their place in front.
			object clientProperty = trigger.getClientProperty(CP_LABEL);
			if (clientProperty == null)
				trigger.putClientProperty(CP_LABEL, labels);
			else if (clientProperty is global::javax.swing.JLabel)
			{
				global::javax.swing.JLabel[] array = new global::javax.swing.JLabel[labels.Length + 1];
				global::java.lang.System.arraycopy(labels, 0, array, 1, labels.Length);
				// The label registered earlier is put at index 0, ahead of the new ones.
				array[0] = (global::javax.swing.JLabel) clientProperty;
				trigger.putClientProperty(CP_LABEL, array);
			}
			else
			{
				global::javax.swing.JLabel[] old = (global::javax.swing.JLabel[]) clientProperty;
				global::javax.swing.JLabel[] array = new global::javax.swing.JLabel[old.Length + labels.Length];
				global::java.lang.System.arraycopy(old, 0, array, 0, old.Length);
				global::java.lang.System.arraycopy(labels, 0, array, old.Length, labels.Length);
				trigger.putClientProperty(CP_LABEL, array);
			}
			// The labels are set to the trigger's current state at once, because the listener only
			// reacts to later changes.
			for (int i = 0; i < labels.Length; i++)
				labels[i].setEnabled(trigger.isEnabled());
			trigger.addPropertyChangeListener(GUIUtilities.enablingListener);
		}
		
		/// <summary>
		/// synchronize the enabling of the trigger with the PropertyChangeListener. Labels were enabled if the trigger was
		/// enable but not otherwise.
		/// </summary>
		/// <param name="trigger">
		/// the trigger for enabling
		/// </param>
		/// <param name="label">
		/// the label that has the same enabeling state
		/// </param>
		
		public static void  synchronizeEnabling(global::javax.swing.JComponent trigger, global::javax.swing.JLabel label)
		{
			object clientProperty = trigger.getClientProperty(CP_LABEL);
			if (clientProperty == null)
				trigger.putClientProperty(CP_LABEL, label);
			else if (clientProperty is global::javax.swing.JLabel)
			{
				global::javax.swing.JLabel[] array = new global::javax.swing.JLabel[]{(global::javax.swing.JLabel) clientProperty, label};
				trigger.putClientProperty(CP_LABEL, array);
			}
			else
			{
				global::javax.swing.JLabel[] old = (global::javax.swing.JLabel[]) clientProperty;
				global::javax.swing.JLabel[] array = new global::javax.swing.JLabel[old.Length + 1];
				global::java.lang.System.arraycopy(old, 0, array, 0, old.Length);
				array[old.Length] = label;
				trigger.putClientProperty(CP_LABEL, array);
			}
			
			label.setEnabled(trigger.isEnabled());
			trigger.addPropertyChangeListener(GUIUtilities.enablingListener);
		}
		
		/// <summary>
		/// Expand all nodes with only on child and all of them child
		/// </summary>
		/// <param name="tree">
		/// the current tree
		/// </param>
		
		public static void  expandTrivialNodes(global::javax.swing.JTree tree)
		{
			global::javax.swing.tree.TreeModel model = tree.getModel();
			global::javax.swing.tree.DefaultMutableTreeNode droot = (global::javax.swing.tree.DefaultMutableTreeNode) model.getRoot();
			if (droot != null)
			{
				for (int i = 0; i < droot.getChildCount(); i++)
				{
					global::javax.swing.tree.DefaultMutableTreeNode child1 = (global::javax.swing.tree.DefaultMutableTreeNode) droot.getChildAt(i);
					// Each child of the root is handled on its own, so the root itself is not
					// required to have only one child.
					global::javax.swing.tree.TreePath path = GUIUtilities.expandNode(new global::javax.swing.tree.TreePath(new object[]{droot, child1}), child1);
					tree.expandPath(path);
				}
			}
		}
		
		/// <summary>
		/// expadn the full tree
		/// </summary>
		/// <param name="tree">
		/// the current tree
		/// </param>
		
		public static void  expandAll(global::javax.swing.JTree tree)
		{
			// getRowCount() is read again on every iteration. Rows revealed by an expansion are
			// therefore visited later in the same loop, which opens the whole tree in one pass.
			for (int i = 0; i < tree.getRowCount(); i++)
				tree.expandRow(i);
		}
		
		/// <summary>
		/// Compute the State of a tree for later restore
		/// </summary>
		/// <param name="tree">
		/// the current tree
		/// </param>
		/// <returns>
		/// the state
		/// 
		/// </returns>
		/// <seealso cref="setTreeState(tree, oldstate)">
		/// </seealso>
		/// <seealso cref="getTreeSelectionState(tree)">
		/// </seealso>
		
		public static object getTreeState(global::javax.swing.JTree tree)
		{
			// Layout of the state: element 0 is the selection state from getTreeSelectionState and
			// may be null. Every later element is the path of one expanded row, given as the
			// String.valueOf text of each node.
			global::java.util.Vector state = new global::java.util.Vector();
			state.add(GUIUtilities.getTreeSelectionState(tree));
			for (int i = 0; i < tree.getRowCount(); i++)
			{
				if (tree.isExpanded(i))
				{
					object[] path = tree.getPathForRow(i).getPath();
					for (int x = 0; x < path.Length; x++)
					{
						// Nodes are stored as text, not as objects, so the state can be applied to
						// a rebuilt model. Matching is by text, and when siblings share the same
						// text the first one found wins.
						path[x] = (global::java.lang.String.valueOf(path[x]));
					}
					state.add(path);
				}
			}
			return state;
		}
		
		/// <summary>
		/// Restore tree state from tree state computed with
		/// 
		/// </summary>
		/// <seealso cref="getTreeState(tree)">
		/// </seealso>
		
		public static void  setTreeState(global::javax.swing.JTree tree, object oldobjstate)
		{
			global::java.util.Vector oldstate = (global::java.util.Vector) oldobjstate;
			if (oldstate.size() > 0)
			{
				// Element 0 is removed from the given vector itself, and the loop below then sees
				// only the expanded paths.
				object selectionState = oldstate.remove(0);
				for (int i = 0; i < oldstate.size(); i++)
				{
					object[] path = (object[])oldstate.get(i);
					global::javax.swing.tree.TreeNode node = (global::javax.swing.tree.TreeNode) tree.getModel().getRoot();
					global::javax.swing.tree.TreePath tp = new global::javax.swing.tree.TreePath(node);
					// Index 0 of a stored path stands for the root and is skipped, because the
					// root is always taken from the current model. When a stored name no longer
					// exists, the nodes up to that point stay expanded and the rest of that path
					// is dropped.
					for (int x = 1; x < path.Length; x++)
					{
						node = GUIUtilities.getChild(node, (string) path[x]);
                        if (node == null)
                            break;
						tp = tp.pathByAddingChild(node);
						if (!(tree.isExpanded(tp)))
							tree.expandPath(tp);
					}
				}
				GUIUtilities.setTreeSelectionState(tree, selectionState);
			}
		}
		
		/// <summary>
		/// Returns the string bounds in pixel.
		/// </summary>
		/// <param name="font">
		/// the font of the string
		/// </param>
		/// <param name="length">
		/// the length of the string
		/// </param>
		/// <returns>
		/// the dimension in pixel
		/// </returns>
		public static global::java.awt.Dimension getStringDimensions(global::java.awt.Font font, int length)
		{
			char[] text = new char[length];
			// 'W' is used as a wide character, so the result gives a generous width for any text
			// of that length.
			global::java.util.Arrays.fill(text, 'W');
			return GUIUtilities.getStringDimensions(font, new string(text));
		}
		
		
		/// <returns>
		/// If true this event was near the line.
        /// </returns>
		/// <seealso cref="isPointOnLine(event, start, endint, delta)">
		/// </seealso>
		
		public static bool isPointOnLine(global::java.awt.Point test, global::java.awt.Point start, global::java.awt.Point end)
		{
			return GUIUtilities.isPointOnLine(test, start, end, 1);
		}
		
		/// <returns>
		/// If true this event was near the line.
        /// </returns>
		/// <seealso cref="isPointOnLine(event, ax, ay, bx, by, delta)">
		/// </seealso>
		
		public static bool isPointOnLine(int tx, int ty, int ax, int ay, int bx, int by)
		{
			return GUIUtilities.isPointOnLine(tx, ty, ax, ay, bx, by, 1);
		}
		
		/// <returns>
		/// if an line of path was near the mouse
		/// </returns>
		/// <seealso cref="isPointOnPath(event, path, delta)">
		/// </seealso>
		
		public static bool isPointOnPath(int x, int y, global::java.awt.geom.GeneralPath path)
		{
			return GUIUtilities.isPointOnPath(x, y, path, 1);
		}
		
		/// <param name="tx">
		/// the x value for test
		/// </param>
		/// <param name="ty">
		/// the y value for test
		/// </param>
		/// <returns>
		/// the section or -1 if on one was found.
		/// </returns>
		/// <seealso cref="isPointOnPath(tx, ty, xs, ys, delta)">
		/// 
		/// </seealso>
		
		public static int isPointOnPath(int tx, int ty, int[] xs, int[] ys)
		{
			return GUIUtilities.isPointOnPath(tx, ty, xs, ys, 1);
		}
		
		/// <returns>
		/// A titled border with a given title String and an EmptyBorder with an inset of 10 pixels.
        /// </returns>
		/// <seealso cref="javax.swing.border.Border">
		/// </seealso>
		public static global::javax.swing.border.Border createTitledBorder(string title)
		{
			global::javax.swing.border.Border empty = global::javax.swing.BorderFactory.createEmptyBorder(10, 10, 10, 10);
			return global::javax.swing.BorderFactory.createCompoundBorder(global::javax.swing.BorderFactory.createTitledBorder(title), empty);
		}
		
		/// <summary>
		/// For a given JSplitPane set the settings (border, border size, drag size etc). to common defaults on the system/LAF at hand..
		/// </summary>
		/// <param name="pane">
		/// the given JSplitPane
		/// </param>
		public static void  styleSplipPane(global::javax.swing.JSplitPane pane)
		{
			pane.setOneTouchExpandable(false);
			pane.setBorder(global::javax.swing.BorderFactory.createEmptyBorder(10, 10, 10, 10));
			pane.setDividerSize(10);
			// 5% of any extra space goes to the left or top component, and the rest goes to the
			// other component.
			pane.setResizeWeight(0.05);
			global::javax.swing.plaf.SplitPaneUI spUI = pane.getUI();
			// The divider border is removed only for Basic-based UIs, because only those expose
			// getDivider().
			if (spUI is global::javax.swing.plaf.basic.BasicSplitPaneUI)
			{
				((global::javax.swing.plaf.basic.BasicSplitPaneUI) spUI).getDivider().setBorder(null);
			}
		}
	}
}
