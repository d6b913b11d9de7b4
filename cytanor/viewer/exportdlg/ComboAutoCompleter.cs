/*
 * Turns an editable combo box into one that completes what the user types. The constructor makes
 * the box editable and attaches a document listener to its text field. Each insertion that arrives
 * while no completion is pending sets suppressUpdate and defers an AutoCompleteTask to the Swing
 * event thread. The task fills in the first item whose text starts with the typed text, ignoring
 * case, then clears the flag. While the flag is set, inserts are ignored, including the ones
 * caused by the task's own setText, so typing never queues a second task.
 */
using System.Runtime.CompilerServices;
using cytanor.viewer.i18n;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.@event;
using javax.swing.text;

namespace cytanor.viewer.exportdlg
{
	[SourceFile("SourceFile")]
	public class ComboAutoCompleter : Object
	{
		[SpecialName]
		[InnerClass(null, 0)]
		[EnclosingMethod(null, "<init>", "(Ljavax.swing.JComboBox;)V")]
		[Implements(new string[] { "javax.swing.event.DocumentListener" })]
		internal class AutoCompleteListener : Object, DocumentListener, EventListener
		{
			// True from the moment a completion is scheduled until its task finishes; while set,
			// insertUpdate schedules nothing.
			private bool suppressUpdate;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal JTextField textField;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal JComboBox comboBox;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ComboAutoCompleter owner;

			[LineNumberTable(26)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal AutoCompleteListener(ComboAutoCompleter owner, JTextField textField, JComboBox comboBox)
			{
				this.owner = owner;
				this.textField = textField;
				this.comboBox = comboBox;
			}

			// Lets the nested task reset the private flag; returns the value it stored.
			[LineNumberTable(new byte[] { 159, 136, 129, 67 })]
			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			internal static bool SetSuppressUpdate(AutoCompleteListener listener, bool value)
			{
				listener.suppressUpdate = value;
				return value;
			}

			[LineNumberTable(31)]
			public virtual void changedUpdate(DocumentEvent e)
			{
			}

			[LineNumberTable(new byte[]
			{
				159, 134, 130, 137, 130, 136, 238, 82
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void insertUpdate(DocumentEvent e)
			{
				if (!suppressUpdate)
				{
					suppressUpdate = true;
					SwingUtilities.invokeLater(new AutoCompleteTask(this));
				}
			}

			// Deleting text never triggers completion, so backspacing over a highlighted suffix
			// leaves the shorter text as typed.
			[LineNumberTable(61)]
			public virtual void removeUpdate(DocumentEvent e)
			{
			}

			[SpecialName]
			[InnerClass(null, 0)]
			[EnclosingMethod(null, "insertUpdate", "(Ljavax.swing.event.DocumentEvent;)V")]
			internal class AutoCompleteTask : Object, Runnable
			{
				[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
				internal AutoCompleteListener listener;

				[LineNumberTable(40)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal AutoCompleteTask(AutoCompleteListener listener)
				{
					this.listener = listener;
				}

				[LineNumberTable(new byte[]
				{
					159, 132, 162, 119, 121, 115, 104, 143, 114, 114,
					125, 227, 56, 234, 75, 110
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void run()
				{
					// Matching is case-insensitive: for typed "ab" and items "Apple", "ABC", the
					// item "ABC" matches; the field becomes "ABC" with "C" selected, so the next
					// keystroke replaces the suggested part.
					string typed = String.instancehelper_toLowerCase(listener.textField.getText());
					for (int i = 0; i < listener.comboBox.getItemCount(); i++)
					{
						object item = listener.comboBox.getItemAt(i);
						string itemText = String.valueOf(item);
						// Only the first matching item in list order is used; with no match,
						// selection and text stay unchanged.
						if (String.instancehelper_startsWith(String.instancehelper_toLowerCase(itemText), typed))
						{
							listener.comboBox.setSelectedItem(item);
							listener.textField.setText(itemText);
							listener.textField.select(String.instancehelper_length(typed), String.instancehelper_length(itemText));
							break;
						}
					}
					// Cleared only after setText has fired its own document events, so those
					// events were ignored.
					AutoCompleteListener.SetSuppressUpdate(listener, false);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 137, 130, 105, 104, 146, 246, 102
		})]
		internal ComboAutoCompleter(JComboBox comboBox)
		{
			comboBox.setEditable(true);
			// The cast requires the combo box editor's component to be a JTextField.
			JTextField text = (JTextField)comboBox.getEditor().getEditorComponent();
			text.getDocument().addDocumentListener(new AutoCompleteListener(this, text, comboBox));
		}
	}
}
