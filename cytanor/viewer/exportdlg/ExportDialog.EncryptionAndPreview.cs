/*
 * Holds the encryption options panel's check box logic and a borderless scroll pane for previews,
 * both part of ExportDialog. itemStateChanged reaches the dialog's three check boxes and two
 * password fields through ExportDialog's static getters. It keeps them consistent: the third box
 * unlocks the password inputs, and the first box excludes the other two. PreviewScrollPane only
 * wraps a view and removes the default borders.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.viewer;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.beans;
using java.io;
using java.lang;
using java.text;
using java.util;
using javax.swing;
using javax.swing.border;
using javax.swing.@event;

namespace cytanor.viewer.exportdlg
{
	public partial class ExportDialog : JDialog, ActionListener, EventListener, WindowListener, ListSelectionListener
	{
		internal partial class EncryptionOptionsPanel : JPanel, ItemListener, EventListener
		{
			/// <summary>
			/// Serialization constructor; it sets no fields.
			/// </summary>
			[HideFromJava]
			protected EncryptionOptionsPanel(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}

			[LineNumberTable(new byte[]
			{
				157, 232, 98, 119, 106, 109, 114, 109, 114, 151,
				109, 114, 109, 114, 151, 116, 106, 114, 151, 114,
				148, 116, 106, 116, 115, 180
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void itemStateChanged(ItemEvent e)
			{
				// A state change of 1 is ItemEvent.SELECTED; the third box enables both password
				// fields and their labels and locks out the first box.
				if (e.getSource() == ExportDialog.GetThirdCheckBox(dialog))
				{
					if (e.getStateChange() == 1)
					{
						ownerPasswordLabel.setEnabled(true);
						ExportDialog.GetSecondaryPasswordField(dialog).setEnabled(true);
						userPasswordLabel.setEnabled(true);
						ExportDialog.GetPrimaryPasswordField(dialog).setEnabled(true);
						ExportDialog.GetFirstCheckBox(dialog).setEnabled(false);
					}
					else
					{
						ownerPasswordLabel.setEnabled(false);
						ExportDialog.GetSecondaryPasswordField(dialog).setEnabled(false);
						userPasswordLabel.setEnabled(false);
						ExportDialog.GetPrimaryPasswordField(dialog).setEnabled(false);
						ExportDialog.GetFirstCheckBox(dialog).setEnabled(true);
					}
				}
				else if (e.getSource() == ExportDialog.GetFirstCheckBox(dialog))
				{
					// Selecting the first box disables the second and third, so it can never be
					// combined with either.
					if (e.getStateChange() == 1)
					{
						ExportDialog.GetThirdCheckBox(dialog).setEnabled(false);
						ExportDialog.GetSecondCheckBox(dialog).setEnabled(false);
					}
					else
					{
						ExportDialog.GetThirdCheckBox(dialog).setEnabled(true);
						ExportDialog.GetSecondCheckBox(dialog).setEnabled(true);
					}
				}
				else if (e.getSource() == ExportDialog.GetSecondCheckBox(dialog))
				{
					// Unchecking the second box re-enables the first only when the third is also
					// unchecked, since a checked third box keeps the first disabled.
					if (e.getStateChange() == 1)
					{
						ExportDialog.GetFirstCheckBox(dialog).setEnabled(false);
					}
					else if (!ExportDialog.GetThirdCheckBox(dialog).isSelected())
					{
						ExportDialog.GetFirstCheckBox(dialog).setEnabled(true);
					}
				}
			}
		}

		/// <summary>
		/// Scroll pane for a preview component, with both the outer border and the viewport border
		/// removed.
		/// </summary>
		[Serializable]
		[InnerClass(null, Modifiers.Private)]
		internal class PreviewScrollPane : JScrollPane
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ExportDialog dialog;

			[LineNumberTable(new byte[]
			{
				157, 82, 162, 104, 106, 104, 106
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public PreviewScrollPane(ExportDialog dialog, Component view)
				: base(view)
			{
				this.dialog = dialog;
				setBorder(null);
				setViewportBorder(null);
			}

			[HideFromJava]
			protected PreviewScrollPane(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}

			/// <summary>
			/// Empty static hook with no effect.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void Initialize()
			{
			}
		}
	}
}
