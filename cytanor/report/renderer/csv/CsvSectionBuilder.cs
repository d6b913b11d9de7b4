/*
 * Chooses which group header and footer sections take part in a CSV data export, and turns the
 * field elements in them into CSV columns with no duplicate names. GetExportSections runs three
 * steps in a fixed order: it collects the visible sections, registers their fields as columns with
 * a level for each area, then appends a default width for each column. The second step only looks
 * at sections the first step kept. The caller supplies the field and width lists and this class
 * fills them, while a map records how many columns exist after each section.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Net.Security;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Timers;
using System.Xml.Serialization;
using global::cytanor.report;
using global::cytanor.report.renderer.@base;

namespace cytanor.report.renderer.csv
{
	public class CsvSectionBuilder : global::java.lang.Object
	{
		private Group[] groups;

		private global::java.util.List sections;

		private global::java.util.List columnWidths;

		private CsvExportRenderer renderer;

		private global::java.util.List fields;

		private global::java.util.HashMap fieldIndexes;

		private global::java.util.HashMap sectionEndIndexes;

		public CsvSectionBuilder(CsvExportRenderer exportRenderer, global::java.util.List fieldList, Group[] groupList, global::java.util.List widthList)
			: base()
		{
			sections = new global::java.util.ArrayList();
			fieldIndexes = new global::java.util.HashMap();
			sectionEndIndexes = new global::java.util.HashMap();
			groups = groupList;
			columnWidths = widthList;
			renderer = exportRenderer;
			fields = fieldList;
		}

		internal virtual void ScanGroupFields()
		{
			int index = 0;
			while (index < groups.Length)
			{
				Group group = groups[index];
				// Headers are visited front to back. The first two groups and the last group are
				// always taken; the others only when they have both a group field and a header.
				if (index <= 1 || index >= groups.Length - 1 || (group.getField() != null && group.getHeader() != null))
				{
					CollectSections(group.getHeader());
				}
				index++;
			}
			// Footers are visited back to front, starting one before the last group, so the last
			// group's footer is never collected. With 4 groups the order is 2, 1, 0.
			int footerIndex = groups.Length - 2;
			while (footerIndex >= 0)
			{
				Group group = groups[footerIndex];
				if (footerIndex <= 1 || (group.getField() != null && group.getFooter() != null))
				{
					CollectSections(group.getFooter());
				}
				footerIndex += -1;
			}
		}

		private void RegisterSectionFields(Section section, Group group, int level)
		{
			Element[] elements = section.getElements();
			int index = 0;
			while (index < elements.Length)
			{
				Element element = elements[index];
				if ((!element.isSuppress() || element.getSuppressFormula() != null) && element.getType() == Element.FIELD && element.getField() != null)
				{
					FieldElement fieldElement = (FieldElement)element;
					Field field = fieldElement.getField();
					if (field != null)
					{
						int type = field.getType();
						int valueType = field.getValueType();
						// Value types 6 and 7 are settled by number format: format 6 gives 7,
						// format 2 gives 7 with a currency symbol and 6 without, and any other
						// format gives 6.
						if (valueType == 6 || valueType == 7)
						{
							int formatType = fieldElement.getNumberFormatType();
							if (formatType == 6)
							{
								valueType = 7;
							}
							else if (formatType == 2)
							{
								if (fieldElement.getCurrencySymbolType() != 0)
								{
									valueType = 7;
								}
								else
								{
									valueType = 6;
								}
							}
							else
							{
								valueType = 6;
							}
						}
						string name = field.getName();
						if (type == 12 && global::java.lang.String.instancehelper_startsWith(name, "Groupname:"))
						{
							// Type-12 fields whose names start with this prefix are keyed by the
							// rest of the name.
							name = global::java.lang.String.instancehelper_substring(name, global::java.lang.String.instancehelper_length("Groupname:"));
						}
						global::java.lang.Integer value = (global::java.lang.Integer)fieldIndexes.get(name);
						int fieldIndex;
						CsvField csvField;
						if (value == null)
						{
							// A new column takes the next index, which matches its position in
							// fields only if fields started empty. A repeated name reuses the
							// existing column.
							fieldIndex = fieldIndexes.size();
							csvField = new CsvField(name, type, valueType);
							fieldIndexes.put(name, global::java.lang.Integer.valueOf(fieldIndex));
							fields.add(csvField);
						}
						else
						{
							fieldIndex = value.intValue();
							csvField = (CsvField)fields.get(fieldIndex);
						}
						object customData = fieldElement.getCustomData();
						// Only the first registration sets the sort key, so an element keeps the
						// column and level it was first seen with.
						if (customData == null)
						{
							CsvSortKey sortKey = new CsvSortKey(fieldIndex, level);
							fieldElement.setCustomData(sortKey);
						}
						csvField.InsertSorted(fieldElement);
					}
				}
				index++;
			}
			// Records the column count reached after this section. GetSectionEndIndex returns -1
			// for sections that were never registered.
			sectionEndIndexes.put(section, global::java.lang.Integer.valueOf(fields.size()));
		}

		private void CollectSections(Area area)
		{
			// A suppressed area is skipped unless it has a suppress formula.
			if (!area.isSuppress() || area.getSuppressFormula() != null)
			{
				int index = 0;
				while (index < area.getSectionCount())
				{
					Section section = area.getSection(index);
					int visible = 1;
					FormulaField suppressFormula = section.getSuppressFormula();
					if (suppressFormula == null)
					{
						if (section.isSuppress())
						{
							visible = 0;
						}
					}
					else
					{
						try
						{
							// Only formulas with evaluate time 0 are evaluated here, and a true
							// Boolean hides the section. Any other result, any other evaluate
							// time, or a ReportException (which is logged) leaves the section
							// visible.
							if (suppressFormula.getEvaluateTimeReal() == 0)
							{
								bool flag = false;
								Field field = suppressFormula.getField();
								object value = renderer.GetDataSource().GetFieldValue(flag, field);
								if (value is global::java.lang.Boolean)
								{
									visible = (((global::java.lang.Boolean)value).booleanValue() ? 0 : 1);
								}
							}
						}
						catch (ReportException ex)
						{
							BaseUtils.error(ex);
						}
					}
					if (visible != 0)
					{
						// A visible section whose cleanForDataExport returns 0 is dropped.
						int remaining = section.cleanForDataExport();
						if (remaining == 0)
						{
							visible = 0;
						}
					}
					if (visible != 0)
					{
						sections.add(section);
					}
					index++;
				}
			}
		}

		private void RegisterGroupFields(Group[] groupList)
		{
			int count = groupList.Length;
			int index = 0;
			while (index < count)
			{
				Group group = groupList[index];
				if (index <= 1 || index >= groupList.Length - 1 || (group.getField() != null && group.getHeader() != null))
				{
					// Levels interleave headers and footers. With 4 groups, headers get 1, 3, 5, 7
					// and footers get 4, 2, 0, so the highest level matches GetMaxSectionIndex of
					// 7.
					RegisterAreaFields(group.getHeader(), group, index * 2 + 1);
				}
				index++;
			}
			int footerIndex = count - 2;
			while (footerIndex >= 0)
			{
				Group group = groupList[footerIndex];
				if (footerIndex <= 1 || footerIndex >= groupList.Length - 1 || (group.getField() != null && group.getFooter() != null))
				{
					RegisterAreaFields(group.getFooter(), group, footerIndex * 2);
				}
				footerIndex += -1;
			}
		}

		public virtual global::java.util.List GetExportSections()
		{
			ScanGroupFields();
			RegisterGroupFields(groups);
			ComputeColumnWidths();
			return sections;
		}

		public virtual global::java.util.List GetSections()
		{
			return sections;
		}

		public virtual int GetSectionEndIndex(Section s)
		{
			global::java.lang.Integer endIndex = (global::java.lang.Integer)sectionEndIndexes.get(s);
			return (endIndex == null) ? (-1) : endIndex.intValue();
		}

		private void RegisterAreaFields(Area area, Group group, int level)
		{
			int index = 0;
			while (index < area.getSectionCount())
			{
				Section section = area.getSection(index);
				if (sections.contains(section))
				{
					RegisterSectionFields(section, group, level);
				}
				index++;
			}
		}

		public virtual int GetMaxSectionIndex()
		{
			return groups.Length * 2 - 1;
		}

		private void ComputeColumnWidths()
		{
			if (columnWidths != null)
			{
				int index = 0;
				while (index < fields.size())
				{
					CsvField csvField = (CsvField)fields.get(index);
					int valueType = csvField.getValueType();
					int width = CsvExportRenderer.GetDefaultColumnWidth(valueType);
					// Widths are appended in column order, so entry i in the width list belongs to
					// field i.
					columnWidths.add(global::java.lang.Integer.valueOf(width));
					index++;
				}
			}
		}
	}
}
