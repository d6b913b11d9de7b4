/*
 * Shows a dialog that gathers text attributes from several edit panels, one tab per panel, and
 * returns them only after OK. Both constructors clear commit and pass the panels to initDialog.
 * initDialog asks each panel for its component and tab name, then adds an OK and a Cancel button
 * below the tabs. OK sets the shared commit flag through setCommit and hides the dialog, while
 * Cancel only hides it. Afterwards the caller reads getAttributes, which merges the panels'
 * attributes only when commit is set.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using IKVM.Attributes;

namespace cytanor.html.edit
{
	[Serializable]
	public class EditDialog : javax.swing.JDialog
	{
		/// <summary>
		/// Hides the dialog and leaves commit as it is, so a dialog that was never confirmed yields
		/// an empty attribute set.
		/// </summary>
		[Serializable]
		[EnclosingMethod(null, "initDialog", "([Lcytanor.html.edit.EditDialog$EditPanel;)V")]
		internal class CancelAction : javax.swing.AbstractAction
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal EditDialog dialog;

			[LineNumberTable(new byte[]
			{
				159, 124, 162, 111
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void actionPerformed(java.awt.@event.ActionEvent e)
			{
				((java.awt.Dialog)this.dialog).setVisible(false);
			}

			[HideFromJava]
			protected CancelAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			[LineNumberTable(72)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CancelAction(EditDialog dialog, string name) : base(name)
			{
				this.dialog = dialog;
			}
		}

		/// <summary>
		/// Sets commit before hiding, so getAttributes called after the dialog closes returns the
		/// panels' merged values. Nothing shown sets commit back to false, so after one OK the flag
		/// stays set for later openings.
		/// </summary>
		[Serializable]
		[EnclosingMethod(null, "initDialog", "([Lcytanor.html.edit.EditDialog$EditPanel;)V")]
		internal class OkAction : javax.swing.AbstractAction
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal EditDialog dialog;

			[LineNumberTable(new byte[]
			{
				159, 125, 66, 110, 111
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void actionPerformed(java.awt.@event.ActionEvent e)
			{
				EditDialog.setCommit(this.dialog, true);
				((java.awt.Dialog)this.dialog).setVisible(false);
			}

			[LineNumberTable(65)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal OkAction(EditDialog dialog, string name) : base(name)
			{
				this.dialog = dialog;
			}

			[HideFromJava]
			protected OkAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		/// <summary>
		/// Contract for one tab. getComponent supplies the tab content and may build the controls
		/// that getAttributes later reads. initDialog calls it once per panel, before any
		/// attributes can be requested.
		/// </summary>
		public interface EditPanel
		{
			javax.swing.JComponent getComponent();

			string getTabName();

			javax.swing.text.AttributeSet getAttributes();
		}

		/// <summary>
		/// Stays false until OK is chosen, and gates getAttributes.
		/// </summary>
		private bool commit;

		private EditDialog.EditPanel[] panels;

		[LineNumberTable(new byte[]
		{
			159, 128, 98, 104, 113, 103, 113, 53, 167, 114,
			115, 254, 71, 254, 70, 115, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void initDialog(params EditDialog.EditPanel[] panels)
		{
			// Kept so getAttributes queries the same panels, in the same order as the tabs.
			this.panels = panels;
			((java.awt.Container)this.rootPane).setLayout(new java.awt.BorderLayout());
			javax.swing.JTabbedPane jTabbedPane = new javax.swing.JTabbedPane();
			EditDialog.EditPanel[] array = panels;
			int num = array.Length;
			for (int i = 0; i < num; i++)
			{
				EditDialog.EditPanel editPanel = array[i];
				// Tabs follow array order. An empty array gives a tabbed pane with no tabs and
				// only the buttons.
				jTabbedPane.add(editPanel.getComponent(), editPanel.getTabName());
			}
			((java.awt.Container)this.rootPane).add(jTabbedPane, "Center");
			javax.swing.JPanel jPanel = new javax.swing.JPanel(new java.awt.FlowLayout(2));
			jPanel.add(new javax.swing.JButton(new EditDialog.OkAction(this, "OK")));
			jPanel.add(new javax.swing.JButton(new EditDialog.CancelAction(this, "Cancel")));
			((java.awt.Container)this.rootPane).add(jPanel, "South");
			// Sizes the dialog to the preferred sizes of the tabs and the button bar.
			this.pack();
		}

		[LineNumberTable(new byte[]
		{
			159, 133, 98, 235, 54, 232, 75, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EditDialog(string name, java.awt.Frame parent, params EditDialog.EditPanel[] panels) : base(parent, name)
		{
			this.commit = false;
			this.initDialog(panels);
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 66, 235, 43, 232, 86, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EditDialog(string name, java.awt.Window parent, params EditDialog.EditPanel[] panels) : base(parent, name)
		{
			this.commit = false;
			this.initDialog(panels);
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 162, 103, 108, 121, 106, 101, 106, 106,
			106, 108, 107, 227, 56, 234, 76
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual javax.swing.text.AttributeSet getAttributes()
		{
			javax.swing.text.SimpleAttributeSet simpleAttributeSet = new javax.swing.text.SimpleAttributeSet();
			// Without OK the result is an empty set, never null.
			if (this.commit)
			{
				EditDialog.EditPanel[] array = this.panels;
				for (int i = 0; i < array.Length; i++)
				{
					EditDialog.EditPanel editPanel = array[i];
					javax.swing.text.AttributeSet attributes = editPanel.getAttributes();
					// A panel that returns null adds nothing. Names are copied one at a time, so
					// when two panels set the same attribute, the later panel's value replaces the
					// earlier one through SimpleAttributeSet.addAttribute.
					if (attributes != null)
					{
						java.util.Enumeration attributeNames = attributes.getAttributeNames();
						while (attributeNames.hasMoreElements())
						{
							object obj = attributeNames.nextElement();
							object attribute = attributes.getAttribute(obj);
							simpleAttributeSet.addAttribute(obj, attribute);
						}
					}
				}
			}
			return simpleAttributeSet;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(new byte[]
		{
			159, 136, 97, 67
		})]
		internal static bool setCommit(EditDialog dialog, bool value)
		{
			dialog.commit = value;
			return value;
		}

		[HideFromJava]
		protected EditDialog(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
