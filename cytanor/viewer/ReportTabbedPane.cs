/*
 * A tabbed pane for report views whose closable tabs carry a CheckBoxIcon used as a close button.
 * It listens to its own mouse and motion events. Hovering the icon sets its state to 3, pressing
 * it sets 2, and leaving it restores 1, each followed by a repaint. A release close to the press
 * point on an enabled icon, or a middle-button release on a tab with an icon, asks the viewer to
 * close that tab's report view. hoveredIcon and pressPoint carry state between the handlers.
 */
using ikvm.@internal;
using java.awt;
using java.awt.@event;
using java.awt.geom;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.plaf;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace cytanor.viewer
{
	[Serializable]
	public class ReportTabbedPane : JTabbedPane, MouseListener, EventListener, MouseMotionListener
	{
		private SwingReportViewer viewer;

		private CheckBoxIcon hoveredIcon;

		private Point2D.Double pressPoint;

		private static CallerID callerId;

		/// <summary>
		/// Tabs go on top and wrap into rows (JTabbedPane TOP = 1, WRAP_TAB_LAYOUT = 0). The UI
		/// returned by ClassLoaderBridge.ResolveClass then replaces the default one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReportTabbedPane(SwingReportViewer viewer)
			: 
			base(1, 0)
		{
			pressPoint = null;
			addMouseMotionListener(this);
			this.viewer = viewer;
			var tabbedPaneUI = (TabbedPaneUI)new ClassLoaderBridge(java.lang.Object.instancehelper_getClass(this).getClassLoader(GetCallerId())).ResolveClass(new TabLabelLayoutUI(), getUI());
			addMouseListener(this);
			setUI(tabbedPaneUI);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddTab(string title, Component component, bool closable)
		{
			AddTab(title, component, null, closable);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetHoveredIcon()
		{
			// Repaints only when the state actually changes, so repeated moves off the icon cost
			// no redraw.
			if (hoveredIcon != null && hoveredIcon.state != 1) {
				hoveredIcon.state = 1;
				repaint();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddTab(string title, Component component, Icon icon, bool closable)
		{
			if (title == null) {
				title = "";
			}
			// Only closable tabs get a CheckBoxIcon, and other tabs get no icon, which the mouse
			// handlers read as nothing to close. An empty title gives the tab no tooltip.
			addTab(title, closable ? new CheckBoxIcon(icon, closable) : null, component, title.Length <= 0 ? null : title);
		}

		public virtual void mouseClicked(MouseEvent e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void mouseMoved(MouseEvent e)
		{
			var tabIndex = getUI().tabForCoordinate(this, e.getX(), e.getY());
			if (tabIndex < 0) {
				ResetHoveredIcon();
				return;
			}
			var icon = (CheckBoxIcon)getIconAt(tabIndex);
			if (icon == null) {
				ResetHoveredIcon();
				return;
			}
			// Moving onto another tab's icon resets the previous one first, so only one icon shows
			// state 3 at a time.
			if (icon != hoveredIcon) {
				ResetHoveredIcon();
			}
			if (icon.getBounds().contains(e.getX(), e.getY())) {
				icon.state = 3;
				hoveredIcon = icon;
				repaint();
			} else if (icon.state != 1) {
				icon.state = 1;
				repaint();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void mouseDragged(MouseEvent e)
		{
			if (hoveredIcon != null) {
				var bounds = hoveredIcon.getBounds();
				if (!bounds.contains(e.getX(), e.getY()) && hoveredIcon != null) {
					hoveredIcon.state = 1;
					repaint();
				} else {
					if (bounds.contains(e.getX(), e.getY()) && hoveredIcon != null) {
						hoveredIcon.state = 2;
						repaint();
					}
				}
			}
		}

		public virtual void mouseEntered(MouseEvent e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void mouseExited(MouseEvent e)
		{
			ResetHoveredIcon();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void mousePressed(MouseEvent e)
		{
			if (!isEnabled()) {
				return;
			}
			var tabIndex = getUI().tabForCoordinate(this, e.getX(), e.getY());
			if (tabIndex < 0) {
				return;
			}
			var icon = (CheckBoxIcon)getIconAt(tabIndex);
			if (icon != null) {
				var bounds = icon.getBounds();
				if (bounds.contains(e.getX(), e.getY())) {
					pressPoint = new Point2D.Double(e.getX(), e.getY());
					hoveredIcon = (CheckBoxIcon)getIconAt(tabIndex);
					hoveredIcon.state = 2;
					repaint();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void mouseReleased(MouseEvent e)
		{
			var tabIndex = getUI().tabForCoordinate(this, e.getX(), e.getY());
			if (tabIndex < 0) {
				return;
			}
			var icon = (CheckBoxIcon)getIconAt(tabIndex);
			if (icon == null) {
				return;
			}
			// A middle-button (BUTTON2) release closes the tab wherever on the tab it lands.
			if (e.getButton() == 2) {
				viewer.closeReportView(tabIndex);
			} else if (pressPoint != null) {
				// Moving less than 6 pixels between press and release counts as a click. For
				// example, a press at (10,10) and a release at (13,14) are distance 5 apart, so
				// the tab closes if the release is still on the enabled icon.
				if (pressPoint.distance(e.getX(), e.getY()) < 6.0) {
					if (!icon.enabled) {
						return;
					}
					var bounds = icon.getBounds();
					if (bounds.contains(e.getX(), e.getY())) {
						viewer.closeReportView(tabIndex);
						hoveredIcon = null;
					}
				} else {
					// A longer move is a drag: the press is forgotten, and the icon returns to
					// state 3 or 1 depending on where the pointer ended.
					pressPoint = null;
					if (icon.getBounds().contains(e.getX(), e.getY())) {
						icon.state = 3;
						hoveredIcon = icon;
						repaint();
					} else {
						if (icon.state != 1) {
							icon.state = 1;
							repaint();
						}
					}
				}
			}
		}

		internal static CallerID GetCallerId()
		{
			if (callerId == null) {
				callerId = new CallerIdHolder();
			}
			return callerId;
		}

		protected ReportTabbedPane(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		private sealed class CallerIdHolder : CallerID
		{
			internal CallerIdHolder()
			{
			}
		}
	}
}
