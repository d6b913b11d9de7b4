/*
 * Reads report XML fragments into the report model. Opening-tag and closing-tag handlers create
 * sort, prompt, group and summary fields and text or field parts, then register each in the
 * context or attach it to the element on the component stack. LoadFieldProperties resolves a field
 * reference and routes it by the innermost nesting level. Small recursive helpers split a date or
 * time string into a Vector of tokens, and low-level readers consume the XML declaration, comments
 * and CDATA. The handlers share parser state (currentField, currentElement, componentStack,
 * fieldCount2, fieldCount, joinCount), so an opening call that pushes onto componentStack must be
 * matched by a closing call that pops.
 */
using cytanor.report.i18n;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace cytanor.report
{
	internal sealed partial class ReportParser
	{
		/// <summary>
		/// Looks the field up by refname first and falls back to id plus type. A DatabaseField with
		/// a sourceField is replaced by that source. Java-mapped exceptions are collected through
		/// AddError instead of ending the parse.
		/// </summary>
		private void LoadFieldProperties(Properties p)
		{
			string name = ReadStringProperty(p, "name", "");
			// key is the symbol code of the property name, and the switch cases below compare it
			// against these codes.
			int key = XmlHelper.symbols.get(name);
			// When this stays true, a field that is still null after dispatch is reported as a
			// broken reference. Branches that accept a missing field clear it.
			bool checkReference = true;
			string refName = ReadStringProperty(p, "refname", null);
			try
			{
				Field field = FindField(refName);
				if (field == null)
				{
					int type = XmlHelper.symbols.get(ReadStringProperty(p, "type", null));
					int id = ReadIntProperty(p, "id", -1);
					field = FindField(id, type);
				}
				if (field is DatabaseField)
				{
					DatabaseField databaseField = (DatabaseField)field;
					if (databaseField.sourceField != null)
					{
						field = databaseField.sourceField;
					}
				}
				// An empty nestingLevels yields -1, which falls to the default branch.
				int level = !nestingLevels.isEmpty() ? nestingLevels.peek() : -1;
				switch (level)
				{
					// Levels 124, 125, 126 and 512 reject key 1018 with an error. Otherwise each
					// passes the formula to a different setter on the owner at the top of
					// componentStack.
					case 124:
					{
						Element owner = (Element)componentStack.peek();
						if (key == 1018)
						{
							ThrowReportError("The property formula \"use system default format\" is no longer in use. Use the time/date/number format formulas instead!");
							break;
						}
						if (owner is AbstractValueElement)
						{
							((AbstractValueElement)owner).a(key, (FormulaField)field);
						}
						break;
					}
					case 125:
					{
						Element owner = (Element)componentStack.peek();
						if (key == 1018)
						{
							ThrowReportError("The property formula \"use system default format\" is no longer in use. Use the time/date/number format formulas instead!");
							break;
						}
						if (owner is AbstractValueElement)
						{
							((AbstractValueElement)owner).e(key, (FormulaField)field);
						}
						break;
					}
					case 126:
					{
						Element owner = (Element)componentStack.peek();
						if (key == 1018)
						{
							ThrowReportError("The property formula \"use system default format\" is no longer in use. Use the time/date/number format formulas instead!");
							break;
						}
						if (owner is AbstractValueElement)
						{
							((AbstractValueElement)owner).b(key, (FormulaField)field);
						}
						break;
					}
					case 127:
					// Levels 127 and 5601 share one handling.
					case 5601:
						switch (key)
						{
							case 214:
								currentField.setField(field);
								break;
							// Key 433 adds the field and marks the chart as summarised, while 434
							// only adds it.
							case 433:
								((ChartElement)currentElement).AddField(field);
								((ChartElement)currentElement).SetSummarisedField(true);
								break;
							case 434:
								((ChartElement)currentElement).AddField(field);
								break;
						}
						break;
					case 133:
						// The group decides whether a missing field counts as broken. The size
						// check keeps the look-up of the element four entries below the top within
						// range.
						checkReference = currentGroup.assignProperty(key, field, currentField, componentStack.size() >= 4 && ((Element)componentStack.elementAt(componentStack.size() - 4)).type == 49);
						break;
					case 135:
						if (key == 214)
						{
							((Subreport)currentElement).SubreportLinks[linkIndex].MainField = field;
						}
						break;
					// Uses the current group's summary order, or the chart's group at groupIndex
					// when the current element is a chart and groupIndex is below groupCount.
					// Fields that are not summary fields are ignored.
					case 302:
					{
						BySummaryOrder order = currentGroup.bySummaryOrder;
						if (currentElement is ChartElement && groupIndex < groupCount)
						{
							order = ((ChartElement)currentElement).getGroup(groupIndex).getBySummaryOrder();
						}
						if (field is SummaryField)
						{
							order.addSummaryField((SummaryField)field);
						}
						break;
					}
					case 500:
						currentArea.ApplyFormulaById(key, (FormulaField)field);
						break;
					case 501:
						currentSection.ApplyFormulaById(key, (FormulaField)field);
						break;
					case 502:
					{
						Element owner = (Element)componentStack.peek();
						FormulaField formula = (FormulaField)field;
						// The property token is set before attaching so that the owner receives
						// the formula already tagged with its property.
						formula.propertyToken = key;
						formula.AttachToOwner(owner);
						break;
					}
					// These levels drop the field, but a null field here is still reported by the
					// check after the switch.
					case 504:
					case 505:
					case 506:
						break;
					case 507:
						if (key == 1097)
						{
							currentElement.setHyperlinkUrlFormula((FormulaField)field);
						}
						break;
					case 508:
						if (currentElement is AbstractFontElement)
						{
							((AbstractFontElement)currentElement).SetFormulaByKey(key, (FormulaField)field);
						}
						break;
					case 509:
						if (key == 1084)
						{
							((Subreport)currentElement).setOnDemandTabLabel((FormulaField)field);
						}
						else if (key == 1200)
						{
							((Subreport)currentElement).setOnDemandLinkLabel((FormulaField)field);
						}
						break;
					case 511:
					{
						Element owner = (Element)componentStack.peek();
						if (owner is AbstractValueElement)
						{
							((AbstractValueElement)owner).c(key, (FormulaField)field);
						}
						break;
					}
					case 512:
					{
						Element owner = (Element)componentStack.peek();
						if (key == 1018)
						{
							ThrowReportError("The property formula \"use system default format\" is no longer in use. Use the time/date/number format formulas instead!");
							break;
						}
						if (owner is AbstractValueElement)
						{
							((AbstractValueElement)owner).d(key, (FormulaField)field);
						}
						break;
					}
					case 515:
						((JavaBean)currentElement).setBeanProperty(name, (FormulaField)field);
						break;
					case 520:
					{
						Element owner = (Element)componentStack.peek();
						if (owner is JavaBean)
						{
							((JavaBean)owner).ApplyFormulaAttribute(key, (FormulaField)field);
						}
						break;
					}
					// Stores the field in one of three parser fields chosen by key. Other keys
					// leave them unchanged.
					case 23048:
						if (key == 23050)
						{
							dataField = (DatabaseField)field;
						}
						else if (key == 23051)
						{
							databaseFieldAlias = (DatabaseField)field;
						}
						else if (key == 23052)
						{
							promptField = (PromptField)field;
						}
						break;
					default:
						switch (key)
						{
							// A missing reset field is accepted. A present one is stored in
							// uniquely named form.
							case 180:
								if (field != null)
								{
									((SummaryField)currentField).ResetField = FormulaField.MakeNameUnique(field);
								}
								else
								{
									checkReference = false;
								}
								break;
							case 181:
								if (field == null)
								{
									checkReference = false;
								}
								else if (field.type == 12)
								{
									currentField.setGroup(field.getGroup());
								}
								else
								{
									((SummaryField)currentField).ChangeField = FormulaField.MakeNameUnique(field);
								}
								break;
							case 189:
							{
								Element owner = (Element)componentStack.peek();
								// Returning here skips the broken-reference check for an owner of
								// type 36 whose parent on the stack is type 50.
								if (owner.type == 36 && ((ReportComponent)componentStack.elementAt(componentStack.size() - 2)).type == 50)
								{
									return;
								}
								// Only the first field bound to an owner is kept, and later ones
								// are ignored.
								if (owner.BoundField == null)
								{
									owner.BoundField = field;
								}
								break;
							}
							case 214:
								currentField.setField(field);
								break;
							case 517:
								((SummaryField)currentField).SecondField = field;
								break;
						}
						break;
				}
				if (field == null && checkReference)
				{
					ThrowReportError(new StringBuilder().append("Broken reference while loading report: ").append(name).append("; ").append(p).toString());
				}
			}
			catch (System.Exception ex)
			{
				// A null result means the exception has no Java mapping, so it is rethrown
				// unchanged.
				Exception error = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (error == null)
				{
					throw;
				}
				AddError(error);
			}
		}

		/// <summary>
		/// b is false for the opening tag. The closing branch pops the top of componentStack and
		/// clears currentField.
		/// </summary>
		private void BeginSortField(Properties p, bool b)
		{
			if (!b)
			{
				currentField = new SortField(ReportContext.GetReport(Context));
				ApplyFieldAttributes(p);
				Context.SortFields.add(currentField);
				fieldCount2++;
				if (!suppressStack)
				{
					componentStack.push(currentField);
				}
			}
			else
			{
				componentStack.pop();
				currentField = null;
			}
		}

		/// <summary>
		/// Expects the tokens in the order day, separator, month, separator, year, hour, colon,
		/// minute, and always sets seconds to 0. java.util.Date's constructor reads year as an
		/// offset from 1900 and month as zero-based.
		/// </summary>
		private Date ParseDate2(Vector v, string refname)
		{
			try
			{
				int day = ParseNumber(v);
				ExpectToken(v, BoxedInt0);
				int month = ParseNumber(v);
				ExpectToken(v, BoxedInt0);
				int year = ParseNumber(v);
				int hour = ParseNumber(v);
				ExpectToken(v, ColonToken);
				int minute = ParseNumber(v);
				return new Date(year, month, day, hour, minute, 0);
			}
			catch (System.Exception ex)
			{
				Exception error = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (error == null)
				{
					throw;
				}
				// Any Java-mapped failure becomes a syntax report exception carrying refname and
				// the underlying message.
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fsl, new object[]
				{
					new StringBuilder().append("Syntax error: while parsing ").append(refname).append("\n").append(error.getMessage()).toString()
				});
			}
		}

		private string ParseSlashSeparator(Vector v, string str1, string str2)
		{
			// The "/" prefix is consumed from str2, and the remainder is returned to continue
			// tokenizing.
			string result = ExpectPrefix(str2, "/");
			v.addElement(SlashToken);
			return result;
		}

		/// <summary>
		/// Does nothing while suppressStack is set. Otherwise it logs only opening tags and starts
		/// skipping at depth 1, recording in isStrict whether the skip began on a closing tag.
		/// </summary>
		private void SkipUnknownTag(string unknownTag, bool closingTag)
		{
			if (!suppressStack)
			{
				if (!closingTag)
				{
					BaseUtils.info(new StringBuilder().append("Try to skip unknown tag ").append(unknownTag).append(".").toString());
				}
				hasSkippedTag = true;
				isStrict = closingTag;
				skipDepth = 1;
			}
		}

		/// <summary>
		/// Prompt fields join the context's formula fields. Nothing is pushed, so the closing tag
		/// only clears currentField.
		/// </summary>
		private void BeginPromptField(Properties p, bool closingTag)
		{
			if (!closingTag)
			{
				currentField = new PromptField(ReportContext.GetReport(Context));
				ApplyFieldAttributes(p);
				Context.FormulaFields.add(currentField);
				fieldCount2++;
			}
			else
			{
				currentField = null;
			}
		}

		private string ParseDashSeparator(Vector v, string str1, string str2)
		{
			string result = ExpectPrefix(str2, "-");
			v.addElement(DashToken);
			return result;
		}

		/// <summary>
		/// Returns the first null slot. A full array yields its last index, so that entry is
		/// overwritten, and an empty array yields -1.
		/// </summary>
		private int FindFreeSummarySlot(SummaryField[] sfarr)
		{
			for (int num = 0; num < sfarr.Length; num++)
			{
				if (sfarr[num] == null)
				{
					return num;
				}
			}
			return sfarr.Length - 1;
		}

		/// <summary>
		/// The top is popped temporarily to inspect its parent. Under an element of type 51 or 52,
		/// the group field is bound to that top FieldElement with FieldId 1 and is not registered
		/// in the context.
		/// </summary>
		private void BeginGroupField(Properties p, bool closingTag)
		{
			if (!closingTag)
			{
				currentField = new GroupField(ReportContext.GetReport(Context));
				ApplyFieldAttributes(p);
				bool register = true;
				if (!componentStack.isEmpty())
				{
					object top = componentStack.pop();
					if (!componentStack.isEmpty())
					{
						object parent = componentStack.peek();
						if (parent is Element)
						{
							int type = ((Element)parent).type;
							if (type == 51 || type == 52)
							{
								((FieldElement)top).BoundField = currentField;
								((FieldElement)top).BoundField.FieldId = 1;
								register = false;
							}
						}
					}
					// The popped top is restored unless suppressStack is set.
					if (!suppressStack)
					{
						componentStack.push(top);
					}
				}
				if (register)
				{
					Context.GroupFields.add(currentField);
					// Only an unset (negative) placement takes the running counter, so a placement
					// read from the attributes wins.
					if (currentField.PlacementIndex < 0)
					{
						currentField.PlacementIndex = fieldCount2;
					}
					fieldCount2++;
				}
			}
			else
			{
				currentField = null;
			}
		}

		/// <summary>
		/// Moves leading digits from str2 onto str1 one per call. For example, str1 "1" and str2
		/// "23/4" add the string "123" to v and return "/4". The token is stored as a string, not a
		/// number.
		/// </summary>
		private string ParseDigits(Vector v, string str1, string str2)
		{
			if (str2.Length != 0)
			{
				int num = str2[0];
				if (IsDigit((char)num))
				{
					return ParseDigits(v, new StringBuilder().append(str1).append((char)num).toString(), str2.Substring(1));
				}
				v.addElement(str1);
				return str2;
			}
			v.addElement(str1);
			return str2;
		}

		/// <summary>
		/// The parent is read before the new field exists. A summary inside a chart element of type
		/// 42 becomes type 3 in the chart's slot array. Under a parent of type 49 it becomes type 1
		/// in summaryFields at fieldCount2. Otherwise it becomes type 0 in the context.
		/// </summary>
		private void BeginSummaryField(Properties p, bool closingTag)
		{
			if (!closingTag)
			{
				ReportComponent parent = null;
				if (!componentStack.isEmpty())
				{
					parent = (ReportComponent)componentStack.peek();
				}
				SummaryField.InitializeType();
				currentField = new SummaryField(ReportContext.GetReport(Context));
				ApplyFieldAttributes(p);
				if (currentElement != null && currentElement.type == 42)
				{
					((SummaryField)currentField).setSummaryFieldType(3);
					((ChartElement)currentElement).GetSummaryFields()[FindFreeSummarySlot(((ChartElement)currentElement).GetSummaryFields())] = (SummaryField)currentField;
				}
				else if (parent != null && parent.type == 49)
				{
					((SummaryField)currentField).setSummaryFieldType(1);
					summaryFields[fieldCount2++] = (SummaryField)currentField;
				}
				else
				{
					((SummaryField)currentField).setSummaryFieldType(0);
					Context.SummaryFields.add(currentField);
				}
			}
			else
			{
				currentField = null;
			}
		}

		/// <summary>
		/// Grows str1 from str2 one character at a time until it equals "GMT", then adds BoxedInt3.
		/// For example, "G" with "MT+1" ends by returning "+1". If str2 empties first, str2[0]
		/// raises an index exception.
		/// </summary>
		private string ParseGmtOffset(Vector v, string str1, string str2)
		{
			if (str1.Equals("GMT"))
			{
				v.addElement(BoxedInt3);
				return str2;
			}
			return ParseGmtOffset(v, new StringBuilder().append(str1).append(str2[0]).toString(), str2.Substring(1));
		}

		/// <summary>
		/// Puts a FieldPart into slot joinCount of paragraph fieldCount and locks the Text. The
		/// closing tag advances joinCount so the next part takes the next slot.
		/// </summary>
		private void BeginFieldPart(Properties p, bool closingTag)
		{
			if (!closingTag)
			{
				Text text = (Text)currentElement;
				text.IsLocked = true;
				AbstractFontElement[] parts = text.paragraphs[fieldCount].Elements;
				int index = joinCount;
				FieldPart.InitStatics();
				FieldPart part = new FieldPart(text.paragraphs[fieldCount], ReportContext.GetReport(Context));
				parts[index] = part;
				part.ResetFontCache();
				if (!suppressStack)
				{
					componentStack.push(part);
				}
				// Bounds are read after the push, so the part is already on the stack while its
				// attributes apply.
				ReadComponentBounds(part, p);
			}
			else
			{
				joinCount++;
				componentStack.pop();
			}
		}

		/// <summary>
		/// Grows str1 one character at a time until GetMonthToken recognizes it. Lengths 1 to 3 are
		/// tried, and a fourth character raises a report error with the combined text.
		/// </summary>
		private string ParseIntegerToken(Vector v, string str1, string str2)
		{
			if (str1.Length > 3)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fjg, new object[]
				{
					new StringBuilder().append(str1).append(str2).toString()
				});
			}
			Integer number = GetMonthToken(str1);
			if (number != null)
			{
				v.addElement(number);
				return str2;
			}
			return ParseIntegerToken(v, new StringBuilder().append(str1).append(str2[0]).toString(), str2.Substring(1));
		}

		/// <summary>
		/// Works like BeginFieldPart but stores a TextPart and leaves the Text unlocked.
		/// </summary>
		private void BeginTextPart(Properties p, bool closingTag)
		{
			if (!closingTag)
			{
				Text text = (Text)currentElement;
				AbstractFontElement[] parts = text.paragraphs[fieldCount].Elements;
				int index = joinCount;
				TextPart.InitializeStatics7();
				parts[index] = new TextPart(text.paragraphs[fieldCount], ReportContext.GetReport(Context));
				if (!suppressStack)
				{
					componentStack.push(text.paragraphs[fieldCount].Elements[joinCount]);
				}
				ReadComponentBounds(text.paragraphs[fieldCount].Elements[joinCount], p);
			}
			else
			{
				joinCount++;
				componentStack.pop();
			}
		}

		internal ReportContext GetRootContext()
		{
			return rootContext;
		}

		/// <summary>
		/// Assumes "&lt;?" was already consumed and reads up to "&gt;". The header counts as
		/// present only if standalone, version and encoding, each defaulted when absent, all match
		/// the expected symbols.
		/// </summary>
		internal void ReadXmlDeclaration()
		{
			string text = "<?";
			int num;
			do
			{
				// The ushort cast turns an end-of-stream -1 into 65535, which ends the loop.
				num = (ushort)reader.read();
				text = new StringBuilder().append(text).append((char)num).toString();
			}
			while (num != 65535 && num != 62);
			if (text.StartsWith("<?xml", System.StringComparison.Ordinal) && text.EndsWith("?>", System.StringComparison.Ordinal))
			{
				Properties properties = new Properties();
				ParseAttributes(text.Substring(5).Trim(), properties, true);
				int num2 = XmlHelper.symbols.get(ReadStringProperty(properties, "standalone", "yes"));
				int num3 = XmlHelper.symbols.get(ReadStringProperty(properties, "version", "1.0"));
				int num4 = XmlHelper.symbols.get(ReadStringProperty(properties, "encoding", "UTF-8"));
				if (num2 == 109 && num3 == 108 && num4 == 110)
				{
					hasXmlHeader = true;
				}
			}
		}

		/// <summary>
		/// Discards characters until the text read ends with "--&gt;" or the stream ends.
		/// </summary>
		private void SkipComment()
		{
			string text = "";
			while (!text.EndsWith("-->", System.StringComparison.Ordinal))
			{
				int next = reader.read();
				if (next == -1)
				{
					break;
				}
				text = new StringBuilder().append(text).append((char)next).toString();
			}
		}

		private string ReadCData()
		{
			StringBuilder stringBuilder = new StringBuilder();
			do
			{
				try
				{
					int num = reader.read();
					if (num == -1)
					{
						// At end of stream the partial content is returned without its first five
						// characters.
						return stringBuilder.length() > 5 ? stringBuilder.substring(5) : "";
					}
					// Carriage returns (13) are kept only when the stack is empty or its top is a
					// Field. Other content drops them.
					if (componentStack.isEmpty() || componentStack.peek() is Field)
					{
						stringBuilder.append((char)num);
					}
					else
					{
						if (num != 13)
						{
							stringBuilder.append((char)num);
						}
					}
				}
				catch (System.Exception ex)
				{
					Exception error = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (error == null)
					{
						throw;
					}
					AddError(error);
					return stringBuilder.substring(5);
				}
			}
			while (stringBuilder.length() < 3 || !stringBuilder.substring(stringBuilder.length() - 3).EndsWith("]]>", System.StringComparison.Ordinal));
			// Drops the first five characters read and the "]]>" terminator. For example,
			// "ABCDEhello]]>" returns "hello".
			return stringBuilder.substring(5, stringBuilder.length() - 3);
		}
	}
}
