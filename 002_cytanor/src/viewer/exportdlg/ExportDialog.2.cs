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
		/// Confirms or cancels the export. Cancel sets bCX to 200 and success sets it to 100, and
		/// both close the dialog. A validation failure shows an error, focuses the offending field
		/// and returns, leaving the dialog open. Values already put into vc or bOR before that
		/// return stay there.
		/// </summary>
		private void ConfirmExport(bool cancel)
		{
			int formatIndex = bSV.getSelectedIndex();
			string format = (string)bSM[formatIndex];
			// The name is trimmed first, so a name of only spaces is treated as empty.
			string fileName = java.lang.String.instancehelper_trim(bSQ.getText());
			if (cancel)
			{
				bCX = 200;
				base.dispose();
			}
			else if (fileName == null || java.lang.String.instancehelper_length(fileName) == 0)
			{
				JOptionPane.showMessageDialog(apJ, Messages.getMsg("export.no_export_file"), Messages.getMsg("Error"), 0);
				bSQ.requestFocus();
			}
			else
			{
				// Only the last path component is checked, so separators in the directory part do
				// not trigger the invalid-character error.
				string name = new File(fileName).getName();
				// Rejects a name containing any of \ / : * ? " < > | (character codes 92, 47, 58,
				// 42, 63, 34, 60, 62 and 124).
				if (java.lang.String.instancehelper_indexOf(name, 92) != -1 || java.lang.String.instancehelper_indexOf(name, 47) != -1 || java.lang.String.instancehelper_indexOf(name, 58) != -1 || java.lang.String.instancehelper_indexOf(name, 42) != -1 || java.lang.String.instancehelper_indexOf(name, 63) != -1 || java.lang.String.instancehelper_indexOf(name, 34) != -1 || java.lang.String.instancehelper_indexOf(name, 60) != -1 || java.lang.String.instancehelper_indexOf(name, 62) != -1 || java.lang.String.instancehelper_indexOf(name, 124) != -1)
				{
					JOptionPane.showMessageDialog(apJ, Messages.getMsg("export.invalidCharacters"), Messages.getMsg("Error"), 0);
					bSQ.requestFocus();
				}
				else
				{
					string absolutePath = new File(fileName).getAbsolutePath();
					// A null from aa aborts quietly with no message and the dialog stays open.
					string resolvedPath = aa(absolutePath, format);
					if (resolvedPath == null)
					{
						return;
					}
					string exportFile = resolvedPath;
					if (java.lang.String.instancehelper_length(exportFile) > 0)
					{
						// Remembers the target folder as the next default save location. The path
						// is absolute, so the parent is normally present.
						ViewerUtils.setStringPref("paths", "savePath", new File(exportFile).getParentFile().getAbsolutePath());
					}
					// exportInApplication is only ever written to vc as "true". When it is off,
					// only the preference is updated.
					if (bSS.isSelected())
					{
						bOR.put("exportInApplication", "true");
						vc.put("exportInApplication", "true");
					}
					else
					{
						bOR.put("exportInApplication", "false");
					}
					vc.put("file", exportFile);
					bOR.put("selected_exp_format", java.lang.String.valueOf(formatIndex));
					// Each branch sets export_fmt in vc. It may differ from the selected format
					// (CSV data-only, PostScript levels, HTML).
					if (java.lang.String.instancehelper_equalsIgnoreCase(format, "pdf"))
					{
						// The preference stores the combo index, while vc stores the mapped
						// keyword. Any index other than 0 or 1 leaves navview unset in vc.
						int navView = bTh.getSelectedIndex();
						switch (navView)
						{
						case 0:
							vc.put("navview", "bookmarks");
							break;
						case 1:
							vc.put("navview", "pages");
							break;
						}
						if (bTi.isSelected())
						{
							vc.put("pdfa", "true");
							bOR.put("pdfa", "true");
						}
						else
						{
							vc.put("pdfa", "false");
							bOR.put("pdfa", "false");
						}
						if (bTj.isSelected())
						{
							vc.put("fastwebview", "true");
							bOR.put("fastwebview", "true");
						}
						else
						{
							vc.put("fastwebview", "false");
							bOR.put("fastwebview", "false");
						}
						if (bTk.isSelected())
						{
							string userPassword = java.lang.String.newhelper(bTl.getPassword());
							string ownerPassword = java.lang.String.newhelper(bTm.getPassword());
							// Encryption needs at least one password. The other one may stay
							// empty.
							if ((userPassword == null || java.lang.String.instancehelper_length(userPassword) == 0) && (ownerPassword == null || java.lang.String.instancehelper_length(ownerPassword) == 0))
							{
								JOptionPane.showMessageDialog(apJ, Messages.getMsg("export.pdfEncryption.emptyPasswords"), Messages.getMsg("Error"), 0);
								bTl.requestFocus();
								return;
							}
							if (userPassword != null && java.lang.String.instancehelper_length(userPassword) > 0)
							{
								string userPass;
								try
								{
									// eG throws IllegalArgumentException for a password it
									// rejects, and its message is shown to the user.
									userPass = eG(userPassword);
								}
								catch (IllegalArgumentException ex)
								{
									string message = java.lang.Throwable.instancehelper_getMessage(ex);
									JOptionPane.showMessageDialog(apJ, Messages.getMsg("export.pdfEncryption.invalidUserPassword", message), Messages.getMsg("Error"), 0);
									bTl.requestFocus();
									return;
								}
								// vc receives the value passed through ViewerHelpers.encrypt,
								// while the preference keeps the value returned by eG.
								vc.put("upass", ViewerHelpers.encrypt(userPass));
								bOR.put("upass", userPass);
							}
							else
							{
								// An empty preference entry records "no user password". vc gets no
								// upass key in this case.
								bOR.put("upass", "");
							}
							if (ownerPassword != null && java.lang.String.instancehelper_length(ownerPassword) > 0)
							{
								string ownerPass;
								try
								{
									ownerPass = eG(ownerPassword);
								}
								catch (IllegalArgumentException ex)
								{
									string message = java.lang.Throwable.instancehelper_getMessage(ex);
									JOptionPane.showMessageDialog(apJ, Messages.getMsg("export.pdfEncryption.invalidOwnerPassword", message), Messages.getMsg("Error"), 0);
									bTm.requestFocus();
									return;
								}
								vc.put("opass", ViewerHelpers.encrypt(ownerPass));
								bOR.put("opass", ownerPass);
							}
							else
							{
								bOR.put("opass", "");
							}
							bOR.put("pdfencryption", "true");
						}
						else
						{
							bOR.put("pdfencryption", "false");
						}
						bOR.put("navview", java.lang.String.valueOf(navView));
						int tagsIndex = bTn.getSelectedIndex();
						switch (tagsIndex)
						{
						case 0:
							vc.put("pdftags", "true");
							break;
						case 1:
							vc.put("pdftags", "false");
							break;
						}
						bOR.put("pdftags", java.lang.String.valueOf(tagsIndex));
						vc.put("export_fmt", format);
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "csv"))
					{
						if (bSY.isSelected())
						{
							vc.put("delimiter", ",");
							bOR.put("delimiter", bSY.getName());
						}
						else if (bSZ.isSelected())
						{
							vc.put("delimiter", ";");
							bOR.put("delimiter", bSZ.getName());
						}
						else if (bSX.isSelected())
						{
							vc.put("delimiter", "\t");
							bOR.put("delimiter", bSX.getName());
						}
						else if (bSW.isSelected())
						{
							try
							{
								vc.put("delimiter", bTo.getText());
							}
							catch (global::System.Exception ex)
							{
								// Only a NullPointerException falls back to the default value. Any
								// other exception is rethrown.
								if (ByteCodeHelper.MapException<NullPointerException>(ex, ByteCodeHelper.MapFlags.None) == null)
								{
									throw;
								}
								vc.put("delimiter", ",");
							}
							bOR.put("delimiter", bSW.getName());
							bOR.put("delimiter_other", bTo.getText());
						}
						else if (bTa.isSelected())
						{
							string columnWidths = bTt.getText();
							try
							{
								// The column widths text is passed on unchecked.
								vc.put("colswidth", columnWidths);
							}
							catch (global::System.Exception ex)
							{
								if (ByteCodeHelper.MapException<NullPointerException>(ex, ByteCodeHelper.MapFlags.None) == null)
								{
									throw;
								}
								vc.put("colswidth", "");
							}
							bOR.put("delimiter", bTa.getName());
							bOR.put("colswidth", columnWidths);
						}
						// Fixed-width output (bTa) uses no quote character.
						if (!bTa.isSelected())
						{
							try
							{
								vc.put("quotechar", bTp.getText());
							}
							catch (global::System.Exception ex)
							{
								if (ByteCodeHelper.MapException<NullPointerException>(ex, ByteCodeHelper.MapFlags.None) == null)
								{
									throw;
								}
								vc.put("quotechar", "\"");
							}
							// The preference copies whatever ended up in vc, including the
							// fallback value.
							bOR.put("quotechar", vc.getProperty("quotechar"));
						}
						try
						{
							vc.put("encoding", bTs.getText());
						}
						catch (global::System.Exception ex)
						{
							if (ByteCodeHelper.MapException<NullPointerException>(ex, ByteCodeHelper.MapFlags.None) == null)
							{
								throw;
							}
							// The fallback is the default encoding of a writer on standard output.
							vc.put("encoding", new OutputStreamWriter(java.lang.System.@out).getEncoding());
						}
						bOR.put("encoding", vc.getProperty("encoding"));
						if (bTq.isSelected())
						{
							// Data-only export replaces the format with "data". Only this mode
							// records the column-names choice.
							vc.put("export_fmt", "data");
							bOR.put("data_only", "true");
							if (bTr.isSelected())
							{
								vc.put("columnnames", "true");
								bOR.put("data_with_columnNames", "true");
							}
							else
							{
								vc.put("columnnames", "false");
								bOR.put("data_with_columnNames", "false");
							}
						}
						else
						{
							vc.put("export_fmt", format);
							bOR.put("data_only", "false");
						}
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "htm"))
					{
						// A null result from getSelectedObjects means the checkbox is unchecked.
						// The layout is only set when single-file output is chosen.
						if (bTu.getSelectedObjects() == null)
						{
							bOR.put("multiplePages", "false");
							if (bTv.getSelectedObjects() == null)
							{
								vc.put("layout", "single");
								bOR.put("concatHF", "false");
							}
							else
							{
								vc.put("layout", "concat");
								bOR.put("concatHF", "true");
							}
						}
						else
						{
							bOR.put("multiplePages", "true");
						}
						// The base name is taken from the file name without its extension and
						// appended to the format. For example, "/out/report.htm" gives slashIndex
						// 4 and baseName "report", so export_fmt becomes "htmreport". Without a
						// '/', the name is cut at the first '.': "report.v2.htm" gives "report".
						int slashIndex = java.lang.String.instancehelper_lastIndexOf(exportFile, 47);
						string baseName;
						if (slashIndex > 0)
						{
							baseName = java.lang.String.instancehelper_substring(exportFile, slashIndex + 1, java.lang.String.instancehelper_lastIndexOf(exportFile, 46));
						}
						else
						{
							baseName = java.lang.String.instancehelper_substring(exportFile, 0, java.lang.String.instancehelper_indexOf(exportFile, 46));
						}
						vc.put("export_fmt", new StringBuilder().append(format).append(baseName).toString());
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "xls") || java.lang.String.instancehelper_equalsIgnoreCase(format, "xlsx") || java.lang.String.instancehelper_equalsIgnoreCase(format, "ods"))
					{
						int truncateIndex = bTx.getSelectedIndex();
						switch (truncateIndex)
						{
						case 0:
							vc.put("celltruncate", "true");
							break;
						case 1:
							vc.put("celltruncate", "false");
							break;
						}
						bOR.put("celltruncate", java.lang.String.valueOf(truncateIndex));
						// The indices 0 to 5 map in combo order to the cell distribution keywords.
						int distributionIndex = bTy.getSelectedIndex();
						switch (distributionIndex)
						{
						case 0:
							vc.put("celldistribution", "staticlayout");
							break;
						case 1:
							vc.put("celldistribution", "oneline");
							break;
						case 2:
							vc.put("celldistribution", "linebreak");
							break;
						case 3:
							vc.put("celldistribution", "multicells");
							break;
						case 4:
							vc.put("celldistribution", "mergecells");
							break;
						case 5:
							vc.put("celldistribution", "singlecell");
							break;
						}
						bOR.put("celldistribution", java.lang.String.valueOf(distributionIndex));
						if (bTz.isSelected())
						{
							vc.put("firstgroupassheets", "true");
							bOR.put("firstGroupAsSheets", "true");
						}
						else
						{
							bOR.put("firstGroupAsSheets", "false");
						}
						int groupLevel = bTA.getSelectedIndex();
						// Index 0 means no group level. In that case neither vc nor the preference
						// gets a value.
						if (groupLevel > 0)
						{
							vc.put("grouplevel", new Integer(groupLevel).ToString());
							bOR.put("groupLevelIndex", vc.get("grouplevel"));
						}
						vc.put("export_fmt", format);
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "ps"))
					{
						// The PostScript level is carried in export_fmt itself: "ps", "ps2" or
						// "ps3". Level 3 is the fallback when neither of the other buttons is
						// selected.
						if (bTB.isSelected())
						{
							vc.put("export_fmt", "ps");
							bOR.put("level", "1");
						}
						else if (bTC.isSelected())
						{
							vc.put("export_fmt", "ps2");
							bOR.put("level", "2");
						}
						else
						{
							vc.put("export_fmt", "ps3");
							bOR.put("level", "3");
						}
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "rtf"))
					{
						if (bTw.getSelectedObjects() == null)
						{
							bOR.put("editable", "false");
						}
						else
						{
							vc.put("editable", "true");
							bOR.put("editable", "true");
						}
						vc.put("export_fmt", format);
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "txt"))
					{
						string newline = "";
						// The indices 0, 1 and 2 map to CRLF, CR and LF. Any other index leaves
						// newline empty.
						int newlineIndex = bTG.getSelectedIndex();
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
						vc.put("newline", newline);
						bOR.put("newline", java.lang.String.valueOf(newlineIndex));
						string pageBreak = null;
						// With "no page break", pageBreak stays null, so vc gets no pagebreak key.
						if (bTb.isSelected())
						{
							bOR.put("pagebreak", "0");
						}
						else if (bTc.isSelected())
						{
							pageBreak = "\f";
							bOR.put("pagebreak", "1");
						}
						else if (bTd.isSelected())
						{
							try
							{
								pageBreak = bTE.getText();
							}
							catch (global::System.Exception ex)
							{
								if (ByteCodeHelper.MapException<NullPointerException>(ex, ByteCodeHelper.MapFlags.None) == null)
								{
									throw;
								}
								vc.put("pagebreak", "");
							}
							bOR.put("pagebreak", "2");
							bOR.put("pagebreak_Other", pageBreak);
						}
						// A page break set here overwrites the empty fallback written in the catch
						// above.
						if (pageBreak != null)
						{
							vc.put("pagebreak", pageBreak);
						}
						try
						{
							vc.put("encoding", bTF.getSelectedItem());
						}
						catch (global::System.Exception ex)
						{
							if (ByteCodeHelper.MapException<NullPointerException>(ex, ByteCodeHelper.MapFlags.None) == null)
							{
								throw;
							}
							vc.put("encoding", new OutputStreamWriter(java.lang.System.@out).getEncoding());
						}
						bOR.put("encoding", vc.getProperty("encoding"));
						vc.put("export_fmt", format);
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "svg"))
					{
						vc.put("export_fmt", format);
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "xml"))
					{
						vc.put("export_fmt", format);
					}
					else if (java.lang.String.instancehelper_equalsIgnoreCase(format, "jpg") || java.lang.String.instancehelper_equalsIgnoreCase(format, "png") || java.lang.String.instancehelper_equalsIgnoreCase(format, "bmp") || java.lang.String.instancehelper_equalsIgnoreCase(format, "gif"))
					{
						if (bTe.isSelected())
						{
							string zoom = (string)bTH.getSelectedItem();
							try
							{
								// The last character of the zoom item is dropped before parsing,
								// so an item like "150%" parses as 150. Zero is rejected along
								// with negative values.
								if (java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(zoom, 0, java.lang.String.instancehelper_length(zoom) - 1)) <= 0)
								{
									JOptionPane.showMessageDialog(apJ, Messages.getMsg("export.no_negative_value"), Messages.getMsg("Error"), 0);
									bTH.requestFocus();
									return;
								}
							}
							catch (NumberFormatException)
							{
								JOptionPane.showMessageDialog(apJ, Messages.getMsg("export.number_value_only"), Messages.getMsg("Error"), 0);
								bTH.requestFocus();
								return;
							}
							vc.put("zoom", zoom);
							bOR.put("zoom", zoom);
							bOR.put("imagesize", "0");
						}
						else if (bTf.isSelected())
						{
							string width = bTI.getText();
							// An empty width is rejected with the "numbers only" message, the same
							// as non-numeric input.
							if (width != null && java.lang.String.instancehelper_length(width) > 0)
							{
								try
								{
									if (java.lang.Integer.parseInt(width) <= 0)
									{
										JOptionPane.showMessageDialog(apJ, Messages.getMsg("export.no_negative_value"), Messages.getMsg("Error"), 0);
										bTI.requestFocus();
										return;
									}
								}
								catch (NumberFormatException)
								{
									JOptionPane.showMessageDialog(apJ, Messages.getMsg("export.number_value_only"), Messages.getMsg("Error"), 0);
									bTI.requestFocus();
									return;
								}
								vc.put("width", width);
							}
							else
							{
								JOptionPane.showMessageDialog(apJ, Messages.getMsg("export.number_value_only"), Messages.getMsg("Error"), 0);
								bTI.requestFocus();
								return;
							}
							bOR.put("width", width);
							bOR.put("imagesize", "1");
						}
						else if (bTg.isSelected())
						{
							string height = bTJ.getText();
							if (height != null && java.lang.String.instancehelper_length(height) > 0)
							{
								try
								{
									if (java.lang.Integer.parseInt(height) <= 0)
									{
										JOptionPane.showMessageDialog(apJ, Messages.getMsg("export.no_negative_value"), Messages.getMsg("Error"), 0);
										bTJ.requestFocus();
										return;
									}
								}
								catch (NumberFormatException)
								{
									JOptionPane.showMessageDialog(apJ, Messages.getMsg("export.number_value_only"), Messages.getMsg("Error"), 0);
									bTJ.requestFocus();
									return;
								}
								vc.put("height", height);
							}
							else
							{
								JOptionPane.showMessageDialog(apJ, Messages.getMsg("export.number_value_only"), Messages.getMsg("Error"), 0);
								bTJ.requestFocus();
								return;
							}
							bOR.put("height", height);
							bOR.put("imagesize", "2");
						}
						// The background is optional. An empty value is still stored in the
						// preference, but not in vc.
						string background = bTK.getText();
						if (background != null && java.lang.String.instancehelper_length(background) > 0)
						{
							try
							{
								// Integer.decode also accepts hex and octal forms, e.g. "#FFFFFF"
								// or "0xFFFFFF" parse as 16777215. Only negative values are
								// rejected.
								if (java.lang.Integer.decode(background).intValue() < 0)
								{
									JOptionPane.showMessageDialog(apJ, Messages.getMsg("export.no_negative_value"), Messages.getMsg("Error"), 0);
									bTK.requestFocus();
									return;
								}
							}
							catch (NumberFormatException)
							{
								JOptionPane.showMessageDialog(apJ, Messages.getMsg("export.number_value_only"), Messages.getMsg("Error"), 0);
								bTK.requestFocus();
								return;
							}
							vc.put("background", background);
						}
						bOR.put("background", background);
						vc.put("export_fmt", format);
					}
					// This point is reached only after every check for the selected format has
					// passed.
					bCX = 100;
					base.dispose();
				}
			}
		}
	}
}
