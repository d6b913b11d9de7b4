/*
 * Keeps a tabbed pane of navigation tabs beside a report view, hiding itself when its last tab
 * goes and telling the report view to switch its split pane on or off only when visibility really
 * changes. init stores new render data and queues a TabRefreshTask on the Swing event thread. That
 * task swaps in a fresh tab titled IReportPage.Title, hands the stored data to every tab and
 * restores the selection. The static helpers let the task reach private state, and keepVisible is
 * raised around the swap so the pane is not hidden in the middle of it.
 */
using System;
using IKVM.Attributes;
using java.awt;
using javax.swing;

namespace cytanor.viewer
{
	[Implements(new string[]
	{
		"cytanor.viewer.NavigationView"
	})]
	[Serializable]
	[SourceFile("SourceFile")]
	public class SwingNavigationView : JTabbedPane, NavigationView, ViewerComponent
	{
		// Passed to the JTabbedPane constructor as the tab placement, with WrapTabLayout as the
		// layout policy.
		private const int TabPlacementTop = 1;

		private const int WrapTabLayout = 0;

		private readonly SwingReportView j_reportView;

		// When true, removing the last tab leaves the pane shown; only the refresh task sets it.
		private bool keepVisible;

		private RenderData reportData;

		private NavigationTab currentTab;

		public virtual NavigationTab getNavigationTab(int index)
		{
			return (NavigationTab)(object)base.getComponentAt(index);
		}

		// Linear scan by component name, which InsertNamedTab sets to the tab title; tabs without
		// a name are skipped, and -1 means no match.
		public virtual int getNavigationTabIndex(string tab_group_tree)
		{
			int tabCnt = getNavigationTabsCount();
			for (int i = 0; i < tabCnt; i++)
			{
				NavigationTab tab = getNavigationTab(i);
				if (tab.getName() != null && java.lang.String.instancehelper_equals(tab.getName(), tab_group_tree))
				{
					return i;
				}
			}
			return -1;
		}

		public virtual void removeNavigationTab(int index)
		{
			base.removeTabAt(index);
			// The pane hides only when this removal empties it, it is currently visible and no
			// swap is in progress.
			if (getTabCount() == 0 && isVisible() && !keepVisible)
			{
				setVisible(false);
			}
		}

		internal virtual SwingReportView GetReportView()
		{
			return j_reportView;
		}

		public virtual void showError(System.Exception th)
		{
			j_reportView.showError(th);
		}

		internal virtual void ForwardEvent(ViewState state)
		{
			if (j_reportView.GetReportPanel() != null)
			{
				j_reportView.GetReportPanel().ApplyLayout(state);
			}
		}

		internal SwingNavigationView(SwingReportView swingReportView)
			: base(TabPlacementTop, WrapTabLayout)
		{
			this.j_reportView = swingReportView;
			this.setMinimumSize(new Dimension(0, 0));
			// Calls the base method, so the override's split-pane toggle is not run during
			// construction.
			base.setVisible(false);
		}

		public virtual int getNavigationTabsCount()
		{
			return base.getTabCount();
		}

		internal virtual void init(RenderData newData)
		{
			this.reportData = newData;
			// Tab changes are deferred to the event dispatch thread; reportData is already set
			// when the task reads it.
			SwingUtilities.invokeLater(new TabRefreshTask(this));
		}

		public virtual void reload()
		{
			for (int i = 0; i < getNavigationTabsCount(); i++)
			{
				NavigationTab tab = getNavigationTab(i);
				tab.reload();
			}
		}

		internal static SwingReportView ReportViewOf(SwingNavigationView snv)
		{
			return snv.j_reportView;
		}

		internal static NavigationTab SetCurrentTab(SwingNavigationView snv, NavigationTab nt)
		{
			return snv.currentTab = nt;
		}

		internal static void InsertTabFor(SwingNavigationView snv, string str, NavigationTab nt, int i)
		{
			snv.InsertNamedTab(str, nt, i);
		}

		internal static bool SetKeepVisible(SwingNavigationView snv, bool b)
		{
			return snv.keepVisible = b;
		}

		internal static NavigationTab CurrentTabOf(SwingNavigationView snv)
		{
			return snv.currentTab;
		}

		internal static RenderData ReportDataOf(SwingNavigationView snv)
		{
			return snv.reportData;
		}

		private void InsertNamedTab(string str, NavigationTab nt, int i)
		{
			((Component)nt).setName(str);
			base.insertTab(str, null, (Component)(object)nt, null, i);
		}

		public override bool isVisible()
		{
			return base.isVisible();
		}

		public override void setVisible(bool visible)
		{
			int num = visible ? 1 : 0;
			// The split pane is toggled only on a real change, so setVisible(true) on a visible
			// pane skips SetSplitPaneEnabled.
			if (num != (isVisible() ? 1 : 0))
			{
				j_reportView.SetSplitPaneEnabled(num != 0);
			}
			base.setVisible(num != 0);
		}

		public virtual RenderData getReportData()
		{
			return reportData;
		}

		public virtual void addNavigationTab(string title, NavigationTab tab)
		{
			// Appends at the end, then lets the report view adjust its divider.
			InsertNamedTab(title, tab, getNavigationTabsCount());
			j_reportView.UpdateDividerLocation();
		}

		public virtual Component getComponent()
		{
			return this;
		}

		public virtual void showNavigationTab(int tabIndex)
		{
			setSelectedIndex(tabIndex);
		}

		internal class TabRefreshTask : java.lang.Runnable
		{
			internal readonly SwingNavigationView owner;

			internal TabRefreshTask(SwingNavigationView owner)
			{
				this.owner = owner;
			}

			public virtual void run()
			{
				int resultTabIdx = owner.getNavigationTabIndex(IReportPage.Title);
				int resultTabIdx_insAt = owner.getSelectedIndex();
				// With nothing selected, the selection starts from the first tab.
				if (resultTabIdx_insAt == -1)
				{
					resultTabIdx_insAt = 0;
				}
				Dimension oldtabDim = null;
				if (resultTabIdx != -1)
				{
					oldtabDim = owner.getSize();
					SwingNavigationView.SetKeepVisible(owner, true);
					owner.removeNavigationTab(resultTabIdx);
				}
				else
				{
					// A new tab goes to the front, so the saved selection moves up one. For
					// example, selected 0 becomes 1 and keeps the same tab selected.
					resultTabIdx = 0;
					resultTabIdx_insAt++;
				}
				SwingNavigationView.SetCurrentTab(owner, new GroupTreePanel(owner, oldtabDim, SwingNavigationView.ReportViewOf(owner).isDrilldownEnabled()));
				SwingNavigationView.InsertTabFor(owner, IReportPage.Title, SwingNavigationView.CurrentTabOf(owner), resultTabIdx);
				SwingNavigationView.SetKeepVisible(owner, false);
				for (int i = 0; i < owner.getNavigationTabsCount(); i++)
				{
					NavigationTab tab = owner.getNavigationTab(i);
					tab.SetReportData(SwingNavigationView.ReportDataOf(owner));
				}
				// Clamps the selection. For example, with nothing selected, -1 becomes 0 and then
				// 1, but with a single tab it ends at 0.
				if (resultTabIdx_insAt >= owner.getTabCount())
				{
					resultTabIdx_insAt = owner.getTabCount() - 1;
				}
				owner.setSelectedIndex(resultTabIdx_insAt);
			}
		}
	}
}
