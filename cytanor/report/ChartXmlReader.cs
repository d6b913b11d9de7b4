/*
 * Reads chart settings from DOM elements and writes a few of them back as XML text. The read side
 * walks child node lists and takes values both from legacy Attribute elements carrying name/value
 * pairs and from elements named after enum constants. It resolves field references through
 * ResolveField and hands the collected values to dataset-specific setters through
 * CreateSummaryField and CreateGroup. ReadPropertyFormula is shared by FindFormulaField and
 * ReadGroups, and it registers each formula it accepts on the renderer's field list. The write
 * side wraps group properties in CategoryGroup or SeriesGroup tags, and it skips a null field or
 * an empty id property.
 */
using cytanor.report.chart.dataset;
using cytanor.report.chart.format;
using IKVM.Runtime;
using java.awt;
using java.io;
using java.lang;
using org.w3c.dom;
using DomElement = org.w3c.dom.Element;

namespace cytanor
{
		namespace report
		{
			public class ChartXmlReader
			{
				internal ChartXmlReader()
				{
				}

				/// <summary>
				/// Builds a java.awt.Font from FontName, FontSize and FontStyle nodes. Each missing
				/// node keeps its default: SansSerif, style 0 (plain) and size 12. A later node of
				/// the same name overrides an earlier one. For example, nodes FontSize=10 and
				/// FontStyle=1 give SansSerif bold 10. Each matching node must carry a value
				/// attribute. Size and style are parsed as decimal integers, so non-numeric text
				/// throws NumberFormatException.
				/// </summary>
				public static Font ParseFont(NodeList nl)
				{
					string fontName = "SansSerif";
					int fontSize = 12;
					int fontStyle = 0;
					for (int i = 0; i < nl.getLength(); i++)
					{
						Node node = nl.item(i);
						if (String.instancehelper_equals(node.getNodeName(), "FontName"))
						{
							fontName = node.getAttributes().getNamedItem("value").getNodeValue();
						}
						else if (String.instancehelper_equals(node.getNodeName(), "FontSize"))
						{
							fontSize = Integer.valueOf(node.getAttributes().getNamedItem("value").getNodeValue()).intValue();
						}
						else if (String.instancehelper_equals(node.getNodeName(), "FontStyle"))
						{
							fontStyle = Integer.valueOf(node.getAttributes().getNamedItem("value").getNodeValue()).intValue();
						}
					}
					return new Font(fontName, fontStyle, fontSize);
				}

				/// <summary>
				/// Maps the type attribute to a new default-configured format instance. DOM
				/// getAttribute returns an empty string when the attribute is absent, so both a
				/// missing type and an unknown type return null.
				/// </summary>
				public static ChartFormat ParseFormat(DomElement e)
				{
					string attribute = e.getAttribute("type");
					if (String.instancehelper_length(attribute) > 0)
					{
						if (String.instancehelper_equals(attribute, "FixedNumberFormat"))
						{
							// The fixed number format is always created with 0 as its argument.
							// Nothing from the element is read into any of these instances.
							return new FixedNumberFormat(0);
						}
						if (String.instancehelper_equals(attribute, "PatternNumberFormat"))
						{
							return new PatternNumberFormat();
						}
						if (String.instancehelper_equals(attribute, "DateTimeFormat"))
						{
							return new DateTimeFormat();
						}
						if (String.instancehelper_equals(attribute, "PatternDateTimeFormat"))
						{
							return new PatternDateTimeFormat();
						}
					}
					return null;
				}

				/// <summary>
				/// Returns the value of the first FontColor node as a decimal integer. Any later
				/// FontColor nodes are ignored. If no FontColor node is present the result is 0.
				/// </summary>
				public static int ParseFontColor(NodeList nl)
				{
					int result;
					for (int i = 0; i < nl.getLength(); i++)
					{
						Node node = nl.item(i);
						if (String.instancehelper_equals(node.getNodeName(), "FontColor"))
						{
							result = Integer.valueOf(node.getAttributes().getNamedItem("value").getNodeValue()).intValue();
							return result;
						}
					}
					result = 0;
					return result;
				}

				public static void AppendFormulaField(StringBuilder sb, int i, FormulaField ff, string str)
				{
					ff.WriteXml(sb, i, str);
				}

				/// <summary>
				/// Tries each element child as a PropertyFormula for the property named by str and
				/// returns the first one ReadPropertyFormula accepts, or null. Non-PropertyFormula
				/// elements and formulas for a different property yield null and are not
				/// registered. The scan stops at the first match, so only that formula is added to
				/// the renderer's fields.
				/// </summary>
				public static FormulaField FindFormulaField(NodeList nl, Chart2 c, string str)
				{
					FormulaField formulaField = null;
					for (int i = 0; i < nl.getLength(); i++)
					{
						if (nl.item(i) is DomElement)
						{
							formulaField = ReadPropertyFormula((DomElement)nl.item(i), c, str);
							if (formulaField != null)
							{
								break;
							}
						}
					}
					return formulaField;
				}

				/// <summary>
				/// A null field writes nothing, so callers can pass optional fields directly.
				/// </summary>
				public static void WriteField(PrintWriter pw, int i, Field f)
				{
					if (f != null)
					{
						f.WriteXml(pw, i);
					}
				}

				/// <summary>
				/// Turns each Field child of e into a summary field on the dataset. Values come
				/// from two encodings: legacy Attribute name/value children and elements named
				/// after the SummaryAttribute and FieldAttributeKind constants. Both encodings
				/// write the same locals, so whichever child comes later in document order wins.
				/// The dataset decides each field's role from the order of the Field elements (see
				/// CreateSummaryField).
				/// </summary>
				public static void ReadSummaryFields(DomElement e, BaseDataset bd, Chart2 c)
				{
					Fields fields = c.Renderer.getFields();
					NodeList childNodes = e.getChildNodes();
					for (int i = 0; i < childNodes.getLength(); i++)
					{
						if (childNodes.item(i) is DomElement)
						{
							DomElement element = (DomElement)childNodes.item(i);
							if (String.instancehelper_equals(element.getNodeName(), "Field"))
							{
								// A valueType of -1 means "not given" and leaves the field's own
								// value type untouched. groupNumberType defaults to 3 and is
								// always applied.
								int valueType = -1;
								string fieldName = null;
								Field field = null;
								Field secondField = null;
								int operation = 0;
								int summaryNth = 0;
								int summaryType = 0;
								int groupNumberType = 3;
								int showPercent = 0;
								string valueTypeText = element.getAttribute("valueType");
								if (String.instancehelper_length(valueTypeText) > 0)
								{
									valueType = Integer.parseInt(valueTypeText);
								}
								NodeList childNodes2 = element.getChildNodes();
								for (int n = 0; n < childNodes2.getLength(); n++)
								{
									Node node = childNodes2.item(n);
									if (node is DomElement)
									{
										DomElement child = (DomElement)node;
										if (String.instancehelper_equals(child.getNodeName(), "Attribute"))
										{
											string attributeName = child.getAttribute("name");
											if (String.instancehelper_length(attributeName) > 0)
											{
												string attributeValue = child.getAttribute("value");
												// Each recognised legacy attribute continues to the
												// next child once its value is stored. An
												// unrecognised name, or one with an empty value,
												// falls through to the checks below, which do not
												// match an Attribute element.
												if (String.instancehelper_equals(attributeName, "name") && String.instancehelper_length(attributeValue) > 0)
												{
													fieldName = attributeValue;
													continue;
												}
												if (String.instancehelper_equals(attributeName, "operation") && String.instancehelper_length(attributeValue) > 0)
												{
													operation = Integer.parseInt(attributeValue);
													continue;
												}
												if (String.instancehelper_equals(attributeName, "summary_nth") && String.instancehelper_length(attributeValue) > 0)
												{
													summaryNth = Integer.parseInt(attributeValue);
													continue;
												}
												if (String.instancehelper_equals(attributeName, "summary_type") && String.instancehelper_length(attributeValue) > 0)
												{
													summaryType = Integer.parseInt(attributeValue);
													continue;
												}
												if (String.instancehelper_equals(attributeName, "group_number") && String.instancehelper_length(attributeValue) > 0)
												{
													continue;
												}
												if (String.instancehelper_equals(attributeName, "group number type") && String.instancehelper_length(attributeValue) > 0)
												{
													groupNumberType = Integer.parseInt(attributeValue);
													continue;
												}
												if (String.instancehelper_equals(attributeName, "show as percent value") && String.instancehelper_length(attributeValue) > 0)
												{
													// Boolean.valueOf is true only for "true" in any
													// letter case. Every other text, such as "yes" or
													// "1", gives 0.
													showPercent = Boolean.valueOf(attributeValue).booleanValue() ? 1 : 0;
													continue;
												}
												if (String.instancehelper_equals(attributeName, "execute on db") && String.instancehelper_length(attributeValue) > 0)
												{
													continue;
												}
											}
										}
										if (String.instancehelper_equals(child.getNodeName(), "Reference"))
										{
											// The refname attribute is preferred. The value
											// attribute is used only when refname is absent or
											// empty.
											string referenceType = child.getAttribute("type");
											string text = child.getAttribute("refname");
											if (String.instancehelper_length(text) == 0)
											{
												text = child.getAttribute("value");
											}
											string referenceName = child.getAttribute("name");
											if (String.instancehelper_length(referenceName) > 0)
											{
												// A reference named "id" sets the primary field and
												// "2ndField" sets the second field. Both feed
												// CreateSummaryField, and any other reference name
												// is ignored.
												if (String.instancehelper_equals(referenceName, "id"))
												{
													field = ResolveField(c, fields, referenceType, text);
												}
												if (String.instancehelper_equals(referenceName, "2ndField"))
												{
													secondField = ResolveField(c, fields, referenceType, text);
												}
											}
										}
										if (String.instancehelper_equals(child.getNodeName(), Field.FieldAttributeKind.Name.name()))
										{
											string nameValue = child.getAttribute("value");
											if (String.instancehelper_length(nameValue) > 0)
											{
												fieldName = nameValue;
											}
										}
										else
										{
											if (String.instancehelper_equals(child.getNodeName(), SummaryField.SummaryAttribute.OperationInstance.name()))
											{
												string operationValue = child.getAttribute("value");
												if (String.instancehelper_length(operationValue) > 0)
												{
													operation = Integer.parseInt(operationValue);
												}
											}
											if (String.instancehelper_equals(child.getNodeName(), SummaryField.SummaryAttribute.SummaryNthInstance.name()))
											{
												string nthValue = child.getAttribute("value");
												if (String.instancehelper_length(nthValue) > 0)
												{
													summaryNth = Integer.parseInt(nthValue);
												}
											}
											if (String.instancehelper_equals(child.getNodeName(), SummaryField.SummaryAttribute.SummaryTypeInstance.name()))
											{
												string typeValue = child.getAttribute("value");
												if (String.instancehelper_length(typeValue) > 0)
												{
													summaryType = Integer.parseInt(typeValue);
												}
											}
											if (String.instancehelper_equals(child.getNodeName(), Field.FieldAttributeKind.GroupNumberType.name()))
											{
												string groupNumberTypeValue = child.getAttribute("value");
												if (String.instancehelper_length(groupNumberTypeValue) > 0)
												{
													groupNumberType = Integer.parseInt(groupNumberTypeValue);
												}
											}
											if (String.instancehelper_equals(child.getNodeName(), SummaryField.SummaryAttribute.ShowAsPercentValueInstance.name()))
											{
												string percentValue = child.getAttribute("value");
												if (String.instancehelper_length(percentValue) > 0)
												{
													showPercent = Boolean.valueOf(percentValue).booleanValue() ? 1 : 0;
												}
											}
										}
									}
								}
								// This registers the field on the dataset before the remaining
								// settings are applied. The returned instance is therefore the one
								// the dataset keeps, and the setters below configure it in place.
								SummaryField summaryField = CreateSummaryField(operation, field, secondField, summaryNth, bd);
								try
								{
									if (fieldName != null)
									{
										summaryField.setName(fieldName);
									}
									if (valueType != -1)
									{
										summaryField.setValueType(valueType);
									}
									summaryField.setSummaryFieldType(groupNumberType);
									summaryField.PackedModes = summaryType;
									summaryField.setShowPercentVal((showPercent != 0));
								}
								catch (System.Exception ex)
								{
									// An exception that maps to a Java exception is swallowed. The
									// remaining setters for this Field element are skipped, and
									// the loop continues with the next Field element. Anything
									// that does not map is rethrown.
									Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
									if (mapped == null)
									{
										throw;
									}
								}
							}
						}
					}
				}

				/// <summary>
				/// Writes the group as an opening tag, its properties one indent level deeper, and
				/// a closing tag. b selects CategoryGroup when true and SeriesGroup when false. The
				/// indent is taken before i is incremented, so both tags share the outer level.
				/// </summary>
				public static void WriteGroup(PrintWriter pw, int i, Group g, bool b)
				{
					string indent = BaseUtils.getIndent(i);
					i++;
					string text;
					if (b)
					{
						text = "CategoryGroup";
					}
					else
					{
						text = "SeriesGroup";
					}
					cytanor.report.chart.ChartXmlWriter.WriteTagToWriter(pw, indent, text, null, false);
					g.writeProperties(pw, i, false);
					cytanor.report.chart.ChartXmlWriter.WriteTagToWriter(pw, indent, text, null, true);
				}

				/// <summary>
				/// Reads CategoryGroup and SeriesGroup children and configures the matching group
				/// on the dataset. As in ReadSummaryFields, legacy Attribute children and
				/// enum-named elements set the same locals, and the later one wins. Settings are
				/// applied only after all children of a group element have been read, because sort
				/// type 3 and 4 depend on the ValueRangeList and GroupBySummary children.
				/// </summary>
				public static void ReadGroups(DomElement e, BaseDataset bd, Chart2 c)
				{
					Fields fields = c.Renderer.getFields();
					// group and printSection are declared outside the loop, so their values carry
					// over from one group element to the next. If a later element resolves no
					// field, its settings are applied to the previously created group.
					Group group = null;
					int printSection = -1;
					NodeList childNodes = e.getChildNodes();
					for (int i = 0; i < childNodes.getLength(); i++)
					{
						if (childNodes.item(i) is DomElement)
						{
							DomElement element = (DomElement)childNodes.item(i);
							if (String.instancehelper_equals(element.getNodeName(), "CategoryGroup") || String.instancehelper_equals(element.getNodeName(), "SeriesGroup"))
							{
								Field groupField = null;
								int sortType = -1;
								int customizeGroupName = -1;
								FormulaField formulaField = null;
								BySummaryOrder bySummaryOrder = null;
								SpecifiedOrder specifiedOrder = null;
								string nodeName = element.getNodeName();
								NodeList childNodes2 = element.getChildNodes();
								for (int n = 0; n < childNodes2.getLength(); n++)
								{
									if (childNodes2.item(n) is DomElement)
									{
										DomElement child = (DomElement)childNodes2.item(n);
										if (String.instancehelper_equals(child.getNodeName(), "Attribute"))
										{
											string attributeName = child.getAttribute("name");
											if (String.instancehelper_length(attributeName) > 0 && String.instancehelper_equals(attributeName, "sort_type"))
											{
												string sortValue = child.getAttribute("value");
												if (String.instancehelper_length(sortValue) <= 0)
												{
													continue;
												}
												sortType = Integer.parseInt(sortValue);
												continue;
											}
											else if (String.instancehelper_length(attributeName) > 0 && String.instancehelper_equals(attributeName, "customize group name"))
											{
												string customizeValue = child.getAttribute("value");
												if (String.instancehelper_length(customizeValue) <= 0)
												{
													continue;
												}
												customizeGroupName = Integer.parseInt(customizeValue);
												continue;
											}
											else if (String.instancehelper_length(attributeName) > 0 && String.instancehelper_equals(attributeName, "print section"))
											{
												string printValue = child.getAttribute("value");
												if (String.instancehelper_length(printValue) <= 0)
												{
													continue;
												}
												printSection = Integer.parseInt(printValue);
												continue;
											}
										}
										// The empty property name makes ReadPropertyFormula accept
										// the formula whatever its propertyType. The formula is
										// registered even if it is not used later.
										if (String.instancehelper_equals(child.getNodeName(), "PropertyFormula"))
										{
											formulaField = ReadPropertyFormula(child, c, "");
										}
										else if (String.instancehelper_equals(child.getNodeName(), "Reference"))
										{
											string referenceType = child.getAttribute("type");
											string text = child.getAttribute("refname");
											if (String.instancehelper_length(text) == 0)
											{
												text = child.getAttribute("value");
											}
											// A reference is resolved only when the renderer has a
											// field list and both type and name are non-empty.
											// Otherwise groupField stays null and no new group is
											// created.
											if (fields != null && String.instancehelper_length(referenceType) > 0 && String.instancehelper_length(text) > 0)
											{
												groupField = ResolveField(c, fields, referenceType, text);
											}
										}
										else if (String.instancehelper_equals(child.getNodeName(), "GroupBySummary"))
										{
											bySummaryOrder = new BySummaryOrder();
											bySummaryOrder.SetRowSource(c.Renderer.GetDataSource());
											string summaryName = bySummaryOrder.ReadReference(child);
											// A leading '#' is stripped before the lookup, so
											// "#Sum1" is looked up as "Sum1".
											if (String.instancehelper_length(summaryName) > 0 && String.instancehelper_charAt(summaryName, 0) == '#')
											{
												summaryName = String.instancehelper_substring(summaryName, 1);
											}
											SummaryField dataField = bd.getDataField(summaryName);
											if (dataField != null)
											{
												bySummaryOrder.addSummaryField(dataField);
											}
											else
											{
												// An unresolved summary name discards the order
												// entirely. With sort type 4, the group then falls
												// back to sort 0 below.
												bySummaryOrder = null;
											}
										}
										else if (String.instancehelper_equals(child.getNodeName(), "ValueRangeList"))
										{
											specifiedOrder = new SpecifiedOrder();
											specifiedOrder.SetFieldSource(c.Renderer);
											specifiedOrder.readProperties(child);
										}
										else if (String.instancehelper_equals(child.getNodeName(), Group.GroupAttribute.SortType.name()))
										{
											string sortValue = child.getAttribute("value");
											if (String.instancehelper_length(sortValue) > 0)
											{
												sortType = Integer.parseInt(sortValue);
											}
										}
										else if (String.instancehelper_equals(child.getNodeName(), Group.GroupAttribute.CustomizeGroupName.name()))
										{
											string customizeValue = child.getAttribute("value");
											if (String.instancehelper_length(customizeValue) > 0)
											{
												customizeGroupName = Integer.parseInt(customizeValue);
											}
										}
										else if (String.instancehelper_equals(child.getNodeName(), Group.GroupAttribute.PrintSection.name()))
										{
											string printValue = child.getAttribute("value");
											if (String.instancehelper_length(printValue) > 0)
											{
												printSection = Integer.parseInt(printValue);
											}
										}
									}
								}
								// CreateGroup uses nodeName to choose the category or series slot
								// on datasets that have both.
								if (groupField != null)
								{
									group = CreateGroup(groupField, nodeName, bd);
								}
								if (group != null)
								{
									try
									{
										// Only sort types 0 to 4 are applied. A print section is
										// applied only in the range 0 to 11, and a customize value
										// only in the range 0 to 2. Out-of-range values are
										// ignored silently.
										if (sortType > -1 && sortType >= 0 && sortType <= 4)
										{
											group.setSort(sortType);
										}
										if (printSection >= 0 && printSection <= 11)
										{
											group.setSectionWillBePrinted(printSection);
										}
										switch (customizeGroupName)
										{
											case 0:
											case 1:
											case 2:
												group.setCustomizeGroupNameField(customizeGroupName);
												break;
										}
										// A group-name formula is attached only when
										// customizeGroupName is set to something other than 0 and
										// a PropertyFormula child was read. For example, a value
										// of 2 with a formula attaches it, while a value of 0 does
										// not.
										if (customizeGroupName != -1 && customizeGroupName != 0 && formulaField != null)
										{
											group.setGroupNameFormula(formulaField);
										}
										// Sort type 4 needs a by-summary order. Without one, the
										// sort already set to 4 above is reset to 0.
										if (sortType == 4)
										{
											if (bySummaryOrder != null)
											{
												group.setBySummaryOrder(bySummaryOrder);
											}
											else
											{
												group.setSort(0);
											}
										}
										// Sort type 3 takes the specified order when a
										// ValueRangeList was read. Otherwise the sort stays 3 with
										// no order attached.
										if (sortType == 3 && specifiedOrder != null)
										{
											group.setSpecifiedOrder(specifiedOrder);
										}
									}
									catch (System.Exception ex)
									{
										// An exception that maps to a Java exception is swallowed,
										// and the remaining settings for this group are skipped.
										// Anything that does not map is rethrown.
										Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
										if (mapped == null)
										{
											throw;
										}
									}
								}
							}
						}
					}
				}

				/// <summary>
				/// Renders the "id" property into a buffer first, so nothing is printed when
				/// AppendProperty produces no text.
				/// </summary>
				public static void WriteFieldId(PrintWriter pw, int i, Field f)
				{
					StringBuilder stringBuilder = new StringBuilder();
					XmlHelper.AppendProperty(stringBuilder, i, f, "id");
					if (stringBuilder.length() > 0)
					{
						pw.print(stringBuilder);
					}
				}

				/// <summary>
				/// Acts only on an element named LabelField. It resolves the first Reference child
				/// with a non-empty name attribute and sets it as the label field of a
				/// ForEachRecordDataset. The label is set even when it resolves to null. For other
				/// dataset types the loop runs through all children without effect.
				/// </summary>
				public static void ReadLabelField(DomElement e, BaseDataset bd, Chart2 c)
				{
					Fields fields = c.Renderer.getFields();
					NodeList childNodes = e.getChildNodes();
					if (String.instancehelper_equals(e.getNodeName(), "LabelField"))
					{
						for (int i = 0; i < childNodes.getLength(); i++)
						{
							if (childNodes.item(i) is DomElement)
							{
								DomElement element = (DomElement)childNodes.item(i);
								if (String.instancehelper_equals(element.getNodeName(), "Reference"))
								{
									string attribute = element.getAttribute("type");
									string text = element.getAttribute("refname");
									if (String.instancehelper_length(text) == 0)
									{
										text = element.getAttribute("value");
									}
									string attribute2 = element.getAttribute("name");
									if (String.instancehelper_length(attribute2) > 0)
									{
										Field label = null;
										if (fields != null)
										{
											label = ResolveField(c, fields, attribute, text);
										}
										if (bd is ForEachRecordDataset)
										{
											((ForEachRecordDataset)bd).setLabelField(label);
											// The return stops the scan after the first qualifying
											// reference, so any later references are ignored.
											return;
										}
									}
								}
							}
						}
					}
				}

				/// <summary>
				/// Creates a summary field on the dataset and returns it, or returns null when the
				/// dataset type takes none or all its slots are full. i1 is the operation and i2
				/// the nth value, as passed by ReadSummaryFields. ForAllRecordsDataset appends, and
				/// the field is read back as the last entry, but only when addDataField reports
				/// success. TwoGroupsDataset holds a single data field that each call replaces.
				/// </summary>
				public static SummaryField CreateSummaryField(int i1, Field f1, Field f2, int i2, BaseDataset bd)
				{
					SummaryField summaryField = null;
					if (bd is ForAllRecordsDataset && ((ForAllRecordsDataset)bd).addDataField(i1, f1, f2, i2))
					{
						int dataFieldsCount = ((ForAllRecordsDataset)bd).getDataFieldsCount();
						summaryField = ((ForAllRecordsDataset)bd).getDataField(dataFieldsCount - 1);
					}
					if (bd is TwoGroupsDataset)
					{
						((TwoGroupsDataset)bd).setDataField(i1, f1, f2, i2);
						summaryField = ((TwoGroupsDataset)bd).getDataField();
					}
					// Multi-slot datasets fill their first empty slot, so the order of calls sets
					// each field's role. For example, on a stock dataset the third Field element
					// becomes the open field. A fifth call finds every slot filled and returns
					// null.
					if (bd is XYForAllRecordsDataset)
					{
						if (((XYForAllRecordsDataset)bd).getXField() == null)
						{
							((XYForAllRecordsDataset)bd).setXField(i1, f1, f2, i2);
							summaryField = ((XYForAllRecordsDataset)bd).getXField();
						}
						else if (((XYForAllRecordsDataset)bd).getYField() == null)
						{
							((XYForAllRecordsDataset)bd).setYField(i1, f1, f2, i2);
							summaryField = ((XYForAllRecordsDataset)bd).getYField();
						}
						else if (((XYForAllRecordsDataset)bd).getSizeField() == null)
						{
							((XYForAllRecordsDataset)bd).setSizeField(i1, f1, f2, i2);
							summaryField = ((XYForAllRecordsDataset)bd).getSizeField();
						}
					}
					if (bd is GanttForEachRecordDataset)
					{
						if (((GanttForEachRecordDataset)bd).getStartField() == null)
						{
							((GanttForEachRecordDataset)bd).setStartField(i1, f1, f2, i2);
							summaryField = ((GanttForEachRecordDataset)bd).getStartField();
						}
						else if (((GanttForEachRecordDataset)bd).getEndField() == null)
						{
							((GanttForEachRecordDataset)bd).setEndField(i1, f1, f2, i2);
							summaryField = ((GanttForEachRecordDataset)bd).getEndField();
						}
						else if (((GanttForEachRecordDataset)bd).getProgressField() == null)
						{
							((GanttForEachRecordDataset)bd).setProgressField(i1, f1, f2, i2);
							summaryField = ((GanttForEachRecordDataset)bd).getProgressField();
						}
					}
					if (bd is StockForAllRecordsDataset)
					{
						if (((StockForAllRecordsDataset)bd).getLowField() == null)
						{
							((StockForAllRecordsDataset)bd).setLowField(i1, f1, f2, i2);
							summaryField = ((StockForAllRecordsDataset)bd).getLowField();
						}
						else if (((StockForAllRecordsDataset)bd).getHighField() == null)
						{
							((StockForAllRecordsDataset)bd).setHighField(i1, f1, f2, i2);
							summaryField = ((StockForAllRecordsDataset)bd).getHighField();
						}
						else if (((StockForAllRecordsDataset)bd).getOpenField() == null)
						{
							((StockForAllRecordsDataset)bd).setOpenField(i1, f1, f2, i2);
							summaryField = ((StockForAllRecordsDataset)bd).getOpenField();
						}
						else if (((StockForAllRecordsDataset)bd).getCloseField() == null)
						{
							((StockForAllRecordsDataset)bd).setCloseField(i1, f1, f2, i2);
							summaryField = ((StockForAllRecordsDataset)bd).getCloseField();
						}
					}
					return summaryField;
				}

				/// <summary>
				/// Resolves a field by reference type str1 and name str2. It returns null without
				/// logging when f is null or either string is empty. DatabaseField and SqlExprField
				/// are looked up in the field list. FormulaField and SummaryField are searched in
				/// the chart context's lists by case-insensitive refname, and only when a context
				/// exists. If no branch finds a field, the name is tried with
				/// Fields.FindFieldByName, and if that fails too an error is logged.
				/// </summary>
				private static Field ResolveField(Chart2 c, Fields f, string str1, string str2)
				{
					Field resolvedField = null;
					bool noContext = c.GetChartContext() == null;
					if (f != null && String.instancehelper_length(str1) > 0 && String.instancehelper_length(str2) > 0)
					{
						if (String.instancehelper_equals(str1, "DatabaseField"))
						{
							resolvedField = f.getDatabaseField(str2);
						}
						else if (String.instancehelper_equals(str1, "FormulaField") && !noContext)
						{
							java.util.List formulas = c.GetChartContext().Context.FormulaFields;
							if (formulas != null)
							{
								// The loop does not stop at a match, so the last formula with a
								// matching refname is the one used.
								for (int i = 0; i < formulas.size(); i++)
								{
									FormulaField formulaField = (FormulaField)formulas.@get(i);
									if (formulaField != null && String.instancehelper_equalsIgnoreCase(formulaField.getRefName(), str2))
									{
										resolvedField = formulaField;
									}
								}
							}
						}
						else if (String.instancehelper_equals(str1, "SqlExprField"))
						{
							resolvedField = f.getSQLExpressionField(str2);
						}
						else if (String.instancehelper_equals(str1, "SummaryField") && !noContext)
						{
							java.util.List summaries = c.GetChartContext().Context.SummaryFields;
							if (summaries != null)
							{
								// As with formulas, the last summary field whose refname matches
								// is the one used.
								for (int i = 0; i < summaries.size(); i++)
								{
									SummaryField summaryField = (SummaryField)summaries.@get(i);
									if (summaryField != null && String.instancehelper_equalsIgnoreCase(summaryField.getRefName(), str2))
									{
										resolvedField = summaryField;
									}
								}
							}
						}
						if (resolvedField == null)
						{
							resolvedField = Fields.FindFieldByName(str2, c.Renderer);
						}
						if (resolvedField == null)
						{
							BaseUtils.error(new StringBuilder().append("[Chart] field ").append(str2).append(" not found.").toString());
						}
					}
					return resolvedField;
				}

				/// <summary>
				/// Assigns f as the grouping field on the dataset and returns the resulting group,
				/// or null for other dataset types. One-group datasets ignore str and always set
				/// the category group. Two-group datasets use str to choose between the category
				/// and series slot, and a name other than CategoryGroup or SeriesGroup yields null.
				/// </summary>
				public static Group CreateGroup(Field f, string str, BaseDataset bd)
				{
					Group group = null;
					if (bd is OneGroupDataset)
					{
						((OneGroupDataset)bd).setCategoryGroup(f);
						group = ((OneGroupDataset)bd).getCategoryGroup();
					}
					if (bd is StockOneGroupDataset)
					{
						((StockOneGroupDataset)bd).setCategoryGroup(f);
						group = ((StockOneGroupDataset)bd).getCategoryGroup();
					}
					if (bd is XYOneGroupDataset)
					{
						((XYOneGroupDataset)bd).setCategoryGroup(f);
						group = ((XYOneGroupDataset)bd).getCategoryGroup();
					}
					if (bd is TwoGroupsDataset)
					{
						if (String.instancehelper_equals(str, "CategoryGroup"))
						{
							((TwoGroupsDataset)bd).setCategoryGroup(f);
							group = ((TwoGroupsDataset)bd).getCategoryGroup();
						}
						else if (String.instancehelper_equals(str, "SeriesGroup"))
						{
							((TwoGroupsDataset)bd).setSeriesGroup(f);
							group = ((TwoGroupsDataset)bd).getSeriesGroup();
						}
					}
					if (bd is GanttOneGroupDataset)
					{
						if (String.instancehelper_equals(str, "CategoryGroup"))
						{
							((GanttOneGroupDataset)bd).setCategoryGroup(f);
							group = ((GanttOneGroupDataset)bd).getCategoryGroup();
						}
						else if (String.instancehelper_equals(str, "SeriesGroup"))
						{
							((GanttTwoGroupsDataset)bd).setSeriesGroup(f);
							group = ((GanttTwoGroupsDataset)bd).getSeriesGroup();
						}
					}
					return group;
				}

				/// <summary>
				/// Parses a PropertyFormula element into a formula field registered on the
				/// renderer. Any other element name returns null. The formula text is taken from a
				/// CDATA section (DOM node type 4). That section is either a direct child, where
				/// the last one wins, or the first one inside the eqm element. Syntax starts at
				/// 1001 and becomes 1002 when basic syntax is set to true.
				/// </summary>
				public static FormulaField ReadPropertyFormula(DomElement e, Chart2 c, string str)
				{
					if (String.instancehelper_equals(e.getNodeName(), "PropertyFormula"))
					{
						int valueType = -1;
						int propertyToken = -1;
						int syntax = 1001;
						string text = "";
						string valueTypeText = e.getAttribute("valueType");
						if (String.instancehelper_length(valueTypeText) > 0)
						{
							valueType = Integer.parseInt(valueTypeText);
						}
						string propertyType = e.getAttribute("propertyType");
						if (String.instancehelper_length(propertyType) > 0)
						{
							// The propertyType is stored as a token, so it can be compared with
							// the property requested through str below.
							propertyToken = PropertyConstants.toToken(propertyType);
						}
						NodeList childNodes = e.getChildNodes();
						for (int i = 0; i < childNodes.getLength(); i++)
						{
							Node node = childNodes.item(i);
							if (node is DomElement)
							{
								DomElement element = (DomElement)node;
								if (String.instancehelper_equals(element.getNodeName(), "Attribute"))
								{
									string attributeName = element.getAttribute("name");
									if (String.instancehelper_length(attributeName) > 0 && String.instancehelper_equals(attributeName, "basic syntax"))
									{
										string attributeValue = element.getAttribute("value");
										if (String.instancehelper_length(attributeValue) > 0)
										{
											if (Boolean.valueOf(attributeValue).booleanValue())
											{
												syntax = 1002;
											}
											else
											{
												syntax = 1001;
											}
										}
									}
								}
								else if (String.instancehelper_equals(element.getNodeName(), FormulaField.FormulaFieldProperty.BasicSyntax.name()))
								{
									// The enum-named form resets syntax to 1001 and expects an
									// integer code. Text that is not an integer logs a warning and
									// is then read as a boolean, so "true" gives 1002 and anything
									// else keeps 1001.
									syntax = 1001;
									string syntaxValue = element.getAttribute("value");
									if (String.instancehelper_length(syntaxValue) > 0)
									{
										try
										{
											syntax = Integer.parseInt(syntaxValue);
										}
										catch (NumberFormatException sourceException)
										{
											NumberFormatException ex = ByteCodeHelper.MapException<NumberFormatException>(sourceException, ByteCodeHelper.MapFlags.NoRemapping);
											BaseUtils.warning(ex);
											if (Boolean.valueOf(syntaxValue).booleanValue())
											{
												syntax = 1002;
											}
										}
									}
								}
								else if (String.instancehelper_equals(element.getNodeName(), cytanor.report.parser.XMLTag.eqm.name()))
								{
									NodeList childNodes2 = element.getChildNodes();
									for (int n = 0; n < childNodes2.getLength(); n++)
									{
										Node node2 = childNodes2.item(n);
										if (node2.getNodeType() == 4)
										{
											text = node2.getNodeValue();
											break;
										}
									}
								}
							}
							else if (node.getNodeType() == 4)
							{
								text = node.getNodeValue();
							}
						}
						// A non-empty str acts as a filter: a formula whose property token differs
						// is rejected before anything is registered. A null or empty str accepts
						// any formula.
						if (str != null && !String.instancehelper_isEmpty(str) && propertyToken != PropertyConstants.toToken(str))
						{
							return null;
						}
						// The text is trimmed before registration, so whitespace around the CDATA
						// content does not become part of the formula.
						FormulaField formulaField = c.Renderer.getFields().addFormulaField(str, String.instancehelper_trim(text), 3);
						if (propertyToken != -1)
						{
							formulaField.propertyToken = propertyToken;
						}
						// The value type is applied even when it stays -1, unlike the property
						// token, which is set only when propertyType was given.
						formulaField.setValueType(valueType);
						formulaField.setSyntax(syntax);
						return formulaField;
					}
					return null;
				}
			}
		}
	}
