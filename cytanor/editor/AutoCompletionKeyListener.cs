/*
 * Adds type-ahead completion to the text editor of an editable JComboBox. The constructor wraps
 * the editor field's "delete-previous" action and registers a popup listener. Both a plain key
 * release and the popup opening call autoComplete. autoComplete replaces the typed text with the
 * first item that starts with it, ignoring case, and selects the added tail. Typing then
 * overwrites that tail, and backspace first removes the tail and then one more typed character.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.@event;
using javax.swing.text;
using ikvm.@internal;
using ikvm.runtime;
using Object = java.lang.Object;
using String = java.lang.String;
using Action = javax.swing.Action;

namespace cytanor.editor
{
	[Implements(new string[]
	{
		"java.awt.event.KeyListener"
	})]
	public class AutoCompletionKeyListener : Object, KeyListener, EventListener
	{
		// Runs completion each time the combo's popup is about to open, so opening the list jumps
		// to the matching item.
		[SpecialName]
		[EnclosingMethod(null, "<init>", "(Ljavax.swing.JComboBox;)V")]
		[Implements(new string[]
		{
			"javax.swing.event.PopupMenuListener"
		})]
		internal class PopupCompletionListener : Object, PopupMenuListener, EventListener
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal AutoCompletionKeyListener listener;

			[LineNumberTable(48)]
			internal PopupCompletionListener(AutoCompletionKeyListener listener)
			{
				this.listener = listener;
			}

			[LineNumberTable(new byte[] { 159, 129, 66, 111 })]
			public virtual void popupMenuWillBecomeVisible(PopupMenuEvent e)
			{
				// True lets autoComplete change the combo's selected item even though the popup is
				// not showing yet.
				listener.autoComplete(true);
			}

			[LineNumberTable(57)]
			public virtual void popupMenuWillBecomeInvisible(PopupMenuEvent e)
			{
			}

			[LineNumberTable(61)]
			public virtual void popupMenuCanceled(PopupMenuEvent e)
			{
			}
		}

		// Stands in for the editor field's "delete-previous" binding so that backspace clears the
		// completed tail before deleting.
		[Serializable]
		[SpecialName]
		[EnclosingMethod(null, "<init>", "(Ljavax.swing.JComboBox;)V")]
		internal class DeletePreviousAction : AbstractAction
		{
			private const long serialVersionUID = 1L;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal AutoCompletionKeyListener listener;

			[LineNumberTable(35)]
			internal DeletePreviousAction(AutoCompletionKeyListener listener)
			{
				this.listener = listener;
			}

			[LineNumberTable(new byte[] { 159, 132, 98, 124, 108, 116 })]
			public override void actionPerformed(ActionEvent e)
			{
				// The cast throws ClassCastException if the combo's editor component is not a
				// JTextField.
				JTextField jTextField = (JTextField)(object)listener.cmbTagAdding.getEditor().getEditorComponent();
				((JTextComponent)jTextField).replaceSelection("");
				// Example: "ja" with "va" selected in "Java" becomes "ja" after replaceSelection,
				// then the saved action deletes to "j".
				listener.deletePrevCharAction.actionPerformed(e);
			}

			[HideFromJava]
			protected DeletePreviousAction(SerializationInfo info, StreamingContext ctxt)
				: base(info, ctxt)
			{
			}
		}

		private JComboBox cmbTagAdding;

		// The field's original "delete-previous" action, captured before the replacement is
		// installed and then called by DeletePreviousAction.
		private Action deletePrevCharAction;

		[LineNumberTable(new byte[]
		{
			159, 135, 130, 105, 104, 146, 119, 247, 77, 239,
			80
		})]
		public AutoCompletionKeyListener(JComboBox cmbTagAdding)
		{
			this.cmbTagAdding = cmbTagAdding;
			JTextField jTextField = (JTextField)(object)cmbTagAdding.getEditor().getEditorComponent();
			// The original must be read before put replaces it, otherwise DeletePreviousAction
			// would get back itself and call itself without end.
			deletePrevCharAction = ((JComponent)jTextField).getActionMap().@get("delete-previous");
			((JComponent)jTextField).getActionMap().put("delete-previous", (Action)(object)new DeletePreviousAction(this));
			cmbTagAdding.addPopupMenuListener((PopupMenuListener)(object)new PopupCompletionListener(this));
		}

		[LineNumberTable(new byte[]
		{
			159, 119, 97, 67, 119, 136, 104, 174, 130, 118,
			117, 117, 113, 142, 105, 110, 104, 227, 55, 236,
			76
		})]
		private void autoComplete(bool popupShouldbeVisible)
		{
			JTextField jTextField = (JTextField)(object)cmbTagAdding.getEditor().getEditorComponent();
			int caretPosition = jTextField.getCaretPosition();
			string text = jTextField.getText();
			// Blank or whitespace-only text completes nothing, though matching below uses the
			// untrimmed text.
			if (String.instancehelper_length(String.instancehelper_trim(text)) == 0)
			{
				return;
			}
			for (int i = 0; i < cmbTagAdding.getItemCount(); i++)
			{
				object itemAt = cmbTagAdding.getItemAt(i);
				string itemText = Object.instancehelper_toString(itemAt);
				// Prefix test on lowercased strings, and the first match in list order wins.
				// Example: typed "ja" with caret 2 and item "Java": the text becomes "Java", the
				// caret goes to 4 and then moves back to 2, so "va" is selected.
				if (!String.instancehelper_startsWith(String.instancehelper_toLowerCase(itemText), String.instancehelper_toLowerCase(text)))
				{
					continue;
				}
				// From a key release the selected item changes only while the list is open;
				// otherwise just the text is completed.
				if (cmbTagAdding.isPopupVisible() || popupShouldbeVisible)
				{
					cmbTagAdding.setSelectedItem(itemText);
				}
				((JTextComponent)jTextField).setText(itemText);
				((JTextComponent)jTextField).setCaretPosition(String.instancehelper_length(itemText));
				((JTextComponent)jTextField).moveCaretPosition(caretPosition);
				break;
			}
		}

		[LineNumberTable(71)]
		public virtual void keyPressed(KeyEvent e)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 162, 127, 8, 130, 106
		})]
		public virtual void keyReleased(KeyEvent e)
		{
			// Ignores any key released with modifiers held and the release of Ctrl, Alt or Shift
			// themselves, so these never re-complete.
			if (e.getModifiers() != 0 || e.getKeyCode() == KeyEvent.VK_CONTROL || e.getKeyCode() == KeyEvent.VK_ALT || e.getKeyCode() == KeyEvent.VK_SHIFT)
			{
				return;
			}
			autoComplete(false);
		}

		[LineNumberTable(121)]
		public virtual void keyTyped(KeyEvent e)
		{
		}
	}
}
