/*
 * Runs one of three search commands on the editor, chosen at construction: opening the search,
 * finding the next match or finding the previous match. It looks up the SearchControl stored in
 * the editor's client properties and does nothing if none is there. Opening is deferred to the
 * event queue, where the editor's visible area is worked out in screen coordinates and the control
 * shows its dialog over it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM;
using IKVM.Attributes;
using java.awt.@event;
using java.lang;
using javax.swing;
using Object = java.lang.Object;

namespace cytanor.html.actions.search
{
	[Serializable]
	public class SearchAction : SolrivikHtmlAction
	{
		[LineNumberTable(new byte[]
		{
			159, 133, 66, 105, 100, 130, 109, 105,
			104, 105, 240, 77, 176
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(ActionEvent e)
		{
			JEditorPane editor = base.getEditor(e);
			if (editor == null)
			{
				return;
			}
			object controller = editor.getClientProperty(SearchControl.CLIENT_PROPERTY_SEARCH_CONTROLLER);
			if (controller is SearchControl)
			{
				SearchControl searchControl = (SearchControl)controller;
				// In the init case forward plays no part. The next and previous commands search in
				// their direction and update the selection.
				if (this.init)
				{
					SwingUtilities.invokeLater(new SearchAction.ShowSearchTask(this, editor, searchControl));
				}
				else
				{
					searchControl.doSearch(this.forward, true);
				}
			}
		}
		/// <summary>Opens the search (init) or finds the next match forward or backward.</summary>
		public SearchAction(bool init, bool forward) : base(init ? SolrivikHtmlEditorKit.SEARCH_INIT_ACTION : (forward ? SolrivikHtmlEditorKit.SEARCH_NEXT_ACTION : SolrivikHtmlEditorKit.SEARCH_PREVIOUS_ACTION))
		{
			this.init = init;
			this.forward = forward;
		}

		[HideFromJava]
		protected SearchAction(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool init;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool forward;
		[SpecialName]
		[EnclosingMethod(null, "actionPerformed", "(Ljava.awt.event.ActionEvent;)V")]
		internal sealed class ShowSearchTask : Object, Runnable
		{
			[LineNumberTable(44)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ShowSearchTask(SearchAction action, JEditorPane jep, SearchControl sc)
			{
				this.action = action;
				this.editor = jep;
				this.searchControl = sc;
			}
			[LineNumberTable(new byte[]
			{
				159, 131, 162, 109, 109, 104, 147, 115,
				112
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void run()
			{
				java.awt.Point locationOnScreen = this.editor.getLocationOnScreen();
				java.awt.Rectangle visibleRect = this.editor.getVisibleRect();
				java.awt.Point location = visibleRect.getLocation();
				// The visible rectangle's offset inside the editor is added to the editor's screen
				// position. An editor at (100, 200) that shows the area from (0, 300) with size
				// 400 by 500 gives the screen rectangle (100, 500, 400, 500).
				java.awt.Rectangle rectangle = new java.awt.Rectangle(locationOnScreen, visibleRect.getSize());
				rectangle.translate(location.x, location.y);
				// Passes false as clear, and the control then centers its dialog on this
				// rectangle.
				this.searchControl.requestSearch(false, rectangle);
			}
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal JEditorPane editor;
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SearchControl searchControl;
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SearchAction action;
		}
	}
}
