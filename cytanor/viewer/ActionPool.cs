/*
 * Holds the viewer's twenty built-in actions in a fixed array indexed by the public id constants,
 * plus a growable list of actions that callers add. A nested listener follows the viewer's current
 * report view. When the view changes, it moves its property listeners from the old view to the new
 * one and passes the new view to every built-in and user action. Property changes about loading,
 * paging, zoom or end of report queue a task on the Swing event thread, and that task asks each
 * built-in action to update its enabled state.
 */
namespace cytanor.viewer
{
	public sealed class ActionPool : global::java.lang.Object
	{
		internal static string SearchLabel = global::cytanor.viewer.i18n.Messages.getMsg("search");

		/// <summary>
		/// Each constant is both an action's id and its slot in the actions array, because the
		/// constructor fills slot n with the action for id n; the values must stay 0 to 19 with no
		/// gaps.
		/// </summary>
		public const int HAND_TOOL = 0;

		public const int TEXT_SELECT = 1;

		public const int IMAGE_SELECT = 2;

		public const int FIRST_PAGE = 3;

		public const int PREV_PAGE = 4;

		public const int NEXT_PAGE = 5;

		public const int LAST_PAGE = 6;

		public const int ZOOM_IN = 7;

		public const int ZOOM_OUT = 8;

		public const int VIEW_SINGLE_PAGE = 9;

		public const int VIEW_SINGLE_CONTINUOUS = 10;

		public const int VIEW_DOUBLE_PAGE = 11;

		public const int VIEW_DOUBLE_CONTINUOUS = 12;

		public const int PRINT = 13;

		public const int EXPORT = 14;

		public const int SEARCH = 15;

		public const int REFRESH = 16;

		public const int INFO = 17;

		public const int JRA_LOAD = 18;

		public const int JRA_SAVE = 19;

		private ReportView currentReportView;

		internal ReportViewer reportViewer;

		private global::java.util.ArrayList userActionIds;

		/// <summary>
		/// The constructor sets the length to 20 and fills every slot, and the loops in this class
		/// call methods on each element without a null check.
		/// </summary>
		private ViewerAction[] actions;

		public ViewerAction getViewerAction(int actionId)
		{
			// Valid ids run from 0 to actions.Length - 1; for example, id 20 gives 20 > 19 and
			// throws.
			if (actionId < 0 || actionId > actions.Length - 1)
			{
				string text = new global::java.lang.StringBuilder().append("Unknown viewer action with id ").append(actionId).toString();
				throw new global::java.lang.IndexOutOfBoundsException(text);
			}
			return actions[actionId];
		}

		public ActionPool(global::cytanor.viewer.ReportViewer viewer)
		{
			this.userActionIds = new global::java.util.ArrayList();
			this.actions = new ViewerAction[20];
			this.reportViewer = viewer;
			// The listener is registered before the current view is read, so later view switches
			// reach it; property listeners are attached only in reportViewChanged.
			viewer.addReportViewChangeListener(new ActionPool.ReportViewListener(this));
			this.currentReportView = this.reportViewer.getCurrentReportView();
			// The fifth argument has the same value within each group of related actions, and the
			// sixth repeats the slot id.
			this.actions[0] = new ViewerAction(this.reportViewer, "actions.handtool", "hand.gif", 0, 0, 0, this);
			this.actions[1] = new ViewerAction(this.reportViewer, "actions.text_select", "textselect.gif", 0, 0, 1, this);
			this.actions[2] = new ViewerAction(this.reportViewer, "actions.image_select", "imageselect.gif", 0, 0, 2, this);
			this.actions[3] = new PageNavigationAction(this.reportViewer, "actions.first_page", "start.gif", 0, 1, 3, this);
			this.actions[4] = new PageNavigationAction(this.reportViewer, "actions.prev_page", "back.gif", 0, 1, 4, this);
			this.actions[5] = new PageNavigationAction(this.reportViewer, "actions.next_page", "next.gif", 0, 1, 5, this);
			this.actions[6] = new PageNavigationAction(this.reportViewer, "actions.last_page", "end.gif", 0, 1, 6, this);
			this.actions[7] = new ViewerAction(this.reportViewer, "actions.zoom_in", "zoomin.gif", 521, 2, 7, this);
			this.actions[8] = new ViewerAction(this.reportViewer, "actions.zoom_out", "zoomout.gif", 45, 2, 8, this);
			this.actions[9] = new ViewModeAction(this.reportViewer, "actions.single_page", "singlepage.gif", 0, 3, 9, this);
			this.actions[10] = new ViewModeAction(this.reportViewer, "actions.single_continuous", "singlecontinous.gif", 0, 3, 10, this);
			this.actions[11] = new ViewModeAction(this.reportViewer, "actions.double_page", "doublepage.gif", 0, 3, 11, this);
			this.actions[12] = new ViewModeAction(this.reportViewer, "actions.double_continuous", "doublecontinous.gif", 0, 3, 12, this);
			this.actions[13] = new ViewerAction(this.reportViewer, "actions.print", "print.gif", 80, 4, 13, this);
			this.actions[14] = new ViewerAction(this.reportViewer, "actions.export", "save.gif", 83, 4, 14, this);
			this.actions[15] = new ViewerAction(this.reportViewer, "actions.search", "search.gif", 70, 4, 15, this);
			// Refresh is the only action given a KeyStroke here.
			this.actions[16] = new ViewerAction(this.reportViewer, "actions.refresh", "refresh.gif", global::javax.swing.KeyStroke.getKeyStroke(global::java.awt.@event.KeyEvent.VK_F5, 0), 4, 16, this);
			this.actions[17] = new ShowInfoAction(this.reportViewer, "actions.info", "info_16.png", 112, 4, 17, this);
			this.actions[18] = new LoadArchiveAction(this.reportViewer, "actions.jra_load", "jra_load.gif", 0, this);
			this.actions[19] = new SaveArchiveAction(this.reportViewer, "actions.jra_save", "jra_save.gif", 0, this);
		}

		/// <summary>
		/// Collects, in slot order, each built-in action whose getType equals the argument; user
		/// actions are not scanned, and an unmatched type gives an empty list.
		/// </summary>
		internal global::java.util.ArrayList GetActionsOfType(int type)
		{
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			for (int i = 0; i < this.actions.Length; i++)
			{
				if (this.actions[i].getType() == type)
				{
					arrayList.add(this.actions[i]);
				}
			}
			return arrayList;
		}

		/// <summary>
		/// Returns the live array rather than a copy, so any caller can replace the pool's own
		/// entries.
		/// </summary>
		internal static ViewerAction[] GetViewerActions(ActionPool ap)
		{
			return ap.actions;
		}

		public int getUserActionCount()
		{
			return this.userActionIds.size();
		}

		public ViewerAction getUserAction(int index)
		{
			return (ViewerAction)this.userActionIds.get(index);
		}

		public int addUserAction(ViewerAction action)
		{
			if (action == null)
			{
				throw new global::java.lang.IllegalArgumentException();
			}
			this.userActionIds.add(action);
			// indexOf finds the first equal entry, so adding an action already present returns its
			// earlier position while the list holds it twice.
			return this.userActionIds.indexOf(action);
		}

		public void removeUserAction(int index)
		{
			// Every later entry shifts down one, so indexes returned earlier for those entries no
			// longer match.
			this.userActionIds.remove(index);
		}

		internal void ScheduleRefresh()
		{
			// invokeLater defers the work to the Swing event thread, after the current event is
			// handled; each call queues its own task.
			global::javax.swing.SwingUtilities.invokeLater(new ActionPool.DeferredRefresh(this));
		}

		internal static ReportView GetCurrentReportView(ActionPool ap)
		{
			return ap.currentReportView;
		}

		internal static ReportView SetCurrentReportView(ActionPool ap, ReportView rv)
		{
			ap.currentReportView = rv;
			return rv;
		}

		internal static global::java.util.ArrayList GetUserActions(ActionPool ap)
		{
			return ap.userActionIds;
		}

		internal class DeferredRefresh : global::java.lang.Object, global::java.lang.Runnable
		{
			internal readonly ActionPool pool;

			internal DeferredRefresh(ActionPool pool)
			{
				this.pool = pool;
			}

			public virtual void run()
			{
				// Only the built-in array is walked, from the last slot to the first.
				for (int i = ActionPool.GetViewerActions(this.pool).Length - 1; i >= 0; i--)
				{
					ActionPool.GetViewerActions(this.pool)[i].UpdateEnabledState();
				}
			}
		}

		internal class ReportViewListener : global::java.lang.Object, ReportViewChangeListener, global::java.beans.PropertyChangeListener
		{
			internal readonly ActionPool pool;

			internal ReportViewListener(ActionPool pool)
			{
				this.pool = pool;
			}

			public virtual void propertyChange(global::java.beans.PropertyChangeEvent evt)
			{
				ReportView view = this.pool.reportViewer.getCurrentReportView();
				if (view == null)
				{
					return;
				}
				string propertyName = evt.getPropertyName();
				// Any of the four listed names queues a refresh and other names are ignored; an
				// event carries one name, so it queues at most one refresh.
				if ("LoadingStatus".Equals(propertyName))
				{
					this.pool.ScheduleRefresh();
				}
				if ("CurrentPage".Equals(propertyName) || "TotalPageCount".Equals(propertyName))
				{
					this.pool.ScheduleRefresh();
				}
				if ("ZoomFactor".Equals(propertyName))
				{
					this.pool.ScheduleRefresh();
				}
				if ("ViewIsAtEndOfReport".Equals(propertyName))
				{
					this.pool.ScheduleRefresh();
				}
			}

			public virtual void reportViewChanged(ReportView rv)
			{
				// Detaching has to happen before the stored view is replaced, because afterwards
				// the old reference is gone and the listener would stay on the old view and its
				// viewer base.
				if (ActionPool.GetCurrentReportView(this.pool) != null)
				{
					// The cast needs a SwingReportView; any other ReportView throws
					// ClassCastException here.
					SwingReportView oldView = (SwingReportView)ActionPool.GetCurrentReportView(this.pool);
					oldView.GetViewerBase().removePropertyChangeListener(this);
					oldView.removePropertyChangeListener(this);
				}
				// A null rv clears the stored view, so nothing is attached, but the actions are
				// still told of the change.
				ActionPool.SetCurrentReportView(this.pool, rv);
				if (ActionPool.GetCurrentReportView(this.pool) != null)
				{
					SwingReportView newView = (SwingReportView)ActionPool.GetCurrentReportView(this.pool);
					newView.GetViewerBase().addPropertyChangeListener(this);
					newView.addPropertyChangeListener(this);
				}
				// Built-in actions are told first in slot order, then user actions in list order.
				for (int i = 0; i < ActionPool.GetViewerActions(this.pool).Length; i++)
				{
					ActionPool.GetViewerActions(this.pool)[i].reportViewChanged(rv);
				}
				for (int j = 0; j < ActionPool.GetUserActions(this.pool).size(); j++)
				{
					((ViewerAction)ActionPool.GetUserActions(this.pool).get(j)).reportViewChanged(rv);
				}
			}
		}
	}
}
