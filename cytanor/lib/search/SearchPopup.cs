/*
 * Specialises the suggestion popup for search results, attaching it to the window that contains
 * the owning SearchPanel and to its text editor. Applying a suggestion calls show on the selected
 * SearchEntry. Any other selected value, such as a plain message string, is ignored, and every
 * selection change repaints the popup.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.lib.swing;
using IKVM.Attributes;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.@event;
using javax.swing.text;

namespace cytanor.lib.search
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class SearchPopup : SuggestionPopup
	{
		/// <summary>
		/// The panel whose window ancestor was handed to the base constructor.
		/// </summary>
		private SearchPanel owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 66, 112, 104, 104, 113, 247, 71,
			111
		})]
		public SearchPopup(SearchPanel owner, JTextComponent textEditor) : base(SwingUtilities.getWindowAncestor(owner), textEditor)
		{
			this.setClickCount(1);
			this.owner = owner;
			this.getList().setName("SearchPopuplist");
			this.getList().getSelectionModel().addListSelectionListener(new SearchPopup.SelectionRepainter(this));
			// Keeps the result list from taking keyboard focus.
			this.getList().setFocusable(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132, 162, 109, 108, 104, 137
		})]
		public override void applySuggestion()
		{
			object selectedValue = this.getList().getSelectedValue();
			// The list can hold values that are not entries, such as a message string; those do
			// nothing when applied.
			bool flag = selectedValue != null && selectedValue is SearchEntry;
			if (flag)
			{
				SearchEntry searchEntry = (SearchEntry)selectedValue;
				searchEntry.show();
			}
		}

		/// <summary>
		/// Repaints the popup whenever the list selection changes.
		/// </summary>
		[SpecialName]
		[EnclosingMethod(null, "<init>", "(Lcytanor.lib.search.SearchPanel;Ljavax.swing.text.JTextComponent;)V")]
		[Implements(new string[] { "javax.swing.event.ListSelectionListener" })]
		internal class SelectionRepainter : java.lang.Object, ListSelectionListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SearchPopup popup;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(28)]
			internal SelectionRepainter(SearchPopup sp)
			{
				this.popup = sp;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 134, 66, 110 })]
			public virtual void valueChanged(ListSelectionEvent e)
			{
				this.popup.repaint();
			}
		}
	}
}
