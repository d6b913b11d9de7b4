/*
 * Gives static read and write access to the dialog's Swing controls, fills the dialog's shared
 * export tables once, and defines small nested actions and panels that call back into their owning
 * dialog. Each setter stores the given control in a field of the passed dialog and returns that
 * same object, and each getter reads the field back. The three range radio buttons differ: their
 * accessors take no dialog and use static fields, so all dialogs share them. The nested help and
 * cancel-key actions keep a reference to their owner and forward to it, so they need a live
 * dialog.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.awt.print;
using java.beans;
using java.io;
using java.lang;
using java.text;
using java.util;
using java.util.zip;
using javax.swing;
using javax.swing.border;
using javax.swing.@event;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace cytanor.viewer.exportdlg
{
	public partial class ExportDialog : JDialog, ActionListener, EventListener, WindowListener, ListSelectionListener
	{
		/// <summary>
		/// Every Set method works this way: the value of the assignment is the stored reference, so
		/// a caller can store a control and keep using it in one expression. For example,
		/// SetOutputFolderField(d, tf).setText(...) stores tf and then sets its text. Passing null
		/// clears the field and returns null, and a null dialog throws before anything is stored.
		/// </summary>
		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JTextField SetOutputFolderField(ExportDialog dialog, JTextField jtf)
		{
			JTextField result = (dialog.OutputFolderField = jtf);
			return result;
		}

		/// <summary>
		/// Returns the field as it is at the moment of the call. It is null until a control has
		/// been assigned, and it reflects any later replacement.
		/// </summary>
		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JTextField GetOutputFolderField(ExportDialog dialog)
		{
			return dialog.OutputFolderField;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JTextField SetFileNameField(ExportDialog dialog, JTextField jtf)
		{
			JTextField result = (dialog.FileNameField = jtf);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JTextField GetFileNameField(ExportDialog dialog)
		{
			return dialog.FileNameField;
		}

		/// <summary>
		/// The check box accessors store the box object, not its checked state. To find out whether
		/// an option is on, call isSelected() on the box that is returned.
		/// </summary>
		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JCheckBox SetIncludeHeaderBox(ExportDialog dialog, JCheckBox jcb)
		{
			JCheckBox result = (dialog.IncludeHeaderBox = jcb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JCheckBox GetIncludeHeaderBox(ExportDialog dialog)
		{
			return dialog.IncludeHeaderBox;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JCheckBox SetIncludeFooterBox(ExportDialog dialog, JCheckBox jcb)
		{
			JCheckBox result = (dialog.IncludeFooterBox = jcb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JCheckBox GetIncludeFooterBox(ExportDialog dialog)
		{
			return dialog.IncludeFooterBox;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JCheckBox SetCompressBox(ExportDialog dialog, JCheckBox jcb)
		{
			JCheckBox result = (dialog.CompressBox = jcb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JCheckBox GetCompressBox(ExportDialog dialog)
		{
			return dialog.CompressBox;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JCheckBox SetEmbedFontsBox(ExportDialog dialog, JCheckBox jcb)
		{
			JCheckBox result = (dialog.EmbedFontsBox = jcb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JCheckBox GetEmbedFontsBox(ExportDialog dialog)
		{
			return dialog.EmbedFontsBox;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JCheckBox SetSearchableBox(ExportDialog dialog, JCheckBox jcb)
		{
			JCheckBox result = (dialog.SearchableBox = jcb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JCheckBox GetSearchableBox(ExportDialog dialog)
		{
			return dialog.SearchableBox;
		}

		/// <summary>
		/// Combo box accessors hand back the JComboBox itself. The chosen entry is read from it
		/// with getSelectedItem or getSelectedIndex, not through these methods.
		/// </summary>
		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JComboBox SetPageSizeCombo(ExportDialog dialog, JComboBox jcb)
		{
			JComboBox result = (dialog.PageSizeCombo = jcb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JComboBox GetPageSizeCombo(ExportDialog dialog)
		{
			return dialog.PageSizeCombo;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JComboBox SetQualityCombo(ExportDialog dialog, JComboBox jcb)
		{
			JComboBox result = (dialog.QualityCombo = jcb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JComboBox GetQualityCombo(ExportDialog dialog)
		{
			return dialog.QualityCombo;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JCheckBox SetLandscapeBox(ExportDialog dialog, JCheckBox jcb)
		{
			JCheckBox result = (dialog.LandscapeBox = jcb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JCheckBox GetLandscapeBox(ExportDialog dialog)
		{
			return dialog.LandscapeBox;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JComboBox SetOrientationCombo(ExportDialog dialog, JComboBox jcb)
		{
			JComboBox result = (dialog.OrientationCombo = jcb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JComboBox GetOrientationCombo(ExportDialog dialog)
		{
			return dialog.OrientationCombo;
		}

		/// <summary>
		/// These range accessors take no dialog and write a static field, so every ExportDialog
		/// reads and replaces the same three buttons. Assigning one here for one dialog changes
		/// what all other dialogs get back from the getters.
		/// </summary>
		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton SetRangeAllRadio(JRadioButton jrb)
		{
			JRadioButton result = (RangeAllRadio = jrb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton GetRangeAllRadio()
		{
			return RangeAllRadio;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton SetRangeCurrentRadio(JRadioButton jrb)
		{
			JRadioButton result = (RangeCurrentRadio = jrb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton GetRangeCurrentRadio()
		{
			return RangeCurrentRadio;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton SetRangeSelectionRadio(JRadioButton jrb)
		{
			JRadioButton result = (RangeSelectionRadio = jrb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton GetRangeSelectionRadio()
		{
			return RangeSelectionRadio;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JComboBox SetColorModeCombo(ExportDialog dialog, JComboBox jcb)
		{
			JComboBox result = (dialog.ColorModeCombo = jcb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JComboBox GetColorModeCombo(ExportDialog dialog)
		{
			return dialog.ColorModeCombo;
		}

		/// <summary>
		/// The six format radio buttons sit in separate numbered fields of each dialog rather than
		/// in a collection, so code that needs all of them goes through each accessor from 1 to 6.
		/// </summary>
		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton SetFormatRadio1(ExportDialog dialog, JRadioButton jrb)
		{
			JRadioButton result = (dialog.FormatRadio1 = jrb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton GetFormatRadio1(ExportDialog dialog)
		{
			return dialog.FormatRadio1;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton SetFormatRadio2(ExportDialog dialog, JRadioButton jrb)
		{
			JRadioButton result = (dialog.FormatRadio2 = jrb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton GetFormatRadio2(ExportDialog dialog)
		{
			return dialog.FormatRadio2;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton SetFormatRadio3(ExportDialog dialog, JRadioButton jrb)
		{
			JRadioButton result = (dialog.FormatRadio3 = jrb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton GetFormatRadio3(ExportDialog dialog)
		{
			return dialog.FormatRadio3;
		}

		/// <summary>
		/// The range and margin fields are plain text fields. These accessors return the field
		/// objects and do no parsing or checking of what the user typed.
		/// </summary>
		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JTextField SetRangeFromField(ExportDialog dialog, JTextField jtf)
		{
			JTextField result = (dialog.RangeFromField = jtf);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JTextField GetRangeFromField(ExportDialog dialog)
		{
			return dialog.RangeFromField;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JComboBox SetResolutionCombo(ExportDialog dialog, JComboBox jcb)
		{
			JComboBox result = (dialog.ResolutionCombo = jcb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JComboBox GetResolutionCombo(ExportDialog dialog)
		{
			return dialog.ResolutionCombo;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton SetFormatRadio4(ExportDialog dialog, JRadioButton jrb)
		{
			JRadioButton result = (dialog.FormatRadio4 = jrb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton GetFormatRadio4(ExportDialog dialog)
		{
			return dialog.FormatRadio4;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton SetFormatRadio5(ExportDialog dialog, JRadioButton jrb)
		{
			JRadioButton result = (dialog.FormatRadio5 = jrb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton GetFormatRadio5(ExportDialog dialog)
		{
			return dialog.FormatRadio5;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton SetFormatRadio6(ExportDialog dialog, JRadioButton jrb)
		{
			JRadioButton result = (dialog.FormatRadio6 = jrb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JRadioButton GetFormatRadio6(ExportDialog dialog)
		{
			return dialog.FormatRadio6;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JComboBox SetScalingCombo(ExportDialog dialog, JComboBox jcb)
		{
			JComboBox result = (dialog.ScalingCombo = jcb);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JComboBox GetScalingCombo(ExportDialog dialog)
		{
			return dialog.ScalingCombo;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JTextField SetRangeToField(ExportDialog dialog, JTextField jtf)
		{
			JTextField result = (dialog.RangeToField = jtf);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JTextField GetRangeToField(ExportDialog dialog)
		{
			return dialog.RangeToField;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JTextField SetMarginLeftField(ExportDialog dialog, JTextField jtf)
		{
			JTextField result = (dialog.MarginLeftField = jtf);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JTextField GetMarginLeftField(ExportDialog dialog)
		{
			return dialog.MarginLeftField;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JTextField SetMarginRightField(ExportDialog dialog, JTextField jtf)
		{
			JTextField result = (dialog.MarginRightField = jtf);
			return result;
		}

		[LineNumberTable(70)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static JTextField GetMarginRightField(ExportDialog dialog)
		{
			return dialog.MarginRightField;
		}

		/// <summary>
		/// Runs once, before ExportDialog is first used, and builds the static lists and the border
		/// that all dialogs share. The lists are ordinary mutable ArrayLists, so any later change
		/// made through them is seen by every dialog.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 80, 103, 235, 71, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 145, 203, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 241, 73 })]
		static ExportDialog()
		{
			// Entries are lowercase and have no leading dot. The first fifteen match FormatNames
			// by position: index 0 pairs pdf with Adobe PDF, and index 11 pairs jpg with JPEG.
			// Five more follow (html, ps1, ps2, ps3, zip), which makes twenty entries against
			// fifteen names. An index that is valid here is therefore not always valid in
			// FormatNames.
			SupportedExtensions = new ArrayList();
			SupportedExtensions.add("pdf");
			SupportedExtensions.add("htm");
			SupportedExtensions.add("ps");
			SupportedExtensions.add("rtf");
			SupportedExtensions.add("xls");
			SupportedExtensions.add("xlsx");
			SupportedExtensions.add("ods");
			SupportedExtensions.add("csv");
			SupportedExtensions.add("txt");
			SupportedExtensions.add("xml");
			SupportedExtensions.add("svg");
			SupportedExtensions.add("jpg");
			SupportedExtensions.add("png");
			SupportedExtensions.add("bmp");
			SupportedExtensions.add("gif");
			SupportedExtensions.add("html");
			SupportedExtensions.add("ps1");
			SupportedExtensions.add("ps2");
			SupportedExtensions.add("ps3");
			SupportedExtensions.add("zip");
			// For i from 0 to 14, entry i names the format whose extension is at position i of
			// SupportedExtensions.
			FormatNames = new ArrayList();
			FormatNames.add("Adobe PDF");
			FormatNames.add("HTML");
			FormatNames.add("PostScript");
			FormatNames.add("RTF (Rich Text Format)");
			FormatNames.add("Excel Spreadsheet (XLS)");
			FormatNames.add("Excel Spreadsheet (XLSX)");
			FormatNames.add("Open Document Spreadsheet");
			FormatNames.add("CSV (Comma-Separated Values)");
			FormatNames.add("Text");
			FormatNames.add("XML");
			FormatNames.add("SVG");
			FormatNames.add("JPEG");
			FormatNames.add("PNG");
			FormatNames.add("BMP");
			FormatNames.add("GIF");
			// java.awt.Insets takes top, left, bottom and right in that order, so this border adds
			// 10 pixels of space below and to the right, and none above or to the left.
			PanelBorder = new EmptyBorder(new Insets(0, 0, 10, 10));
		}

		/// <summary>
		/// Deserialization path: it passes the data to the JDialog base, and this constructor's
		/// body builds nothing further.
		/// </summary>
		[HideFromJava]
		protected ExportDialog(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Action created inside InitializeComponents. It does no help work itself and instead
		/// re-enters the dialog's main action handler.
		/// </summary>
		[InnerClass(null, 0)]
		[Serializable]
		[SpecialName]
		[EnclosingMethod(null, "InitializeComponents", "()V")]
		internal class HelpAction : AbstractAction
		{
			/// <summary>
			/// Assigned in the constructor. If it is null, actionPerformed throws when it forwards
			/// the event.
			/// </summary>
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ExportDialog Owner;

			[LineNumberTable(497)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal HelpAction(ExportDialog owner)
			{
				Owner = owner;
			}

			/// <summary>
			/// Builds a new event with the original source and ID but with the command string
			/// COMMAND_HELP. This lets the dialog's single actionPerformed recognise help by its
			/// command string. The original command string and modifiers are dropped, because this
			/// ActionEvent constructor sets only source, ID and command.
			/// </summary>
			[LineNumberTable(new byte[] { 159, 17, 66, 127, 10 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void actionPerformed(ActionEvent e)
			{
				ExportDialog dialog = Owner;
				dialog.actionPerformed(new ActionEvent(e.getSource(), e.getID(), "COMMAND_HELP"));
			}

			[HideFromJava]
			protected HelpAction(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		/// <summary>
		/// Action created in RegisterCancelKey. When it fires, it ignores the event's contents and
		/// passes its owner and true to ExportDialog.SetDialogResult.
		/// </summary>
		[InnerClass(null, 0)]
		[EnclosingMethod(null, "RegisterCancelKey", "()V")]
		[Serializable]
		[SpecialName]
		internal class CancelKeyAction : AbstractAction
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ExportDialog Owner;

			[LineNumberTable(549)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CancelKeyAction(ExportDialog owner)
			{
				Owner = owner;
			}

			[LineNumberTable(new byte[] { 159, 4, 66, 111 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void actionPerformed(ActionEvent e)
			{
				// The event e is never read, so every source that triggers this action leads to
				// the same call.
				ExportDialog.SetDialogResult(Owner, true);
			}

			[HideFromJava]
			protected CancelKeyAction(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		/// <summary>
		/// Card panel in a GridBagLayout that holds a single section header, whose text is looked
		/// up under the message key export.noProperty.
		/// </summary>
		[Serializable]
		[InnerClass(null, Modifiers.Private)]
		internal class EmptyCardPanel : JPanel
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ExportDialog Owner;

			[LineNumberTable(new byte[] { 158, 11, 162, 104, 105, 108, 108, 159, 31 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public EmptyCardPanel(ExportDialog owner, ActionListener listener)
			{
				Owner = owner;
				// The border comes from the static helper ExportDialog.GetEmptyBorder, so this
				// panel gets the same border as every other caller of that helper.
				setBorder(ExportDialog.GetEmptyBorder());
				setLayout(new GridBagLayout());
				// The header sits in cell (0,0) and spans 5 columns and 1 row. Weights of 1.0 in
				// both directions give the cell all the spare space. Anchor 11 is
				// GridBagConstraints.NORTH and fill 2 is HORIZONTAL, so the header sits at the top
				// and stretches across the full width, with 7 pixels of inset above it.
				add(new widgets.SectionHeader(i18n.Messages.getMsg("export.noProperty")), new GridBagConstraints(0, 0, 5, 1, 1.0, 1.0, 11, 2, new Insets(7, 0, 0, 0), 0, 0));
			}

			[HideFromJava]
			protected EmptyCardPanel(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		[Serializable]
		[InnerClass(null, Modifiers.Private)]
		internal partial class PageBreakPanel : JPanel
		{
			/// <summary>
			/// A ButtonGroup allows at most one of its buttons to be selected at a time; selecting
			/// one deselects the others.
			/// </summary>
			private ButtonGroup pageBreakGroup;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private string[] osNames;

			/// <summary>
			/// The owning dialog, held the same way as in the other nested types. Members of this
			/// panel that need dialog state reach it through this reference.
			/// </summary>
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ExportDialog Owner;
		}
	}
}
