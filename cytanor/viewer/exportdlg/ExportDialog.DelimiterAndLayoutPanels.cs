/*
 * Builds three option panels for the export dialog and restores each control's initial state from
 * the owner's settings properties. OptionGroupPanel shows three mutually exclusive level radio
 * buttons. DelimiterPanel shows delimiter choices, a quote-character field, an encoding field and
 * two data-only checkboxes. LayoutPanel shows two linked layout checkboxes. Each panel creates its
 * widgets and passes them to ExportDialog setters, then reads them back through the matching
 * getters. Its own ItemListener then keeps one checkbox's enabled state tied to another's.
 */
namespace cytanor.viewer.exportdlg
{
    using System;
    using javax.swing;
    using cytanor.viewer.i18n;
    using cytanor.viewer.widgets;

    public partial class ExportDialog : JDialog, java.awt.@event.ActionListener, java.awt.@event.WindowListener, javax.swing.@event.ListSelectionListener
    {
        internal partial class OptionGroupPanel : JPanel
        {
            /// <summary>
            /// Selects exactly one of three radio buttons from the "level" setting. The stored
            /// value is parsed as an integer with a default of "3". The actionListener argument is
            /// not used here.
            /// </summary>
            public OptionGroupPanel(ExportDialog owner, java.awt.@event.ActionListener actionListener)
            {
                this.Owner = owner;
                this.setLayout(new java.awt.GridBagLayout());
                this.setBorder(ExportDialog.GetEmptyBorder());
                {
                    ExportDialog.SetRangeAllRadio(new JRadioButton(Messages.getMsg("export.psLevel1")));
                    ExportDialog.GetRangeAllRadio().setName("Vrb_PsLevel1");
                }
                {
                    ExportDialog.SetRangeCurrentRadio(new JRadioButton(Messages.getMsg("export.psLevel2")));
                    ExportDialog.GetRangeCurrentRadio().setName("Vrb_PsLevel2");
                }
                {
                    ExportDialog.SetRangeSelectionRadio(new JRadioButton(Messages.getMsg("export.psLevel3")));
                    ExportDialog.GetRangeSelectionRadio().setName("Vrb_PsLevel3");
                }
                int level;
                try
                {
                    // A missing property yields "3", so the third button is selected by default.
                    level = java.lang.Integer.parseInt(ExportDialog.GetSettings(owner).getProperty("level", "3"));
                }
                catch (java.lang.NumberFormatException)
                {
                    // A value that is not a number, such as "abc", also falls back to level 3.
                    level = 3;
                }
                // Only 1 and 2 get their own branches. Any other integer, such as 0 or 7, selects
                // the third button.
                if (level == 1)
                {
                    ExportDialog.GetRangeAllRadio().setSelected(true);
                }
                else if (level == 2)
                {
                    ExportDialog.GetRangeCurrentRadio().setSelected(true);
                }
                else
                {
                    ExportDialog.GetRangeSelectionRadio().setSelected(true);
                }
                // The group is built after the selection is made. Since only one button was set,
                // the group starts with a single selected member.
                this.optionGroup = new javax.swing.ButtonGroup();
                this.optionGroup.add(ExportDialog.GetRangeAllRadio());
                this.optionGroup.add(ExportDialog.GetRangeCurrentRadio());
                this.optionGroup.add(ExportDialog.GetRangeSelectionRadio());
                // The constraint value 18 is NORTHWEST and 2 is HORIZONTAL fill. The header's
                // weightx of 1.0 lets the column stretch across the panel width.
                this.add(new SectionHeader(Messages.getMsg("export.psLevel")), new java.awt.GridBagConstraints(0, 0, 1, 1, 1.0, 0.0, 18, 2, new java.awt.Insets(7, 0, 0, 0), 0, 0));
                this.add(ExportDialog.GetRangeAllRadio(), new java.awt.GridBagConstraints(0, 1, 1, 1, 0.0, 0.0, 18, 2, new java.awt.Insets(5, 10, 0, 0), 0, 0));
                this.add(ExportDialog.GetRangeCurrentRadio(), new java.awt.GridBagConstraints(0, 2, 1, 1, 0.0, 0.0, 18, 2, new java.awt.Insets(5, 10, 0, 0), 0, 0));
                // Only this last row has weighty 1.0. It takes all spare vertical space, so the
                // rows above stay packed at the top.
                this.add(ExportDialog.GetRangeSelectionRadio(), new java.awt.GridBagConstraints(0, 3, 1, 1, 0.0, 1.0, 18, 2, new java.awt.Insets(5, 10, 0, 0), 0, 0));
            }
        }

        [global::System.Serializable()]
        internal class DelimiterPanel : JPanel, java.awt.@event.ItemListener
        {
            /// <summary>
            /// Keeps the five delimiter radio buttons mutually exclusive. Selecting one through
            /// setSelected clears whichever was selected before.
            /// </summary>
            private javax.swing.ButtonGroup delimiterGroup;

            /// <summary>
            /// Kept so that itemStateChanged can reach the owner's checkbox accessors after
            /// construction.
            /// </summary>
            internal ExportDialog owner;

            /// <summary>
            /// Creates the delimiter, quote, encoding and data-only controls and registers them on
            /// the owner. It then restores their state from settings and lays them out on a
            /// five-column grid. Each of the five radio buttons reports to actionListener.
            /// </summary>
            public DelimiterPanel(ExportDialog owner, java.awt.@event.ActionListener actionListener)
            {
                this.owner = owner;
                this.setLayout(new java.awt.GridBagLayout());
                this.setBorder(ExportDialog.GetEmptyBorder());
                {
                    ExportDialog.SetThirdRadioButton(owner, new JRadioButton(Messages.getMsg("export.comma")));
                    ExportDialog.GetThirdRadioButton(owner).setName("Vrb_DelimiterComma");
                    // Comma is preselected before the group exists. When later added to the group,
                    // it becomes the group's selection until the stored setting picks another
                    // button.
                    ExportDialog.GetThirdRadioButton(owner).setSelected(true);
                    ExportDialog.GetThirdRadioButton(owner).addActionListener(actionListener);
                }
                {
                    ExportDialog.SetFourthRadioButton(owner, new JRadioButton(Messages.getMsg("export.semicolon")));
                    ExportDialog.GetFourthRadioButton(owner).setName("Vrb_DelimiterSemicolon");
                    ExportDialog.GetFourthRadioButton(owner).addActionListener(actionListener);
                }
                {
                    ExportDialog.SetSecondRadioButton(owner, new JRadioButton(Messages.getMsg("export.tab")));
                    ExportDialog.GetSecondRadioButton(owner).setName("Vrb_DelimiterTab");
                    ExportDialog.GetSecondRadioButton(owner).addActionListener(actionListener);
                }
                {
                    ExportDialog.SetFirstRadioButton(owner, new JRadioButton(Messages.getMsg("export.other")));
                    ExportDialog.GetFirstRadioButton(owner).setName("Vrb_DelimiterOther");
                    ExportDialog.GetFirstRadioButton(owner).addActionListener(actionListener);
                }
                {
                    ExportDialog.SetFifthRadioButton(owner, new JRadioButton(Messages.getMsg("export.colswidth")));
                    ExportDialog.GetFifthRadioButton(owner).setName("Vrb_DelimiterFixedWidth");
                    ExportDialog.GetFifthRadioButton(owner).addActionListener(actionListener);
                }
                // Group membership must come before the stored-delimiter selection below.
                // Otherwise selecting another button would leave comma selected as well.
                this.delimiterGroup = new javax.swing.ButtonGroup();
                this.delimiterGroup.add(ExportDialog.GetThirdRadioButton(owner));
                this.delimiterGroup.add(ExportDialog.GetFourthRadioButton(owner));
                this.delimiterGroup.add(ExportDialog.GetSecondRadioButton(owner));
                this.delimiterGroup.add(ExportDialog.GetFirstRadioButton(owner));
                this.delimiterGroup.add(ExportDialog.GetFifthRadioButton(owner));
                {
                    // The custom-delimiter field starts read-only and disabled. Only the fallback
                    // branch below makes it editable.
                    ExportDialog.SetFirstTextField(owner, new JTextField());
                    ExportDialog.GetFirstTextField(owner).setName("Vtf_DelimiterOther");
                    ExportDialog.GetFirstTextField(owner).setColumns(2);
                    ExportDialog.GetFirstTextField(owner).setEditable(false);
                    ExportDialog.GetFirstTextField(owner).setEnabled(false);
                }
                {
                    // The quote-character field starts from the "quotechar" setting, defaulting to
                    // a double quote.
                    ExportDialog.SetSecondTextField(owner, new JTextField(ExportDialog.GetSettings(owner).getProperty("quotechar", "\"")));
                    ExportDialog.GetSecondTextField(owner).setName("Vtf_TextDelimiter");
                    ExportDialog.GetSecondTextField(owner).setColumns(2);
                    // A minimum size equal to the preferred size stops GridBagLayout from
                    // shrinking the field when the dialog is smaller than its preferred size.
                    ExportDialog.GetSecondTextField(owner).setMinimumSize(ExportDialog.GetSecondTextField(owner).getPreferredSize());
                }
                {
                    ExportDialog.SetOutputFolderField(owner, new JTextField());
                    ExportDialog.GetOutputFolderField(owner).setName("Vtf_CodepageCsv");
                    ExportDialog.GetOutputFolderField(owner).setColumns(8);
                    // The default is the encoding name of a writer over standard output, which is
                    // the platform's default charset. The writer is built even when the property
                    // exists, because Java arguments are evaluated first.
                    ExportDialog.GetOutputFolderField(owner).setText(ExportDialog.GetSettings(owner).getProperty("encoding", new java.io.OutputStreamWriter(java.lang.System.@out).getEncoding()));
                    ExportDialog.GetOutputFolderField(owner).setMinimumSize(ExportDialog.GetOutputFolderField(owner).getPreferredSize());
                }
                {
                    // This field receives the "colswidth" setting. Like the custom-delimiter
                    // field, it starts disabled and is enabled only in the fixed-width branch.
                    ExportDialog.SetFileNameField(owner, new JTextField());
                    ExportDialog.GetFileNameField(owner).setName("Vtf_ColsWidthCsv");
                    ExportDialog.GetFileNameField(owner).setColumns(18);
                    ExportDialog.GetFileNameField(owner).setMinimumSize(ExportDialog.GetFileNameField(owner).getPreferredSize());
                    ExportDialog.GetFileNameField(owner).setEditable(false);
                    ExportDialog.GetFileNameField(owner).setEnabled(false);
                }
                // The setting stores a radio button's component name, such as "Vrb_DelimiterTab",
                // not the delimiter character itself. A missing property yields the comma button's
                // name.
                string delimiter = ExportDialog.GetSettings(owner).getProperty("delimiter", "Vrb_DelimiterComma");
                if (string.Equals(delimiter, "Vrb_DelimiterComma"))
                {
                    ExportDialog.GetThirdRadioButton(owner).setSelected(true);
                }
                else
                {
                    if (string.Equals(delimiter, "Vrb_DelimiterSemicolon"))
                    {
                        ExportDialog.GetFourthRadioButton(owner).setSelected(true);
                    }
                    else
                    {
                        if (string.Equals(delimiter, "Vrb_DelimiterTab"))
                        {
                            ExportDialog.GetSecondRadioButton(owner).setSelected(true);
                        }
                        else
                        {
                            // Fixed width enables the column-width field and disables the
                            // quote-character field.
                            if (string.Equals(delimiter, "Vrb_DelimiterFixedWidth"))
                            {
                                ExportDialog.GetFifthRadioButton(owner).setSelected(true);
                                ExportDialog.GetFileNameField(owner).setText(ExportDialog.GetSettings(owner).getProperty("colswidth"));
                                ExportDialog.GetFileNameField(owner).setEditable(true);
                                ExportDialog.GetFileNameField(owner).setEnabled(true);
                                ExportDialog.GetSecondTextField(owner).setEditable(false);
                                ExportDialog.GetSecondTextField(owner).setEnabled(false);
                            }
                            else
                            {
                                // Any stored name that matches none of the four known names lands
                                // here. For example, "Vrb_DelimiterOther" or an unknown string
                                // selects the fifth group member. Its text field is filled from
                                // "delimiter_other" and made editable.
                                ExportDialog.GetFirstRadioButton(owner).setSelected(true);
                                ExportDialog.GetFirstTextField(owner).setText(ExportDialog.GetSettings(owner).getProperty("delimiter_other"));
                                ExportDialog.GetFirstTextField(owner).setEditable(true);
                                ExportDialog.GetFirstTextField(owner).setEnabled(true);
                            }
                        }
                    }
                }
                // This is set after the text may have been filled, but columns is fixed at 2, so
                // the preferred width does not depend on the text.
                ExportDialog.GetFirstTextField(owner).setMinimumSize(ExportDialog.GetFirstTextField(owner).getPreferredSize());
                // java.lang.Boolean's string constructor gives true only for "true", ignoring
                // case. Any other value, such as "yes", reads as false.
                bool dataOnly = new java.lang.Boolean(ExportDialog.GetSettings(owner).getProperty("data_only", "false")).booleanValue();
                {
                    ExportDialog.SetIncludeHeaderBox(owner, new JCheckBox(Messages.getMsg("export.csvDataOnly")));
                    ExportDialog.GetIncludeHeaderBox(owner).setName("Vcb_CsvDataOnly");
                    ExportDialog.GetIncludeHeaderBox(owner).setSelected(dataOnly);
                    // This listener is added after setSelected, so no event fires for the initial
                    // state. The enabled state of the second checkbox is therefore set explicitly
                    // below.
                    ExportDialog.GetIncludeHeaderBox(owner).addItemListener(this);
                }
                {
                    ExportDialog.SetIncludeFooterBox(owner, new JCheckBox(Messages.getMsg("export.csvDataColumnNames")));
                    ExportDialog.GetIncludeFooterBox(owner).setName("Vcb_CsvData_ColumnNames");
                    ExportDialog.GetIncludeFooterBox(owner).setSelected(new java.lang.Boolean(ExportDialog.GetSettings(owner).getProperty("data_with_columnNames", "true")).booleanValue());
                    // The column-names checkbox is usable only while the data-only checkbox is
                    // selected. Its stored "data_with_columnNames" value is kept even while it is
                    // disabled.
                    ExportDialog.GetIncludeFooterBox(owner).setEnabled(dataOnly);
                }
                // The constraint value 10 is CENTER. The header spans all five grid columns of the
                // radio row.
                this.add(new SectionHeader(Messages.getMsg("export.delimiter")), new java.awt.GridBagConstraints(0, 0, 5, 1, 1.0, 0.0, 10, 2, new java.awt.Insets(10, 0, 0, 0), 0, 0));
                this.add(ExportDialog.GetThirdRadioButton(owner), new java.awt.GridBagConstraints(0, 1, 1, 1, 0.0, 0.0, 10, 2, new java.awt.Insets(10, 10, 0, 10), 0, 0));
                this.add(ExportDialog.GetFourthRadioButton(owner), new java.awt.GridBagConstraints(1, 1, 1, 1, 0.0, 0.0, 10, 2, new java.awt.Insets(10, 0, 0, 10), 0, 0));
                this.add(ExportDialog.GetSecondRadioButton(owner), new java.awt.GridBagConstraints(2, 1, 1, 1, 0.0, 0.0, 10, 2, new java.awt.Insets(10, 0, 0, 10), 0, 0));
                this.add(ExportDialog.GetFirstRadioButton(owner), new java.awt.GridBagConstraints(3, 1, 1, 1, 0.0, 0.0, 10, 2, new java.awt.Insets(10, 0, 0, 0), 0, 0));
                // The custom-delimiter field alone gets weightx 1.0 in row 1. It absorbs extra
                // width so the four radio buttons keep their natural size.
                this.add(ExportDialog.GetFirstTextField(owner), new java.awt.GridBagConstraints(4, 1, 1, 1, 1.0, 0.0, 10, 2, new java.awt.Insets(10, 0, 0, 0), 0, 0));
                // The fixed-width radio spans four columns. Its text field then lines up in column
                // 4 under the custom-delimiter field.
                this.add(ExportDialog.GetFifthRadioButton(owner), new java.awt.GridBagConstraints(0, 2, 4, 1, 1.0, 0.0, 10, 2, new java.awt.Insets(10, 10, 0, 0), 0, 0));
                this.add(ExportDialog.GetFileNameField(owner), new java.awt.GridBagConstraints(4, 2, 1, 1, 0.0, 0.0, 10, 2, new java.awt.Insets(10, 0, 0, 0), 0, 0));
                this.add(new SectionHeader(Messages.getMsg("export.quotechar")), new java.awt.GridBagConstraints(0, 3, 5, 1, 0.0, 0.0, 18, 2, new java.awt.Insets(10, 0, 0, 0), 0, 0));
                // A fill of 0 (NONE) keeps the two-column quote field at its preferred width
                // instead of stretching it across five columns.
                this.add(ExportDialog.GetSecondTextField(owner), new java.awt.GridBagConstraints(0, 4, 5, 1, 0.0, 0.0, 18, 0, new java.awt.Insets(10, 14, 0, 0), 0, 0));
                this.add(new SectionHeader(Messages.getMsg("export.codepage")), new java.awt.GridBagConstraints(0, 5, 5, 1, 0.0, 0.0, 18, 2, new java.awt.Insets(10, 0, 0, 0), 0, 0));
                this.add(ExportDialog.GetOutputFolderField(owner), new java.awt.GridBagConstraints(0, 6, 5, 1, 0.0, 0.0, 18, 0, new java.awt.Insets(10, 14, 0, 0), 0, 0));
                this.add(new SectionHeader(Messages.getMsg("export.data_only")), new java.awt.GridBagConstraints(0, 7, 5, 1, 0.0, 0.0, 18, 2, new java.awt.Insets(10, 0, 0, 0), 0, 0));
                this.add(ExportDialog.GetIncludeHeaderBox(owner), new java.awt.GridBagConstraints(0, 8, 5, 1, 0.0, 0.0, 18, 2, new java.awt.Insets(10, 11, 0, 0), 0, 0));
                // The larger left inset of 21, against 11 for the checkbox above, indents this
                // checkbox under the data-only checkbox it depends on.
                this.add(ExportDialog.GetIncludeFooterBox(owner), new java.awt.GridBagConstraints(0, 9, 5, 1, 0.0, 0.0, 18, 2, new java.awt.Insets(5, 21, 0, 0), 0, 0));
            }

            /// <summary>
            /// Mirrors the data-only checkbox onto the enabled state of the column-names checkbox.
            /// Events from any other source are ignored.
            /// </summary>
            public virtual void itemStateChanged(java.awt.@event.ItemEvent e)
            {
                if (e.getSource() == ExportDialog.GetIncludeHeaderBox(this.owner))
                {
                    if (e.getStateChange() == java.awt.@event.ItemEvent.SELECTED)
                    {
                        ExportDialog.GetIncludeFooterBox(this.owner).setEnabled(true);
                    }
                    else
                    {
                        ExportDialog.GetIncludeFooterBox(this.owner).setEnabled(false);
                    }
                }
            }
        }

        [global::System.Serializable()]
        internal class LayoutPanel : JPanel, java.awt.@event.ItemListener
        {
            internal ExportDialog owner;

            /// <summary>
            /// Creates the two layout checkboxes, restores them from "multiplePages" (default true)
            /// and "concatHF" (default false), and links them. The actionListener argument is not
            /// used here.
            /// </summary>
            public LayoutPanel(ExportDialog owner, java.awt.@event.ActionListener actionListener)
            {
                this.owner = owner;
                this.setLayout(new java.awt.GridBagLayout());
                this.setBorder(ExportDialog.GetEmptyBorder());
                {
                    ExportDialog.SetCompressBox(owner, new JCheckBox(Messages.getMsg("export.multiplePages")));
                    ExportDialog.GetCompressBox(owner).setName("Vcb_MultiplePages");
                    // The listener is registered before the stored value is applied. So
                    // setSelected(true) below fires itemStateChanged, which clears and disables
                    // the second checkbox.
                    ExportDialog.GetCompressBox(owner).addItemListener(this);
                }
                {
                    ExportDialog.SetEmbedFontsBox(owner, new JCheckBox(Messages.getMsg("export.concatHeaderFooter")));
                    ExportDialog.GetEmbedFontsBox(owner).setName("Vcb_ConcatHF");
                }
                this.add(new SectionHeader(Messages.getMsg("export.layout")), new java.awt.GridBagConstraints(0, 0, 2, 1, 1.0, 0.0, 18, 2, new java.awt.Insets(7, 0, 0, 0), 0, 0));
                this.add(ExportDialog.GetCompressBox(owner), new java.awt.GridBagConstraints(0, 1, 2, 1, 0.0, 0.0, 18, 2, new java.awt.Insets(5, 10, 0, 0), 0, 0));
                // This last row carries weighty 1.0, which keeps both checkboxes at the top of the
                // panel.
                this.add(ExportDialog.GetEmbedFontsBox(owner), new java.awt.GridBagConstraints(0, 2, 2, 1, 0.0, 1.0, 18, 2, new java.awt.Insets(5, 20, 0, 0), 0, 0));
                bool multiplePages = new java.lang.Boolean(ExportDialog.GetSettings(owner).getProperty("multiplePages", "true")).booleanValue();
                ExportDialog.GetCompressBox(owner).setSelected(multiplePages);
                // This runs after the listener cleared the box. A stored concatHF of "true" is
                // therefore restored even when the box is disabled.
                ExportDialog.GetEmbedFontsBox(owner).setSelected(new java.lang.Boolean(ExportDialog.GetSettings(owner).getProperty("concatHF", "false")).booleanValue());
                // With the defaults, multiplePages true and concatHF false, the second checkbox
                // ends unselected and disabled.
                ExportDialog.GetEmbedFontsBox(owner).setEnabled(!multiplePages);
            }

            /// <summary>
            /// Selecting the multiple-pages checkbox clears and disables the second checkbox.
            /// Deselecting it only re-enables the second checkbox and does not restore its earlier
            /// selection.
            /// </summary>
            public virtual void itemStateChanged(java.awt.@event.ItemEvent e)
            {
                if (e.getSource() == ExportDialog.GetCompressBox(this.owner))
                {
                    if (e.getStateChange() == java.awt.@event.ItemEvent.SELECTED)
                    {
                        ExportDialog.GetEmbedFontsBox(this.owner).setSelected(false);
                        ExportDialog.GetEmbedFontsBox(this.owner).setEnabled(false);
                    }
                    else
                    {
                        ExportDialog.GetEmbedFontsBox(this.owner).setEnabled(true);
                    }
                }
            }
        }

        [global::System.Serializable()]
        internal partial class ButtonGroupPanel : JPanel
        {
            private javax.swing.ButtonGroup buttonGroup;

            internal ExportDialog owner;
        }
    }
}
