/*
 * Turns parsed report markup into report objects. Tag handlers are called with false when a tag
 * opens and true when it closes. They build pictures, lines, boxes, charts, subreports, cross tabs
 * and field elements and attach each one under the container on top of componentStack. Opening
 * handlers push the new component unless suppressStack is set, and closing handlers pop it, so the
 * stack follows the nesting of open tags. ApplyTagValue routes a tag's body according to the tag
 * on top of tagStack, reading CDATA or raw image bytes. Counters such as fieldCount, joinCount,
 * graphCount, groupLevel, subLevel and rowLevel carry positions between handlers, and many
 * failures are recorded through AddError so the parse continues.
 */
using System;
namespace cytanor.report
{
	internal sealed partial class ReportParser
	{
		/// <summary>
		/// Reads space-separated signed byte values from the reader into embeddedData until a
		/// "]]&gt;" marker or the end of the stream. Five characters are skipped first, then input
		/// is taken a line at a time: carriage returns are dropped and a newline ends the line.
		/// Each token is parsed with Byte.parseByte, so only -128..127 succeed; a token that fails
		/// goes to AddError and is skipped without advancing the write index. Example: the line "12
		/// -3 7]]&gt;" yields the bytes 12, -3 and 7 and ends the loop.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 21, 162, 103, 99, 99, 103, 45, 199, 104,
			143, 103, 103, 138, 117, 99, 131, 209, 100, 148,
			201, 111, 106, 138, 113, 190, 3, 99, 105, 166,
			103
		})]
		private void ReadImageData()
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			// Next free slot in embeddedData; it moves forward only after a successful parse.
			int num = 0;
			// Loop state: 0 keeps reading lines, 1 means the closing "]]>" was seen, 2 means the
			// stream ended. A line cut short by either case is still tokenized once before the
			// loop exits.
			int num2 = 0;
			// These characters are consumed without being examined; the byte values are expected
			// to begin right after them.
			for (int i = 0; i < 5; i++)
			{
				this.reader.read();
			}
			do
			{
				// The same builder is reused for every line, so it must be emptied before each
				// one.
				stringBuilder.setLength(0);
				int ch = this.reader.read();
				while (ch != 10)
				{
					if (ch == -1)
					{
						num2 = 2;
						break;
					}
					if (ch != 13)
					{
						stringBuilder.append((char)ch);
					}
					// The marker is searched for only when the character just appended is '>'.
					// Because this check runs on every '>', a marker that is found always ends at
					// the current character.
					if (ch == 62 && stringBuilder.lastIndexOf("]]>") >= 0)
					{
						num2 = 1;
						break;
					}
					ch = this.reader.read();
				}
				string line;
				if (num2 == 1)
				{
					// Drops the three marker characters, which were the last ones appended.
					line = stringBuilder.substring(0, stringBuilder.length() - 3);
				}
				else
				{
					line = stringBuilder.toString();
				}
				// Splits on the space character only, so tabs stay inside tokens. Runs of spaces
				// are skipped, so "1  2" gives two tokens and an empty line gives none.
				global::java.util.StringTokenizer stringTokenizer = new global::java.util.StringTokenizer(line, " ");
				while (stringTokenizer.hasMoreTokens())
				{
					string text = stringTokenizer.nextToken();
					try
					{
						this.embeddedData[num] = global::java.lang.Byte.parseByte(text);
						num++;
					}
					catch (global::System.Exception ex)
					{
						// MapException turns the caught .NET exception into its
						// java.lang.Exception form; when there is none, the original exception is
						// rethrown rather than recorded.
						global::java.lang.Exception ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
						if (ex2 == null)
						{
							throw;
						}
						global::java.lang.Exception exc = ex2;
						this.AddError(exc);
					}
				}
			}
			while (num2 == 0);
		}

		/// <summary>
		/// Routes the body of the innermost open tag, compared case-insensitively against the top
		/// of tagStack, to the object that tag configures. Each branch reads the CDATA itself,
		/// except Image, which reads raw bytes through ReadImageData; tags with no branch leave the
		/// body unread. The branches rely on state set by earlier open-tag handlers: currentField
		/// for Field, PromptValue, DefaultPromptValues and PropertyFormula, currentElement with
		/// fieldCount and joinCount for Element, and tableSource for Sql.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 9, 130, 114, 113, 104, 159, 0, 114, 145,
			131, 210, 115, 151, 104, 127, 11, 134, 110, 108,
			142, 104, 191, 28, 6, 99, 105, 102, 145, 206,
			137, 125, 106, 145, 105, 135, 107, 107, 56, 201,
			191, 4, 6, 99, 105, 102, 110, 137, 159, 7,
			105, 110, 115, 105, 110, 112, 105, 115, 115, 147
		})]
		private void ApplyTagValue()
		{
			string text = (string)this.tagStack.peek();
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(text, "Field"))
			{
				// The body is read for every field type, so for types other than 13 and 17 it is
				// consumed and dropped.
				string text2 = this.ReadCData();
				int type = this.currentField.getType();
				int num = type;
				if (num != 13)
				{
					// Type 17 is cast to SQLField and takes the text as its SQL expression. Type
					// 13 is cast to FormulaField, which gets the formula first and then
					// resetReferences, in that order.
					if (num == 17)
					{
						((global::cytanor.report.SQLField)this.currentField).SqlExpression = text2;
					}
				}
				else
				{
					((global::cytanor.report.FormulaField)this.currentField).setFormula(text2);
					((global::cytanor.report.FormulaField)this.currentField).resetReferences();
				}
			}
			else
			{
				if (global::java.lang.String.instancehelper_equalsIgnoreCase(text, "Element"))
				{
					// Only an element of type 35 is handled, cast to Text. The label goes to the
					// paragraph at fieldCount and the slot at joinCount, both prepared by
					// HandleParagraph, so this body must appear inside an open paragraph.
					if (this.currentElement.type == 35)
					{
						string label = this.ReadCData();
						((global::cytanor.report.Text)this.currentElement).paragraphs[this.fieldCount].Elements[this.joinCount].Label = label;
					}
				}
				else
				{
					if (global::java.lang.String.instancehelper_equalsIgnoreCase(text, "Image"))
					{
						this.ReadImageData();
					}
					else
					{
						if (global::java.lang.String.instancehelper_equalsIgnoreCase(text, "PromptValue"))
						{
							// A failure while reading the value or applying it to the prompt is
							// recorded through AddError, and the parse continues.
							try
							{
								string value = this.ReadCData();
								global::cytanor.report.ReportParser.ReportContext.GetReport(this.Context).getEngine().ApplyPromptValue((global::cytanor.report.PromptField)this.currentField, value);
							}
							catch (global::System.Exception ex)
							{
								global::java.lang.Exception ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
								if (ex2 == null)
								{
									throw;
								}
								global::java.lang.Exception exc = ex2;
								this.AddError(exc);
							}
						}
						else
						{
							if (global::java.lang.String.instancehelper_equalsIgnoreCase(text, "DefaultPromptValues"))
							{
								try
								{
									global::cytanor.report.PromptField prompt = (global::cytanor.report.PromptField)this.currentField;
									string valueText = this.ReadCData();
									// The body is evaluated as a formula string. An object[]
									// result gives one default per item, and any other result is
									// wrapped as a single default. Example: an array of three
									// items yields three DefaultValue entries and the plain value
									// 5 yields one, each typed with the prompt's value type.
									object obj = global::cytanor.report.ReportParser.ReportContext.GetReport(this.Context).GetFormulaContext().EvaluateString(valueText, false, null, null);
									object[] array;
									if (obj is object[])
									{
										array = (object[])obj;
									}
									else
									{
										array = new object[] { obj };
									}
									global::cytanor.report.DefaultValue[] array2 = new global::cytanor.report.DefaultValue[array.Length];
									for (int i = 0; i < array2.Length; i++)
									{
										array2[i] = new global::cytanor.report.DefaultValue(array[i], null, prompt.getValueType());
									}
									prompt.setDefaultValues(array2);
								}
								catch (global::System.Exception ex)
								{
									global::java.lang.Exception ex3 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
									if (ex3 == null)
									{
										throw;
									}
									global::java.lang.Exception exc = ex3;
									this.AddError(exc);
								}
							}
							else
							{
								if (global::java.lang.String.instancehelper_equalsIgnoreCase(text, "Database"))
								{
									// The table source is created on first use and reused
									// afterwards, so each later Database body overwrites the SQL
									// of the same source.
									if (this.tableSource == null)
									{
										this.tableSource = global::cytanor.report.ReportParser.ReportContext.GetReport(this.Context).GetDatabaseTables().createTableSource("Query", "Query");
									}
									string text3 = this.ReadCData();
									this.tableSource.setSql(text3);
								}
								else
								{
									if (global::java.lang.String.instancehelper_equalsIgnoreCase(text, "Sql"))
									{
										// No table source is created here, so a Sql body must
										// follow a Database body that has already set tableSource.
										string sql = this.ReadCData();
										this.tableSource.setSql(sql);
									}
									else
									{
										if (global::java.lang.String.instancehelper_equalsIgnoreCase(text, "PropertyFormula"))
										{
											string formula = this.ReadCData();
											// The field's valueType is saved before setFormula and
											// written back afterwards, so the value type in effect
											// before the formula was set is the one kept.
											int valueType = ((global::cytanor.report.FormulaField)this.currentField).valueType;
											((global::cytanor.report.FormulaField)this.currentField).setFormula(formula);
											((global::cytanor.report.FormulaField)this.currentField).valueType = valueType;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the pending connection string, name, data field, alias, prompt field and data
		/// source back to null and columnCount to zero, so nothing left from an earlier use is
		/// picked up by the next.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 1, 162, 104, 104, 104, 104, 104, 104, 104
		})]
		private void ResetPendingState()
		{
			this.connectionString = null;
			this.columnCount = 0;
			this.pendingName = null;
			this.dataField = null;
			this.databaseFieldAlias = null;
			this.promptField = null;
			this.datasource = null;
		}

		/// <summary>
		/// Walks the subreports collected by HandleSubreport and calls getPromptField and
		/// getSubField on each link, keeping neither return value. Afterwards the list is set to
		/// null, so a second call does nothing and HandleSubreport starts a new list. Every entry
		/// is cast to Subreport, which holds because HandleSubreport adds only Subreports. If a
		/// call throws, the error goes to AddError, and because the list is cleared only after the
		/// loop, it is left in place.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			157, 136, 66, 105, 134, 116, 115, 105, 131, 109,
			111, 15, 231, 59, 234, 74, 191, 1, 3, 99,
			137
		})]
		private void DetachSubreportFields()
		{
			try
			{
				if (this.elements != null)
				{
					for (int i = 0; i < this.elements.size(); i++)
					{
						global::cytanor.report.Subreport subreport = (global::cytanor.report.Subreport)this.elements.@get(i);
						if (subreport.SubreportLinks != null)
						{
							for (int j = 0; j < subreport.SubreportLinks.Length; j++)
							{
								subreport.SubreportLinks[j].getPromptField();
								subreport.SubreportLinks[j].getSubField();
							}
						}
					}
					this.elements = null;
				}
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (ex2 == null)
				{
					throw;
				}
				global::java.lang.Exception exc = ex2;
				this.AddError(exc);
			}
		}

		/// <summary>
		/// Attaches currentElement to currentSection; callers must set both before calling.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			157, 17, 130, 148
		})]
		private void AddToSection()
		{
			this.currentSection.AttachElement(this.currentElement);
		}

		/// <summary>
		/// Opening creates a paragraph in the Text element's paragraphs array at slot fieldCount.
		/// It sizes the paragraph's Elements array from the "count" property (0 when absent) and
		/// resets joinCount to start filling that array. Closing advances fieldCount so the next
		/// paragraph takes the next slot; after two paragraphs, fieldCount is 2. currentElement
		/// must be a Text whose paragraphs array is large enough.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			157, 182, 65, 67, 103, 109, 127, 0, 142, 105,
			143, 122, 106, 104, 99, 111, 141
		})]
		private void HandleParagraph(global::java.util.Properties p, bool b)
		{
			int num = b ? 1 : 0;
			if (num == 0)
			{
				global::cytanor.report.Text text = (global::cytanor.report.Text)this.currentElement;
				global::cytanor.report.Paragraph[] paragraphs = text.paragraphs;
				int index = this.fieldCount;
				global::cytanor.report.Paragraph paragraph = new global::cytanor.report.Paragraph(text);
				paragraphs[index] = paragraph;
				paragraph.ParentSection = this.currentSection;
				if (!this.suppressStack)
				{
					this.componentStack.push(paragraph);
				}
				paragraph.Elements = new global::cytanor.report.AbstractFontElement[this.ReadIntProperty(p, "count", 0)];
				this.ReadComponentBounds(paragraph, p);
				this.joinCount = 0;
				return;
			}
			this.fieldCount++;
			this.componentStack.pop();
		}

		/// <summary>
		/// Opening adds a blank cell to the cross tab on top of the stack and gives it four
		/// indexes, read in order from x_position, y_position, width and height, each 0 when
		/// missing. graphCount is reset to 0 because HandleFieldElement uses it to pick the summary
		/// field for each field element placed in this cell. Closing counts the finished cell in
		/// subLevel.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			157, 177, 161, 67, 103, 114, 114, 105, 142, 114,
			113, 113, 113, 231, 60, 230, 70, 104, 99, 111,
			141
		})]
		private void HandleCrossTabBody(global::java.util.Properties p, bool b)
		{
			int num = b ? 1 : 0;
			if (num == 0)
			{
				global::cytanor.report.CrossTab crossTab = (global::cytanor.report.CrossTab)this.componentStack.peek();
				global::cytanor.report.CrossTabCellElement cell = crossTab.getBody().AddBlankCell().GetLazyWorker();
				if (!this.suppressStack)
				{
					this.componentStack.push(cell);
				}
				cell.SetFieldIndexes(new int[]
				{
					this.ReadIntProperty(p, "x_position", 0),
					this.ReadIntProperty(p, "y_position", 0),
					this.ReadIntProperty(p, "width", 0),
					this.ReadIntProperty(p, "height", 0)
				});
				this.graphCount = 0;
				return;
			}
			this.subLevel++;
			this.componentStack.pop();
		}

		/// <summary>
		/// Only the plain space character counts; tabs and other whitespace do not.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			155, 240, 65, 67
		})]
		private bool IsSpace(char ch)
		{
			int num = ch;
			return num == 32;
		}

		/// <summary>
		/// Opening adds an empty column header to the cross tab on top of the stack, reads its
		/// bounds and sets four indexes from x_position, y_position, width and height (0 when
		/// missing). On close, every column after the first copies its group field's inner field
		/// onto the group. Example: the first close sees groupLevel 0 and only raises it to 1; the
		/// second close sees 1 and updates the group. HandleCrossTab sets groupLevel back to 0 when
		/// the cross tab closes.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			157, 171, 97, 67, 103, 114, 119, 105, 142, 105,
			114, 113, 113, 113, 231, 60, 230, 70, 104, 102,
			106, 114, 115, 106, 106, 138, 111, 141
		})]
		private void HandleCrossTabColumn(global::java.util.Properties p, bool b)
		{
			int num = b ? 1 : 0;
			if (num == 0)
			{
				global::cytanor.report.CrossTab crossTab = (global::cytanor.report.CrossTab)this.componentStack.peek();
				global::cytanor.report.CrossTabHeaderElement o = (global::cytanor.report.CrossTabHeaderElement)crossTab.getColumns().AddEmptyHeader().GetOrCreateRenderElement();
				if (!this.suppressStack)
				{
					this.componentStack.push(o);
				}
				this.ReadComponentBounds(o, p);
				o.SetIndexes(new int[]
				{
					this.ReadIntProperty(p, "x_position", 0),
					this.ReadIntProperty(p, "y_position", 0),
					this.ReadIntProperty(p, "width", 0),
					this.ReadIntProperty(p, "height", 0)
				});
				this.graphCount = 0;
				return;
			}
			if (this.groupLevel > 0)
			{
				// Peeked before the pop, so this is the header being closed.
				global::cytanor.report.CrossTabHeaderElement o2 = (global::cytanor.report.CrossTabHeaderElement)this.componentStack.peek();
				global::cytanor.report.GroupField groupField = (global::cytanor.report.GroupField)o2.getFieldElement().getField();
				global::cytanor.report.Field field = groupField.getField();
				global::cytanor.report.Group group = groupField.getGroup();
				group.setField(field);
			}
			this.groupLevel++;
			this.componentStack.pop();
		}

		/// <summary>
		/// Character.isDigit accepts Unicode digits beyond 0 to 9.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			155, 239, 97, 67
		})]
		private bool IsDigit(char ch)
		{
			int num = ch;
			return global::java.lang.Character.isDigit((char)num);
		}

		/// <summary>
		/// Opening pushes the cross tab's existing description section instead of creating one.
		/// Pictures, lines, boxes and field elements opened inside it then see it as their
		/// container; closing pops it.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			157, 163, 161, 67, 100, 114, 104, 105, 142, 99,
			173
		})]
		private void HandleCrossTabDescription(global::java.util.Properties p, bool b)
		{
			int num = b ? 1 : 0;
			if (num == 0)
			{
				global::cytanor.report.CrossTab crossTab = (global::cytanor.report.CrossTab)this.componentStack.peek();
				global::cytanor.report.CrossTabDescriptionSection descriptionSection = crossTab.getDescriptionSection();
				if (!this.suppressStack)
				{
					this.componentStack.push(descriptionSection);
				}
				return;
			}
			this.componentStack.pop();
		}

		/// <summary>
		/// Works like HandleCrossTabColumn for row headers, passing the four indexes through
		/// SetValues; bounds are not read here. Closing counts the row in rowLevel.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			157, 159, 129, 67, 103, 114, 119, 105, 142, 114,
			113, 113, 113, 231, 60, 230, 70, 104, 99, 111,
			141
		})]
		private void HandleCrossTabRow(global::java.util.Properties p, bool b)
		{
			int num = b ? 1 : 0;
			if (num == 0)
			{
				global::cytanor.report.CrossTab crossTab = (global::cytanor.report.CrossTab)this.componentStack.peek();
				global::cytanor.report.CrossTabHeaderElement2 p2 = (global::cytanor.report.CrossTabHeaderElement2)crossTab.getRows().AddEmptyHeader().GetOrCreateRenderElement();
				if (!this.suppressStack)
				{
					this.componentStack.push(p2);
				}
				p2.SetValues(new int[]
				{
					this.ReadIntProperty(p, "x_position", 0),
					this.ReadIntProperty(p, "y_position", 0),
					this.ReadIntProperty(p, "width", 0),
					this.ReadIntProperty(p, "height", 0)
				});
				this.graphCount = 0;
				return;
			}
			this.rowLevel++;
			this.componentStack.pop();
		}

		/// <summary>
		/// Opening resets the CrossTab statics, creates the cross tab in currentSection, pushes it,
		/// reads its bounds and attaches it to the section. Closing applies grand-total formulas to
		/// the cross tab on top of the stack. It then zeroes groupLevel, subLevel and rowLevel so
		/// the next cross tab counts its columns, cells and rows from the start.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			157, 153, 65, 67, 100, 127, 3, 105, 147, 110,
			109, 103, 99, 146, 135, 104, 104, 104, 104, 141
		})]
		private void HandleCrossTab(global::java.util.Properties p, bool b)
		{
			int num = b ? 1 : 0;
			if (num == 0)
			{
				global::cytanor.report.CrossTab.ResetStatics();
				this.currentElement = new global::cytanor.report.CrossTab(global::cytanor.report.ReportParser.ReportContext.GetReport(this.Context), this.currentSection);
				if (!this.suppressStack)
				{
					this.componentStack.push(this.currentElement);
				}
				this.ReadComponentBounds(this.currentElement, p);
				this.AddToSection();
				return;
			}
			global::cytanor.report.CrossTab crossTab = (global::cytanor.report.CrossTab)this.componentStack.peek();
			// Done before the pop, while the cross tab is still on top.
			crossTab.ApplyGrandTotalFormulas();
			this.currentElement = null;
			this.groupLevel = 0;
			this.subLevel = 0;
			this.rowLevel = 0;
			this.componentStack.pop();
		}

		/// <summary>
		/// The container is peeked before the new picture is pushed, so it is the enclosing
		/// component. Inside a Section the picture is attached to currentSection. Otherwise the
		/// container is cast to CrossTabDescriptionSection, so any other container type makes the
		/// cast throw, and the picture is marked InCrossTab.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			157, 147, 65, 67, 103, 114, 127, 3, 105, 147,
			110, 105, 137, 109, 146, 99, 104, 141
		})]
		private void HandleDatabasePicture(global::java.util.Properties p, bool b)
		{
			int num = b ? 1 : 0;
			if (num == 0)
			{
				global::cytanor.report.ReportComponent reportComponent = (global::cytanor.report.ReportComponent)this.componentStack.peek();
				global::cytanor.report.DatabasePicture.InitStatics();
				this.currentElement = new global::cytanor.report.DatabasePicture(global::cytanor.report.ReportParser.ReportContext.GetReport(this.Context), this.currentSection);
				if (!this.suppressStack)
				{
					this.componentStack.push(this.currentElement);
				}
				this.ReadComponentBounds(this.currentElement, p);
				if (reportComponent is global::cytanor.report.Section)
				{
					this.AddToSection();
					return;
				}
				this.currentElement.InCrossTab = true;
				((global::cytanor.report.CrossTabDescriptionSection)reportComponent).AddElement(this.currentElement);
				return;
			}
			else
			{
				this.currentElement = null;
				this.componentStack.pop();
			}
		}

		/// <summary>
		/// Besides creating, pushing, sizing and attaching the subreport, this records it in
		/// elements (created on first use) so DetachSubreportFields can later visit its links.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			157, 142, 129, 67, 103, 127, 4, 105, 140, 115,
			105, 147, 110, 137, 104, 141
		})]
		private void HandleSubreport(global::java.util.Properties p, bool b)
		{
			int num = b ? 1 : 0;
			if (num == 0)
			{
				global::cytanor.report.Subreport.InitSubreportStatics();
				this.currentElement = new global::cytanor.report.Subreport(global::cytanor.report.ReportParser.ReportContext.GetReport(this.Context), this.currentSection, true);
				if (this.elements == null)
				{
					this.elements = new global::java.util.ArrayList();
				}
				this.elements.@add(this.currentElement);
				if (!this.suppressStack)
				{
					this.componentStack.push(this.currentElement);
				}
				this.ReadComponentBounds(this.currentElement, p);
				this.AddToSection();
				return;
			}
			this.currentElement = null;
			this.componentStack.pop();
		}

		/// <summary>
		/// Looks up a field by PlacementIndex in the list chosen by fieldType and returns the first
		/// match. Type 14 searches the report's record list of database fields; types 10 to 13 and
		/// 15 to 17 use the context lists; any other type returns null. For type 10, a miss builds
		/// a new SpecialField whose special type is the index, so FindField(3, 10) with no match
		/// returns a SpecialField of type 3. Other misses return null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			156, 119, 162, 159, 16, 123, 120, 106, 227, 61,
			231, 71, 99, 134, 109, 134, 109, 131, 109, 131,
			109, 131, 109, 131, 109, 131, 109, 131, 131, 100,
			131, 108, 111, 107, 228, 61, 231, 70, 198, 115,
			105, 132
		})]
		private global::cytanor.report.Field FindField(int index, int fieldType)
		{
			global::java.util.List list;
			switch (fieldType)
			{
			case 14:
				// Returns as soon as a database field matches. When none matches, list is left
				// null and the method returns null below.
				for (int i = 0; i < global::cytanor.report.ReportParser.ReportContext.GetReport(this.Context).GetRecordList().Size(); i++)
				{
					global::cytanor.report.DatabaseField databaseField = global::cytanor.report.ReportParser.ReportContext.GetReport(this.Context).GetRecordList().GetField(i);
					if (databaseField.PlacementIndex == index)
					{
						return databaseField;
					}
				}
				list = null;
				break;
			case 13:
				list = this.Context.AllFields;
				break;
			case 11:
				list = this.Context.SummaryFields;
				break;
			case 12:
				list = this.Context.GroupFields;
				break;
			case 16:
				list = this.Context.FormulaFields;
				break;
			case 15:
				list = this.Context.SortFields;
				break;
			case 17:
				list = this.Context.SqlFields;
				break;
			case 10:
				list = this.Context.ExtraFields;
				break;
			default:
				return null;
			}
			// A context list that is null gives null rather than an exception.
			if (list == null)
			{
				return null;
			}
			for (int i = 0; i < list.size(); i++)
			{
				global::cytanor.report.Field field = (global::cytanor.report.Field)list.@get(i);
				if (field.PlacementIndex == index)
				{
					return field;
				}
			}
			if (fieldType == 10)
			{
				global::cytanor.report.SpecialField specialField = new global::cytanor.report.SpecialField(global::cytanor.report.ReportParser.ReportContext.GetReport(this.Context));
				specialField.setSpecialType(index);
				return specialField;
			}
			return null;
		}

		/// <summary>
		/// Unlike HandleDatabasePicture, this attaches the picture before pushing it. The container
		/// is peeked after the picture is created but before the push, so it is still the enclosing
		/// component. A container that is not a Section must be a CrossTabDescriptionSection for
		/// the cast to succeed.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			157, 131, 129, 67, 103, 127, 3, 114, 105, 137,
			109, 146, 105, 147, 110, 99, 104, 141
		})]
		private void HandlePicture(global::java.util.Properties p, bool b)
		{
			int num = b ? 1 : 0;
			if (num == 0)
			{
				global::cytanor.report.Picture.InitializeStatics5();
				this.currentElement = new global::cytanor.report.Picture(global::cytanor.report.ReportParser.ReportContext.GetReport(this.Context), this.currentSection);
				global::cytanor.report.ReportComponent reportComponent = (global::cytanor.report.ReportComponent)this.componentStack.peek();
				if (reportComponent is global::cytanor.report.Section)
				{
					this.AddToSection();
				}
				else
				{
					this.currentElement.InCrossTab = true;
					((global::cytanor.report.CrossTabDescriptionSection)reportComponent).AddElement(this.currentElement);
				}
				if (!this.suppressStack)
				{
					this.componentStack.push(this.currentElement);
				}
				this.ReadComponentBounds(this.currentElement, p);
				return;
			}
			this.currentElement = null;
			this.componentStack.pop();
		}

		/// <summary>
		/// Returns the smaller of two values, treating a negative one as absent. Examples: (4, 2)
		/// gives 2, (-1, 5) gives 5 and (3, -1) gives 3. When both are negative the first is
		/// returned, so (-1, -2) gives -1.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			156, 87, 98, 101, 131, 101, 131, 101, 131
		})]
		private int MinNonNegative(int first, int second)
		{
			if (second < 0)
			{
				return first;
			}
			if (first < 0)
			{
				return second;
			}
			if (first < second)
			{
				return first;
			}
			return second;
		}

		/// <summary>
		/// The "subtype" property, compared case-sensitively, picks the chart class. "extended"
		/// builds a Chart2. Anything else, including a missing property read as "", builds a
		/// ChartElement that is also registered with the report through AddItem. Either kind is
		/// sized and attached to currentSection, with no cross-tab branch, and only then pushed.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			157, 125, 65, 67, 103, 114, 110, 159, 10, 127,
			8, 156, 110, 103, 105, 147, 99, 104, 141
		})]
		private void HandleChart(global::java.util.Properties p, bool b)
		{
			int num = b ? 1 : 0;
			if (num == 0)
			{
				string subtype = ReadStringProperty(p, "subtype", "");
				if (global::java.lang.String.instancehelper_equals(subtype, "extended"))
				{
					global::cytanor.report.Chart2.InitializeStatics2();
					this.currentElement = new global::cytanor.report.Chart2(this.currentSection, global::cytanor.report.ReportParser.ReportContext.GetReport(this.Context).getEngine());
				}
				else
				{
					global::cytanor.report.ChartElement.InitializeChartElementStatics();
					this.currentElement = new global::cytanor.report.ChartElement(this.currentSection, global::cytanor.report.ReportParser.ReportContext.GetReport(this.Context).getEngine());
					global::cytanor.report.ReportParser.ReportContext.GetReport(this.Context).AddItem((global::cytanor.report.ChartElement)this.currentElement);
				}
				this.ReadComponentBounds(this.currentElement, p);
				this.AddToSection();
				if (!this.suppressStack)
				{
					this.componentStack.push(this.currentElement);
					return;
				}
			}
			else
			{
				this.currentElement = null;
				this.componentStack.pop();
			}
		}

		/// <summary>
		/// Adds the box to FieldCollection.elements as well as to its container. A Section attaches
		/// it to currentSection; otherwise the container must be a CrossTabDescriptionSection and
		/// the box is marked InCrossTab. The container is peeked before the box is pushed, which is
		/// done last.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			157, 120, 129, 67, 103, 127, 3, 114, 120, 110,
			105, 137, 109, 146, 105, 147, 99, 104, 141
		})]
		private void HandleBox(global::java.util.Properties p, bool b)
		{
			int num = b ? 1 : 0;
			if (num == 0)
			{
				global::cytanor.report.Box.fbu();
				this.currentElement = new global::cytanor.report.Box(global::cytanor.report.ReportParser.ReportContext.GetReport(this.Context), this.currentSection);
				global::cytanor.report.ReportComponent reportComponent = (global::cytanor.report.ReportComponent)this.componentStack.peek();
				this.FieldCollection.elements.@add(this.currentElement);
				this.ReadComponentBounds(this.currentElement, p);
				if (reportComponent is global::cytanor.report.Section)
				{
					this.AddToSection();
				}
				else
				{
					this.currentElement.InCrossTab = true;
					((global::cytanor.report.CrossTabDescriptionSection)reportComponent).AddElement(this.currentElement);
				}
				if (!this.suppressStack)
				{
					this.componentStack.push(this.currentElement);
					return;
				}
			}
			else
			{
				this.currentElement = null;
				this.componentStack.pop();
			}
		}

		/// <summary>
		/// Follows the same container rules as HandleBox but pushes the line before reading its
		/// bounds; the container was already peeked, so the push does not change it. Closing calls
		/// EnsureSolidLineStyle on currentElement, which must still be the Line at that point,
		/// before clearing it.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			157, 114, 97, 67, 103, 146, 127, 3, 105, 147,
			120, 110, 105, 137, 109, 146, 99, 113, 104, 141
		})]
		private void HandleLine(global::java.util.Properties p, bool b)
		{
			int num = b ? 1 : 0;
			if (num == 0)
			{
				global::cytanor.report.ReportComponent reportComponent = (global::cytanor.report.ReportComponent)this.componentStack.peek();
				global::cytanor.report.Line.InitializeLineStatics();
				this.currentElement = new global::cytanor.report.Line(global::cytanor.report.ReportParser.ReportContext.GetReport(this.Context), this.currentSection);
				if (!this.suppressStack)
				{
					this.componentStack.push(this.currentElement);
				}
				this.FieldCollection.elements.@add(this.currentElement);
				this.ReadComponentBounds(this.currentElement, p);
				if (reportComponent is global::cytanor.report.Section)
				{
					this.AddToSection();
					return;
				}
				this.currentElement.InCrossTab = true;
				((global::cytanor.report.CrossTabDescriptionSection)reportComponent).AddElement(this.currentElement);
				return;
			}
			else
			{
				((global::cytanor.report.Line)this.currentElement).EnsureSolidLineStyle();
				this.currentElement = null;
				this.componentStack.pop();
			}
		}

		/// <summary>
		/// Checks that str1 starts with str2 (case-sensitive) and returns the rest, so ("width=10",
		/// "width=") gives "10". Otherwise it throws a ReportException built from a syntax-error
		/// message that names both strings.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			156, 25, 130, 106, 144, 127, 32
		})]
		private string ExpectPrefix(string str1, string str2)
		{
			if (global::java.lang.String.instancehelper_startsWith(str1, str2))
			{
				return global::java.lang.String.instancehelper_substring(str1, global::java.lang.String.instancehelper_length(str2));
			}
			object[] parms = new object[]
			{
				new global::java.lang.StringBuilder().append("Syntax error: while scanning ").append(str1).append(". ").append(str2).append(" expected.").toString()
			};
			throw global::cytanor.report.ReportExceptionFactory.createReportException(global::cytanor.report.i18n.ReportErrorCode.fsl, parms);
		}

		/// <summary>
		/// Opening creates a FieldElement, resets its font cache, reads its bounds and attaches it
		/// to the container peeked from the stack. A Section attaches it to currentSection, and
		/// cross-tab containers are chosen by their type; a container whose type matches none of
		/// the cases leaves the element unattached. Closing resets the font cache again, pops the
		/// stack and clears currentElement.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			157, 108, 129, 67, 103, 146, 127, 5, 103, 137,
			105, 140, 159, 17, 104, 109, 134, 104, 109, 134,
			104, 104, 136, 136, 104, 127, 7, 227, 70, 104,
			237, 69, 105, 142, 99, 115, 113, 108, 143, 109,
			136
		})]
		private void HandleFieldElement(global::java.util.Properties p, bool b)
		{
			int num = b ? 1 : 0;
			if (num == 0)
			{
				global::cytanor.report.ReportComponent reportComponent = (global::cytanor.report.ReportComponent)this.componentStack.peek();
				global::cytanor.report.FieldElement.EnsureTypeInitialized();
				global::cytanor.report.FieldElement fieldElement;
				this.currentElement = (fieldElement = new global::cytanor.report.FieldElement(global::cytanor.report.ReportParser.ReportContext.GetReport(this.Context), this.currentSection));
				fieldElement.ResetFontCache();
				this.ReadComponentBounds(fieldElement, p);
				if (reportComponent is global::cytanor.report.Section)
				{
					this.AddToSection();
				}
				else
				{
					switch (reportComponent.type)
					{
					// In a cross-tab cell, the element is bound to summaryFields[graphCount] and
					// graphCount is advanced, so the Nth field element in a cell gets the Nth
					// summary field. For example, the first gets summaryFields[0] and the second
					// gets summaryFields[1], since graphCount was reset to 0 when the cell opened.
					case 50:
					{
						this.crossTabCount = 0;
						fieldElement.InCrossTab = true;
						global::cytanor.report.CrossTabCellElement cell = (global::cytanor.report.CrossTabCellElement)reportComponent;
						cell.AddFieldElement(fieldElement);
						fieldElement.OwnerElement = cell;
						fieldElement.BoundField = this.summaryFields[this.graphCount++];
						break;
					}
					// Type 51 is cast to the row header class and 52 to the column header class,
					// matching what HandleCrossTabRow and HandleCrossTabColumn push.
					case 51:
						fieldElement.InCrossTab = true;
						((global::cytanor.report.CrossTabHeaderElement2)reportComponent).AddFieldElement(fieldElement);
						break;
					case 52:
						fieldElement.InCrossTab = true;
						((global::cytanor.report.CrossTabHeaderElement)reportComponent).AddFieldElement(fieldElement);
						break;
					// In the description section the element is added but marked InCrossTab false,
					// unlike the other cross-tab containers.
					case 69:
						fieldElement.InCrossTab = false;
						((global::cytanor.report.CrossTabDescriptionSection)reportComponent).AddElement(fieldElement);
						break;
					}
				}
				if (!this.suppressStack)
				{
					this.componentStack.push(fieldElement);
					return;
				}
			}
			else
			{
				// The component on top of the stack is inspected before the pop; when its type is
				// 50, graphCount is advanced once more.
				global::cytanor.report.Element element = (global::cytanor.report.Element)this.componentStack.peek();
				((global::cytanor.report.FieldElement)this.currentElement).ResetFontCache();
				if (element.type == 50)
				{
					this.graphCount++;
				}
				this.componentStack.pop();
				this.currentElement = null;
			}
		}
	}
}
