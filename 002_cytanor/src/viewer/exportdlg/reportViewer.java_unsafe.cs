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
            /// Builds the PostScript level choice: three radio buttons in one group, preselected
            /// from the "level" property.
            /// </summary>
            public OptionGroupPanel(ExportDialog owner, java.awt.@event.ActionListener actionListener)
            {
                this.Owner = owner;
                ((JPanel)this).setLayout(new java.awt.GridBagLayout());
                ((JPanel)this).setBorder(ExportDialog.GetPanelBorder());
                {
                    ExportDialog.SetPsLevel1Button(new JRadioButton(Messages.getMsg("export.psLevel1")));
                    ((java.awt.Component)ExportDialog.GetPsLevel1Button()).setName("Vrb_PsLevel1");
                }
                {
                    ExportDialog.SetPsLevel2Button(new JRadioButton(Messages.getMsg("export.psLevel2")));
                    ((java.awt.Component)ExportDialog.GetPsLevel2Button()).setName("Vrb_PsLevel2");
                }
                {
                    ExportDialog.SetPsLevel3Button(new JRadioButton(Messages.getMsg("export.psLevel3")));
                    ((java.awt.Component)ExportDialog.GetPsLevel3Button()).setName("Vrb_PsLevel3");
                }
                int level;
                try
                {
                    // A missing "level" falls back to 3. A non-numeric one is caught and also
                    // becomes 3, and any number other than 1 or 2, such as 0 or 4, selects level 3
                    // too.
                    level = java.lang.Integer.parseInt(ExportDialog.GetProperties(owner).getProperty("level", "3"));
                }
                catch (java.lang.NumberFormatException)
                {
                    level = 3;
                }
                if (level == 1)
                {
                    ((AbstractButton)ExportDialog.GetPsLevel1Button()).setSelected(true);
                }
                else if (level == 2)
                {
                    ((AbstractButton)ExportDialog.GetPsLevel2Button()).setSelected(true);
                }
                else
                {
                    ((AbstractButton)ExportDialog.GetPsLevel3Button()).setSelected(true);
                }
                // Buttons are selected before they join the group. Each is selected at most once
                // here, so the group ends up with exactly one button selected.
                this.optionGroup = new javax.swing.ButtonGroup();
                this.optionGroup.add(ExportDialog.GetPsLevel1Button());
                this.optionGroup.add(ExportDialog.GetPsLevel2Button());
                this.optionGroup.add(ExportDialog.GetPsLevel3Button());
                ((JPanel)this).add(new SectionHeader(Messages.getMsg("export.psLevel")), new java.awt.GridBagConstraints(0, 0, 1, 1, 1.0, 0.0, 18, 2, new java.awt.Insets(7, 0, 0, 0), 0, 0));
                ((JPanel)this).add(ExportDialog.GetPsLevel1Button(), new java.awt.GridBagConstraints(0, 1, 1, 1, 0.0, 0.0, 18, 2, new java.awt.Insets(5, 10, 0, 0), 0, 0));
                ((JPanel)this).add(ExportDialog.GetPsLevel2Button(), new java.awt.GridBagConstraints(0, 2, 1, 1, 0.0, 0.0, 18, 2, new java.awt.Insets(5, 10, 0, 0), 0, 0));
                ((JPanel)this).add(ExportDialog.GetPsLevel3Button(), new java.awt.GridBagConstraints(0, 3, 1, 1, 0.0, 1.0, 18, 2, new java.awt.Insets(5, 10, 0, 0), 0, 0));
            }
        }

        [global::System.Serializable()]
        internal class DelimiterPanel : JPanel, java.awt.@event.ItemListener
        {
            private javax.swing.ButtonGroup delimiterGroup;

            internal ExportDialog owner;

            /// <summary>
            /// Builds the CSV options: delimiter choice with its other-character and column-width
            /// fields, quote character, codepage and data-only settings, all preselected from the
            /// saved export properties.
            /// </summary>
            public DelimiterPanel(ExportDialog owner, java.awt.@event.ActionListener actionListener)
            {
                this.owner = owner;
                ((JPanel)this).setLayout(new java.awt.GridBagLayout());
                ((JPanel)this).setBorder(ExportDialog.GetPanelBorder());
                {
                    ExportDialog.SetCommaButton(owner, new JRadioButton(Messages.getMsg("export.comma")));
                    ((java.awt.Component)ExportDialog.GetCommaButton(owner)).setName("Vrb_DelimiterComma");
                    ((AbstractButton)ExportDialog.GetCommaButton(owner)).setSelected(true);
                    ((AbstractButton)ExportDialog.GetCommaButton(owner)).addActionListener(actionListener);
                }
                {
                    ExportDialog.SetSemicolonButton(owner, new JRadioButton(Messages.getMsg("export.semicolon")));
                    ((java.awt.Component)ExportDialog.GetSemicolonButton(owner)).setName("Vrb_DelimiterSemicolon");
                    ((AbstractButton)ExportDialog.GetSemicolonButton(owner)).addActionListener(actionListener);
                }
                {
                    ExportDialog.SetTabButton(owner, new JRadioButton(Messages.getMsg("export.tab")));
                    ((java.awt.Component)ExportDialog.GetTabButton(owner)).setName("Vrb_DelimiterTab");
                    ((AbstractButton)ExportDialog.GetTabButton(owner)).addActionListener(actionListener);
                }
                {
                    ExportDialog.SetOtherButton(owner, new JRadioButton(Messages.getMsg("export.other")));
                    ((java.awt.Component)ExportDialog.GetOtherButton(owner)).setName("Vrb_DelimiterOther");
                    ((AbstractButton)ExportDialog.GetOtherButton(owner)).addActionListener(actionListener);
                }
                {
                    ExportDialog.SetFixedWidthButton(owner, new JRadioButton(Messages.getMsg("export.colswidth")));
                    ((java.awt.Component)ExportDialog.GetFixedWidthButton(owner)).setName("Vrb_DelimiterFixedWidth");
                    ((AbstractButton)ExportDialog.GetFixedWidthButton(owner)).addActionListener(actionListener);
                }
                // The comma button was already selected when it was created. Adding it to the
                // group first keeps that choice until the saved delimiter selects another button,
                // and the group then clears comma.
                this.delimiterGroup = new javax.swing.ButtonGroup();
                this.delimiterGroup.add(ExportDialog.GetCommaButton(owner));
                this.delimiterGroup.add(ExportDialog.GetSemicolonButton(owner));
                this.delimiterGroup.add(ExportDialog.GetTabButton(owner));
                this.delimiterGroup.add(ExportDialog.GetOtherButton(owner));
                this.delimiterGroup.add(ExportDialog.GetFixedWidthButton(owner));
                {
                    // The other-delimiter field starts read-only and disabled, and only the
                    // "other" branch below turns it on. Two columns is room for a single delimiter
                    // character.
                    ExportDialog.SetOtherDelimiterField(owner, new JTextField());
                    ((java.awt.Component)ExportDialog.GetOtherDelimiterField(owner)).setName("Vtf_DelimiterOther");
                    // Column counts set the preferred width, and the minimum size below is pinned
                    // to it so GridBagLayout does not collapse the field when space is short.
                    ExportDialog.GetOtherDelimiterField(owner).setColumns(2);
                    ((javax.swing.text.JTextComponent)ExportDialog.GetOtherDelimiterField(owner)).setEditable(false);
                    ((JComponent)ExportDialog.GetOtherDelimiterField(owner)).setEnabled(false);
                }
                {
                    // The quote character defaults to a single double-quote when the properties
                    // hold no "quotechar" entry.
                    ExportDialog.SetTextDelimiterField(owner, new JTextField(ExportDialog.GetProperties(owner).getProperty("quotechar", "\"")));
                    ((java.awt.Component)ExportDialog.GetTextDelimiterField(owner)).setName("Vtf_TextDelimiter");
                    ExportDialog.GetTextDelimiterField(owner).setColumns(2);
                    ((JComponent)ExportDialog.GetTextDelimiterField(owner)).setMinimumSize(ExportDialog.GetTextDelimiterField(owner).getPreferredSize());
                }
                {
                    ExportDialog.SetCodepageField(owner, new JTextField());
                    ((java.awt.Component)ExportDialog.GetCodepageField(owner)).setName("Vtf_CodepageCsv");
                    ExportDialog.GetCodepageField(owner).setColumns(8);
                    ((javax.swing.text.JTextComponent)ExportDialog.GetCodepageField(owner)).setText(ExportDialog.GetProperties(owner).getProperty("encoding", new java.io.OutputStreamWriter(java.lang.System.@out).getEncoding()));
                    ((JComponent)ExportDialog.GetCodepageField(owner)).setMinimumSize(ExportDialog.GetCodepageField(owner).getPreferredSize());
                }
                {
                    // The column-widths field starts read-only and disabled, and only the
                    // fixed-width branch below turns it on and fills it from "colswidth".
                    ExportDialog.SetColumnWidthsField(owner, new JTextField());
                    ((java.awt.Component)ExportDialog.GetColumnWidthsField(owner)).setName("Vtf_ColsWidthCsv");
                    ExportDialog.GetColumnWidthsField(owner).setColumns(18);
                    ((JComponent)ExportDialog.GetColumnWidthsField(owner)).setMinimumSize(ExportDialog.GetColumnWidthsField(owner).getPreferredSize());
                    ((javax.swing.text.JTextComponent)ExportDialog.GetColumnWidthsField(owner)).setEditable(false);
                    ((JComponent)ExportDialog.GetColumnWidthsField(owner)).setEnabled(false);
                }
                // The saved delimiter is stored as the radio button's component name. Any value
                // other than the four named ones, including an unrecognised name, falls through to
                // the "other" button and its text field.
                string delimiter = ExportDialog.GetProperties(owner).getProperty("delimiter", "Vrb_DelimiterComma");
                if (string.Equals(delimiter, "Vrb_DelimiterComma"))
                {
                    ((AbstractButton)ExportDialog.GetCommaButton(owner)).setSelected(true);
                }
                else
                {
                    if (string.Equals(delimiter, "Vrb_DelimiterSemicolon"))
                    {
                        ((AbstractButton)ExportDialog.GetSemicolonButton(owner)).setSelected(true);
                    }
                    else
                    {
                        if (string.Equals(delimiter, "Vrb_DelimiterTab"))
                        {
                            ((AbstractButton)ExportDialog.GetTabButton(owner)).setSelected(true);
                        }
                        else
                        {
                            // Fixed width disables the quote-character field and enables the
                            // column-widths field. The other branches leave the quote field as
                            // created, editable and enabled.
                            if (string.Equals(delimiter, "Vrb_DelimiterFixedWidth"))
                            {
                                ((AbstractButton)ExportDialog.GetFixedWidthButton(owner)).setSelected(true);
                                ((javax.swing.text.JTextComponent)ExportDialog.GetColumnWidthsField(owner)).setText(ExportDialog.GetProperties(owner).getProperty("colswidth"));
                                ((javax.swing.text.JTextComponent)ExportDialog.GetColumnWidthsField(owner)).setEditable(true);
                                ((JComponent)ExportDialog.GetColumnWidthsField(owner)).setEnabled(true);
                                ((javax.swing.text.JTextComponent)ExportDialog.GetTextDelimiterField(owner)).setEditable(false);
                                ((JComponent)ExportDialog.GetTextDelimiterField(owner)).setEnabled(false);
                            }
                            else
                            {
                                ((AbstractButton)ExportDialog.GetOtherButton(owner)).setSelected(true);
                                ((javax.swing.text.JTextComponent)ExportDialog.GetOtherDelimiterField(owner)).setText(ExportDialog.GetProperties(owner).getProperty("delimiter_other"));
                                ((javax.swing.text.JTextComponent)ExportDialog.GetOtherDelimiterField(owner)).setEditable(true);
                                ((JComponent)ExportDialog.GetOtherDelimiterField(owner)).setEnabled(true);
                            }
                        }
                    }
                }
                ((JComponent)ExportDialog.GetOtherDelimiterField(owner)).setMinimumSize(ExportDialog.GetOtherDelimiterField(owner).getPreferredSize());
                // java.lang.Boolean parses case-insensitively and treats anything but "true" as
                // false, so a malformed "data_only" value reads as false rather than throwing.
                bool dataOnly = new java.lang.Boolean(ExportDialog.GetProperties(owner).getProperty("data_only", "false")).booleanValue();
                {
                    ExportDialog.SetDataOnlyCheckBox(owner, new JCheckBox(Messages.getMsg("export.csvDataOnly")));
                    ((java.awt.Component)ExportDialog.GetDataOnlyCheckBox(owner)).setName("Vcb_CsvDataOnly");
                    ((AbstractButton)ExportDialog.GetDataOnlyCheckBox(owner)).setSelected(dataOnly);
                    ((AbstractButton)ExportDialog.GetDataOnlyCheckBox(owner)).addItemListener(this);
                }
                {
                    ExportDialog.SetColumnNamesCheckBox(owner, new JCheckBox(Messages.getMsg("export.csvDataColumnNames")));
                    ((java.awt.Component)ExportDialog.GetColumnNamesCheckBox(owner)).setName("Vcb_CsvData_ColumnNames");
                    ((AbstractButton)ExportDialog.GetColumnNamesCheckBox(owner)).setSelected(new java.lang.Boolean(ExportDialog.GetProperties(owner).getProperty("data_with_columnNames", "true")).booleanValue());
                    ((AbstractButton)ExportDialog.GetColumnNamesCheckBox(owner)).setEnabled(dataOnly);
                }
                ((JPanel)this).add(new SectionHeader(Messages.getMsg("export.delimiter")), new java.awt.GridBagConstraints(0, 0, 5, 1, 1.0, 0.0, 10, 2, new java.awt.Insets(10, 0, 0, 0), 0, 0));
                ((JPanel)this).add(ExportDialog.GetCommaButton(owner), new java.awt.GridBagConstraints(0, 1, 1, 1, 0.0, 0.0, 10, 2, new java.awt.Insets(10, 10, 0, 10), 0, 0));
                ((JPanel)this).add(ExportDialog.GetSemicolonButton(owner), new java.awt.GridBagConstraints(1, 1, 1, 1, 0.0, 0.0, 10, 2, new java.awt.Insets(10, 0, 0, 10), 0, 0));
                ((JPanel)this).add(ExportDialog.GetTabButton(owner), new java.awt.GridBagConstraints(2, 1, 1, 1, 0.0, 0.0, 10, 2, new java.awt.Insets(10, 0, 0, 10), 0, 0));
                ((JPanel)this).add(ExportDialog.GetOtherButton(owner), new java.awt.GridBagConstraints(3, 1, 1, 1, 0.0, 0.0, 10, 2, new java.awt.Insets(10, 0, 0, 0), 0, 0));
                ((JPanel)this).add(ExportDialog.GetOtherDelimiterField(owner), new java.awt.GridBagConstraints(4, 1, 1, 1, 1.0, 0.0, 10, 2, new java.awt.Insets(10, 0, 0, 0), 0, 0));
                ((JPanel)this).add(ExportDialog.GetFixedWidthButton(owner), new java.awt.GridBagConstraints(0, 2, 4, 1, 1.0, 0.0, 10, 2, new java.awt.Insets(10, 10, 0, 0), 0, 0));
                ((JPanel)this).add(ExportDialog.GetColumnWidthsField(owner), new java.awt.GridBagConstraints(4, 2, 1, 1, 0.0, 0.0, 10, 2, new java.awt.Insets(10, 0, 0, 0), 0, 0));
                ((JPanel)this).add(new SectionHeader(Messages.getMsg("export.quotechar")), new java.awt.GridBagConstraints(0, 3, 5, 1, 0.0, 0.0, 18, 2, new java.awt.Insets(10, 0, 0, 0), 0, 0));
                ((JPanel)this).add(ExportDialog.GetTextDelimiterField(owner), new java.awt.GridBagConstraints(0, 4, 5, 1, 0.0, 0.0, 18, 0, new java.awt.Insets(10, 14, 0, 0), 0, 0));
                ((JPanel)this).add(new SectionHeader(Messages.getMsg("export.codepage")), new java.awt.GridBagConstraints(0, 5, 5, 1, 0.0, 0.0, 18, 2, new java.awt.Insets(10, 0, 0, 0), 0, 0));
                ((JPanel)this).add(ExportDialog.GetCodepageField(owner), new java.awt.GridBagConstraints(0, 6, 5, 1, 0.0, 0.0, 18, 0, new java.awt.Insets(10, 14, 0, 0), 0, 0));
                ((JPanel)this).add(new SectionHeader(Messages.getMsg("export.data_only")), new java.awt.GridBagConstraints(0, 7, 5, 1, 0.0, 0.0, 18, 2, new java.awt.Insets(10, 0, 0, 0), 0, 0));
                ((JPanel)this).add(ExportDialog.GetDataOnlyCheckBox(owner), new java.awt.GridBagConstraints(0, 8, 5, 1, 0.0, 0.0, 18, 2, new java.awt.Insets(10, 11, 0, 0), 0, 0));
                ((JPanel)this).add(ExportDialog.GetColumnNamesCheckBox(owner), new java.awt.GridBagConstraints(0, 9, 5, 1, 0.0, 0.0, 18, 2, new java.awt.Insets(5, 21, 0, 0), 0, 0));
            }

            /// <summary>
            /// Keeps the column-names box enabled exactly while data-only is selected.
            /// </summary>
            public virtual void itemStateChanged(java.awt.@event.ItemEvent e)
            {
                // Only the data-only box registers this listener, so the source check just guards
                // against other registrations.
                if (((java.util.EventObject)e).getSource() == (object)ExportDialog.GetDataOnlyCheckBox(this.owner))
                {
                    if (e.getStateChange() == java.awt.@event.ItemEvent.SELECTED)
                    {
                        ((AbstractButton)ExportDialog.GetColumnNamesCheckBox(this.owner)).setEnabled(true);
                    }
                    else
                    {
                        ((AbstractButton)ExportDialog.GetColumnNamesCheckBox(this.owner)).setEnabled(false);
                    }
                }
            }
        }

        [global::System.Serializable()]
        internal class LayoutPanel : JPanel, java.awt.@event.ItemListener
        {
            internal ExportDialog owner;

            /// <summary>
            /// Builds the layout options: multiple pages, and concatenated headers and footers,
            /// which only apply to single-page export.
            /// </summary>
            public LayoutPanel(ExportDialog owner, java.awt.@event.ActionListener actionListener)
            {
                this.owner = owner;
                ((JPanel)this).setLayout(new java.awt.GridBagLayout());
                ((JPanel)this).setBorder(ExportDialog.GetPanelBorder());
                {
                    // This panel listens for item changes so the concat box can follow this box.
                    ExportDialog.SetMultiplePagesCheckBox(owner, new JCheckBox(Messages.getMsg("export.multiplePages")));
                    ((java.awt.Component)ExportDialog.GetMultiplePagesCheckBox(owner)).setName("Vcb_MultiplePages");
                    ((AbstractButton)ExportDialog.GetMultiplePagesCheckBox(owner)).addItemListener(this);
                }
                {
                    ExportDialog.SetConcatHeaderFooterCheckBox(owner, new JCheckBox(Messages.getMsg("export.concatHeaderFooter")));
                    ((java.awt.Component)ExportDialog.GetConcatHeaderFooterCheckBox(owner)).setName("Vcb_ConcatHF");
                }
                ((JPanel)this).add(new SectionHeader(Messages.getMsg("export.layout")), new java.awt.GridBagConstraints(0, 0, 2, 1, 1.0, 0.0, 18, 2, new java.awt.Insets(7, 0, 0, 0), 0, 0));
                ((JPanel)this).add(ExportDialog.GetMultiplePagesCheckBox(owner), new java.awt.GridBagConstraints(0, 1, 2, 1, 0.0, 0.0, 18, 2, new java.awt.Insets(5, 10, 0, 0), 0, 0));
                ((JPanel)this).add(ExportDialog.GetConcatHeaderFooterCheckBox(owner), new java.awt.GridBagConstraints(0, 2, 2, 1, 0.0, 1.0, 18, 2, new java.awt.Insets(5, 20, 0, 0), 0, 0));
                // The concat-headers/footers box is enabled only while multiple pages is off, so a
                // saved concatHF of true is kept but greyed out when multiplePages is true (the
                // default).
                bool multiplePages = new java.lang.Boolean(ExportDialog.GetProperties(owner).getProperty("multiplePages", "true")).booleanValue();
                ((AbstractButton)ExportDialog.GetMultiplePagesCheckBox(owner)).setSelected(multiplePages);
                ((AbstractButton)ExportDialog.GetConcatHeaderFooterCheckBox(owner)).setSelected(new java.lang.Boolean(ExportDialog.GetProperties(owner).getProperty("concatHF", "false")).booleanValue());
                ((AbstractButton)ExportDialog.GetConcatHeaderFooterCheckBox(owner)).setEnabled(!multiplePages);
            }

            /// <summary>
            /// Reacts only to the multiple-pages box. The concat box has no listener of its own.
            /// </summary>
            public virtual void itemStateChanged(java.awt.@event.ItemEvent e)
            {
                if (((java.util.EventObject)e).getSource() == (object)ExportDialog.GetMultiplePagesCheckBox(this.owner))
                {
                    // Turning multiple pages on also clears the concat box, so a hidden true
                    // cannot survive; turning it off only re-enables the box and leaves it
                    // unchecked until the user chooses.
                    if (e.getStateChange() == java.awt.@event.ItemEvent.SELECTED)
                    {
                        ((AbstractButton)ExportDialog.GetConcatHeaderFooterCheckBox(this.owner)).setSelected(false);
                        ((AbstractButton)ExportDialog.GetConcatHeaderFooterCheckBox(this.owner)).setEnabled(false);
                    }
                    else
                    {
                        ((AbstractButton)ExportDialog.GetConcatHeaderFooterCheckBox(this.owner)).setEnabled(true);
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
