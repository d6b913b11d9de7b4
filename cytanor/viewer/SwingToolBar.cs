/*
 * Builds a wrapping Swing toolbar for a report viewer from six child toolbars holding mouse-mode,
 * navigation, view-mode, zoom and report controls, and keeps those controls in step with whichever
 * report view is current. The constructor creates the page navigator and zoom box, InitComponents
 * fills the child bars from the viewer's action pool, and reportViewChanged moves property-change
 * listeners from the old view to the new one. Property changes from the view or its scroll pane
 * are replayed on the Swing event thread by PropertyChangeHandler, which refreshes only the part
 * named by the property. Integer codes set bar and button visibility, and RebuildLayout places
 * only the visible ones.
 */
using cytanor.viewer.widgets;
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using java.awt;
using java.beans;
using java.lang;
using java.util;
using javax.swing;

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	[Serializable]
	[Implements(new string[] { "cytanor.viewer.ToolBar", "java.beans.PropertyChangeListener" })]
	public class SwingToolBar : JToolBar, ToolBar, ReportViewChangeListener, PropertyChangeListener, EventListener
	{
		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ClassInit()
		{
		}

		// The ToolBar interface members forward to this toolbar's own inherited Swing visibility
		// methods.
		void ToolBar.setVisible(bool bi)
		{
			setVisible(bi);
		}

		bool ToolBar.isVisible()
		{
			return isVisible();
		}

		private ReportViewer reportViewer;

		private ReportView currentView;

		private PageNavigator pageNavigator;

		private ZoomBox zoomBox;

		private JToolBar zoomBar;

		private JToolBar viewBar;

		private JToolBar navigationBar;

		private JToolBar generalBar;

		private JToolBar reportBar;

		private JToolBar reportBar2;

		private JButton printButton;

		private JButton reportButtonB;

		private JButton reportButtonA;

		private JToggleButton viewModeButton1;

		private JToggleButton viewModeButton4;

		private JToggleButton viewModeButton2;

		private JToggleButton viewModeButton8;

		private JButton reportButtonC;

		private DropDownToolBar mouseModeButton;

		private DropDownToolBar reportMenuButton;

		[LineNumberTable(new byte[]
		{
			159, 119, 130, 105, 104, 104, 146, 104, 109, 141,
			108, 113, 109, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SwingToolBar(ReportViewer viewer)
		{
			setFloatable(false);
			reportViewer = viewer;
			currentView = reportViewer.getCurrentReportView();
			viewer.addReportViewChangeListener(this);
			// The navigator and zoom box must exist before InitComponents places them in bars, and
			// InitComponents must run before reportViewChanged, which uses the mouse-mode and
			// view-mode buttons.
			pageNavigator = new PageNavigator(viewer);
			pageNavigator.setEnabled(false);
			zoomBox = new ZoomBox();
			zoomBox.setName("Vcobo_Zoombox");
			zoomBox.setEnabled(false);
			InitComponents();
			// currentView already holds this view, so reportViewChanged detaches listeners from
			// it, attaches them again and refreshes; with a null view the navigator and zoom box
			// stay disabled.
			reportViewChanged(currentView);
		}

		// These static accessors let PropertyChangeHandler read the current view and reach the
		// private refresh methods.
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static ReportView GetReportView(SwingToolBar stb)
		{
			return stb.currentView;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RefreshPageNavigator(SwingToolBar stb)
		{
			stb.UpdatePageNavigator();
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RefreshViewMode(SwingToolBar stb)
		{
			stb.UpdateViewMode();
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RefreshZoomBox(SwingToolBar stb)
		{
			stb.UpdateZoomBox();
		}

		[LineNumberTable(new byte[]
		{
			159, 93, 130, 135, 108, 110, 179, 110, 179, 108,
			147, 140, 110, 179, 110, 179, 110, 243, 69, 110,
			174, 110, 174, 110, 174, 110, 174, 110, 174, 110,
			174
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void RebuildLayout()
		{
			// Rebuilds from scratch so hidden items leave no gaps: reportBar2 gets the menu and
			// print buttons and reportBar gets buttons A, B and C, each only if visible, while
			// generalBar always gets the mouse-mode button. navigationBar, viewBar and zoomBar are
			// not cleared and keep what InitComponents gave them.
			removeAll();
			reportBar2.removeAll();
			if (reportMenuButton.isVisible())
			{
				reportBar2.add(reportMenuButton);
			}
			if (printButton.isVisible())
			{
				reportBar2.add(printButton);
			}
			generalBar.removeAll();
			generalBar.add(mouseModeButton);
			reportBar.removeAll();
			if (reportButtonA.isVisible())
			{
				reportBar.add(reportButtonA);
			}
			if (reportButtonB.isVisible())
			{
				reportBar.add(reportButtonB);
			}
			if (reportButtonC.isVisible())
			{
				reportBar.add(reportButtonC);
			}
			// Child bars are added in the fixed order report2, general, navigation, view, zoom,
			// report, skipping any hidden one.
			if (reportBar2.isVisible())
			{
				add(reportBar2);
			}
			if (generalBar.isVisible())
			{
				add(generalBar);
			}
			if (navigationBar.isVisible())
			{
				add(navigationBar);
			}
			if (viewBar.isVisible())
			{
				add(viewBar);
			}
			if (zoomBar.isVisible())
			{
				add(zoomBar);
			}
			if (reportBar.isVisible())
			{
				add(reportBar);
			}
		}

		[LineNumberTable(new byte[] { 159, 35, 66, 103, 103, 105, 137 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void RefreshAll()
		{
			// The navigator and zoom box cope with a null view, but UpdateViewMode dereferences
			// the view, so it needs one.
			UpdatePageNavigator();
			UpdateZoomBox();
			if (currentView != null)
			{
				UpdateViewMode();
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 33, 162, 104, 114, 109, 103, 104, 99, 137,
			188, 3, 99, 168, 142, 146
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdatePageNavigator()
		{
			var reportView = currentView;
			// The navigator is enabled only when a view exists and its current page is above zero;
			// a current page of 0 disables it even though page counts are still pushed below.
			var num = (reportView == null || reportView.getCurrentPage() <= 0) ? 0 : 1;
			pageNavigator.setEnabled(num != 0);
			if (reportView != null)
			{
				var totalPages = reportView.getTotalPages();
				var num2 = 0;
				// The page-limit check is skipped when the total equals int.MaxValue; a
				// ViewerException from the check is printed and the flag stays false, so the
				// counts still reach the navigator.
				if (totalPages != 2147483647)
				{
					try
					{
						num2 = (reportView.isPageLimitExceeded() ? 1 : 0);
					}
					catch (ViewerException e)
					{
						ViewerUtils.printStackTrace(e);
					}
				}
				pageNavigator.SetTotalPages(totalPages, num2 != 0);
				pageNavigator.SetCurrentPage(reportView.getCurrentPage());
			}
		}

		[LineNumberTable(new byte[] { 159, 27, 130, 156, 114, 143 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateZoomBox()
		{
			// Enabled only with a view whose loading status is not 1; ShowZoomFactor is called
			// even when the view is null.
			int num = ((currentView != null) && currentView.getLoadingStatus() != 1) ? 1 : 0;
			zoomBox.ShowZoomFactor(currentView);
			zoomBox.setEnabled(num != 0);
		}

		[LineNumberTable(new byte[]
		{
			159, 24, 130, 191, 25, 110, 207, 110, 207, 110,
			207, 110, 207
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateViewMode()
		{
			// Modes 1, 4, 2 and 8 each select their own toggle, and the shared ButtonGroup clears
			// the others; any other mode leaves the selection unchanged. isSelected is checked
			// first, so an already selected button is not set again.
			switch (currentView.getViewMode())
			{
				case 1:
					if (!viewModeButton1.isSelected())
					{
						viewModeButton1.setSelected(true);
					}
					break;
				case 4:
					if (!viewModeButton4.isSelected())
					{
						viewModeButton4.setSelected(true);
					}
					break;
				case 2:
					if (!viewModeButton2.isSelected())
					{
						viewModeButton2.setSelected(true);
					}
					break;
				case 8:
					if (!viewModeButton8.isSelected())
					{
						viewModeButton8.setSelected(true);
					}
					break;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 114, 98, 114, 204, 108, 145, 108, 145, 108,
			145, 108, 145, 108, 145, 108, 241, 69, 105, 116,
			173, 103, 112, 112, 112, 117, 173, 105, 110, 63,
			0, 169, 115, 168, 116, 110, 115, 141, 116, 110,
			147, 116, 110, 147, 116, 110, 179, 121, 115, 185,
			116, 116, 113, 180, 148, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitComponents()
		{
			// The viewer must be a SwingReportViewer; every button and list is built from actions
			// in its pool, looked up by numeric id.
			var actionPool = ((SwingReportViewer)reportViewer).getActionPool();
			setLayout(new WrapLayout());
			generalBar = ViewerHelpers.CreateToolBar();
			generalBar.setName("Vtoba_general");
			navigationBar = ViewerHelpers.CreateToolBar();
			navigationBar.setName("Vtoba_navigation");
			viewBar = ViewerHelpers.CreateToolBar();
			viewBar.setName("Vtoba_view");
			zoomBar = ViewerHelpers.CreateToolBar();
			zoomBar.setName("Vtoba_zoom");
			reportBar = ViewerHelpers.CreateToolBar();
			reportBar.setName("Vtoba_report");
			reportBar2 = ViewerHelpers.CreateToolBar();
			reportBar2.setName("Vtoba_report2");
			// The mouse-mode drop-down lists all actions of type 0 and starts on action 0; the
			// report menu drop-down offers actions 14, 18 and 19 and starts on 14.
			var actions = actionPool.GetActionsOfType(0);
			mouseModeButton = ViewerHelpers.CreateActionList(actions, actionPool.getViewerAction(0));
			mouseModeButton.SetIconsOnly(true);
			var actions2 = new ArrayList();
			actions2.add(actionPool.getViewerAction(14));
			actions2.add(actionPool.getViewerAction(18));
			actions2.add(actionPool.getViewerAction(19));
			reportMenuButton = ViewerHelpers.CreateActionList(actions2, actionPool.getViewerAction(14));
			reportMenuButton.SetIconsOnly(true);
			// Navigation buttons follow the pool order of type 1 actions, and the page navigator
			// comes last.
			var list = actionPool.GetActionsOfType(1);
			for (var i = 0; i < list.size(); i++)
			{
				navigationBar.add(ViewerHelpers.CreateButton((ViewerAction)list.get(i)));
			}
			navigationBar.add(pageNavigator);
			// One ButtonGroup keeps the four view-mode toggles mutually exclusive; the first
			// starts selected until UpdateViewMode applies the view's mode.
			var group = new javax.swing.ButtonGroup();
			viewModeButton1 = ViewerHelpers.CreateToggleButton(actionPool.getViewerAction(9));
			group.add(viewModeButton1);
			viewBar.add(viewModeButton1);
			viewModeButton1.setSelected(true);
			viewModeButton4 = ViewerHelpers.CreateToggleButton(actionPool.getViewerAction(10));
			group.add(viewModeButton4);
			viewBar.add(viewModeButton4);
			viewModeButton2 = ViewerHelpers.CreateToggleButton(actionPool.getViewerAction(11));
			group.add(viewModeButton2);
			viewBar.add(viewModeButton2);
			viewModeButton8 = ViewerHelpers.CreateToggleButton(actionPool.getViewerAction(12));
			group.add(viewModeButton8);
			viewBar.add(viewModeButton8);
			// The zoom box sits between the buttons for actions 8 and 7.
			zoomBar.add(ViewerHelpers.CreateButton(actionPool.getViewerAction(8)));
			zoomBar.add(zoomBox);
			zoomBar.add(ViewerHelpers.CreateButton(actionPool.getViewerAction(7)));
			// The report and print buttons are only created here; RebuildLayout decides which of
			// them go into reportBar and reportBar2.
			reportButtonA = ViewerHelpers.CreateButton(actionPool.getViewerAction(16));
			printButton = ViewerHelpers.CreateButton(actionPool.getViewerAction(13));
			printButton.setName("Vbtn_print");
			reportButtonB = ViewerHelpers.CreateButton(actionPool.getViewerAction(15));
			reportButtonC = ViewerHelpers.CreateButton(actionPool.getViewerAction(17));
			RebuildLayout();
		}

		[LineNumberTable(new byte[] { 159, 121, 98, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private SwingToolBar()
		{
		}

		[LineNumberTable(259)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Component getComponent()
		{
			return this;
		}

		[LineNumberTable(new byte[]
		{
			159, 76, 161, 67, 114, 159, 29, 109, 166, 109,
			166, 109, 166, 109, 166, 109, 109, 166, 109, 166,
			109, 166, 109, 166, 109, 166, 127, 0, 108, 163,
			127, 0, 108, 163, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setButtonsVisible(int buttons, bool visible)
		{
			// Codes 0 to 4 show or hide whole child bars, and code 4 covers both report bars.
			// Codes 5 to 9 target single buttons. Codes 10 and 11 store the inverse of visible as
			// the HIDE value of actions 18 and 19, then rebuild the report menu's popup. Unknown
			// codes do nothing, and RebuildLayout is not called here.
			var num = visible ? 1 : 0;
			var actionPool = ((SwingReportViewer)reportViewer).getActionPool();
			switch (buttons)
			{
				case 0:
					generalBar.setVisible(num != 0);
					break;
				case 1:
					navigationBar.setVisible(num != 0);
					break;
				case 2:
					viewBar.setVisible(num != 0);
					break;
				case 3:
					zoomBar.setVisible(num != 0);
					break;
				case 4:
					reportBar.setVisible(num != 0);
					reportBar2.setVisible(num != 0);
					break;
				case 6:
					reportButtonA.setVisible(num != 0);
					break;
				case 8:
					reportButtonB.setVisible(num != 0);
					break;
				case 5:
					printButton.setVisible(num != 0);
					break;
				case 7:
					reportMenuButton.setVisible(num != 0);
					break;
				case 10:
					actionPool.getViewerAction(18).putValue("HIDE", java.lang.Boolean.valueOf((num != 0) ? false : true));
					reportMenuButton.RebuildPopupMenu();
					break;
				case 11:
					actionPool.getViewerAction(19).putValue("HIDE", java.lang.Boolean.valueOf((num != 0) ? false : true));
					reportMenuButton.RebuildPopupMenu();
					break;
				case 9:
					reportButtonC.setVisible(num != 0);
					break;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 61, 130, 114, 191, 29, 175, 175, 175, 175,
			175, 175, 175, 175, 175, 121, 100, 131, 174, 121,
			100, 131, 174, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isButtonsVisible(int buttons)
		{
			var actionPool = ((SwingReportViewer)reportViewer).getActionPool();
			// Uses the same codes as setButtonsVisible, but code 4 reports only reportBar. For
			// codes 10 and 11 a missing HIDE value counts as visible, and otherwise the result is
			// its inverse. Unknown codes return false.
			switch (buttons)
			{
				case 0:
					return generalBar.isVisible();
				case 1:
					return navigationBar.isVisible();
				case 2:
					return viewBar.isVisible();
				case 3:
					return zoomBar.isVisible();
				case 4:
					return reportBar.isVisible();
				case 6:
					return reportButtonA.isVisible();
				case 8:
					return reportButtonB.isVisible();
				case 5:
					return printButton.isVisible();
				case 7:
					return reportMenuButton.isVisible();
				case 10:
					var hideValue = (java.lang.Boolean)actionPool.getViewerAction(18).getValue("HIDE");
					if (hideValue == null)
					{
						return true;
					}
					return (!hideValue.booleanValue()) ? true : false;
				case 11:
					var hideValue2 = (java.lang.Boolean)actionPool.getViewerAction(19).getValue("HIDE");
					if (hideValue2 == null)
					{
						return true;
					}
					return (!hideValue2.booleanValue()) ? true : false;
				case 9:
					return reportButtonC.isVisible();
				default:
					return false;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 47, 162, 146, 105, 119, 124, 114, 183, 104,
			108, 119, 104, 109, 114, 151, 167, 109, 99, 151,
			105, 131, 105, 163, 201, 173, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void reportViewChanged(ReportView rv)
		{
			// This toolbar and the zoom box listen on both the view and its viewer base, so all
			// four registrations are removed from the old view before the field changes; otherwise
			// the old view would keep driving these controls.
			var actionPool = ((SwingReportViewer)reportViewer).getActionPool();
			if (currentView != null)
			{
				((SwingReportView)currentView).GetViewerBase().removePropertyChangeListener(this);
				((SwingReportView)currentView).GetViewerBase().removePropertyChangeListener(zoomBox);
				((SwingReportView)currentView).removePropertyChangeListener(this);
				((SwingReportView)currentView).removePropertyChangeListener(zoomBox);
			}
			currentView = rv;
			if (currentView != null)
			{
				var scrollPane = (ReportScrollPane)((SwingReportView)currentView).GetViewerBase();
				scrollPane.addPropertyChangeListener(this);
				scrollPane.addPropertyChangeListener(zoomBox);
				((SwingReportView)currentView).addPropertyChangeListener(this);
				((SwingReportView)currentView).addPropertyChangeListener(zoomBox);
				UpdateViewMode();
				ViewerAction action;
				// Mouse mode 2 picks action 1 and mode 3 picks action 2; any other mode falls back
				// to action 0.
				switch (currentView.getMouseActionMode())
				{
					case 2:
						action = actionPool.getViewerAction(1);
						break;
					case 3:
						action = actionPool.getViewerAction(2);
						break;
					default:
						action = actionPool.getViewerAction(0);
						break;
				}
				mouseModeButton.ApplyAction(action);
			}
			// Runs for a null view too, which disables the navigator and zoom box.
			RefreshAll();
		}

		[LineNumberTable(new byte[] { 159, 16, 98, 99, 239, 83 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void propertyChange(PropertyChangeEvent evt)
		{
			PropertyChangeEvent pce = evt;
			// Events can arrive on any thread, so handling is queued onto the Swing event thread
			// with the event captured in the handler.
			SwingUtilities.invokeLater(new PropertyChangeHandler(this, pce));
		}

		[SpecialName]
		[EnclosingMethod(null, "propertyChange", "(Ljava.beans.PropertyChangeEvent;)V")]
		internal class PropertyChangeHandler : java.lang.Object, Runnable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal PropertyChangeEvent changeEvent;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SwingToolBar toolBar;

			[LineNumberTable(506)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal PropertyChangeHandler(SwingToolBar stb, PropertyChangeEvent pce)
			{
				toolBar = stb;
				changeEvent = pce;
			}

			[LineNumberTable(new byte[]
			{
				159, 15, 66, 110, 162, 127, 16, 204, 120, 140,
				120, 142
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void run()
			{
				// The view may have been cleared between queueing and running, so nothing is
				// refreshed without one.
				if (GetReportView(toolBar) == null)
				{
					return;
				}
				// Page properties refresh the navigator, ViewMode the toggles and LoadingStatus
				// the zoom box; other property names are ignored.
				if (changeEvent.getPropertyName().Equals("CurrentPage") || changeEvent.getPropertyName().Equals("TotalPageCount"))
				{
					RefreshPageNavigator(toolBar);
				}
				if (changeEvent.getPropertyName().Equals("ViewMode"))
				{
					RefreshViewMode(toolBar);
				}
				if (changeEvent.getPropertyName().Equals("LoadingStatus"))
				{
					RefreshZoomBox(toolBar);
				}
			}
		}

		[HideFromJava]
		protected SwingToolBar(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
