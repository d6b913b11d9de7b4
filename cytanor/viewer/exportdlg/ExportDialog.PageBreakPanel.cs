/*
 * Builds the Swing panels for the export dialog's settings pages: newline style, page breaks and
 * encoding; an editable-output checkbox; and cell layout and outline options. Each constructor
 * creates its controls and hands them to the dialog through its `Set*` accessors. It then reads
 * the saved value of each control from the dialog's settings properties and lays the controls out
 * with `GridBagLayout`. The dialog owns the controls afterwards, so later code reads the user's
 * choices through the matching `Get*` accessors. Within a constructor, a control must be stored
 * before another control copies its size.
 */
namespace cytanor.viewer.exportdlg
{
	using System;
	using SectionHeader = cytanor.viewer.widgets.SectionHeader;

	public partial class ExportDialog
	{
		internal partial class PageBreakPanel : javax.swing.JPanel
		{
			public PageBreakPanel(ExportDialog dialog, java.awt.@event.ActionListener paramActionListener)
			{
				Owner = dialog;

				// The order of this array fixes the meaning of the index saved under "newline": 0
				// is Windows, 1 is Mac OS and 2 is Unix.
				osNames = new string[] { "Windows", "Mac OS", "Unix" };
				setLayout(new java.awt.GridBagLayout());
				setBorder(ExportDialog.GetEmptyBorder());

				ExportDialog.SetColorModeCombo(dialog, new javax.swing.JComboBox(osNames));

				// `GridBagLayout` falls back to minimum sizes when space is short, so pinning the
				// minimum to the preferred size keeps the combo from collapsing.
				ExportDialog.GetColorModeCombo(dialog).setMinimumSize(ExportDialog.GetColorModeCombo(dialog).getPreferredSize());

				int num;

				try
				{
					// A missing "newline" property gives `parseInt` a null, which throws
					// `NumberFormatException` just as non-numeric text does; both become -1 and
					// trigger the operating-system guess below.
					num = java.lang.Integer.parseInt(ExportDialog.GetSettings(dialog).getProperty("newline"));
				}
				catch (java.lang.NumberFormatException)
				{
					num = -1;
				}

				if (num != -1)
				{
					// A stored index is used directly as the position in `osNames`.
					ExportDialog.GetColorModeCombo(dialog).setSelectedIndex(num);
				}
				else
				{
					string str;

					try
					{
						// If the system property cannot be read, the guess falls back to "win", so
						// the Windows entry is chosen.
						str = java.lang.String.instancehelper_toLowerCase(java.lang.System.getProperty("os.name"));
					}
					catch (Exception)
					{
						str = "win";
					}

					// The checks are substring tests on the lower-cased name, taken in order:
					// "windows 11" matches "win" and gives 0, "mac os x" gives 1, and anything
					// else, such as "linux", gives 2.
					if (java.lang.String.instancehelper_indexOf(str, "win") != -1)
					{
						ExportDialog.GetColorModeCombo(dialog).setSelectedIndex(0);
					}
					else if (java.lang.String.instancehelper_indexOf(str, "mac") != -1)
					{
						ExportDialog.GetColorModeCombo(dialog).setSelectedIndex(1);
					}
					else
					{
						ExportDialog.GetColorModeCombo(dialog).setSelectedIndex(2);
					}
				}

				ExportDialog.SetFormatRadio1(dialog, new javax.swing.JRadioButton(i18n.Messages.getMsg("export.pageBreak_Line")));
				ExportDialog.GetFormatRadio1(dialog).setName("Vrb_PageBreakLine");
				// All three radios report clicks to the same caller-supplied listener.
				ExportDialog.GetFormatRadio1(dialog).addActionListener(paramActionListener);

				ExportDialog.SetFormatRadio2(dialog, new javax.swing.JRadioButton(i18n.Messages.getMsg("export.pageBreak_StrgL")));
				ExportDialog.GetFormatRadio2(dialog).setName("Vrb_PageBreakStrgL");
				ExportDialog.GetFormatRadio2(dialog).addActionListener(paramActionListener);

				ExportDialog.SetFormatRadio3(dialog, new javax.swing.JRadioButton(i18n.Messages.getMsg("export.other")));
				ExportDialog.GetFormatRadio3(dialog).setName("Vrb_PageBreakOther");
				ExportDialog.GetFormatRadio3(dialog).addActionListener(paramActionListener);

				// The button group makes the three page-break choices mutually exclusive.
				pageBreakGroup = new javax.swing.ButtonGroup();
				pageBreakGroup.add(ExportDialog.GetFormatRadio1(dialog));
				pageBreakGroup.add(ExportDialog.GetFormatRadio2(dialog));
				pageBreakGroup.add(ExportDialog.GetFormatRadio3(dialog));

				ExportDialog.SetRangeFromField(dialog, new javax.swing.JTextField());
				ExportDialog.GetRangeFromField(dialog).setName("Vtf_PageBreakOther");
				ExportDialog.GetRangeFromField(dialog).setColumns(10);
				// The free-text field starts read-only and disabled, and is switched on below only
				// when the saved choice is the third radio.
				ExportDialog.GetRangeFromField(dialog).setEditable(false);
				ExportDialog.GetRangeFromField(dialog).setEnabled(false);
				ExportDialog.GetRangeFromField(dialog).setMinimumSize(ExportDialog.GetRangeFromField(dialog).getPreferredSize());

				int i;

				try
				{
					// A missing "pagebreak" defaults to "0", and non-numeric text is also treated
					// as 0.
					i = java.lang.Integer.parseInt(ExportDialog.GetSettings(dialog).getProperty("pagebreak", "0"));
				}
				catch (java.lang.NumberFormatException)
				{
					i = 0;
				}

				switch (i)
				{
					// Any value other than 1 or 2, for example 0, 7 or -1, selects the first
					// radio.
					default:
						ExportDialog.GetFormatRadio1(dialog).setSelected(true);
						break;
					case 1:
						ExportDialog.GetFormatRadio2(dialog).setSelected(true);
						break;
					case 2:
						ExportDialog.GetFormatRadio3(dialog).setSelected(true);
						// The saved custom text is restored, or an empty string if none was
						// stored.
						ExportDialog.GetRangeFromField(dialog).setText(ExportDialog.GetSettings(dialog).getProperty("pagebreak_Other", ""));
						ExportDialog.GetRangeFromField(dialog).setEditable(true);
						ExportDialog.GetRangeFromField(dialog).setEnabled(true);
						break;
				}

				// A set removes duplicates, because each charset adds both its display name and
				// all its aliases; UTF-8, for example, contributes "UTF-8" and the alias "UTF8".
				var localHashSet = new java.util.HashSet();

				java.util.Iterator localIterator = java.nio.charset.Charset.availableCharsets().entrySet().iterator();

				while (localIterator.hasNext())
				{
					var localCharset = (java.nio.charset.Charset)((java.util.Map.Entry)localIterator.next()).getValue();

					localHashSet.add(localCharset.displayName());
					localHashSet.addAll(localCharset.aliases());
				}

				var arrayOfString = (string[])localHashSet.toArray(new string[localHashSet.size()]);

				// A case-insensitive sort keeps names like "utf-16" and "UTF-8" next to each other
				// instead of grouping them by case.
				java.util.Arrays.sort(arrayOfString, java.lang.String.CASE_INSENSITIVE_ORDER);

				ExportDialog.SetResolutionCombo(dialog, new javax.swing.JComboBox(arrayOfString));
				new ComboAutoCompleter(ExportDialog.GetResolutionCombo(dialog));
				ExportDialog.GetResolutionCombo(dialog).setName("Vtf_Codepage");
				// When no "encoding" is stored, the encoding of a writer on standard output is
				// selected, which is the platform's default charset.
				ExportDialog.GetResolutionCombo(dialog).setSelectedItem(ExportDialog.GetSettings(dialog).getProperty("encoding", new java.io.OutputStreamWriter(java.lang.System.@out).getEncoding()));
				ExportDialog.GetResolutionCombo(dialog).setMinimumSize(ExportDialog.GetResolutionCombo(dialog).getPreferredSize());

				SectionHeader.StaticInitialize();
				// Constraint order is `gridx`, `gridy`, `gridwidth`, `gridheight`, `weightx`,
				// `weighty`, anchor, fill, insets and internal padding. Here the header spans all
				// 4 columns with anchor `NORTHWEST` (18), fills horizontally (2) and takes extra
				// width (`weightx` 1.0).
				add(new SectionHeader(i18n.Messages.getMsg("export.newline")), new java.awt.GridBagConstraints(0, 0, 4, 1, 1.0D, 0.0D, 18, 2, new java.awt.Insets(7, 0, 0, 0), 0, 0));

				add(ExportDialog.GetColorModeCombo(dialog), new java.awt.GridBagConstraints(0, 1, 2, 1, 0.0D, 0.0D, 18, 0, new java.awt.Insets(10, 14, 0, 0), 0, 0));

				SectionHeader.StaticInitialize();
				add(new SectionHeader(i18n.Messages.getMsg("export.pagebreak")), new java.awt.GridBagConstraints(0, 2, 4, 1, 1.0D, 0.0D, 18, 2, new java.awt.Insets(10, 0, 0, 0), 0, 0));

				// The three radios sit side by side in row 3, centred (10) in columns 0 to 2.
				add(ExportDialog.GetFormatRadio1(dialog), new java.awt.GridBagConstraints(0, 3, 1, 1, 0.0D, 0.0D, 10, 2, new java.awt.Insets(10, 10, 0, 0), 0, 0));

				add(ExportDialog.GetFormatRadio2(dialog), new java.awt.GridBagConstraints(1, 3, 1, 1, 0.0D, 0.0D, 10, 2, new java.awt.Insets(10, 10, 0, 0), 0, 0));

				add(ExportDialog.GetFormatRadio3(dialog), new java.awt.GridBagConstraints(2, 3, 1, 1, 0.0D, 0.0D, 10, 2, new java.awt.Insets(10, 10, 0, 0), 0, 0));

				// The text field is the only item in row 3 with `weightx` 1.0, so it absorbs spare
				// width; it is anchored `WEST` (17) without fill.
				add(ExportDialog.GetRangeFromField(dialog), new java.awt.GridBagConstraints(3, 3, 1, 1, 1.0D, 0.0D, 17, 0, new java.awt.Insets(10, 0, 0, 0), 0, 0));

				SectionHeader.StaticInitialize();
				add(new SectionHeader(i18n.Messages.getMsg("export.codepage")), new java.awt.GridBagConstraints(0, 4, 4, 1, 1.0D, 0.0D, 18, 2, new java.awt.Insets(10, 0, 0, 0), 0, 0));

				// A `weighty` of 1.0 on the last row takes up the spare height, so every row above
				// stays packed at the top.
				add(ExportDialog.GetResolutionCombo(dialog), new java.awt.GridBagConstraints(0, 5, 4, 1, 0.0D, 1.0D, 18, 0, new java.awt.Insets(10, 14, 0, 0), 0, 0));
			}
		}

		[Serializable]
		internal class EditablePanel : javax.swing.JPanel
		{
			/// <summary>
			/// The dialog that owns the controls this panel creates.
			/// </summary>
			internal readonly ExportDialog Owner;

			public static void StaticInit()
			{
			}

			public EditablePanel(ExportDialog dialog, java.awt.@event.ActionListener paramActionListener)
			{
				Owner = dialog;

				setLayout(new java.awt.GridBagLayout());
				setBorder(ExportDialog.GetEmptyBorder());

				// The checkbox is stored on the dialog so its state can be read there after the
				// panel is built.
				ExportDialog.SetSearchableBox(dialog, new javax.swing.JCheckBox(i18n.Messages.getMsg("export.editable.checkbox")));
				ExportDialog.GetSearchableBox(dialog).setName("Vcb_EditableRTF");

				SectionHeader.StaticInitialize();

				add(new SectionHeader(i18n.Messages.getMsg("export.editable.label")), new java.awt.GridBagConstraints(0, 0, 2, 1, 1.0D, 0.0D, 18, 2, new java.awt.Insets(7, 0, 0, 0), 0, 0));

				// A `weighty` of 1.0 on this last row pushes the header and checkbox to the top of
				// the panel.
				add(ExportDialog.GetSearchableBox(dialog), new java.awt.GridBagConstraints(0, 1, 2, 1, 0.0D, 1.0D, 18, 2, new java.awt.Insets(5, 10, 0, 0), 0, 0));

				// `java.lang.Boolean` parses to true only for "true", ignoring case; a missing
				// value uses the default "false", and any other text also gives false.
				ExportDialog.GetSearchableBox(dialog).setSelected(new java.lang.Boolean(ExportDialog.GetSettings(dialog).getProperty("editable", "false")).booleanValue());
			}
		}

		[Serializable]
		internal class CellLayoutPanel : javax.swing.JPanel
		{
			private javax.swing.JLabel groupLevelsLabel;
			private javax.swing.JLabel truncateLabel;
			private javax.swing.JLabel distributionLabel;
			private readonly string[] truncateOptions;
			private readonly string[] layoutOptions;
			private readonly string[] groupLevelOptions;
			internal readonly ExportDialog Owner;

			public static void StaticInit()
			{
			}

			public CellLayoutPanel(ExportDialog dialog, java.awt.@event.ActionListener paramActionListener)
			{
				Owner = dialog;

				// Index 2 of the truncation options means server default, which is also the
				// fallback selection below.
				truncateOptions = new[] { i18n.Messages.getMsg("yes"), i18n.Messages.getMsg("no"), i18n.Messages.getMsg("export.serverdefault") };

				// The seven layout choices end with server default at index 6, which is the
				// fallback when "celldistribution" is missing or not a number.
				layoutOptions = new[] {
						i18n.Messages.getMsg("export.staticlayout"), i18n.Messages.getMsg("export.oneline"),
						i18n.Messages.getMsg("export.linebreak"), i18n.Messages.getMsg("export.multicells"),
						i18n.Messages.getMsg("export.mergecells"), i18n.Messages.getMsg("export.singlecell"),
						i18n.Messages.getMsg("export.serverdefault")
                };
				// Each entry's index equals the group level it shows, so a saved "groupLevelIndex"
				// of 3 selects "3".
				groupLevelOptions = new[] { "0", "1", "2", "3", "4", "5", "6", "7" };

				setLayout(new java.awt.GridBagLayout());
				setBorder(ExportDialog.GetEmptyBorder());

				distributionLabel = new javax.swing.JLabel(i18n.Messages.getMsg("export.cellDistribution"));
				distributionLabel.setToolTipText(i18n.Messages.getMsg("export.cellDistributionToolTip"));

				// This combo must exist before the quality and orientation combos, because both
				// copy its preferred size to get equal widths.
				ExportDialog.SetPageSizeCombo(dialog, new javax.swing.JComboBox(layoutOptions));
				ExportDialog.GetPageSizeCombo(dialog).setToolTipText(i18n.Messages.getMsg("export.cellDistributionToolTip"));
				ExportDialog.GetPageSizeCombo(dialog).setMinimumSize(ExportDialog.GetPageSizeCombo(dialog).getPreferredSize());

				truncateLabel = new javax.swing.JLabel(i18n.Messages.getMsg("export.cellTruncatingBehaviour"));
				truncateLabel.setToolTipText(i18n.Messages.getMsg("export.cellTruncatingBehaviourToolTip"));

				ExportDialog.SetQualityCombo(dialog, new javax.swing.JComboBox(truncateOptions));
				ExportDialog.GetQualityCombo(dialog).setToolTipText(i18n.Messages.getMsg("export.cellTruncatingBehaviourToolTip"));
				ExportDialog.GetQualityCombo(dialog).setPreferredSize(ExportDialog.GetPageSizeCombo(dialog).getPreferredSize());

				groupLevelsLabel = new javax.swing.JLabel(i18n.Messages.getMsg("export.groupLevels"));
				groupLevelsLabel.setToolTipText(i18n.Messages.getMsg("export.groupLevelsToolTip"));

				ExportDialog.SetLandscapeBox(dialog, new javax.swing.JCheckBox(i18n.Messages.getMsg("export.firstGroupAsSheets")));
				ExportDialog.GetLandscapeBox(dialog).setToolTipText(i18n.Messages.getMsg("export.firstGroupAsSheetsToolTip"));
				ExportDialog.GetLandscapeBox(dialog).setName("Vcb_FirstGroupAsSheets");

				ExportDialog.SetOrientationCombo(dialog, new javax.swing.JComboBox(groupLevelOptions));
				ExportDialog.GetOrientationCombo(dialog).setToolTipText(i18n.Messages.getMsg("export.groupLevelsToolTip"));
				ExportDialog.GetOrientationCombo(dialog).setPreferredSize(ExportDialog.GetPageSizeCombo(dialog).getPreferredSize());

				int num;

				try
				{
					num = java.lang.Integer.parseInt(ExportDialog.GetSettings(dialog).getProperty("celltruncate"));
				}
				catch (java.lang.NumberFormatException)
				{
					num = 2;
				}

				// A missing or non-numeric "celltruncate" becomes 2, so the combo shows server
				// default.
				ExportDialog.GetQualityCombo(dialog).setSelectedIndex(num);

				int i;
				
				try
				{
					i = java.lang.Integer.parseInt(ExportDialog.GetSettings(dialog).getProperty("celldistribution"));
				}
				catch (java.lang.NumberFormatException)
				{
					i = 6;
				}

				ExportDialog.GetPageSizeCombo(dialog).setSelectedIndex(i);

				// The checkbox is true only when "firstGroupAsSheets" reads "true", ignoring case;
				// otherwise it is false.
				ExportDialog.GetLandscapeBox(dialog).setSelected(new java.lang.Boolean(ExportDialog.GetSettings(dialog).getProperty("firstGroupAsSheets", "false")).booleanValue());

				int j;

				try
				{
					j = java.lang.Integer.parseInt(ExportDialog.GetSettings(dialog).getProperty("groupLevelIndex"));
				}
				catch (java.lang.NumberFormatException)
				{
					j = 0;
				}

				// A missing or non-numeric "groupLevelIndex" becomes 0, the first level.
				ExportDialog.GetOrientationCombo(dialog).setSelectedIndex(j);

				SectionHeader.StaticInitialize();

				// The grid starts at row 2, and headers span all 7 columns so they stretch across
				// the panel.
				add(new SectionHeader(i18n.Messages.getMsg("export.layout")), new java.awt.GridBagConstraints(0, 2, 7, 1, 1.0D, 0.0D, 18, 2, new java.awt.Insets(7, 0, 0, 0), 0, 0));

				// Labels sit in column 0 and their combos in column 4 (spanning 3), which lines
				// the combos up in one column.
				add(truncateLabel, new java.awt.GridBagConstraints(0, 3, 1, 1, 0.0D, 0.0D, 18, 0, new java.awt.Insets(13, 10, 0, 5), 0, 0));
				add(ExportDialog.GetQualityCombo(dialog), new java.awt.GridBagConstraints(4, 3, 3, 1, 0.0D, 0.0D, 18, 0, new java.awt.Insets(10, 14, 0, 0), 0, 0));

				add(distributionLabel, new java.awt.GridBagConstraints(0, 4, 1, 1, 0.0D, 0.0D, 18, 0, new java.awt.Insets(13, 10, 0, 5), 0, 0));
				add(ExportDialog.GetPageSizeCombo(dialog), new java.awt.GridBagConstraints(4, 4, 3, 1, 0.0D, 0.0D, 18, 0, new java.awt.Insets(10, 14, 0, 0), 0, 0));

				// The checkbox spans 5 columns in row 5 below the two combos.
				add(ExportDialog.GetLandscapeBox(dialog), new java.awt.GridBagConstraints(0, 5, 5, 1, 0.0D, 0.0D, 18, 2, new java.awt.Insets(5, 10, 0, 0), 0, 0));

				SectionHeader.StaticInitialize();

				add(new SectionHeader(i18n.Messages.getMsg("export.outline")), new java.awt.GridBagConstraints(0, 6, 7, 1, 1.0D, 0.0D, 18, 2, new java.awt.Insets(7, 0, 0, 0), 0, 0));

				add(groupLevelsLabel, new java.awt.GridBagConstraints(0, 7, 3, 1, 0.0D, 0.0D, 18, 0, new java.awt.Insets(13, 10, 0, 5), 0, 0));
				// The group-level combo carries `weighty` 1.0, so spare height collects below row
				// 7.
				add(ExportDialog.GetOrientationCombo(dialog), new java.awt.GridBagConstraints(4, 7, 1, 1, 0.0D, 1.0D, 18, 0, new java.awt.Insets(10, 14, 0, 0), 0, 0));
			}
		}

		[Serializable]
		internal partial class OptionGroupPanel : javax.swing.JPanel
		{
			private javax.swing.ButtonGroup optionGroup;
			internal readonly ExportDialog Owner;

			public static void StaticInit()
			{
			}
		}
	}
}
