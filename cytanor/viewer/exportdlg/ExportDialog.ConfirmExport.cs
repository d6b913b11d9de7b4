/*
 * Handles the dialog's confirm and cancel action. ConfirmExport reads the selected format from
 * formatExtensions and the trimmed path. It rejects an empty path or a file name containing a
 * listed character, then asks ConfirmOverwrite for the final path. It then fills two property sets
 * for that format: exportProperties gets values handed on as export options, often as mapped
 * keywords, while defaultProperties gets the dialog's remembered choices, often combo indexes or
 * radio button names. Only a run that passes every check sets status to 100 and disposes the
 * dialog, and each failed check returns with the dialog still open.
 */
using IKVM.Runtime;
using cytanor.viewer;
using cytanor.viewer.i18n;
using java.awt;
using java.io;
using java.lang;
using javax.swing;

namespace cytanor.viewer.exportdlg
{
	public partial class ExportDialog
	{
		/// <summary>
		/// Confirms or cancels the export. Cancel sets status to 200 and success sets it to 100, and
		/// both close the dialog. A validation failure shows an error, focuses the offending field
		/// and returns, leaving the dialog open. Values already put into exportProperties or defaultProperties before that
		/// return stay there.
		/// </summary>
		private void ConfirmExport(bool cancel)
		{
			// The same index picks the extension from formatExtensions and is saved later as
			// selected_exp_format.
			int formatIndex = formatList.getSelectedIndex();
			string format = (string)formatExtensions[formatIndex];
			// Trimming makes a path made only of spaces count as empty in the check below.
			string fileName = java.lang.String.instancehelper_trim(pathField.getText());
			// Cancel is tested before any validation, so it closes the dialog even with an empty
			// or invalid path and writes nothing to either property set.
			if (cancel)
			{
				status = 200;
				base.dispose();
			}
			else if (fileName == null || java.lang.String.instancehelper_length(fileName) == 0)
			{
				// The dialog stays open because nothing on this branch disposes it, and focus goes
				// back to pathField so the path can be typed.
				JOptionPane.showMessageDialog(parentComponent, Messages.getMsg("export.no_export_file"), Messages.getMsg("Error"), 0);
				pathField.requestFocus();
			}
			else
			{
				// File.getName keeps only the text after the last separator, so only the final
				// name element is checked and the directory part may contain anything.
				string name = new File(fileName).getName();
				// Each indexOf tests for one character code out of nine, and a single hit anywhere
				// in the name is enough to reject it.
				if (java.lang.String.instancehelper_indexOf(name, 92) != -1 || java.lang.String.instancehelper_indexOf(name, 47) != -1 || java.lang.String.instancehelper_indexOf(name, 58) != -1 || java.lang.String.instancehelper_indexOf(name, 42) != -1 || java.lang.String.instancehelper_indexOf(name, 63) != -1 || java.lang.String.instancehelper_indexOf(name, 34) != -1 || java.lang.String.instancehelper_indexOf(name, 60) != -1 || java.lang.String.instancehelper_indexOf(name, 62) != -1 || java.lang.String.instancehelper_indexOf(name, 124) != -1)
				{
					JOptionPane.showMessageDialog(parentComponent, Messages.getMsg("export.invalidCharacters"), Messages.getMsg("Error"), 0);
					pathField.requestFocus();
				}
				else
				{
					// A relative path is resolved against the working directory before the
					// overwrite check, so ConfirmOverwrite and the file key always see an absolute
					// path.
					string absolutePath = new File(fileName).getAbsolutePath();
					// A null result means stop without closing. Since nothing has been written to
					// either property set yet at this point, a refusal here leaves them untouched.
					string resolvedPath = ConfirmOverwrite(absolutePath, format);
					if (resolvedPath == null)
					{
						return;
					}
					string exportFile = resolvedPath;
					// An empty result skips the saved directory but still goes on with the export.
					// For "/out/report.pdf" the savePath preference becomes "/out".
					if (java.lang.String.instancehelper_length(exportFile) > 0)
					{
						ViewerUtils.setStringPref("paths", "savePath", new File(exportFile).getParentFile().getAbsolutePath());
					}
					// exportInApplication is only ever written to exportProperties as "true". When it is off,
					// only the preference is updated.
					if (optionCheckBox.isSelected())
					{
						defaultProperties.put("exportInApplication", "true");
						exportProperties.put("exportInApplication", "true");
					}
					else
					{
						defaultProperties.put("exportInApplication", "false");
					}
					// The file key holds the path returned by ConfirmOverwrite, which can differ
					// from the text typed in pathField.
					exportProperties.put("file", exportFile);
					defaultProperties.put("selected_exp_format", java.lang.String.valueOf(formatIndex));
					// Each branch sets export_fmt in exportProperties. It may differ from the selected format
					// (CSV data-only, PostScript levels, HTML).
					if (java.lang.String.instancehelper_equalsIgnoreCase(format, "pdf"))
					{
						// The preference stores the combo index, while exportProperties stores the mapped
						// keyword. Any index other than 0 or 1 leaves navview unset in exportProperties.
						int navView = comboOption1.getSelectedIndex();
						switch (navView)
						{
						case 0:
							exportProperties.put("navview", "bookmarks");
							break;
						case 1:
							exportProperties.put("navview", "pages");
							break;
						}
						if (checkBoxOption1.isSelected())
						{
							exportProperties.put("pdfa", "true");
							defaultProperties.put("pdfa", "true");
						}
						else
						{
							exportProperties.put("pdfa", "false");
							defaultProperties.put("pdfa", "false");
						}
						if (checkBoxOption2.isSelected())
						{
							exportProperties.put("fastwebview", "true");
							defaultProperties.put("fastwebview", "true");
						}
						else
						{
							exportProperties.put("fastwebview", "false");
							defaultProperties.put("fastwebview", "false");
						}
						if (checkBoxOption3.isSelected())
						{
							// getPassword returns a char array. Both passwords are turned into
							// strings here and checked together before either one is stored.
							string userPassword = java.lang.String.newhelper(passwordField1.getPassword());
							string ownerPassword = java.lang.String.newhelper(passwordField2.getPassword());
							// Encryption needs at least one password. When both are empty, an
							// error is shown and the method returns, but the pdfa, fastwebview and
							// navview values written above stay in the property sets.
							if ((userPassword == null || java.lang.String.instancehelper_length(userPassword) == 0) && (ownerPassword == null || java.lang.String.instancehelper_length(ownerPassword) == 0))
							{
								JOptionPane.showMessageDialog(parentComponent, Messages.getMsg("export.pdfEncryption.emptyPasswords"), Messages.getMsg("Error"), 0);
								passwordField1.requestFocus();
								return;
							}
							if (userPassword != null && java.lang.String.instancehelper_length(userPassword) > 0)
							{
								string userPass;
								try
								{
									// ConvertForDisplay throws IllegalArgumentException for a password it
									// rejects, and its message is shown to the user.
									userPass = ConvertForDisplay(userPassword);
								}
								catch (IllegalArgumentException ex)
								{
									string message = java.lang.Throwable.instancehelper_getMessage(ex);
									JOptionPane.showMessageDialog(parentComponent, Messages.getMsg("export.pdfEncryption.invalidUserPassword", message), Messages.getMsg("Error"), 0);
									passwordField1.requestFocus();
									return;
								}
								// exportProperties receives the value passed through ViewerHelpers.encrypt,
								// while the preference keeps the value returned by ConvertForDisplay.
								exportProperties.put("upass", ViewerHelpers.encrypt(userPass));
								defaultProperties.put("upass", userPass);
							}
							else
							{
								// An empty preference entry records "no user password". exportProperties gets no
								// upass key in this case.
								defaultProperties.put("upass", "");
							}
							// The owner password follows the same steps as the user password, with
							// its own error message and focus on passwordField2.
							if (ownerPassword != null && java.lang.String.instancehelper_length(ownerPassword) > 0)
							{
								string ownerPass;
								try
								{
									ownerPass = ConvertForDisplay(ownerPassword);
								}
								catch (IllegalArgumentException ex)
								{
									string message = java.lang.Throwable.instancehelper_getMessage(ex);
									JOptionPane.showMessageDialog(parentComponent, Messages.getMsg("export.pdfEncryption.invalidOwnerPassword", message), Messages.getMsg("Error"), 0);
									passwordField2.requestFocus();
									return;
								}
								exportProperties.put("opass", ViewerHelpers.encrypt(ownerPass));
								defaultProperties.put("opass", ownerPass);
							}
							else
							{
								defaultProperties.put("opass", "");
							}
							// pdfencryption only goes to the preference. In exportProperties,
							// encryption shows up only through the upass or opass keys.
							defaultProperties.put("pdfencryption", "true");
						}
						else
						{
							defaultProperties.put("pdfencryption", "false");
						}
						// navView is saved as the raw index after the encryption block, so a
						// password error returns before this preference is written.
						defaultProperties.put("navview", java.lang.String.valueOf(navView));
						int tagsIndex = comboOption2.getSelectedIndex();
						// As with navview, pdftags in exportProperties is set only for index 0 or
						// 1, while the preference keeps the index itself.
						switch (tagsIndex)
						{
						case 0:
							exportProperties.put("pdftags", "true");
							break;
						case 1:
							exportProperties.put("pdftags", "false");
							break;
						}
						defaultProperties.put("pdftags", java.lang.String.valueOf(tagsIndex));
						exportProperties.put("export_fmt", format);
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "csv"))
					{
						// The radio buttons are tested in order and the first selected one wins.
						// The export gets the actual delimiter text while the preference stores
						// the button's component name. With none selected, no delimiter is
						// written.
						if (radioMultiFile.isSelected())
						{
							exportProperties.put("delimiter", ",");
							defaultProperties.put("delimiter", radioMultiFile.getName());
						}
						else if (radioPerPageFile.isSelected())
						{
							exportProperties.put("delimiter", ";");
							defaultProperties.put("delimiter", radioPerPageFile.getName());
						}
						else if (radioSingleFile.isSelected())
						{
							exportProperties.put("delimiter", "\t");
							defaultProperties.put("delimiter", radioSingleFile.getName());
						}
						else if (radioCustomName.isSelected())
						{
							// Hashtable-based Properties.put throws NullPointerException for a
							// null value, so null field text falls back to a comma delimiter. Any
							// other exception is rethrown after MapException returns null for it.
							try
							{
								exportProperties.put("delimiter", customNameField.getText());
							}
							catch (global::System.Exception ex)
							{
								if (ByteCodeHelper.MapException<NullPointerException>(ex, ByteCodeHelper.MapFlags.None) == null)
								{
									throw;
								}
								exportProperties.put("delimiter", ",");
							}
							defaultProperties.put("delimiter", radioCustomName.getName());
							defaultProperties.put("delimiter_other", customNameField.getText());
						}
						else if (radioSeparateFolder.isSelected())
						{
							// With radioSeparateFolder, FileNameField supplies column widths
							// instead of a delimiter. Its raw text is also saved to the
							// preference.
							string columnWidths = FileNameField.getText();
							try
							{
								exportProperties.put("colswidth", columnWidths);
							}
							catch (global::System.Exception ex)
							{
								// Same null fallback as the custom delimiter, except that the
								// export gets an empty column-width string.
								if (ByteCodeHelper.MapException<NullPointerException>(ex, ByteCodeHelper.MapFlags.None) == null)
								{
									throw;
								}
								exportProperties.put("colswidth", "");
							}
							defaultProperties.put("delimiter", radioSeparateFolder.getName());
							defaultProperties.put("colswidth", columnWidths);
						}
						// Fixed-width output (radioSeparateFolder) uses no quote character.
						if (!radioSeparateFolder.isSelected())
						{
							try
							{
								exportProperties.put("quotechar", customSuffixField.getText());
							}
							catch (global::System.Exception ex)
							{
								if (ByteCodeHelper.MapException<NullPointerException>(ex, ByteCodeHelper.MapFlags.None) == null)
								{
									throw;
								}
								// When the quote field text is null, a double quote is used as the
								// quote character.
								exportProperties.put("quotechar", "\"");
							}
							// The preference copies whatever ended up in exportProperties, including the
							// fallback value.
							defaultProperties.put("quotechar", exportProperties.getProperty("quotechar"));
						}
						// When the field text is null, the encoding falls back to the default
						// encoding reported by an OutputStreamWriter on System.out. The preference
						// then copies whichever value was stored.
						try
						{
							exportProperties.put("encoding", OutputFolderField.getText());
						}
						catch (global::System.Exception ex)
						{
							if (ByteCodeHelper.MapException<NullPointerException>(ex, ByteCodeHelper.MapFlags.None) == null)
							{
								throw;
							}
							exportProperties.put("encoding", new OutputStreamWriter(java.lang.System.@out).getEncoding());
						}
						defaultProperties.put("encoding", exportProperties.getProperty("encoding"));
						// When IncludeHeaderBox is checked, export_fmt becomes "data" instead of
						// the format. IncludeFooterBox then decides whether column names are
						// included.
						if (IncludeHeaderBox.isSelected())
						{
							exportProperties.put("export_fmt", "data");
							defaultProperties.put("data_only", "true");
							if (IncludeFooterBox.isSelected())
							{
								exportProperties.put("columnnames", "true");
								defaultProperties.put("data_with_columnNames", "true");
							}
							else
							{
								exportProperties.put("columnnames", "false");
								defaultProperties.put("data_with_columnNames", "false");
							}
						}
						else
						{
							exportProperties.put("export_fmt", format);
							defaultProperties.put("data_only", "false");
						}
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "htm"))
					{
						// getSelectedObjects returns null for an unchecked box, so null means off.
						// The layout key is written only for single-page output, so with
						// multiplePages on, exportProperties gets no layout.
						if (CompressBox.getSelectedObjects() == null)
						{
							defaultProperties.put("multiplePages", "false");
							if (EmbedFontsBox.getSelectedObjects() == null)
							{
								exportProperties.put("layout", "single");
								defaultProperties.put("concatHF", "false");
							}
							else
							{
								exportProperties.put("layout", "concat");
								defaultProperties.put("concatHF", "true");
							}
						}
						else
						{
							defaultProperties.put("multiplePages", "true");
						}
						// The base name is taken from the file name without its extension and
						// appended to the format. For example, "/out/report.htm" gives slashIndex
						// 4 and baseName "report", so export_fmt becomes "htmreport". Without a
						// '/' or '\', the name is cut at the first '.': "report.v2.htm" gives "report".
						int slashIndex = java.lang.Math.max(java.lang.String.instancehelper_lastIndexOf(exportFile, 47), java.lang.String.instancehelper_lastIndexOf(exportFile, 92));
						string baseName;
						// Because exportFile is absolute, a separator is normally found past index
						// 0. A separator only at index 0 takes the else branch, so "/report.htm"
						// gives baseName "/report".
						if (slashIndex > 0)
						{
							baseName = java.lang.String.instancehelper_substring(exportFile, slashIndex + 1, java.lang.String.instancehelper_lastIndexOf(exportFile, 46));
						}
						else
						{
							baseName = java.lang.String.instancehelper_substring(exportFile, 0, java.lang.String.instancehelper_indexOf(exportFile, 46));
						}
						exportProperties.put("export_fmt", new StringBuilder().append(format).append(baseName).toString());
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "xls") || java.lang.String.instancehelper_equalsIgnoreCase(format, "xlsx") || java.lang.String.instancehelper_equalsIgnoreCase(format, "ods"))
					{
						// Each combo index maps to a keyword for the export and is saved raw as a
						// preference. An index outside the listed cases writes no export value but
						// still saves the index.
						int truncateIndex = QualityCombo.getSelectedIndex();
						switch (truncateIndex)
						{
						case 0:
							exportProperties.put("celltruncate", "true");
							break;
						case 1:
							exportProperties.put("celltruncate", "false");
							break;
						}
						defaultProperties.put("celltruncate", java.lang.String.valueOf(truncateIndex));
						int distributionIndex = PageSizeCombo.getSelectedIndex();
						switch (distributionIndex)
						{
						case 0:
							exportProperties.put("celldistribution", "staticlayout");
							break;
						case 1:
							exportProperties.put("celldistribution", "oneline");
							break;
						case 2:
							exportProperties.put("celldistribution", "linebreak");
							break;
						case 3:
							exportProperties.put("celldistribution", "multicells");
							break;
						case 4:
							exportProperties.put("celldistribution", "mergecells");
							break;
						case 5:
							exportProperties.put("celldistribution", "singlecell");
							break;
						}
						defaultProperties.put("celldistribution", java.lang.String.valueOf(distributionIndex));
						// firstgroupassheets reaches the export only when the box is checked. The
						// preference key uses different casing, firstGroupAsSheets.
						if (LandscapeBox.isSelected())
						{
							exportProperties.put("firstgroupassheets", "true");
							defaultProperties.put("firstGroupAsSheets", "true");
						}
						else
						{
							defaultProperties.put("firstGroupAsSheets", "false");
						}
						int groupLevel = OrientationCombo.getSelectedIndex();
						// Index 0 means no group level. In that case neither exportProperties nor the preference
						// gets a value.
						if (groupLevel > 0)
						{
							// For groupLevel 2 the export gets "2", and the preference copies that
							// same value under groupLevelIndex.
							exportProperties.put("grouplevel", new Integer(groupLevel).ToString());
							defaultProperties.put("groupLevelIndex", exportProperties.get("grouplevel"));
						}
						exportProperties.put("export_fmt", format);
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "ps"))
					{
						// Any selection other than the first two radios falls through to level 3,
						// so a PostScript level and export_fmt are always written here.
						if (RangeAllRadio.isSelected())
						{
							exportProperties.put("export_fmt", "ps");
							defaultProperties.put("level", "1");
						}
						else if (RangeCurrentRadio.isSelected())
						{
							exportProperties.put("export_fmt", "ps2");
							defaultProperties.put("level", "2");
						}
						else
						{
							exportProperties.put("export_fmt", "ps3");
							defaultProperties.put("level", "3");
						}
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "rtf"))
					{
						// editable goes into exportProperties only when the box is checked. The
						// preference records both states.
						if (SearchableBox.getSelectedObjects() == null)
						{
							defaultProperties.put("editable", "false");
						}
						else
						{
							exportProperties.put("editable", "true");
							defaultProperties.put("editable", "true");
						}
						exportProperties.put("export_fmt", format);
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "txt"))
					{
						// Indexes 0, 1 and 2 give CRLF, CR and LF. Any other index leaves newline
						// empty, and that empty string is still written to the export.
						string newline = "";
						int newlineIndex = ColorModeCombo.getSelectedIndex();
						switch (newlineIndex)
						{
						case 0:
							newline = "\r\n";
							break;
						case 1:
							newline = "\r";
							break;
						case 2:
							newline = "\n";
							break;
						}
						exportProperties.put("newline", newline);
						defaultProperties.put("newline", java.lang.String.valueOf(newlineIndex));
						string pageBreak = null;
						// With "no page break", pageBreak stays null, so exportProperties gets no pagebreak key.
						if (FormatRadio1.isSelected())
						{
							defaultProperties.put("pagebreak", "0");
						}
						else if (FormatRadio2.isSelected())
						{
							pageBreak = "\f";
							defaultProperties.put("pagebreak", "1");
						}
						else if (FormatRadio3.isSelected())
						{
							try
							{
								pageBreak = RangeFromField.getText();
							}
							catch (global::System.Exception ex)
							{
								if (ByteCodeHelper.MapException<NullPointerException>(ex, ByteCodeHelper.MapFlags.None) == null)
								{
									throw;
								}
								exportProperties.put("pagebreak", "");
							}
							defaultProperties.put("pagebreak", "2");
							defaultProperties.put("pagebreak_Other", pageBreak);
						}
						// Only FormatRadio2, which uses a form feed, and FormatRadio3, which uses
						// the custom text, set pageBreak, so only they reach this put.
						if (pageBreak != null)
						{
							exportProperties.put("pagebreak", pageBreak);
						}
						try
						{
							// The text encoding comes from ResolutionCombo's selected item. It
							// uses the same null fallback to the default writer encoding as the
							// CSV branch.
							exportProperties.put("encoding", ResolutionCombo.getSelectedItem());
						}
						catch (global::System.Exception ex)
						{
							if (ByteCodeHelper.MapException<NullPointerException>(ex, ByteCodeHelper.MapFlags.None) == null)
							{
								throw;
							}
							exportProperties.put("encoding", new OutputStreamWriter(java.lang.System.@out).getEncoding());
						}
						defaultProperties.put("encoding", exportProperties.getProperty("encoding"));
						exportProperties.put("export_fmt", format);
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "svg"))
					{
						// SVG takes no extra options, so only export_fmt is set.
						exportProperties.put("export_fmt", format);
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "xml"))
					{
						// XML, like SVG, sets only export_fmt.
						exportProperties.put("export_fmt", format);
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "jpg") || java.lang.String.instancehelper_equalsIgnoreCase(format, "png") || java.lang.String.instancehelper_equalsIgnoreCase(format, "bmp") || java.lang.String.instancehelper_equalsIgnoreCase(format, "gif"))
					{
						// FormatRadio4, 5 and 6 scale the image by zoom, width or height, saved as
						// imagesize 0, 1 or 2. With none selected, no size key and no imagesize
						// are written.
						if (FormatRadio4.isSelected())
						{
							string zoom = (string)ScalingCombo.getSelectedItem();
							try
							{
								// The last character of the item is dropped before parsing, so an
								// item like "150%" is read as 150. Zero and negative values are
								// rejected, and text that does not parse gets a separate message.
								if (java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(zoom, 0, java.lang.String.instancehelper_length(zoom) - 1)) <= 0)
								{
									JOptionPane.showMessageDialog(parentComponent, Messages.getMsg("export.no_negative_value"), Messages.getMsg("Error"), 0);
									ScalingCombo.requestFocus();
									return;
								}
							}
							catch (NumberFormatException)
							{
								JOptionPane.showMessageDialog(parentComponent, Messages.getMsg("export.number_value_only"), Messages.getMsg("Error"), 0);
								ScalingCombo.requestFocus();
								return;
							}
							exportProperties.put("zoom", zoom);
							defaultProperties.put("zoom", zoom);
							defaultProperties.put("imagesize", "0");
						}
						else if (FormatRadio5.isSelected())
						{
							string width = RangeToField.getText();
							// An empty width shows the same message as text that does not parse.
							if (width != null && java.lang.String.instancehelper_length(width) > 0)
							{
								try
								{
									if (java.lang.Integer.parseInt(width) <= 0)
									{
										JOptionPane.showMessageDialog(parentComponent, Messages.getMsg("export.no_negative_value"), Messages.getMsg("Error"), 0);
										RangeToField.requestFocus();
										return;
									}
								}
								catch (NumberFormatException)
								{
									JOptionPane.showMessageDialog(parentComponent, Messages.getMsg("export.number_value_only"), Messages.getMsg("Error"), 0);
									RangeToField.requestFocus();
									return;
								}
								exportProperties.put("width", width);
							}
							else
							{
								JOptionPane.showMessageDialog(parentComponent, Messages.getMsg("export.number_value_only"), Messages.getMsg("Error"), 0);
								RangeToField.requestFocus();
								return;
							}
							defaultProperties.put("width", width);
							defaultProperties.put("imagesize", "1");
						}
						else if (FormatRadio6.isSelected())
						{
							// Height is checked like width: it must be non-empty and parse as a
							// positive integer.
							string height = MarginLeftField.getText();
							if (height != null && java.lang.String.instancehelper_length(height) > 0)
							{
								try
								{
									if (java.lang.Integer.parseInt(height) <= 0)
									{
										JOptionPane.showMessageDialog(parentComponent, Messages.getMsg("export.no_negative_value"), Messages.getMsg("Error"), 0);
										MarginLeftField.requestFocus();
										return;
									}
								}
								catch (NumberFormatException)
								{
									JOptionPane.showMessageDialog(parentComponent, Messages.getMsg("export.number_value_only"), Messages.getMsg("Error"), 0);
									MarginLeftField.requestFocus();
									return;
								}
								exportProperties.put("height", height);
							}
							else
							{
								JOptionPane.showMessageDialog(parentComponent, Messages.getMsg("export.number_value_only"), Messages.getMsg("Error"), 0);
								MarginLeftField.requestFocus();
								return;
							}
							defaultProperties.put("height", height);
							defaultProperties.put("imagesize", "2");
						}
						// The background is optional. An empty value is still stored in the
						// preference, but not in exportProperties.
						string background = MarginRightField.getText();
						// Integer.decode also accepts hexadecimal forms such as "0xFFFFFF" or
						// "#FFFFFF". Unlike width and height, zero is allowed here, and only
						// negative values are rejected.
						if (background != null && java.lang.String.instancehelper_length(background) > 0)
						{
							try
							{
								if (java.lang.Integer.decode(background).intValue() < 0)
								{
									JOptionPane.showMessageDialog(parentComponent, Messages.getMsg("export.no_negative_value"), Messages.getMsg("Error"), 0);
									MarginRightField.requestFocus();
									return;
								}
							}
							catch (NumberFormatException)
							{
								JOptionPane.showMessageDialog(parentComponent, Messages.getMsg("export.number_value_only"), Messages.getMsg("Error"), 0);
								MarginRightField.requestFocus();
								return;
							}
							exportProperties.put("background", background);
						}
						defaultProperties.put("background", background);
						exportProperties.put("export_fmt", format);
					}
					// Reached only after every check for the chosen format has passed. A format
					// that matches no branch still gets here with file and the common keys set,
					// but with no export_fmt.
					status = 100;
					base.dispose();
				}
			}
		}
	}
}
