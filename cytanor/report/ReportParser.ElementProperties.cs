/*
 * Builds report objects from parsed property sets and routes each named property to whatever
 * report component is being built. The field factories create a field, apply its shared attributes
 * and file it by its id and by the component on top of the stack. ApplyElementProperty reads the
 * parser's nesting-level stack to pick a target and hands the property's symbol code and string
 * value to that target. These methods rely on parser state set by earlier calls: the component
 * stack, currentField, currentGroup, the join key arrays and several counters. The two date
 * helpers read day, month, year, hour and minute from a token vector and wrap any failure in a
 * ReportException.
 */
using java.lang;
using java.util;
using cytanor.report.i18n;

namespace cytanor.report
{
	internal sealed partial class ReportParser : Object
	{
		/// <summary>
		/// Sets the shared attributes of currentField and the isLoaded and isGlobalFormula flags
		/// from p. It must run before the creating method checks those flags.
		/// </summary>
		internal void ApplyFieldAttributes(Properties p)
		{
			int num;
			// An id of -1 marks the field as loaded and -2 marks it as global; any other id, or no
			// id, clears both flags. The id is also kept as the field's PlacementIndex.
			if (p.containsKey("id"))
			{
				num = this.ReadIntProperty(p, "id", 0);
				this.currentField.PlacementIndex = num;
				if (num == -1)
				{
					this.isLoaded = true;
					this.isGlobalFormula = false;
				}
				else
				{
					if (num == -2)
					{
						this.isLoaded = false;
						this.isGlobalFormula = true;
					}
					else
					{
						this.isLoaded = false;
						this.isGlobalFormula = false;
					}
				}
			}
			else
			{
				this.isLoaded = false;
				this.isGlobalFormula = false;
			}
			string @string = ReportParser.ReadStringProperty(p, "name", "");
			// Group fields keep their existing name. Empty or missing names become "".
			if (!(this.currentField is GroupField))
			{
				if (@string == null || @string.Length == 0)
				{
					this.currentField.name = "";
				}
				else
				{
					// If setName rejects the name, the raw string is still stored and the error is
					// recorded. Parsing then goes on rather than stopping.
					try
					{
						this.currentField.setName(@string);
					}
					catch (ReportException e)
					{
						this.currentField.name = @string;
						this.AddError(e);
					}
					catch (IllegalArgumentException e2)
					{
						this.currentField.name = @string;
						this.AddError(e2);
					}
				}
			}
			// A missing valueType reads as -1 before normalizing. A normalized code of 0 is also
			// stored as -1.
			this.currentField.valueType = cytanor.report.util.ReportLoaderHelper.NormalizeCode(this.ReadIntProperty(p, "valueType", -1));
			if (this.currentField.valueType == 0)
			{
				this.currentField.valueType = -1;
			}
		}

		/// <summary>
		/// When b is true no field is made and currentField is cleared. Later property calls then
		/// skip the field-specific work in the default branch of ApplyElementProperty.
		/// </summary>
		private void CreateFormulaField(Properties p, bool b)
		{
			bool flag = b;
			if (!flag)
			{
				this.currentField = new FormulaField(ReportContext.GetReport(this.Context));
				this.ApplyFieldAttributes(p);
				object reportComponent = null;
				int num = 0;
				// An empty component stack leaves the parent type at 0, so no binding happens.
				if (this.componentStack.size() > 0)
				{
					reportComponent = this.componentStack.peek();
					num = ((ReportComponent)reportComponent).type;
				}
				// Inside a component of type 52 or 51, the formula is bound to that element and
				// deactivated. It is not added to AllFields and is not counted.
				if (num == 52 || num == 51)
				{
					((Element)reportComponent).BoundField = this.currentField;
					if (this.currentField is FormulaField)
					{
						((FormulaField)this.currentField).isActive = false;
					}
					return;
				}
				// For id -1 the name is forced to "Record_Selection" after ApplyFieldAttributes
				// has set it, so this name wins. The field becomes the report's primary formula.
				if (this.isLoaded)
				{
					this.currentField.name = "Record_Selection";
					(ReportContext.GetReport(this.Context)).SetPrimaryFormula((FormulaField)this.currentField);
					return;
				}
				// For id -2 the field becomes the secondary formula, not a listed field.
				if (this.isGlobalFormula)
				{
					ReportContext.GetReport(this.Context).SetSecondaryFormula((FormulaField)this.currentField);
					return;
				}
				this.Context.AllFields.add(this.currentField);
				this.fieldCount2++;
			}
			else
			{
				this.currentField = null;
			}
		}

		/// <summary>
		/// Reads, in order, day, slash, month, slash, year, then hour with no separator check, a
		/// BoxedInt0 token, and minute. Seconds are always 0.
		/// </summary>
		private Date ParseDateWithSlashes(Vector v, string str)
		{
			Date result;
			try
			{
				int date = this.ParseNumber(v);
				this.ExpectToken(v, ReportParser.SlashToken);
				int month = this.ParseNumber(v);
				this.ExpectToken(v, ReportParser.SlashToken);
				int year = this.ParseNumber(v);
				int hourOfDay = this.ParseNumber(v);
				this.ExpectToken(v, ReportParser.BoxedInt0);
				int minute = this.ParseNumber(v);
				result = new Date(year, month, date, hourOfDay, minute, 0);
			}
			catch (global::System.Exception ex)
			{
				object[] parameters = new object[]
				{
					new StringBuilder().append("Syntax error: while parsing ").append(str).append("\n").append(ex.Message).toString()
				};
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fsl, parameters);
			}
			return result;
		}

		/// <summary>
		/// Returns what ExpectPrefix yields for str2 and ":". It then appends ColonToken to v so
		/// later token reads see the separator.
		/// </summary>
		private string ParseColonSeparatedValue(Vector v, string str1, string str2)
		{
			string result = this.ExpectPrefix(str2, ":");
			v.addElement(ReportParser.ColonToken);
			return result;
		}

		/// <summary>
		/// Maps the property name to a symbol code through XmlHelper.symbols. The top of
		/// nestingLevels then picks how the value is applied, and an empty stack gives -1, which
		/// falls to the default branch. Only ReportException is caught and recorded; other
		/// exceptions, such as those from Integer.parseInt or the unchecked casts below, reach the
		/// caller.
		/// </summary>
		private void ApplyElementProperty(Properties p)
		{
			try
			{
				string text = ReportParser.ReadStringProperty(p, "name", "");
				int num = XmlHelper.symbols.get(text);
				string text2 = ReportParser.ReadStringProperty(p, "value", "");
				object reportComponent = (!this.componentStack.isEmpty()) ? this.componentStack.peek() : null;
				int peek = this.nestingLevels.isEmpty() ? -1 : this.nestingLevels.peek();
				switch (peek)
				{
					case 124:
						if (reportComponent is AbstractValueElement)
						{
							((AbstractValueElement)reportComponent).j(num, text2);
						}
						break;
					case 125:
						if (reportComponent is AbstractValueElement)
						{
							((AbstractValueElement)reportComponent).h(num, text2);
						}
						break;
					case 126:
						if (reportComponent is AbstractValueElement)
						{
							((AbstractValueElement)reportComponent).i(num, text2);
						}
						break;
					case 127:
						if (reportComponent is ChartElement)
						{
							ChartElement chart = (ChartElement)reportComponent;
							// Symbols 205, 267 and 268 go to the chart's group at groupIndex when
							// that group exists, and are dropped otherwise. Every other symbol
							// goes to the chart itself.
							if (num == 205 || num == 267 || num == 268)
							{
								if (chart.getGroup(this.groupIndex) != null)
								{
									chart.getGroup(this.groupIndex).setAttributeValue(num, text2);
								}
							}
							else
							{
								chart.ApplyXmlProperty(num, text2);
							}
						}
						break;
					case 128:
						((CrossTab)reportComponent).ApplyProperty(num, text2);
						break;
					case 129:
						CrossTabGridLineFormat.ParseIntAttribute(num, text2, this.crossTabColumnLines);
						break;
					case 130:
						CrossTabGridLineFormat.ParseObjectAttribute(num, text2, this.crossTabRowLines);
						break;
					// Builds joins in two stages. Symbols 211 and 212 collect the element and
					// attribute names, and a Join is created once both are set. Symbol 172 then
					// sets that join's type, adds any pending key pairs and ends the join.
					case 131:
						if (this.inCdata)
						{
							break;
						}
						if (num == 172)
						{
							this.CurrentJoin.setJoinType(Integer.parseInt(text2));
							if (this.joinRightKeys != null && this.joinLeftKeys != null)
							{
								// Pairs left and right keys by index, for as many keys as the
								// right array holds. Both arrays are then cleared so the next join
								// starts empty.
								for (int k = 0; k < this.joinRightKeys.Length; k++)
								{
									this.CurrentJoin.addCondition(this.joinLeftKeys[k], this.joinRightKeys[k], 1);
								}
								this.joinLeftKeys = null;
								this.joinRightKeys = null;
							}
							this.CurrentJoin = null;
						}
						else if (num == 211)
						{
							this.elementName = text2;
						}
						else if (num == 212)
						{
							this.attributeName = text2;
						}
						// The names are reset after each Join is made, so each pair of names
						// creates exactly one join.
						if (this.elementName != null && this.attributeName != null)
						{
							this.CurrentJoin = new Join(ReportContext.GetReport(this.Context), 21, this.elementName, this.attributeName);
							ReportContext.GetReport(this.Context).GetDatabaseTables().GetJoins().add(this.CurrentJoin);
							this.attributeName = null;
							this.elementName = null;
						}
						break;
					case 132:
						// Each key value goes to the right-key array while it is allocated, and to
						// the left-key array otherwise. formulaCount advances each time.
						if (num == 213)
						{
							if (this.joinRightKeys != null)
							{
								this.joinRightKeys[this.formulaCount] = text2;
							}
							else
							{
								this.joinLeftKeys[this.formulaCount] = text2;
							}
							this.formulaCount++;
						}
						break;
					case 133:
						((Group)reportComponent).setAttributeValue(num, text2);
						break;
					case 134:
						ReportContext.GetReport(this.Context).getReportProperties().ApplyProperty(text, text2, this);
						break;
					case 135:
						((Subreport)this.componentStack.peek()).SubreportLinks[this.linkIndex].ApplyAttribute(num, text2, this);
						break;
					case 136:
						// The chart group at groupIndex is used only while the current element is
						// a chart and groupIndex is below groupCount. Otherwise the value goes to
						// currentGroup.
						if (num == 272)
						{
							if (this.currentElement is ChartElement && this.groupIndex < this.groupCount)
							{
								((ChartElement)this.currentElement).getGroup(this.groupIndex).specifiedOrder.setOtherName(text2);
							}
							else
							{
								this.currentGroup.specifiedOrder.setOtherName(text2);
							}
						}
						else if (num == 273)
						{
							if (this.currentElement is ChartElement && this.groupIndex < this.groupCount)
							{
								((ChartElement)this.currentElement).getGroup(this.groupIndex).specifiedOrder.setOtherType(Integer.parseInt(text2));
							}
							else
							{
								this.currentGroup.specifiedOrder.setOtherType(Integer.parseInt(text2));
							}
						}
						break;
					case 137:
						// Only the first value inside a box is stored, at lineCount. Later values
						// only raise boxCount.
						if (this.boxCount == 0)
						{
							this.tableSource.GetValueLines()[this.lineCount] = text2;
						}
						this.boxCount++;
						break;
					case 138:
						break;
					case 139:
						((CrossTabCellElement)reportComponent).ApplyMarginSetting(num, text2);
						break;
					// Symbols 372 to 376 set the by-summary ordering on the chart group at
					// groupIndex when the current element is a chart, and on currentGroup
					// otherwise.
					case 302:
						switch (num)
						{
							case 372:
								if (this.currentElement is ChartElement)
								{
									((ChartElement)this.currentElement).getGroup(this.groupIndex).bySummaryOrder.setOtherName(text2);
								}
								else
								{
									this.currentGroup.bySummaryOrder.setOtherName(text2);
								}
								break;
							case 373:
								if (this.currentElement is ChartElement)
								{
									((ChartElement)this.currentElement).getGroup(this.groupIndex).bySummaryOrder.setOther(Integer.parseInt(text2));
								}
								else
								{
									this.currentGroup.bySummaryOrder.setOther(Integer.parseInt(text2));
								}
								break;
							case 374:
								if (this.currentElement is ChartElement)
								{
									((ChartElement)this.currentElement).getGroup(this.groupIndex).bySummaryOrder.setN(Integer.parseInt(text2));
								}
								else
								{
									this.currentGroup.bySummaryOrder.setN(Integer.parseInt(text2));
								}
								break;
							case 375:
								if (this.currentElement is ChartElement)
								{
									((ChartElement)this.currentElement).getGroup(this.groupIndex).bySummaryOrder.setSortDirection(Integer.parseInt(text2));
								}
								else
								{
									this.currentGroup.bySummaryOrder.setSortDirection(Integer.parseInt(text2));
								}
								break;
							case 376:
								if (this.currentElement is ChartElement)
								{
									((ChartElement)this.currentElement).getGroup(this.groupIndex).bySummaryOrder.setSortType(Integer.parseInt(text2));
								}
								else
								{
									this.currentGroup.bySummaryOrder.setSortType(Integer.parseInt(text2));
								}
								break;
							case 100302:
							{
								// An out-of-range summary index falls back to 0. For example,
								// index 5 on a chart with 3 summary fields uses slot 0.
								int num10 = Integer.parseInt(text2);
								BySummaryOrder summaryOrder = ((ChartElement)this.currentElement).getGroup(this.groupIndex).bySummaryOrder;
								if (reportComponent is ChartElement)
								{
									ChartElement chart = (ChartElement)reportComponent;
									if (num10 < 0 || num10 >= chart.GetSummaryFieldCount())
									{
										num10 = 0;
									}
									SummaryField summaryField = chart.GetSummarySlot(num10);
									// A fresh Group over the chart's group field at groupIndex is
									// attached to the summary field before the field is added to
									// the ordering.
									Group group = new Group(ReportContext.GetReport(this.Context));
									group.setField(chart.GetGroupField(this.groupIndex));
									if (summaryField != null)
									{
										summaryField.setGroup(group);
										summaryOrder.addSummaryField(summaryField);
									}
								}
								break;
							}
						}
						break;
					case 500:
						((Area)reportComponent).ApplyStringProperty(num, text2);
						break;
					case 501:
						((Section)reportComponent).ApplyStringProperty(num, text2);
						break;
					case 502:
						((Element)reportComponent).ApplyElementProperty(num, text2);
						break;
					case 503:
						((Element)reportComponent).ApplyBorderProperty(num, text2);
						break;
					case 504:
						if (reportComponent is AbstractPictureElement)
						{
							((AbstractPictureElement)reportComponent).ApplyProperty(num, text2);
						}
						break;
					case 505:
						if (reportComponent is AbstractLineElement)
						{
							((AbstractLineElement)reportComponent).ApplyLineCode(num, text2);
						}
						break;
					case 506:
						((Element)reportComponent).ApplyCommonProperty(num, text2);
						break;
					case 507:
						((Element)reportComponent).ApplyHyperlinkProperty(num, text2);
						break;
					case 508:
						if (reportComponent is AbstractFontElement)
						{
							((AbstractFontElement)reportComponent).SetValueByKey(num, text2);
						}
						break;
					case 509:
						((Subreport)reportComponent).SetAttribute(num, text2);
						break;
					case 510:
						((Element)reportComponent).ApplyTextStyleProperty(num, text2);
						break;
					case 511:
						if (reportComponent is AbstractValueElement)
						{
							((AbstractValueElement)reportComponent).f(num, text2);
						}
						break;
					case 512:
						if (reportComponent is AbstractValueElement)
						{
							((AbstractValueElement)reportComponent).g(num, text2);
						}
						break;
					case 513:
						((CrossTabHeaderElement)reportComponent).SetSuppressFlag(num, text2);
						break;
					case 514:
						((CrossTabHeaderElement2)reportComponent).ApplyBooleanOption(num, text2);
						break;
					case 515:
						((JavaBean)reportComponent).setBeanProperty(text, text2);
						break;
					case 519:
						if (reportComponent is TextProperties)
						{
							TextPropertiesCodec.SetTextProperty((TextProperties)reportComponent, num, text2);
						}
						break;
					case 520:
						if (reportComponent is JavaBean)
						{
							((JavaBean)reportComponent).ApplyScaleAttribute(num, text2);
						}
						break;
					case 5000:
						if (num == 177)
						{
							// The connection string is applied to the current datasource, with the
							// root context's report URL passed alongside.
							cytanor.report.util.ReportLoaderHelper.ApplyConnectionString(text2, this.datasource, ReportContext.GetReport(this.rootContext).reportUrl);
						}
						break;
					case 23047:
						// The connection property set is created lazily on the first such property
						// and reused for the rest. Symbols not listed below are ignored.
						if (this.connectionProperties == null)
						{
							this.connectionProperties = new Properties();
						}
						switch (num)
						{
							case 195:
								this.connectionProperties.put("dll", text2);
								break;
							case 197:
								this.connectionProperties.put("host", text2);
								break;
							case 200:
								this.connectionProperties.put("schema", text2);
								break;
							case 196:
								this.connectionProperties.put("catalog", text2);
								break;
							case 198:
								this.connectionProperties.put("user", text2);
								break;
							case 199:
								// The password value is passed through Encryption.decrypt before
								// it is stored.
								this.connectionProperties.put("password", cytanor.lib.util.Encryption.decrypt(text2));
								break;
							case 201:
								this.connectionProperties.put("url", text2);
								break;
						}
						break;
					case 23048:
						if (num == 205)
						{
							this.columnCount = Integer.parseInt(text2);
						}
						else if (num == 230)
						{
							DatabaseTables tables = ReportContext.GetReport(this.Context).GetDatabaseTables();
							// Looks for a datasource whose configuration name equals the value
							// exactly. A match returns from the whole method at once.
							for (int j = 0; j < tables.getDatasourceCount(); j++)
							{
								Datasource candidate = tables.getDatasource(j);
								if (candidate.getDataSourceConfigurationName().Equals(text2))
								{
									this.datasource = candidate;
									return;
								}
							}
							// If no datasource matches, a warning is logged and a new Datasource
							// with that name is used instead.
							BaseUtils.warning("could not find data source " + text2 + " for dynamic prompt!");
							this.datasource = new Datasource(text2, ReportContext.GetReport(this.Context).getEngine());
						}
						else if (num == 23049)
						{
							this.pendingName = text2;
						}
						else if (num == 23053)
						{
							this.password = text2;
						}
						break;
					default:
						// Symbol 1822 on a chart sets the chart's group selection criteria. Any
						// other symbol goes to the current field.
						if (this.currentField != null)
						{
							if (num == 1822 && reportComponent is ChartElement)
							{
								((ChartElement)reportComponent).SetGroupSelectionCriteria(Integer.parseInt(text2));
							}
							else
							{
								this.currentField.ApplyAttribute(num, text2, this);
							}
							// A database field's PlacementIndex is copied to the report's
							// registered database field of the same name, if one exists.
							if (this.currentField is DatabaseField)
							{
								DatabaseField databaseField = ReportContext.GetReport(this.Context).getFields().getDatabaseField(this.currentField.getName());
								if (databaseField != null)
								{
									databaseField.PlacementIndex = this.currentField.PlacementIndex;
								}
							}
						}
						// Symbol 170 pushes the value onto namespaceStack and deepens
						// openTagDepth. Symbol 172 stores a count for the most recently pushed
						// level, so it needs a 170 first or the index becomes -1.
						if (num == 170)
						{
							this.namespaceStack[this.openTagDepth] = text2;
							this.openTagDepth++;
						}
						else if (num == 172)
						{
							this.depthCounts[this.openTagDepth - 1] = Integer.parseInt(text2);
						}
						else if (num == 194)
						{
							// The table source always comes from the report's first datasource,
							// keyed by currentTableName and the value.
							this.tableSource = ReportContext.GetReport(this.Context).GetDatabaseTables().getDatasource(0).GetOrCreateTableSource(this.currentTableName, text2);
						}
						break;
				}
			}
			catch (ReportException e)
			{
				this.AddError(e);
			}
		}

		/// <summary>
		/// Works like CreateFormulaField without the binding or id handling. Each SQL field is
		/// added to SqlFields and counted in fieldCount2, and a true b clears currentField.
		/// </summary>
		private void CreateSqlField(Properties p, bool b)
		{
			bool flag = b;
			if (!flag)
			{
				this.currentField = new SQLField(ReportContext.GetReport(this.Context));
				this.ApplyFieldAttributes(p);
				this.Context.SqlFields.add(this.currentField);
				this.fieldCount2++;
			}
			else
			{
				this.currentField = null;
			}
		}

		/// <summary>
		/// Follows the same steps as ParseDateWithSlashes. It expects dashes between day, month and
		/// year and ColonToken between hour and minute.
		/// </summary>
		private Date ParseDateWithDashes(Vector v, string str)
		{
			Date result;
			try
			{
				int date = this.ParseNumber(v);
				this.ExpectToken(v, ReportParser.DashToken);
				int month = this.ParseNumber(v);
				this.ExpectToken(v, ReportParser.DashToken);
				int year = this.ParseNumber(v);
				int hourOfDay = this.ParseNumber(v);
				this.ExpectToken(v, ReportParser.ColonToken);
				int minute = this.ParseNumber(v);
				result = new Date(year, month, date, hourOfDay, minute, 0);
			}
			catch (global::System.Exception ex)
			{
				object[] parameters = new object[]
				{
					new StringBuilder().append("Syntax error: while parsing ").append(str).append("\n").append(ex.Message).toString()
				};
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fsl, parameters);
			}
			return result;
		}

		/// <summary>
		/// Returns what ExpectPrefix yields for str2 and "." and then appends BoxedInt0 to v. This
		/// is the token ParseDateWithSlashes expects before the minute.
		/// </summary>
		private string ParseDotSeparatedValue(Vector v, string str1, string str2)
		{
			string result = this.ExpectPrefix(str2, ".");
			v.addElement(ReportParser.BoxedInt0);
			return result;
		}
	}
}
