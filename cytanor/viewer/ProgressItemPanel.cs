/*
 * Shows a compact progress strip for one report view and one progress type: an icon, a
 * ProgressBarPanel and a cancel button. Once Register subscribes the panel to the report viewer's
 * progress pool, each "LastRunning" event whose Progress matches this panel's type and report view
 * is appended to progressList and given the shared ActiveProgressListener. That listener drops
 * finished or idle progresses and mirrors the newest remaining one onto the bar, posting maximum
 * and reset updates to the Swing event thread through UpdateProgressTask and ResetProgressTask.
 * The cancel action cancels that newest progress, and unregister undoes Register and stops the bar
 * animation.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.viewer;
using cytanor.viewer.widgets;

namespace cytanor.viewer
{
	/// <summary>
	/// The panel itself listens to the progress pool in propertyChange, while changes of each
	/// tracked Progress go to the nested ActiveProgressListener.
	/// </summary>
	[Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"java.beans.PropertyChangeListener"
	})]
	public class ProgressItemPanel : javax.swing.JPanel, java.beans.PropertyChangeListener
	{
		// Gives the nested classes the private progress list; ActiveProgressListener locks on the
		// returned list before changing it.
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(34)]
		internal static java.util.ArrayList GetProgressList(ProgressItemPanel panel)
		{
			return panel.progressList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			104,
			66,
			110
		})]
		private void PostRefresh()
		{
			javax.swing.SwingUtilities.invokeLater(refreshRunnable);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			108,
			66,
			111
		})]
		private void ApplyBarValue(int i)
		{
			progressBar.setValue(i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			112,
			98,
			99,
			239,
			71
		})]
		private void ScheduleMaximumUpdate(int i)
		{
			int val = i;
			// Each call gets its own UpdateProgressTask holding the value, so queued updates keep
			// their totals; the bar maximum and the enabled state of icon and button change only
			// when the event thread runs it.
			javax.swing.SwingUtilities.invokeLater(new UpdateProgressTask(this, val));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			120,
			162,
			112,
			112,
			112,
			140,
			114,
			159,
			12,
			109,
			109,
			113,
			117,
			117,
			117,
			145,
			108,
			109,
			141,
			127,
			15,
			127,
			15,
			127,
			17
		})]
		private void BuildLayout()
		{
			setPreferredSize(new java.awt.Dimension(100, 25));
			setMinimumSize(new java.awt.Dimension(100, 25));
			setMaximumSize(new java.awt.Dimension(100, 25));
			setBorder(javax.swing.BorderFactory.createEtchedBorder());
			btnCancel.setAction(cancelAction);
			// The type is appended to the name, so a panel of type 2 names its button
			// "btnCancel2".
			btnCancel.setName(new java.lang.StringBuilder().append("btnCancel").append(type).toString());
			btnCancel.setRolloverEnabled(true);
			btnCancel.setFocusable(false);
			// setAction takes the button text from the action, so the text is cleared afterwards
			// to leave the 16x16 button without a caption.
			btnCancel.setText("");
			btnCancel.setPreferredSize(new java.awt.Dimension(16, 16));
			btnCancel.setMinimumSize(new java.awt.Dimension(16, 16));
			btnCancel.setMaximumSize(new java.awt.Dimension(16, 16));
			btnCancel.setBorder(javax.swing.BorderFactory.createEmptyBorder());
			setLayout(new java.awt.GridBagLayout());
			// Icon and button start disabled; UpdateProgressTask enables them only for a positive
			// maximum, and ResetProgressTask disables them again.
			iconLabel.setEnabled(false);
			btnCancel.setEnabled(false);
			add(iconLabel, new java.awt.GridBagConstraints(0, 0, 1, 1, 0.0, 0.0, 17, 0, new java.awt.Insets(0, 0, 0, 5), 0, 0));
			add(progressBar, new java.awt.GridBagConstraints(1, 0, 1, 1, 1.0, 1.0, 10, 1, new java.awt.Insets(0, 0, 0, 0), 0, 0));
			add(btnCancel, new java.awt.GridBagConstraints(2, 0, 1, 1, 0.0, 0.0, 13, 0, new java.awt.Insets(0, 3, 0, 0), 0, 0));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			122,
			66,
			233,
			21,
			172,
			172,
			236,
			70,
			141,
			140,
			237,
			76,
			252,
			80,
			109,
			104,
			104,
			105
		})]
		public ProgressItemPanel(ReportView reportView, int type, javax.swing.ImageIcon iconStop)
		{
			iconLabel = new javax.swing.JLabel();
			btnCancel = new javax.swing.JButton();
			progressBar = new ProgressBarPanel();
			progressListener = new ActiveProgressListener(this);
			progressList = new java.util.ArrayList();
			refreshRunnable = new ResetProgressTask(this);
			cancelAction = new CancelProgressAction(this, null, "cancel", "stop.gif", 0, 0, 0, null);
			iconLabel.setIcon(iconStop);
			this.reportView = reportView;
			this.type = type;
			BuildLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			106,
			66,
			111
		})]
		public virtual void SetTextMode(int i)
		{
			progressBar.SetTextMode(i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			103,
			162,
			108,
			121
		})]
		internal virtual void unregister()
		{
			progressBar.StopAnimation();
			reportView.getReportViewer().getProgressPool().removeStateChangeListener(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			100,
			66,
			108,
			121
		})]
		internal virtual void Register()
		{
			progressBar.StartAnimation();
			reportView.getReportViewer().getProgressPool().addStateChangeListener(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			98,
			130,
			150,
			109,
			127,
			1,
			130,
			110,
			111,
			110,
			141,
			176
		})]
		public virtual void propertyChange(java.beans.PropertyChangeEvent evt)
		{
			if ("LastRunning".Equals(evt.getPropertyName()))
			{
				Progress progress = (Progress)evt.getNewValue();
				// Skips a null value and any progress of another type or of a different report
				// view, compared by reference.
				if (progress == null || progress.getType() != type || progress.getReportView() != reportView)
				{
					return;
				}
				// Locked because ActiveProgressListener removes entries under the same lock; the
				// contains check keeps a progress reported twice from being listed or subscribed
				// twice.
				lock (progressList)
				{
					if (!progressList.contains(progress))
					{
						progressList.add(progress);
						progress.addPropertyChangeListener(progressListener);
					}
				}
			}
		}

		// ResetProgressTask, UpdateProgressTask and ActiveProgressListener drive the bar through
		// this accessor.
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(34)]
		internal static ProgressBarPanel GetProgressBar(ProgressItemPanel panel)
		{
			return panel.progressBar;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(34)]
		internal static javax.swing.JLabel GetLabel(ProgressItemPanel panel)
		{
			return panel.iconLabel;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(34)]
		internal static javax.swing.JButton GetCancelButton(ProgressItemPanel panel)
		{
			return panel.btnCancel;
		}

		// Lets ActiveProgressListener send a total through ScheduleMaximumUpdate, so it reaches
		// the bar via invokeLater.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(34)]
		internal static void QueueValue(ProgressItemPanel panel, int i)
		{
			panel.ScheduleMaximumUpdate(i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(34)]
		internal static void ApplyBarValueFor(ProgressItemPanel panel, int i)
		{
			panel.ApplyBarValue(i);
		}

		// Lets ActiveProgressListener queue the reset once no tracked progress remains.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(34)]
		internal static void RequestRefresh(ProgressItemPanel panel)
		{
			panel.PostRefresh();
		}

		[HideFromJava]
		protected ProgressItemPanel(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private javax.swing.JLabel iconLabel;

		private javax.swing.JButton btnCancel;

		private ProgressBarPanel progressBar;

		// Together with reportView, decides which progresses this panel tracks.
		private int type;

		private ReportView reportView;

		// One instance shared by every tracked Progress; it detaches itself from each progress it
		// drops.
		private ActiveProgressListener progressListener;

		// Progresses that reported LastRunning for this panel, in arrival order; the last entry is
		// the one shown and cancelled. Changes lock on the list itself.
		private java.util.ArrayList progressList;

		// Reused for every reset posted by PostRefresh.
		internal java.lang.Runnable refreshRunnable;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ViewerAction cancelAction;

		// Action behind the cancel button; it keeps its panel in owner and hands the other
		// arguments unchanged to ViewerAction.
		[Serializable]
		[SpecialName]
		[EnclosingMethod(null, null, null)]
		internal class CancelProgressAction : ViewerAction
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(65)]
			internal CancelProgressAction(ProgressItemPanel panel, ReportViewer cpp, string str, string str2, int i, int i2, int i3, ActionPool actionPool) : base(cpp, str, str2, i, i2, i3, actionPool)
			{
				owner = panel;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159,
				125,
				66,
				116,
				159,
				16
			})]
			public override void actionPerformed(java.awt.@event.ActionEvent actionEvent)
			{
				// An empty list makes the click do nothing; otherwise the newest progress is
				// cancelled, e.g. with two tracked progresses, the one added second.
				if (ProgressItemPanel.GetProgressList(owner).size() > 0)
				{
					((Progress)ProgressItemPanel.GetProgressList(owner).get(ProgressItemPanel.GetProgressList(owner).size() - 1)).cancel();
				}
			}

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ProgressItemPanel owner;

			[HideFromJava]
			protected CancelProgressAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		// Runs on the event thread when no progress is tracked: maximum 0 makes the bar paint
		// nothing and, in indeterminate mode, stops its timer; icon and button are disabled and
		// the strip repainted.
		[SpecialName]
		[EnclosingMethod(null, null, null)]
		internal class ResetProgressTask : java.lang.Object, java.lang.Runnable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(53)]
			internal ResetProgressTask(ProgressItemPanel panel)
			{
				owner = panel;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159,
				129,
				162,
				114,
				114,
				114,
				110
			})]
			public virtual void run()
			{
				ProgressItemPanel.GetProgressBar(owner).SetMaximum(0);
				ProgressItemPanel.GetLabel(owner).setEnabled(false);
				ProgressItemPanel.GetCancelButton(owner).setEnabled(false);
				owner.repaint();
			}

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ProgressItemPanel owner;
		}

		[Implements(new string[]
		{
			"java.beans.PropertyChangeListener"
		})]
		internal class ActiveProgressListener : java.lang.Object, java.beans.PropertyChangeListener
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(196)]
			internal ActiveProgressListener(ProgressItemPanel panel)
			{
				owner = panel;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159,
				93,
				130,
				109,
				115,
				114,
				104,
				147,
				144,
				119,
				127,
				10,
				111,
				146,
				151,
				180,
				140
			})]
			public virtual void propertyChange(java.beans.PropertyChangeEvent evt)
			{
				// The source is taken to be a Progress, as this listener is only added to Progress
				// objects in the panel's propertyChange.
				Progress progress = (Progress)evt.getSource();
				lock (ProgressItemPanel.GetProgressList(owner))
				{
					// Finished or idle progresses are detached and dropped under the list lock, so
					// they stop feeding the bar.
					if (progress.isFinished() || progress.getStatus() == Progress.STATUS_IDLE)
					{
						progress.removePropertyChangeListener(this);
						ProgressItemPanel.GetProgressList(owner).remove(progress);
					}
				}
				// A non-empty list after removal means a progress is still shown; only events from
				// the newest entry update the bar, so changes of older progresses are ignored.
				if (ProgressItemPanel.GetProgressList(owner).size() > 0)
				{
					Progress progress2 = (Progress)ProgressItemPanel.GetProgressList(owner).get(ProgressItemPanel.GetProgressList(owner).size() - 1);
					if (progress2 == (Progress)evt.getSource())
					{
						// The total is queued through invokeLater, while the indeterminate flag
						// and the value are set at once on the thread delivering this event.
						ProgressItemPanel.QueueValue(owner, progress2.getTotalProgress());
						ProgressItemPanel.GetProgressBar(owner).setIndeterminate(progress2.isIndeterminate());
						ProgressItemPanel.ApplyBarValueFor(owner, progress2.getProgress());
					}
				}
				else
				{
					// With the list empty, ResetProgressTask is queued to clear and disable the
					// strip.
					ProgressItemPanel.RequestRefresh(owner);
				}
			}

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ProgressItemPanel owner;
		}

		[SpecialName]
		[EnclosingMethod(null, "ScheduleMaximumUpdate", "(I)V")]
		internal class UpdateProgressTask : java.lang.Object, java.lang.Runnable
		{
			/// <summary>
			/// The maximum captured when the task was queued.
			/// </summary>
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal int total;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(122)]
			internal UpdateProgressTask(ProgressItemPanel panel, int i)
			{
				owner = panel;
				total = i;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159,
				111,
				66,
				119,
				122,
				124
			})]
			public virtual void run()
			{
				ProgressItemPanel.GetProgressBar(owner).SetMaximum(total);
				// Icon and button follow the sign of the total: total 0 turns both off, total 5
				// turns both on.
				ProgressItemPanel.GetLabel(owner).setEnabled(total > 0);
				ProgressItemPanel.GetCancelButton(owner).setEnabled(total > 0);
			}

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ProgressItemPanel owner;
		}
	}
}
