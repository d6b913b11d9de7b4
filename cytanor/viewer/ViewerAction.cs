/*
 * Provides the Swing actions behind the report viewer's commands, where one class serves every
 * command and an integer action id picks its behaviour. The host passes the active view to
 * reportViewChanged, which stores it and recomputes whether the action is enabled from the view's
 * loading status, zoom, page, report data and document settings. Whether the action is actually
 * enabled is the view-derived state combined with a flag set through setEnabled. actionPerformed
 * looks at the same id to act on the current view, and it does nothing until a view has been set.
 * Printing runs on its own thread through the nested PrintTask.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.viewer.archive;
using cytanor.viewer.i18n;

using IKVM.Attributes;

using java.awt;
using java.lang;
using javax.swing;
using Exception = System.Exception;

namespace cytanor.viewer
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class ViewerAction : AbstractAction
	{
		[HideFromJava]
		protected ViewerAction(global::System.Runtime.Serialization.SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 83, 65, 67, 104, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setEnabled(bool newValue)
		{
			int num = (newValue ? 1 : 0);
			this.userEnabled = (num != 0);
			this.ApplyEnabled(num != 0);
		}

		[LineNumberTable(new byte[]
		{
			159, 112, 130, 139, 101, 110, 137, 159,
			33, 104, 105, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ViewerAction(ReportViewer viewer, string name, string iconName, KeyStroke ks, int type, int action, ActionPool pool) : this(name, iconName)
		{
			// With a key stroke, the tooltip gets the shortcut text appended, e.g. "Name (text)",
			// using the localized name the chained constructor set.
			if (ks != null)
			{
				this.putValue("AcceleratorKey", ks);
				string text = ViewerUtils.keyStrokeToString(ks);
				this.putValue("ShortDescription", "" + this.getValue("Name") + " (" + text + ")");
			}
			// Starts disabled until a view is attached and UpdateEnabledState decides.
			this.ApplyEnabled(false);
			this.type = type;
			this.intAction = action;
		}

		[LineNumberTable(new byte[]
		{
			159, 75, 162, 105, 255, 51, 74, 104,
			230, 69, 114, 109, 119, 164, 255, 51,
			74, 104, 198, 255, 54, 69, 104, 134,
			127, 2, 134, 127, 2, 134, 211, 141,
			159, 1, 134, 121, 104, 163, 110, 131,
			243, 69, 138, 240, 70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void UpdateEnabledState()
		{
			if (this.CurrentView == null)
			{
				switch (this.intAction)
				{
				case 0:
				case 1:
				case 2:
				case 7:
				case 8:
				case 13:
				case 14:
				case 15:
				case 16:
					ApplyEnabled(false);
					break;
				}
				return;
			}
			// The view is cast to SwingReportView for the loading status and document settings, so
			// any other ReportView type fails here.
			int loadingStatus = ((SwingReportView)CurrentView).getLoadingStatus();
			float zoomFactor = CurrentView.getZoomFactor();
			ViewerSettings settings = ((SwingReportView)CurrentView).GetReportPanel().GetDocument();
			if (loadingStatus == 0)
			{
				switch (this.intAction)
				{
				case 0:
				case 1:
				case 2:
				case 7:
				case 8:
				case 13:
				case 14:
				case 15:
				case 16:
					ApplyEnabled(false);
					break;
				}
				return;
			}
			switch (this.intAction)
			{
			case 0:
			case 1:
			case 2:
				ApplyEnabled(true);
				break;
			case 7:
				ApplyEnabled(zoomFactor < 128f && CurrentView.getCurrentPage() > 0);
				break;
			case 8:
				ApplyEnabled(zoomFactor > 0.01f && CurrentView.getCurrentPage() > 0);
				break;
			case 14:
				if (CurrentView.getReportData() is ArchiveRenderData)
				{
					ApplyEnabled(false);
				}
				else
				{
					// Export needs the view to allow it and the document's IsOptionI to be off.
					int num = ((CurrentView.isExportEnabled() && !settings.IsOptionI) ? 1 : 0);
					ApplyEnabled(num != 0);
				}
				break;
			case 13:
			{
				// Printing needs settings present, IsOptionD on and IsOptionI off.
				int num = ((settings != null && settings.IsOptionD && !settings.IsOptionI) ? 1 : 0);
				ApplyEnabled(num != 0);
				break;
			}
			case 15:
				ApplyEnabled(loadingStatus != -1);
				break;
			case 16:
				if (CurrentView.getReportData() is ArchiveRenderData)
				{
					ApplyEnabled(false);
				}
				else
				{
					// Refresh is blocked while loading status is 1.
					ApplyEnabled(loadingStatus != 1);
				}
				break;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 81, 129, 67, 120
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void ApplyEnabled(bool b)
		{
			int num = (b ? 1 : 0);
			base.setEnabled(num != 0 && this.userEnabled);
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 98, 233, 50, 232, 69, 232,
			74
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewerAction()
		{
			userEnabled = true;
			intAction = -1;
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 66, 235, 39, 232, 69, 232,
			85
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewerAction(string name, Icon icon) : base(name, icon)
		{
			userEnabled = true;
			intAction = -1;
		}

		[LineNumberTable(new byte[]
		{
			159, 119, 98, 234, 30, 232, 69, 232,
			94
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewerAction(string name) : base(name)
		{
			userEnabled = true;
			intAction = -1;
		}

		[LineNumberTable(new byte[]
		{
			159, 106, 98, 245, 159, 170, 232, 69,
			232, 160, 82, 114, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ViewerAction(string name, string iconName) : base(Messages.getMsg(name), ViewerUtils.getImageIcon(iconName))
		{
			userEnabled = true;
			intAction = -1;
			putValue("ShortDescription", Messages.getMsg(name));
			putValue("ActionCommandKey", name);
		}

		[LineNumberTable(new byte[]
		{
			159, 116, 162, 159, 6
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ViewerAction(ReportViewer viewer, string name, string iconName, int shortKey, int type, int action, ActionPool pool) : this(viewer, name, iconName, (shortKey != 0) ? KeyStroke.getKeyStroke(shortKey, ViewerUtils.GetMenuShortcutKeyMask()) : null, type, action, pool)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 79, 162, 104, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void reportViewChanged(ReportView view)
		{
			this.CurrentView = view;
			this.UpdateEnabledState();
		}

		[LineNumberTable(new byte[]
		{
			159, 103, 66, 105, 162, 159, 54, 109,
			166, 109, 166, 109, 166, 114, 166, 114,
			166, 125, 198, 242, 78, 135, 166, 141,
			109, 101, 124, 109, 109, 124, 136, 104,
			163, 255, 1, 69, 3, 99, 158
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(global::java.awt.@event.ActionEvent e)
		{
			if (this.CurrentView == null)
			{
				return;
			}
			try
			{
				switch (this.intAction)
				{
				case 0:
					this.CurrentView.setMouseActionMode(1);
					break;
				case 1:
					this.CurrentView.setMouseActionMode(2);
					break;
				case 2:
					this.CurrentView.setMouseActionMode(3);
					break;
				case 7:
					((SwingReportView)this.CurrentView).SetLoadingState(true);
					break;
				case 8:
					((SwingReportView)this.CurrentView).SetLoadingState(false);
					break;
				case 14:
					this.CurrentView.getReportViewer().getViewerContext().export(this.CurrentView);
					break;
				case 13:
				{
					// Printing is handed to a separate thread so this handler returns at once.
					// PrintTask reads CurrentView when it runs, not when it is started.
					Thread thread = new Thread(new ViewerAction.PrintTask(this));
					thread.start();
					break;
				}
				case 15:
				{
					NavigationView navigationView = this.CurrentView.getNavigationView();
					int num = navigationView.getNavigationTabIndex(ActionPool.SearchLabel);
					// The search tab is created once. If no tab has the label yet, a panel is
					// added, the index is looked up again, the panel is given the report data, and
					// the navigation view is made visible before the tab is shown.
					if (num == -1)
					{
						SearchPanel obj = new SearchPanel((SwingNavigationView)CurrentView.getNavigationView());
						navigationView.addNavigationTab(ActionPool.SearchLabel, obj);
						num = navigationView.getNavigationTabIndex(ActionPool.SearchLabel);
						obj.SetReportData(((SwingReportView)CurrentView).GetReportPanel().getReportData());
						navigationView.setVisible(true);
					}
					navigationView.showNavigationTab(num);
					break;
				}
				case 16:
					this.CurrentView.refresh();
					break;
				}
			}
			catch (Exception t)
			{
				this.CurrentView.getReportViewer().getViewerContext().showError(t, this.CurrentView);
			}
		}

		[LineNumberTable(361)]
		internal virtual int GetActionId()
		{
			return this.intAction;
		}

		[LineNumberTable(371)]
		internal virtual int getType()
		{
			return this.type;
		}

		/// <summary>
		/// The caller's enable choice from setEnabled. It is ANDed into every state change.
		/// </summary>
		private bool userEnabled;

		/// <summary>
		/// Stored at construction and only read back through getType.
		/// </summary>
		private int type;

		/// <summary>
		/// Selects the command's behaviour and enable rules. -1 means none.
		/// </summary>
		private int intAction;

		/// <summary>
		/// The view commands act on, set by reportViewChanged. While it is null, actionPerformed
		/// does nothing.
		/// </summary>
		internal ReportView CurrentView;

		/// <summary>
		/// Runnable that prints the owner's current view away from the calling thread.
		/// </summary>
		internal class PrintTask : java.lang.Object, java.lang.Runnable
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ViewerAction Owner;

			[LineNumberTable(187)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal PrintTask(ViewerAction va)
			{
				Owner = va;
			}

			[LineNumberTable(new byte[]
			{
				159, 95, 98, 114, 109, 146, 223, 6,
				109, 39, 109, 229, 60, 99, 157, 109,
				36, 99, 99
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void run()
			{
				ReportViewer reportViewer = Owner.CurrentView.getReportViewer();
				Cursor cursor = reportViewer.getComponent().getCursor();
				reportViewer.getComponent().setCursor(Cursor.getPredefinedCursor(java.awt.Cursor.WAIT_CURSOR));
				try
				{
					reportViewer.getViewerContext().print(Owner.CurrentView);
				}
				catch (Exception t)
				{
					reportViewer.getViewerContext().showError(t, Owner.CurrentView);
				}
				finally
				{
					reportViewer.getComponent().setCursor(cursor);
				}
			}
		}
	}
}
