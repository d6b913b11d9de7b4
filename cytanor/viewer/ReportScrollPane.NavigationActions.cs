/*
 * Nested helpers that keep a report scroll pane's page tracking, zoom and keyboard navigation in
 * step with what it shows. Each class stores the enclosing pane in an owner field set once by its
 * constructor, and every action goes through that reference. The page notifier recomputes the
 * visible page from both scrollbar positions and fires a "CurrentPage" property change on the
 * pane's report viewer when the page differs. The resize listener reapplies automatic zoom and
 * refreshes enabled state. The remaining actions jump to the first page, scroll left by one unit,
 * or turn wheel scrolling back on.
 */
namespace cytanor.viewer
{
    using IKVM.Attributes;
    using System;
    using System.Runtime.CompilerServices;
    using global::java.awt;
	using @event = java.awt.@event;
    using java.awt.@event;
    using javax.swing;
    using java.lang;

	public partial class ReportScrollPane : JScrollPane, IPropertyNotifier
	{
		/// <summary>
		/// Recomputes the current page each time it runs, so it can be scheduled after any scroll
		/// or layout change.
		/// </summary>
		[InnerClass(null, 0)]
		[Implements(new string[] { "java.lang.Runnable" })]
		[EnclosingMethod(null, null, null)]
		[SourceFile("SourceFile")]
		internal class PageChangeNotifier : java.lang.Object, Runnable
		{
			// Enclosing scroll pane, set once in the constructor and read on every run.
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ReportScrollPane owner;

			[LineNumberTable(736)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal PageChangeNotifier(ReportScrollPane scrollPane)
				: base()
			{
				owner = scrollPane;
			}

			[LineNumberTable(new byte[] { 158, 214, 130, 109, 127, 25, 111, 191, 5 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void run()
			{
				// The previous page is saved first because the next line overwrites the stored
				// value, and the saved copy is needed to detect a change.
				int num = ReportScrollPane.GetPageLimitOf(owner);
				// The visible page is computed from the horizontal and vertical scrollbar values
				// together, so scrolling on either axis can change it.
				ReportScrollPane.SetPageLimitOf(owner, owner.ComputeVisiblePage(owner.getHorizontalScrollBar().getValue(), owner.getVerticalScrollBar().getValue()));
				if (ReportScrollPane.GetPageLimitOf(owner) != num)
				{
                    // Fired only when the page actually changed, old value first and new second.
                    owner.GetReportViewer().firePropertyChange("CurrentPage", num, ReportScrollPane.GetPageLimitOf(owner));
				}
			}
		}

		[InnerClass(null, 0)]
		[EnclosingMethod(null, null, null)]
		[SourceFile("SourceFile")]
		internal class PageCopyAction : ComponentAdapter
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ReportScrollPane owner;

			[LineNumberTable(1060)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal PageCopyAction(ReportScrollPane scrollPane)
				: base()
			{
				owner = scrollPane;
			}

			[LineNumberTable(new byte[] { 158, 132, 66, 223, 10, 227, 61, 194, 108 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void componentResized(ComponentEvent e)
			{
				try
				{
					// Automatic zoom is reapplied on every resize so the zoom keeps up with the
					// new size. A ViewerException is swallowed so that a failed zoom does not stop
					// the update below.
					owner.setAutomaticZoomType(ReportScrollPane.GetPageCountOf(owner));
				}
				catch (ViewerException)
				{
				}
				// This runs whether the zoom call succeeded or threw.
				owner.UpdateEnabledState();
			}
		}

		[Serializable]
		[InnerClass(null, 0)]
		[EnclosingMethod(null, null, null)]
		[SourceFile("SourceFile")]
		internal class FirstPageAction2 : AbstractAction
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ReportScrollPane owner;

			[LineNumberTable(1227)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal FirstPageAction2(ReportScrollPane scrollPane)
				: base()
			{
				owner = scrollPane;
			}

			[LineNumberTable(new byte[] { 158, 91, 98, 111 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void actionPerformed(@event.ActionEvent e)
			{
				// Page numbers passed to goToPage start at one here, so this targets the first
				// page.
				owner.goToPage(1);
			}

			[HideFromJava]
			protected FirstPageAction2(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
				: base(info, context)
			{
			}
		}

		[Serializable]
		[InnerClass(null, 0)]
		[EnclosingMethod(null, null, null)]
		[SourceFile("SourceFile")]
		internal class LeftAction : AbstractAction
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ReportScrollPane owner;

			[LineNumberTable(1326)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal LeftAction(ReportScrollPane scrollPane)
				: base()
			{
				owner = scrollPane;
			}

			[LineNumberTable(new byte[] { 158, 66, 66, 127, 4, 109, 159, 2 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void actionPerformed(@event.ActionEvent e)
			{
				// The scroll happens only while this pane's viewer is the current report view, so
				// a binding on a view that is not current does nothing.
				if (owner.GetReportViewer().GetSwingViewer().getCurrentReportView() == owner.GetReportViewer())
				{
					JScrollBar horizontalScrollBar = owner.getHorizontalScrollBar();
					// The value decreases by the unit increment for the decreasing direction. For
					// example, a value of 100 with an increment of 16 becomes 84.
					horizontalScrollBar.getModel().setValue(horizontalScrollBar.getModel().getValue() - horizontalScrollBar.getUnitIncrement(-1));
				}
			}

			[HideFromJava]
			protected LeftAction(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
				: base(info, context)
			{
			}
		}

		[Serializable]
		[InnerClass(null, 0)]
		[EnclosingMethod(null, null, null)]
		[SourceFile("SourceFile")]
		internal class CtrlUpAction : AbstractAction
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ReportScrollPane owner;

			[LineNumberTable(1346)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CtrlUpAction(ReportScrollPane scrollPane)
				: base()
			{
				owner = scrollPane;
			}

			[LineNumberTable(new byte[] { 158, 61, 66, 109, 110 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void actionPerformed(@event.ActionEvent e)
			{
				// Wheel scrolling is turned back on and the pending-refresh flag is cleared
				// together in one step.
				owner.setWheelScrollingEnabled(true);
				ReportScrollPane.SetPendingRefresh(owner, false);
			}

			[HideFromJava]
			protected CtrlUpAction(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
				: base(info, context)
			{
			}
		}
	}
}
