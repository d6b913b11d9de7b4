/*
 * Converts a legacy ChartElement into a Chart2. replaceChart puts a Chart2 at the old element's
 * place in its Section. convertChartToChart2 then copies the element-level properties, legend and
 * titles, and dispatches on the legacy style code to a per-family convert method. The convert
 * methods combine common plot options (colors, shapes, label formats), axis options and a dataset
 * built from the old element's summary fields and groups, then install the plot with setPlot.
 * Dataset builders copy each legacy group onto a dataset group through copyGroup, which rebinds a
 * by-summary sort to the dataset's own data fields. For that reason groups are copied only after
 * the data fields have been added. The class has no fields; all state passes through parameters.
 */
using cytanor.lib.util;
using cytanor.report.chart.axis;
using cytanor.report.chart.dataset;
using cytanor.report.chart.format;
using cytanor.report.chart.plot;
using java.awt;
using java.lang;
using java.text;
using java.util;

namespace cytanor.report.chart
{
	/// <summary>
	/// Holds only static members: replaceChart handles an element still placed in a section, and
	/// convertChartToChart2 fills a Chart2 the caller already has.
	/// </summary>
	public class ChartConverter : java.lang.Object
	{
		public static void replaceChart(ChartElement oldChart)
		{
			// The cast assumes the parent is a Section; an element with no parent is left as it is
			// and nothing is created.
			Section section = (Section)oldChart.getParent();
			if (section == null)
			{
				return;
			}
			// Bar2D is only the initial style, because convertChartToChart2 later installs the
			// real plot through setPlot. Position and size are copied so the new chart covers the
			// same area.
			Chart2 chart = section.addChart2(BarStyle.Bar2D, oldChart.getX(), oldChart.getY(), oldChart.getWidth(), oldChart.getHeight());
			convertChartToChart2(oldChart, chart);
			// Removal comes last, so the old element is still in place while the conversion reads
			// its properties, fields and engine.
			section.remove(oldChart);
		}

		/// <summary>
		/// Two summary fields count as the same when the operation, both field names and the
		/// show-percent flag match, and, when a second field exists, the Nth value too. Example:
		/// two sums over a field named Amount with no second field and Nth values 3 and 5 still
		/// compare equal, because Nth is checked only when getField2nd() is non-null. syncGroup
		/// uses this to find the dataset's counterpart of a by-summary sort field.
		/// </summary>
		public static bool compareSummaryFields(SummaryField first, SummaryField second)
		{
			if (first.getSummaryOperation() != second.getSummaryOperation())
			{
				return false;
			}
			if (!ChartConverter.compareFields(first.getField(), second.getField()))
			{
				return false;
			}
			if (!ChartConverter.compareFields(first.getField2nd(), second.getField2nd()))
			{
				return false;
			}
			if (first.getField2nd() != null && first.getSummaryNth() != second.getSummaryNth())
			{
				return false;
			}
			if (first.getShowPercentVal() != second.getShowPercentVal())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Maps a legacy data type code to a chart format in two passes. The first switch picks the
		/// object: null for 13, a PatternNumberFormat for 8 when a legacy spec exists, otherwise a
		/// FixedNumberFormat. The second switch adjusts abbreviation and decimal places on that
		/// FixedNumberFormat. Codes that neither switch lists keep FixedNumberFormat(0) untouched.
		/// Both axis tick labels and plot item labels use it.
		/// </summary>
		private static cytanor.report.chart.format.ChartFormat createDataFormat(int dataType, ChartElement.LegacyFormatSpec underlyingFormat, ChartElement chart)
		{
			// Default for unlisted codes, and for code 8 when no legacy spec is given.
			NumberFormat numberFormat = new cytanor.report.chart.format.FixedNumberFormat(0);
			switch (dataType)
			{
			case 13:
				numberFormat = null;
				break;
			case 3:
			case 4:
			case 11:
			case 12:
				numberFormat = new cytanor.report.chart.format.FixedNumberFormat(2);
				break;
			case 5:
			case 6:
			case 7:
				numberFormat = new cytanor.report.chart.format.FixedNumberFormat(1);
				break;
			case 8:
				if (underlyingFormat != null)
				{
					numberFormat = new cytanor.report.chart.format.PatternNumberFormat();
					// If convertToPattern or setPattern throws, the exception is swallowed and the
					// PatternNumberFormat keeps the state it was constructed with.
					try
					{
						((PatternNumberFormat)numberFormat).setPattern(ChartConverter.convertToPattern(underlyingFormat, chart.getEngine().getLocale()));
					}
					catch (System.Exception)
					{
					}
				}
				break;
			}
			// This pass names only codes whose first pass left a FixedNumberFormat, so each cast
			// here holds. Example: code 11 is built as FixedNumberFormat(2), then gets the
			// thousands abbreviation and 0 decimal places. Code 9 starts from the default
			// FixedNumberFormat(0) and gets the same treatment.
			switch (dataType)
			{
			case 9:
			case 11:
				((FixedNumberFormat)numberFormat).setAbbreviation(Abbreviation.ThousandsInstance);
				((FixedNumberFormat)numberFormat).setNumberOfDecimalPlaces(0);
				break;
			case 10:
			case 12:
				((FixedNumberFormat)numberFormat).setAbbreviation(Abbreviation.MillionsInstance);
				((FixedNumberFormat)numberFormat).setNumberOfDecimalPlaces(0);
				break;
			case 0:
			case 3:
			case 5:
				((FixedNumberFormat)numberFormat).setNumberOfDecimalPlaces(0);
				break;
			case 1:
			case 6:
				((FixedNumberFormat)numberFormat).setNumberOfDecimalPlaces(1);
				break;
			case 2:
			case 4:
			case 7:
				((FixedNumberFormat)numberFormat).setNumberOfDecimalPlaces(2);
				break;
			}
			// The as-cast gives null when the object is not a ChartFormat; code 13 returns null.
			return numberFormat as cytanor.report.chart.format.ChartFormat;
		}

		/// <summary>
		/// Null-aware comparison by name only. Two nulls match and a single null does not;
		/// otherwise the names must be equal, so fields from different reports that share a name
		/// compare equal.
		/// </summary>
		private static bool compareFields(Field f1, Field f2)
		{
			if (f1 != null)
			{
				if (f2 == null)
				{
					return false;
				}
				string name = f1.getName();
				if (!String.instancehelper_equals(name, f2.getName()))
				{
					return false;
				}
			}
			else if (f2 != null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Copies sort and naming settings from a legacy group onto a group the new dataset already
		/// owns. syncGroup then reattaches any by-summary order to that dataset. Callers add all
		/// data fields to the dataset before calling, because syncGroup searches them.
		/// </summary>
		private static void copyGroup(Group sourceGroup, Group destGroup, Engine targetReport, BaseDataset dataset)
		{
			destGroup.setSort(sourceGroup.getSort());
			// Name mode 1 carries the DB field over and mode 2 a formula; any other value resets
			// the mode to 0.
			if (sourceGroup.getCustomizeGroupNameField() == 1)
			{
				destGroup.setCustomizeGroupNameField(1);
				destGroup.setGroupNameDbField(sourceGroup.getGroupNameDbField());
			}
			else if (sourceGroup.getCustomizeGroupNameField() == 2)
			{
				destGroup.setCustomizeGroupNameField(2);
				FormulaField groupNameFormula = sourceGroup.getGroupNameFormula();
				if (groupNameFormula == null)
				{
					destGroup.setGroupNameFormula(null);
				}
				else
				{
					// The formula text is registered as a new formula field named "group name" in
					// the target report's field collection. The destination group therefore points
					// at a field of the target engine and not at the source FormulaField. Each
					// call adds one such field.
					FormulaField formulaField = ReportRuntimeSupport.GetEngineHolder(targetReport).getFields().addFormulaField("group name", groupNameFormula.getFormula(), 3);
					destGroup.setGroupNameFormula(formulaField);
				}
			}
			else
			{
				destGroup.setCustomizeGroupNameField(0);
			}
			destGroup.setSectionWillBePrinted(sourceGroup.getSectionWillBePrinted());
			if (sourceGroup.getSpecifiedOrder() != null)
			{
				destGroup.setSpecifiedOrder(sourceGroup.getSpecifiedOrder());
			}
			if (sourceGroup.getBySummaryOrder() != null)
			{
				// syncGroup later removes and adds summary fields on this order, so it works on
				// the result of copy() and not on the object taken from the source group.
				destGroup.setBySummaryOrder(sourceGroup.getBySummaryOrder().copy());
			}
			// Sorts 3 and 4 are kept only when a specified order or a by-summary order came
			// across; otherwise the destination sort becomes 0. Example: a source with sort 3 and
			// neither order gives a destination sort of 0.
			if ((sourceGroup.getSort() == 3 || sourceGroup.getSort() == 4) && sourceGroup.getSpecifiedOrder() == null && sourceGroup.getBySummaryOrder() == null)
			{
				destGroup.setSort(0);
			}
			ChartConverter.syncGroup(destGroup, dataset);
		}

		/// <summary>
		/// For sort 4 with a by-summary order, swaps the order's first summary field for the
		/// matching field instance from dataset.getDataFields(), found through
		/// compareSummaryFields. If that first field is null or no data field matches, the order is
		/// removed and the sort reset to 0. The first sort field then either refers to one of the
		/// dataset's own fields or is gone.
		/// </summary>
		private static void syncGroup(Group group, BaseDataset dataset)
		{
			if (group.getSort() == 4 && group.getBySummaryOrder() != null)
			{
				BySummaryOrder bySummaryOrder = group.getBySummaryOrder();
				SummaryField summaryField = bySummaryOrder.getSummaryField(0);
				SummaryField summaryField2 = null;
				if (summaryField != null)
				{
					java.util.List dataFields = dataset.getDataFields();
					Iterator iterator = dataFields.iterator();
					while (iterator.hasNext())
					{
						object obj = iterator.next();
						if (ChartConverter.compareSummaryFields(summaryField, (SummaryField)obj))
						{
							summaryField2 = (SummaryField)obj;
							// Remove then add, so the dataset's own instance takes the place of
							// the copied one in the order.
							bySummaryOrder.removeSummaryField(0);
							bySummaryOrder.addSummaryField(summaryField2);
							// Stops at the first match; later equal data fields are not
							// considered.
							break;
						}
					}
				}
				if (summaryField2 == null)
				{
					group.setBySummaryOrder(null);
					group.setSort(0);
				}
			}
		}

		/// <summary>
		/// Builds a java.text.DecimalFormat pattern string from legacy value properties. Number
		/// format type 2 starts from the locale's integer or currency pattern. Any other type
		/// assembles a digit part from the thousands-separator and leading-zero flags plus decimal
		/// places. It then adds a negative subpattern after ';', chosen by negative type and, when
		/// a currency symbol is used, by currency position: 0 and 1 put the symbol and separator
		/// before the digits, 2 and 3 after.
		/// </summary>
		private static string convertToPattern(ValueProperties vp, Locale l)
		{
			StringBuilder stringBuilder = new StringBuilder();
			if (vp.getNumberFormatType() == 2)
			{
				if (vp.getCurrencySymbolType() == 0)
				{
					// Type 2 without a currency symbol extends the locale integer pattern with
					// decimals. Example: if that pattern is "#,##0" and two decimal places are
					// set, the result is "#,##0.00". No negative subpattern is added on this path.
					DecimalFormat decimalFormat = (DecimalFormat)NumberFormat.getIntegerInstance(l);
					stringBuilder.append(decimalFormat.toPattern());
					if (vp.getNDecimalPlaces() > 0)
					{
						stringBuilder.append('.');
						for (int i = 0; i < vp.getNDecimalPlaces(); i++)
						{
							stringBuilder.append('0');
						}
					}
				}
				else
				{
					// With a currency symbol, the locale currency pattern is used as it is and the
					// decimal-place count is not applied.
					stringBuilder.append(((DecimalFormat)NumberFormat.getCurrencyInstance(l)).toPattern());
				}
			}
			else
			{
				// Digit part: with a thousands separator it is "#,##0" or "#,###", otherwise
				// "###0" or "####". The final 0 appears when leading zero is on.
				if (vp.getUseThousandsSeparator())
				{
					if (vp.getUseLeadingZero())
					{
						stringBuilder.append("#,##0");
					}
					else
					{
						stringBuilder.append("#,###");
					}
				}
				else if (vp.getUseLeadingZero())
				{
					stringBuilder.append("###0");
				}
				else
				{
					stringBuilder.append("####");
				}
				// Example: separator and leading zero on with 2 decimals gives "#,##0.00".
				if (vp.getNDecimalPlaces() > 0)
				{
					stringBuilder.append('.');
					for (int j = 0; j < vp.getNDecimalPlaces(); j++)
					{
						stringBuilder.append('0');
					}
				}
				if (vp.getCurrencySymbolType() == 0)
				{
					// Without currency, negative types 0 to 3 produce "P;P", "P;-P", "P;P-" and
					// "P;(P)", where P is the digit part. Example: type 3 with "#,##0.00" gives
					// "#,##0.00;(#,##0.00)". Other negative types leave P alone with no ';'.
					switch (vp.getNegativeType())
					{
					case 0:
						{
							StringBuilder pattern = new StringBuilder();
							pattern.append(stringBuilder);
							pattern.append(';');
							pattern.append(stringBuilder);
							stringBuilder = pattern;
							break;
						}
					case 1:
						{
							StringBuilder pattern = new StringBuilder();
							pattern.append(stringBuilder);
							pattern.append(';');
							pattern.append('-');
							pattern.append(stringBuilder);
							stringBuilder = pattern;
							break;
						}
					case 2:
						{
							StringBuilder pattern = new StringBuilder();
							pattern.append(stringBuilder);
							pattern.append(';');
							pattern.append(stringBuilder);
							pattern.append('-');
							stringBuilder = pattern;
							break;
						}
					case 3:
						{
							StringBuilder pattern = new StringBuilder();
							pattern.append(stringBuilder);
							pattern.append(';');
							pattern.append('(');
							pattern.append(stringBuilder);
							pattern.append(')');
							stringBuilder = pattern;
							break;
						}
					}
				}
				else
				{
					// With currency, symbol and separator are joined to the digits in position
					// order. Any position or negative type that no branch below matches leaves
					// just the digit part.
					switch (vp.getNegativeType())
					{
					// Type 0 repeats the positive form. Example: symbol "$", empty separator,
					// position 0 and digits "0.00" give "$0.00;$0.00".
					case 0:
						{
							StringBuilder positive = new StringBuilder();
							if (vp.getCurrencyPosition() == 0 || vp.getCurrencyPosition() == 1)
							{
								positive.append(vp.getCurrencySymbol()).append(vp.getCurrencySeparator());
								positive.append(stringBuilder);
							}
							else
							{
								positive.append(stringBuilder);
								positive.append(vp.getCurrencySeparator()).append(vp.getCurrencySymbol());
							}
							StringBuilder pattern = new StringBuilder();
							pattern.append(positive);
							pattern.append(';');
							pattern.append(positive);
							stringBuilder = pattern;
							break;
						}
					case 1:
						{
							// Type 1 at position 0 puts the minus between symbol and digits:
							// "$0.00;$-0.00".
							if (vp.getCurrencyPosition() == 0)
							{
								StringBuilder positive = new StringBuilder();
								positive.append(vp.getCurrencySymbol()).append(vp.getCurrencySeparator());
								positive.append(stringBuilder);
								StringBuilder negative = new StringBuilder();
								negative.append(vp.getCurrencySymbol()).append(vp.getCurrencySeparator());
								negative.append('-');
								negative.append(stringBuilder);
								stringBuilder = positive;
								stringBuilder.append(';');
								stringBuilder.append(negative);
							}
							// Position 1 puts the minus before the symbol: "$0.00;-$0.00".
							if (vp.getCurrencyPosition() == 1)
							{
								StringBuilder positive = new StringBuilder();
								positive.append(vp.getCurrencySymbol()).append(vp.getCurrencySeparator());
								positive.append(stringBuilder);
								StringBuilder pattern = new StringBuilder();
								pattern.append(positive);
								pattern.append(';');
								pattern.append('-');
								pattern.append(positive);
								stringBuilder = pattern;
							}
							// Positions 2 and 3 first append separator and symbol to the digits,
							// then prefix the minus: "0.00$;-0.00$".
							if (vp.getCurrencyPosition() == 2 || vp.getCurrencyPosition() == 3)
							{
								stringBuilder.append(vp.getCurrencySeparator()).append(vp.getCurrencySymbol());
								StringBuilder pattern = new StringBuilder();
								pattern.append(stringBuilder);
								pattern.append(';');
								pattern.append('-');
								pattern.append(stringBuilder);
								stringBuilder = pattern;
							}
							break;
						}
					case 2:
						{
							// Type 2 at positions 0 and 1 puts the minus last: "$0.00;$0.00-".
							if (vp.getCurrencyPosition() == 0 || vp.getCurrencyPosition() == 1)
							{
								StringBuilder positive = new StringBuilder();
								positive.append(vp.getCurrencySymbol()).append(vp.getCurrencySeparator());
								positive.append(stringBuilder);
								StringBuilder pattern = new StringBuilder();
								pattern.append(positive);
								pattern.append(';');
								pattern.append(positive);
								pattern.append('-');
								stringBuilder = pattern;
							}
							// Position 3 puts the minus after the symbol: "0.00$;0.00$-".
							if (vp.getCurrencyPosition() == 3)
							{
								stringBuilder.append(vp.getCurrencySeparator()).append(vp.getCurrencySymbol());
								StringBuilder pattern = new StringBuilder();
								pattern.append(stringBuilder);
								pattern.append(';');
								pattern.append(stringBuilder);
								pattern.append('-');
								stringBuilder = pattern;
							}
							// Position 2 puts the minus between digits and symbol: "0.00$;0.00-$".
							if (vp.getCurrencyPosition() == 2)
							{
								StringBuilder positive = new StringBuilder();
								positive.append(stringBuilder);
								positive.append(vp.getCurrencySeparator()).append(vp.getCurrencySymbol());
								StringBuilder negative = new StringBuilder();
								negative.append(stringBuilder);
								negative.append('-');
								negative.append(vp.getCurrencySeparator()).append(vp.getCurrencySymbol());
								stringBuilder = positive;
								stringBuilder.append(';');
								stringBuilder.append(negative);
							}
							break;
						}
					case 3:
						{
							// Type 3 at position 1 wraps symbol and digits in parentheses:
							// "$0.00;($0.00)".
							if (vp.getCurrencyPosition() == 1)
							{
								StringBuilder positive = new StringBuilder();
								positive.append(vp.getCurrencySymbol()).append(vp.getCurrencySeparator());
								positive.append(stringBuilder);
								StringBuilder pattern = new StringBuilder();
								pattern.append(positive);
								pattern.append(';');
								pattern.append('(');
								pattern.append(positive);
								pattern.append(')');
								stringBuilder = pattern;
							}
							// Position 3 wraps digits and symbol: "0.00$;(0.00$)".
							if (vp.getCurrencyPosition() == 3)
							{
								stringBuilder.append(vp.getCurrencySeparator()).append(vp.getCurrencySymbol());
								StringBuilder pattern = new StringBuilder();
								pattern.append(stringBuilder);
								pattern.append(';');
								pattern.append('(');
								pattern.append(stringBuilder);
								pattern.append(')');
								stringBuilder = pattern;
							}
							// Position 0 keeps the symbol outside on the left: "$0.00;$(0.00)".
							if (vp.getCurrencyPosition() == 0)
							{
								StringBuilder positive = new StringBuilder();
								positive.append(vp.getCurrencySymbol()).append(vp.getCurrencySeparator());
								positive.append(stringBuilder);
								StringBuilder negative = new StringBuilder();
								negative.append(vp.getCurrencySymbol()).append(vp.getCurrencySeparator());
								negative.append('(').append(stringBuilder).append(')');
								stringBuilder = positive;
								stringBuilder.append(';');
								stringBuilder.append(negative);
							}
							// Position 2 keeps the symbol outside on the right: "0.00$;(0.00)$".
							if (vp.getCurrencyPosition() == 2)
							{
								StringBuilder positive = new StringBuilder();
								positive.append(stringBuilder);
								positive.append(vp.getCurrencySeparator()).append(vp.getCurrencySymbol());
								StringBuilder negative = new StringBuilder();
								negative.append('(').append(stringBuilder).append(')');
								negative.append(vp.getCurrencySeparator()).append(vp.getCurrencySymbol());
								stringBuilder = positive;
								stringBuilder.append(';');
								stringBuilder.append(negative);
							}
							break;
						}
					}
				}
			}
			return stringBuilder.toString();
		}

		/// <summary>
		/// Builds the dataset for standard and pie plots. Data type 44 uses getFieldCount summary
		/// fields and the group selection criteria. Data type 43 uses one field read through
		/// getDBField and sets groupCount to 2 when the element has summary fields, else 1. Any
		/// other data type leaves fieldCount at -1, so no dataset is built and the plot receives
		/// null. An IllegalArgumentException is logged with the localized DatasetCorrupt message,
		/// and setDataset is skipped if the exception came before it.
		/// </summary>
		private static void applyDataset(ChartElement od, Chart2 nd, AbstractPlot seriesPlot)
		{
			AbstractDataset abstractDataset = null;
			try
			{
				int groupCount = od.getGroupCount();
				int fieldCount = -1;
				// flag marks data type 43 and switches field access to getDBField further down.
				bool flag = od.getDataType() == 43;
				if (od.getDataType() == 44)
				{
					fieldCount = od.getFieldCount();
				}
				else if (flag)
				{
					fieldCount = 1;
					if (od.hasSummaryFields())
					{
						groupCount = 2;
					}
					else
					{
						groupCount = 1;
					}
				}
				// Selection criteria matter only when there are no groups, since any group forces
				// type 2. Example: data type 44, criteria 0 and groupCount 1 give a
				// OneGroupDataset, not a ForAllRecordsDataset.
				if (fieldCount > 0)
				{
					int type = 2;
					if (od.getDataType() == 44)
					{
						type = od.getGroupSelectionCriteria();
					}
					if (groupCount > 0)
					{
						type = 2;
					}
					switch (type)
					{
					// Cases 0 and 1 copy the summary fields in order, and the show-percent call
					// relies on data field i being the one just added for summary field i.
					case 0:
						{
							ForAllRecordsDataset forAllRecordsDataset = new ForAllRecordsDataset(nd);
							abstractDataset = forAllRecordsDataset;
							for (int i = 0; i < fieldCount; i++)
							{
								SummaryField summaryField = od.getSummaryField(i);
								forAllRecordsDataset.addDataField(summaryField.getSummaryOperation(), summaryField.getField(), summaryField.getField2nd(), summaryField.getSummaryNth());
								forAllRecordsDataset.getDataField(i).setShowPercentVal(summaryField.getShowPercentVal());
							}
							break;
						}
					case 1:
						{
							ForEachRecordDataset forEachRecordDataset = new ForEachRecordDataset(nd);
							abstractDataset = forEachRecordDataset;
							for (int i = 0; i < fieldCount; i++)
							{
								SummaryField summaryField = od.getSummaryField(i);
								forEachRecordDataset.addDataField(summaryField.getSummaryOperation(), summaryField.getField(), summaryField.getField2nd(), summaryField.getSummaryNth());
								forEachRecordDataset.getDataField(i).setShowPercentVal(summaryField.getShowPercentVal());
							}
							// For a bar style with a single data field, color-by-series is
							// switched off.
							if (seriesPlot.getStyle() is BarStyle && fieldCount == 1)
							{
								seriesPlot.setColorBySeries(false);
							}
							break;
						}
					case 2:
						if (groupCount == 1)
						{
							OneGroupDataset oneGroupDataset = new OneGroupDataset(nd);
							abstractDataset = oneGroupDataset;
							for (int i = 0; i < fieldCount; i++)
							{
								SummaryField summaryField;
								if (flag)
								{
									// For data type 43 the fields come from getDBField and are
									// cast to SummaryField.
									summaryField = (SummaryField)od.getDBField(i);
								}
								else
								{
									summaryField = od.getSummaryField(i);
								}
								oneGroupDataset.addDataField(summaryField.getSummaryOperation(), summaryField.getField(), summaryField.getField2nd(), summaryField.getSummaryNth());
								oneGroupDataset.getDataField(i).setShowPercentVal(summaryField.getShowPercentVal());
							}
							// Data type 43 takes the category from the group of the first summary
							// field; otherwise DB field 0 and group 0 supply it. copyGroup runs
							// after the data fields are in place so that syncGroup can match
							// by-summary sorts.
							if (flag)
							{
								Group group = ((SummaryField)od.getDBField(0)).getGroup();
								oneGroupDataset.setCategoryGroup(group.getField());
								Group categoryGroup = oneGroupDataset.getCategoryGroup();
								ChartConverter.copyGroup(group, categoryGroup, nd.getEngine(), oneGroupDataset);
							}
							else
							{
								oneGroupDataset.setCategoryGroup(od.getDBField(0));
								Group categoryGroup = oneGroupDataset.getCategoryGroup();
								ChartConverter.copyGroup(od.getGroup(0), categoryGroup, nd.getEngine(), oneGroupDataset);
							}
							if (seriesPlot.getStyle() is BarStyle && fieldCount == 1)
							{
								seriesPlot.setColorBySeries(false);
							}
						}
						else if (groupCount == 2)
						{
							// With two groups, a single pie (not a multiple pie) gets a one-group
							// dataset. It uses the second legacy group, index 1, or for data type
							// 43 the summary field's group. Other plots get a TwoGroupsDataset.
							// Either way only the first summary field is used.
							if (seriesPlot is PiePlot && !(seriesPlot is MultiplePiePlot))
							{
								abstractDataset = new OneGroupDataset(nd);
							}
							else
							{
								abstractDataset = new TwoGroupsDataset(nd);
							}
							SummaryField summaryField;
							if (flag)
							{
								summaryField = (SummaryField)od.getDBField(0);
							}
							else
							{
								summaryField = od.getSummaryField(0);
							}
							if (abstractDataset is OneGroupDataset)
							{
								OneGroupDataset oneGroupDataset = (OneGroupDataset)abstractDataset;
								oneGroupDataset.addDataField(summaryField.getSummaryOperation(), summaryField.getField(), summaryField.getField2nd(), summaryField.getSummaryNth());
								oneGroupDataset.getDataField(0).setShowPercentVal(summaryField.getShowPercentVal());
								if (flag)
								{
									Group group = ((SummaryField)od.getDBField(0)).getGroup();
									oneGroupDataset.setCategoryGroup(group.getField());
									Group categoryGroup = oneGroupDataset.getCategoryGroup();
									ChartConverter.copyGroup(group, categoryGroup, nd.getEngine(), (BaseDataset)abstractDataset);
								}
								else
								{
									oneGroupDataset.setCategoryGroup(od.getDBField(1));
									Group categoryGroup = oneGroupDataset.getCategoryGroup();
									ChartConverter.copyGroup(od.getGroup(1), categoryGroup, nd.getEngine(), (BaseDataset)abstractDataset);
								}
							}
							else
							{
								// TwoGroupsDataset takes one data field through setDataField, with
								// no index.
								TwoGroupsDataset twoGroupsDataset = (TwoGroupsDataset)abstractDataset;
								twoGroupsDataset.setDataField(summaryField.getSummaryOperation(), summaryField.getField(), summaryField.getField2nd(), summaryField.getSummaryNth());
								twoGroupsDataset.getDataField().setShowPercentVal(summaryField.getShowPercentVal());
								if (flag)
								{
									Group seriesSource = ((SummaryField)od.getDBField(0)).getGroup();
									try
									{
										// For data type 43 the series group is the summary field's
										// group, and the category is the group before it from
										// ChartAxisUtil.getPreviousGroup. Any exception here
										// discards the two-group dataset and falls back to a
										// one-group dataset whose category is the summary field's
										// group.
										Group categorySource = ChartAxisUtil.getPreviousGroup(seriesSource, od.getEngine());
										twoGroupsDataset.setCategoryGroup(categorySource.getField());
										Group categoryGroup = twoGroupsDataset.getCategoryGroup();
										ChartConverter.copyGroup(categorySource, categoryGroup, nd.getEngine(), (BaseDataset)abstractDataset);
										twoGroupsDataset.setSeriesGroup(seriesSource.getField());
										Group seriesGroup = twoGroupsDataset.getSeriesGroup();
										ChartConverter.copyGroup(seriesSource, seriesGroup, nd.getEngine(), (BaseDataset)abstractDataset);
									}
									catch (System.Exception)
									{
										OneGroupDataset fallbackDataset = new OneGroupDataset(nd);
										abstractDataset = fallbackDataset;
										fallbackDataset.addDataField(summaryField.getSummaryOperation(), summaryField.getField(), summaryField.getField2nd(), summaryField.getSummaryNth());
										fallbackDataset.getDataField(0).setShowPercentVal(summaryField.getShowPercentVal());
										fallbackDataset.setCategoryGroup(seriesSource.getField());
										Group fallbackCategoryGroup = fallbackDataset.getCategoryGroup();
										ChartConverter.copyGroup(seriesSource, fallbackCategoryGroup, nd.getEngine(), fallbackDataset);
									}
								}
								else
								{
									// Otherwise legacy group 0 becomes the category and group 1
									// the series.
									twoGroupsDataset.setCategoryGroup(od.getDBField(0));
									Group categoryGroup = twoGroupsDataset.getCategoryGroup();
									ChartConverter.copyGroup(od.getGroup(0), categoryGroup, nd.getEngine(), (BaseDataset)abstractDataset);
									twoGroupsDataset.setSeriesGroup(od.getDBField(1));
									Group seriesGroup = twoGroupsDataset.getSeriesGroup();
									ChartConverter.copyGroup(od.getGroup(1), seriesGroup, nd.getEngine(), (BaseDataset)abstractDataset);
								}
							}
						}
						break;
					}
				}
				// MultiplePiePlot is tested before PiePlot because it is also a PiePlot
				// (convertPieChart accepts it as one) but takes a StandardDataset. A plot of any
				// other type gets no dataset.
				if (seriesPlot is StandardPlot)
				{
					((StandardPlot)seriesPlot).setDataset((StandardDataset)abstractDataset);
				}
				else if (seriesPlot is MultiplePiePlot)
				{
					((MultiplePiePlot)seriesPlot).setDataset((StandardDataset)abstractDataset);
				}
				else if (seriesPlot is PiePlot)
				{
					((PiePlot)seriesPlot).setDataset((PieDataset)abstractDataset);
				}
			}
			catch (IllegalArgumentException ex)
			{
				BaseUtils.error(ChartAxisUtil.getMsg("DatasetCorrupt", nd.getLocalizationResources()));
				BaseUtils.error(ex);
			}
		}

		/// <summary>
		/// Area charts get the common and standard options and the dataset, and their outline is
		/// drawn.
		/// </summary>
		private static void convertAreaChart(ChartElement od, Chart2 nd, AreaPlot seriesPlot)
		{
			ChartConverter.processPlotOptions(od, seriesPlot);
			ChartConverter.processStandardPlotOptions(od, seriesPlot);
			ChartConverter.applyDataset(od, nd, seriesPlot);
			seriesPlot.setDrawOutline(true);
			nd.setPlot(seriesPlot);
		}

		/// <summary>
		/// Bar charts follow the same sequence as area charts, with a bar margin of 0.1.
		/// </summary>
		private static void convertBarChart(ChartElement od, Chart2 nd, BarPlot seriesPlot)
		{
			ChartConverter.processPlotOptions(od, seriesPlot);
			ChartConverter.processStandardPlotOptions(od, seriesPlot);
			ChartConverter.applyDataset(od, nd, seriesPlot);
			seriesPlot.setBarMarginPercent(0.1);
			nd.setPlot(seriesPlot);
		}

		/// <summary>
		/// After the standard pass, 3D charts rework three axes. The series axis loses its title
		/// and takes its position from the element's flags. The data axis keeps its title text but
		/// gets color 0. The category axis title font is scaled from the element height.
		/// </summary>
		private static void convert3DChart(ChartElement od, Chart2 nd, Chart3DPlot seriesPlot)
		{
			ChartConverter.processPlotOptions(od, seriesPlot);
			ChartConverter.processStandardPlotOptions(od, seriesPlot);
			ChartConverter.applyDataset(od, nd, seriesPlot);
			BaseAxis seriesAxis = seriesPlot.getSeriesAxis();
			AxisPosition axisPosition = AxisPosition.NoneValue;
			if (od.isLeftVertical())
			{
				axisPosition = AxisPosition.OnMinValue;
			}
			// Top-horizontal is checked after left-vertical, so it wins when both flags are set.
			if (od.isTopHorizontal())
			{
				axisPosition = AxisPosition.OnMaxValue;
			}
			seriesAxis.setAxisPosition(axisPosition);
			ChartTitle title = seriesAxis.getTitle();
			title.setTitle("");
			title.setShowAutoTitle(false);
			seriesAxis.setTitle(title);
			Font tickLabelFont = new Font("SansSerif", Font.PLAIN, 12);
			seriesAxis.setTickLabelFont(tickLabelFont);
			seriesAxis.setTickLabelColor(0);
			seriesPlot.setSeriesAxis(seriesAxis);
			DiscreteNumberAxis dataAxis = seriesPlot.getDataAxis();
			ChartTitle title2 = dataAxis.getTitle();
			title2.setColor(0);
			dataAxis.setTitle(title2);
			Font tickLabelFont2 = new Font("SansSerif", Font.PLAIN, 12);
			dataAxis.setTickLabelFont(tickLabelFont2);
			dataAxis.setTickLabelColor(0);
			seriesPlot.setDataAxis(dataAxis);
			BaseAxis categoryAxis = seriesPlot.getCategoryAxis();
			ChartTitle title3 = categoryAxis.getTitle();
			title3.setColor(0);
			// Integer division with a floor of 10. Example: height 4500 gives 4500/15=300, then
			// 300/25=12. Height 3000 gives 8, which is raised to 10.
			int num = od.getHeight() / 15 / 25;
			if (num < 10)
			{
				num = 10;
			}
			Font font = title3.getFont();
			ChartTitle chartTitle = title3;
			chartTitle.setFont(new Font(font.getName(), font.getStyle(), num));
			categoryAxis.setTitle(title3);
			Font tickLabelFont3 = categoryAxis.getTickLabelFont();
			// Keeps the current tick label font family but forces style 0 and size 12.
			Font tickLabelFont4 = new Font(tickLabelFont3.getName(), 0, 12);
			categoryAxis.setTickLabelFont(tickLabelFont4);
			categoryAxis.setTickLabelColor(16711680);
			seriesPlot.setCategoryAxis(categoryAxis);
			nd.setPlot(seriesPlot);
		}

		/// <summary>
		/// Builds a Gantt dataset. Criteria 0 or 1 give a record-level dataset; criteria 2 gives a
		/// one- or two-group dataset depending on groupCount. Fields fill the start, end and
		/// progress slots in order. Start and end use operation 20, progress keeps the field's own
		/// operation, and fields past the third are not used. Errors are logged as in applyDataset.
		/// </summary>
		private static void applyGanttDataset(ChartElement od, Chart2 nd, GanttPlot seriesPlot)
		{
			cytanor.report.chart.dataset.GanttForEachRecordDataset ganttForEachRecordDataset = null;
			try
			{
				int groupCount = od.getGroupCount();
				int fieldCount = od.getFieldCount();
				if (fieldCount > 0)
				{
					switch (od.getGroupSelectionCriteria())
					{
					case 0:
					case 1:
						ganttForEachRecordDataset = new cytanor.report.chart.dataset.GanttForEachRecordDataset(nd);
						break;
					case 2:
						if (groupCount == 1)
						{
							ganttForEachRecordDataset = new cytanor.report.chart.dataset.GanttOneGroupDataset(nd);
						}
						else if (groupCount == 2)
						{
							ganttForEachRecordDataset = new GanttTwoGroupsDataset(nd);
						}
						break;
					}
					for (int i = 0; i < fieldCount; i++)
					{
						SummaryField summaryField = od.getSummaryField(i);
						if (ganttForEachRecordDataset.getStartField() == null)
						{
							ganttForEachRecordDataset.setStartField(20, summaryField.getField(), summaryField.getField2nd(), summaryField.getSummaryNth());
							ganttForEachRecordDataset.getStartField().setShowPercentVal(summaryField.getShowPercentVal());
						}
						else if (ganttForEachRecordDataset.getEndField() == null)
						{
							ganttForEachRecordDataset.setEndField(20, summaryField.getField(), summaryField.getField2nd(), summaryField.getSummaryNth());
							ganttForEachRecordDataset.getEndField().setShowPercentVal(summaryField.getShowPercentVal());
						}
						else if (ganttForEachRecordDataset.getProgressField() == null)
						{
							ganttForEachRecordDataset.setProgressField(summaryField.getSummaryOperation(), summaryField.getField(), summaryField.getField2nd(), summaryField.getSummaryNth());
							ganttForEachRecordDataset.getProgressField().setShowPercentVal(summaryField.getShowPercentVal());
						}
					}
					// The category comes from DB field 0 and group 0. The nested series step runs
					// for groupCount 2 and casts to GanttTwoGroupsDataset to use DB field 1 and
					// group 1.
					if (ganttForEachRecordDataset is cytanor.report.chart.dataset.GanttOneGroupDataset && groupCount > 0)
					{
						((cytanor.report.chart.dataset.GanttOneGroupDataset)ganttForEachRecordDataset).setCategoryGroup(od.getDBField(0));
						Group categoryGroup = ((cytanor.report.chart.dataset.GanttOneGroupDataset)ganttForEachRecordDataset).getCategoryGroup();
						ChartConverter.copyGroup(od.getGroup(0), categoryGroup, nd.getEngine(), ganttForEachRecordDataset);
						if (groupCount == 2)
						{
							((GanttTwoGroupsDataset)ganttForEachRecordDataset).setSeriesGroup(od.getDBField(1));
							Group seriesGroup = ((GanttTwoGroupsDataset)ganttForEachRecordDataset).getSeriesGroup();
							ChartConverter.copyGroup(od.getGroup(1), seriesGroup, nd.getEngine(), ganttForEachRecordDataset);
						}
					}
				}
				// With no fields the dataset stays null, and setDataset receives null.
				seriesPlot.setDataset(ganttForEachRecordDataset);
			}
			catch (IllegalArgumentException ex)
			{
				BaseUtils.error(ChartAxisUtil.getMsg("DatasetCorrupt", nd.getLocalizationResources()));
				BaseUtils.error(ex);
			}
		}

		/// <summary>
		/// Line charts also set how out-of-scale paths are drawn (DrawOnMax when the legacy flag is
		/// set, else DoNotDraw) and whether lines connect.
		/// </summary>
		private static void convertLineChart(ChartElement od, Chart2 nd, LinePlot seriesPlot)
		{
			ChartConverter.processPlotOptions(od, seriesPlot);
			ChartConverter.processStandardPlotOptions(od, seriesPlot);
			ChartConverter.applyDataset(od, nd, seriesPlot);
			DrawOutOfScale drawOutOfScale = DrawOutOfScale.DoNotDrawInstance;
			if (od.getDrawPathOutsideScale())
			{
				drawOutOfScale = DrawOutOfScale.DrawOnMaxInstance;
			}
			seriesPlot.setDrawOutOfScale(drawOutOfScale);
			seriesPlot.setDrawConnectedLines(od.isDrawConnectedLines());
			nd.setPlot(seriesPlot);
		}

		/// <summary>
		/// Pie charts skip processStandardPlotOptions. After the common options and the dataset
		/// they set legend layout, label visibility, label format, font, color and gap.
		/// </summary>
		private static void convertPieChart(ChartElement od, Chart2 nd, PiePlot seriesPlot)
		{
			ChartConverter.processPlotOptions(od, seriesPlot);
			ChartConverter.applyDataset(od, nd, seriesPlot);
			PieLegendLayout pieLegendLayout = PieLegendLayout.ShowLabelOnly;
			// Legacy layout 1 maps to amount, 0 to percentage and 2 to both; anything else, 3
			// included, keeps label only.
			switch (od.getPieLegendLayout())
			{
			case 1:
				pieLegendLayout = PieLegendLayout.ShowLabelWithAmount;
				break;
			case 0:
				pieLegendLayout = PieLegendLayout.ShowLabelWithPercentage;
				break;
			case 2:
				pieLegendLayout = PieLegendLayout.ShowLabelWithAmountAndPercentage;
				break;
			}
			seriesPlot.setLegendLayout(pieLegendLayout);
			// For text display type 3, processPlotOptions set showLabel false and showValue true;
			// here both are turned on.
			if (od.getTextDisplayType() == 3)
			{
				seriesPlot.setShowLabel(true);
				seriesPlot.setShowValue(true);
			}
			// When neither labels nor values are shown and the layout is not 3, the label format
			// from processPlotOptions is replaced. It becomes FixedNumberFormat(1) for layout 0
			// and (0) otherwise, and both are then set to 2 decimal places.
			if (!seriesPlot.isShowLabel() && !seriesPlot.isShowValue() && od.getPieLegendLayout() != 3)
			{
				FixedNumberFormat fixedNumberFormat;
				switch (od.getPieLegendLayout())
				{
				case 0:
					fixedNumberFormat = new cytanor.report.chart.format.FixedNumberFormat(1);
					break;
				default:
					fixedNumberFormat = new cytanor.report.chart.format.FixedNumberFormat(0);
					break;
				}
				fixedNumberFormat.setNumberOfDecimalPlaces(2);
				seriesPlot.setItemLabelFormat(fixedNumberFormat);
			}
			seriesPlot.setItemLabelFont(od.getTextFont());
			// A getColor result of -1 is treated as no color set, here and in the other color
			// lookups.
			if (od.getColor(10445) != -1)
			{
				seriesPlot.setItemLabelColor(od.getColor(10445));
			}
			seriesPlot.setItemLabelGap(0.02);
			nd.setPlot(seriesPlot);
		}

		/// <summary>
		/// Polar charts use gray axis lines and gridlines on both axes, converted through
		/// ColorUtils.toCcColor.
		/// </summary>
		private static void convertPolarChart(ChartElement od, Chart2 nd, PolarPlot seriesPlot)
		{
			ChartConverter.processPlotOptions(od, seriesPlot);
			ChartConverter.processStandardPlotOptions(od, seriesPlot);
			ChartConverter.applyDataset(od, nd, seriesPlot);
			int ccColor = ColorUtils.toCcColor(Color.gray);
			BaseAxis categoryAxis = seriesPlot.getCategoryAxis();
			categoryAxis.setAxisLineColor(ccColor);
			categoryAxis.setGridlineColor(ccColor);
			DiscreteNumberAxis dataAxis = seriesPlot.getDataAxis();
			dataAxis.setAxisLineColor(ccColor);
			dataAxis.setGridlineColor(ccColor);
			nd.setPlot(seriesPlot);
		}

		/// <summary>
		/// Criteria 0, 1 and 2 choose all-records, each-record or one-group stock datasets. Fields
		/// fill low, high, open and close in that order. A one-group dataset uses group 0 when
		/// there is one group and group 1 when there are two.
		/// </summary>
		private static void applyStockDataset(ChartElement od, Chart2 nd, StockPlot seriesPlot)
		{
			cytanor.report.chart.dataset.StockForAllRecordsDataset stockForAllRecordsDataset = null;
			try
			{
				int groupCount = od.getGroupCount();
				int fieldCount = od.getFieldCount();
				if (fieldCount > 0)
				{
					switch (od.getGroupSelectionCriteria())
					{
					case 0:
						stockForAllRecordsDataset = new cytanor.report.chart.dataset.StockForAllRecordsDataset(nd);
						break;
					case 1:
						stockForAllRecordsDataset = new cytanor.report.chart.dataset.StockForEachRecordDataset(nd);
						break;
					case 2:
						stockForAllRecordsDataset = new cytanor.report.chart.dataset.StockOneGroupDataset(nd);
						break;
					}
					for (int i = 0; i < fieldCount; i++)
					{
						SummaryField summaryField = od.getSummaryField(i);
						if (stockForAllRecordsDataset.getLowField() == null)
						{
							stockForAllRecordsDataset.setLowField(summaryField.getSummaryOperation(), summaryField.getField(), summaryField.getField2nd(), summaryField.getSummaryNth());
							stockForAllRecordsDataset.getLowField().setShowPercentVal(summaryField.getShowPercentVal());
						}
						else if (stockForAllRecordsDataset.getHighField() == null)
						{
							stockForAllRecordsDataset.setHighField(summaryField.getSummaryOperation(), summaryField.getField(), summaryField.getField2nd(), summaryField.getSummaryNth());
							stockForAllRecordsDataset.getHighField().setShowPercentVal(summaryField.getShowPercentVal());
						}
						else if (stockForAllRecordsDataset.getOpenField() == null)
						{
							stockForAllRecordsDataset.setOpenField(summaryField.getSummaryOperation(), summaryField.getField(), summaryField.getField2nd(), summaryField.getSummaryNth());
							stockForAllRecordsDataset.getOpenField().setShowPercentVal(summaryField.getShowPercentVal());
						}
						else if (stockForAllRecordsDataset.getCloseField() == null)
						{
							stockForAllRecordsDataset.setCloseField(summaryField.getSummaryOperation(), summaryField.getField(), summaryField.getField2nd(), summaryField.getSummaryNth());
							stockForAllRecordsDataset.getCloseField().setShowPercentVal(summaryField.getShowPercentVal());
						}
					}
					if (stockForAllRecordsDataset is cytanor.report.chart.dataset.StockOneGroupDataset)
					{
						if (groupCount == 1)
						{
							((cytanor.report.chart.dataset.StockOneGroupDataset)stockForAllRecordsDataset).setCategoryGroup(od.getDBField(0));
							Group categoryGroup = ((cytanor.report.chart.dataset.StockOneGroupDataset)stockForAllRecordsDataset).getCategoryGroup();
							ChartConverter.copyGroup(od.getGroup(0), categoryGroup, nd.getEngine(), stockForAllRecordsDataset);
						}
						else if (groupCount == 2)
						{
							((cytanor.report.chart.dataset.StockOneGroupDataset)stockForAllRecordsDataset).setCategoryGroup(od.getDBField(1));
							Group categoryGroup2 = ((cytanor.report.chart.dataset.StockOneGroupDataset)stockForAllRecordsDataset).getCategoryGroup();
							ChartConverter.copyGroup(od.getGroup(1), categoryGroup2, nd.getEngine(), stockForAllRecordsDataset);
						}
					}
				}
				// Fallback when high is missing, or when the high-low-open-close style lacks open
				// or close. A field is taken from DB field 0 when groups exist, else from the
				// first summary field, with operation 6 unless its value type is 6 or 7 (then 0).
				// High is set in either case, so an existing high is replaced, while open and
				// close are filled only where missing. Example: that style with three fields sets
				// low, high and open; the fallback then replaces high and fills close.
				if (stockForAllRecordsDataset.getHighField() == null || (seriesPlot.getStyle().equals(StockStyle.StockHighLowOpenCloseInstance) && (stockForAllRecordsDataset.getOpenField() == null || stockForAllRecordsDataset.getCloseField() == null)))
				{
					Field field = null;
					int type = 0;
					if (groupCount > 0 && od.getDBField(0) != null)
					{
						field = od.getDBField(0);
					}
					else if (fieldCount > 0 && od.getSummaryField(0) != null)
					{
						field = od.getSummaryField(0).getField();
					}
					if (field != null && field.getValueType() != 6 && field.getValueType() != 7)
					{
						type = 6;
					}
					if (field != null)
					{
						stockForAllRecordsDataset.setHighField(type, field, null, 0);
						if (seriesPlot.getStyle().equals(StockStyle.StockHighLowOpenCloseInstance))
						{
							if (stockForAllRecordsDataset.getOpenField() == null)
							{
								stockForAllRecordsDataset.setOpenField(type, field, null, 0);
							}
							if (stockForAllRecordsDataset.getCloseField() == null)
							{
								stockForAllRecordsDataset.setCloseField(type, field, null, 0);
							}
						}
					}
				}
				seriesPlot.setDataset(stockForAllRecordsDataset);
			}
			catch (IllegalArgumentException ex)
			{
				BaseUtils.error(ChartAxisUtil.getMsg("DatasetCorrupt", nd.getLocalizationResources()));
				BaseUtils.error(ex);
			}
		}

		/// <summary>
		/// Same structure as the stock builder, for scatter and bubble plots. Fields fill X, Y and
		/// size in order, and the one-group dataset takes group 0 for one group or group 1 for two.
		/// </summary>
		private static void applyXYDataset(ChartElement od, Chart2 nd, XYPlot seriesPlot)
		{
			cytanor.report.chart.dataset.XYForAllRecordsDataset xYForAllRecordsDataset = null;
			try
			{
				int groupCount = od.getGroupCount();
				int fieldCount = od.getFieldCount();
				if (fieldCount > 0)
				{
					switch (od.getGroupSelectionCriteria())
					{
					case 0:
						xYForAllRecordsDataset = new cytanor.report.chart.dataset.XYForAllRecordsDataset(nd);
						break;
					case 1:
						xYForAllRecordsDataset = new cytanor.report.chart.dataset.XYForEachRecordDataset(nd);
						break;
					case 2:
						xYForAllRecordsDataset = new cytanor.report.chart.dataset.XYOneGroupDataset(nd);
						break;
					}
					for (int i = 0; i < fieldCount; i++)
					{
						SummaryField summaryField = od.getSummaryField(i);
						if (xYForAllRecordsDataset.getXField() == null)
						{
							xYForAllRecordsDataset.setXField(summaryField.getSummaryOperation(), summaryField.getField(), summaryField.getField2nd(), summaryField.getSummaryNth());
							xYForAllRecordsDataset.getXField().setShowPercentVal(summaryField.getShowPercentVal());
						}
						else if (xYForAllRecordsDataset.getYField() == null)
						{
							xYForAllRecordsDataset.setYField(summaryField.getSummaryOperation(), summaryField.getField(), summaryField.getField2nd(), summaryField.getSummaryNth());
							xYForAllRecordsDataset.getYField().setShowPercentVal(summaryField.getShowPercentVal());
						}
						else if (xYForAllRecordsDataset.getSizeField() == null)
						{
							xYForAllRecordsDataset.setSizeField(summaryField.getSummaryOperation(), summaryField.getField(), summaryField.getField2nd(), summaryField.getSummaryNth());
							xYForAllRecordsDataset.getSizeField().setShowPercentVal(summaryField.getShowPercentVal());
						}
					}
					if (xYForAllRecordsDataset is cytanor.report.chart.dataset.XYOneGroupDataset)
					{
						if (groupCount == 1)
						{
							((cytanor.report.chart.dataset.XYOneGroupDataset)xYForAllRecordsDataset).setCategoryGroup(od.getDBField(0));
							Group categoryGroup = ((cytanor.report.chart.dataset.XYOneGroupDataset)xYForAllRecordsDataset).getCategoryGroup();
							ChartConverter.copyGroup(od.getGroup(0), categoryGroup, nd.getEngine(), xYForAllRecordsDataset);
						}
						else if (groupCount == 2)
						{
							((cytanor.report.chart.dataset.XYOneGroupDataset)xYForAllRecordsDataset).setCategoryGroup(od.getDBField(1));
							Group categoryGroup2 = ((cytanor.report.chart.dataset.XYOneGroupDataset)xYForAllRecordsDataset).getCategoryGroup();
							ChartConverter.copyGroup(od.getGroup(1), categoryGroup2, nd.getEngine(), xYForAllRecordsDataset);
						}
					}
				}
				// If Y is missing, or a bubble plot has no size, the same fallback field choice as
				// in applyStockDataset fills Y, replacing any existing Y. For bubbles it also
				// fills size if that is still missing.
				if (xYForAllRecordsDataset.getYField() == null || (seriesPlot.getStyle().equals(XYStyle.BubbleInstance) && xYForAllRecordsDataset.getSizeField() == null))
				{
					Field field = null;
					int type = 0;
					if (groupCount > 0 && od.getDBField(0) != null)
					{
						field = od.getDBField(0);
					}
					else if (fieldCount > 0 && od.getSummaryField(0) != null)
					{
						field = od.getSummaryField(0).getField();
					}
					if (field != null && field.getValueType() != 6 && field.getValueType() != 7)
					{
						type = 6;
					}
					if (field != null)
					{
						xYForAllRecordsDataset.setYField(type, field, null, 0);
						if (seriesPlot.getStyle().equals(XYStyle.BubbleInstance) && xYForAllRecordsDataset.getSizeField() == null)
						{
							xYForAllRecordsDataset.setSizeField(type, field, null, 0);
						}
					}
				}
				seriesPlot.setDataset(xYForAllRecordsDataset);
			}
			catch (IllegalArgumentException ex)
			{
				BaseUtils.error(ChartAxisUtil.getMsg("DatasetCorrupt", nd.getLocalizationResources()));
				BaseUtils.error(ex);
			}
		}

		/// <summary>
		/// Configures the category axis from the legacy series/value axis settings. That covers the
		/// title text, auto flag, font and color (key 10443), the tick label font from the
		/// element's text font, the tick color (key 10445), inversion, position and grid lines.
		/// </summary>
		private static void processSeriesAxisOptions(ChartElement od, BaseAxis valueAxis)
		{
			// Defaults are a bold SansSerif 14 title and plain SansSerif 12 ticks; each is
			// replaced only by a non-null legacy font.
			ChartTitle chartTitle = new ChartTitle(new Font("SansSerif", Font.BOLD, 14), 0);
			chartTitle.setTitle(od.getSeriesValueAxisTitleText());
			chartTitle.setShowAutoTitle(od.getSeriesValueAutoTitleFlag());
			if (od.getSeriesValueAutoTitleFlag())
			{
				chartTitle.SetAutoTitle(od.getSeriesValueAxisTitleText());
			}
			Font seriesValueAxisTitleFont = od.getSeriesValueAxisTitleFont();
			if (seriesValueAxisTitleFont != null)
			{
				chartTitle.setFont(seriesValueAxisTitleFont);
			}
			int seriesValueAxisTitleColor = od.getColor(10443);
			if (seriesValueAxisTitleColor != -1)
			{
				chartTitle.setColor(seriesValueAxisTitleColor);
			}
			valueAxis.setTitle(chartTitle);
			Font font = new Font("SansSerif", Font.PLAIN, 12);
			if (od.getTextFont() != null)
			{
				font = od.getTextFont();
			}
			valueAxis.setTickLabelFont(font);
			int seriesValueAxisFontColor = od.getColor(10445);
			if (seriesValueAxisFontColor != -1)
			{
				valueAxis.setTickLabelColor(seriesValueAxisFontColor);
			}
			valueAxis.setInverseOrder(od.getInvertSeriesValueAxis());
			AxisPosition axisPosition = AxisPosition.NoneValue;
			if (od.isLeftVertical())
			{
				axisPosition = AxisPosition.OnMinValue;
			}
			if (od.isTopHorizontal())
			{
				axisPosition = AxisPosition.OnMaxValue;
			}
			valueAxis.setAxisPosition(axisPosition);
			valueAxis.setGridlinesVisible(od.isSeriesValueAxisGridLines());
			if (valueAxis is GroupAxis)
			{
				// && binds tighter than ||, so manual tick-label layout is used when the label is
				// rotated or its size percent is neither 100 nor 0. The angle goes from degrees to
				// radians and the percent to a ratio: 45 degrees gives about 0.785 and 80 percent
				// gives 0.8. Labels are limited to one line. In every other case auto-fit is on.
				if (od.getSeriesLabelRotationAngle() != 0f || od.getSeriesLabelSizePercent() != 100 && od.getSeriesLabelSizePercent() != 0)
				{
					((GroupAxis)valueAxis).setAutoFitTickLabel(false);
					GroupAxis groupAxis = (GroupAxis)valueAxis;
					groupAxis.setTickLabelRotationAngle(new Double(3.141592653589793 * od.getSeriesLabelRotationAngle() / 180.0));
					GroupAxis groupAxis2 = (GroupAxis)valueAxis;
					groupAxis2.setTickLabelWidthRatio(new Float((float)(od.getSeriesLabelSizePercent() / 100f)));
					((GroupAxis)valueAxis).setTickLabelMaximumLines(Integer.valueOf(1));
					return;
				}
				((GroupAxis)valueAxis).setAutoFitTickLabel(true);
			}
		}

		/// <summary>
		/// Sets up the date data axis of Gantt charts from the legacy group axis settings: title
		/// (color key 10444), label font and color (key 10446), inversion and position. The tick
		/// label format is cleared to null.
		/// </summary>
		private static void processDateAxisOptions(ChartElement od, ContinuousDateAxis valueAxis)
		{
			ChartTitle chartTitle = new ChartTitle(new Font("SansSerif", Font.BOLD, 14), 0);
			chartTitle.setTitle(od.getGroupAxisTitleText());
			chartTitle.setShowAutoTitle(od.getGroupAutoTitleFlag());
			if (od.getGroupAutoTitleFlag())
			{
				chartTitle.SetAutoTitle(od.getGroupAxisTitleText());
			}
			Font groupAxisTitleFont = od.getGroupAxisTitleFont();
			if (groupAxisTitleFont != null)
			{
				chartTitle.setFont(groupAxisTitleFont);
			}
			int groupAxisTitleColor = od.getColor(10444);
			if (groupAxisTitleColor != -1)
			{
				chartTitle.setColor(groupAxisTitleColor);
			}
			valueAxis.setTitle(chartTitle);
			Font font = new Font("SansSerif", Font.PLAIN, 12);
			if (od.getGroupAxisLabelFont() != null)
			{
				font = od.getGroupAxisLabelFont();
			}
			valueAxis.setTickLabelFont(font);
			int groupAxisFontColor = od.getColor(10446);
			if (groupAxisFontColor != -1)
			{
				valueAxis.setTickLabelColor(groupAxisFontColor);
			}
			valueAxis.setTickLabelFormat(null);
			valueAxis.setInverseOrder(od.isGroupAxisInvertedFlag());
			AxisPosition axisPosition = AxisPosition.NoneValue;
			// Top-horizontal overrides left-vertical when both are set.
			if (od.isGroupLeftVerticalFlag())
			{
				axisPosition = AxisPosition.OnMinValue;
			}
			if (od.isGroupTopHorizontalFlag())
			{
				axisPosition = AxisPosition.OnMaxValue;
			}
			valueAxis.setAxisPosition(axisPosition);
		}

		/// <summary>
		/// Applies the legacy group axis settings to a numeric data axis. Title, fonts and colors
		/// are set as in processDateAxisOptions. Then come the tick format from the label type via
		/// createDataFormat, inversion, position, grid lines, a fixed step or number of divisions,
		/// and the range. Continuous axes also get automatic scale and a marker line.
		/// </summary>
		private static void processNumberAxisOptions(ChartElement od, DiscreteNumberAxis valueAxis)
		{
			ChartTitle chartTitle = new ChartTitle(new Font("SansSerif", Font.BOLD, 14), 0);
			chartTitle.setTitle(od.getGroupAxisTitleText());
			chartTitle.setShowAutoTitle(od.getGroupAutoTitleFlag());
			if (od.getGroupAutoTitleFlag())
			{
				chartTitle.SetAutoTitle(od.getGroupAxisTitleText());
			}
			Font groupAxisTitleFont = od.getGroupAxisTitleFont();
			if (groupAxisTitleFont != null)
			{
				chartTitle.setFont(groupAxisTitleFont);
			}
			int groupAxisTitleColor = od.getColor(10444);
			if (groupAxisTitleColor != -1)
			{
				chartTitle.setColor(groupAxisTitleColor);
			}
			valueAxis.setTitle(chartTitle);
			Font font = new Font("SansSerif", Font.PLAIN, 12);
			if (od.getGroupAxisLabelFont() != null)
			{
				font = od.getGroupAxisLabelFont();
			}
			valueAxis.setTickLabelFont(font);
			int groupAxisFontColor = od.getColor(10446);
			if (groupAxisFontColor != -1)
			{
				valueAxis.setTickLabelColor(groupAxisFontColor);
			}
			int labelType = od.getLabelType();
			ChartElement.LegacyFormatSpec labelFormat = od.getLabelFormat();
			cytanor.report.chart.format.ChartFormat tickLabelFormat = ChartConverter.createDataFormat(labelType, labelFormat, od);
			valueAxis.setTickLabelFormat(tickLabelFormat);
			valueAxis.setInverseOrder(od.isGroupAxisInvertedFlag());
			AxisPosition axisPosition = AxisPosition.NoneValue;
			// With swapped axes the positions are mirrored: left-vertical maps to OnMaxValue and
			// top-horizontal to OnMinValue, and the reverse when not swapped. The later check wins
			// when both flags are set.
			if (od.getSwapAxes())
			{
				if (od.isGroupLeftVerticalFlag())
				{
					axisPosition = AxisPosition.OnMaxValue;
				}
				if (od.isGroupTopHorizontalFlag())
				{
					axisPosition = AxisPosition.OnMinValue;
				}
			}
			else
			{
				if (od.isGroupLeftVerticalFlag())
				{
					axisPosition = AxisPosition.OnMinValue;
				}
				if (od.isGroupTopHorizontalFlag())
				{
					axisPosition = AxisPosition.OnMaxValue;
				}
			}
			valueAxis.setAxisPosition(axisPosition);
			valueAxis.setGridlinesVisible(od.isGroupAxisGridLines());
			if (od.isFixedGridlinesStep())
			{
				DiscreteNumberAxis discreteNumberAxis = valueAxis;
				discreteNumberAxis.setStepWidth(new Double(od.getFixedGridlinesStep()));
			}
			// A division count of 0 or less is passed on as null.
			if (od.isFixedNumberOfDivisions())
			{
				Integer num = null;
				if (od.getNumberOfDivisions() > 0)
				{
					num = Integer.valueOf(od.getNumberOfDivisions());
				}
				valueAxis.setNumberOfDivisions(num);
			}
			// A manual range turns auto-range off and copies getRangeMax and getRangeMin onto the
			// axis range.
			if (od.isRangeAuto())
			{
				valueAxis.getRange().setAutoRange(true);
			}
			else
			{
				valueAxis.getRange().setAutoRange(false);
				NumberRange range = valueAxis.getRange();
				range.setUpperBound(new Double(od.getRangeMax()));
				NumberRange range2 = valueAxis.getRange();
				range2.setLowerBound(new Double(od.getRangeMin()));
			}
			// Only a ContinuousNumberAxis takes automatic scale and the fixed column width, which
			// is added as a LineMarker at that value.
			if (valueAxis is ContinuousNumberAxis)
			{
				((ContinuousNumberAxis)valueAxis).setAutomaticScale(od.isAutomaticScale());
				if (od.fixedColumnWidthFlag())
				{
					LineMarker lineMarker = new LineMarker();
					lineMarker.setValue(od.getFixedColumnWidth());
					((ContinuousNumberAxis)valueAxis).addMarker(lineMarker);
				}
			}
		}

		/// <summary>
		/// Common settings for every style: color sequence, color formula, category coloring,
		/// transparency, label and value visibility, item shape and item label format.
		/// </summary>
		private static void processPlotOptions(ChartElement od, AbstractPlot plot)
		{
			if (od.isMixAreColorsOnFlag())
			{
				int[] mixAreColorsArray = od.getMixAreColorsArray();
				if (mixAreColorsArray != null && mixAreColorsArray.Length != 0)
				{
					Color[] array = new Color[mixAreColorsArray.Length];
					for (int i = 0; i < mixAreColorsArray.Length; i++)
					{
						array[i] = ColorUtils.toJavaColor(mixAreColorsArray[i]);
					}
					plot.setColorSequence(array);
				}
			}
			// Black-and-white runs after the mixed colors, so it replaces them when both flags are
			// set.
			if (od.isBlackAndWhiteFlag())
			{
				Color[] array2 = (Color[])DChartUtilities.getDefaultBlackAndWhiteColorSequence();
				plot.setColorSequence(array2);
			}
			plot.setColorFormula(od.getColorFormula());
			plot.setSameColorsForSameGroups(od.isColorByCategory());
			if (od.isColorSeriesTransparently())
			{
				// Alpha is 0.5 by default, 0.75 for bar styles and 0.65 for XY styles.
				float foregroundAlpha = 0.5f;
				ChartStyle style = plot.getStyle();
				if (style is BarStyle)
				{
					foregroundAlpha = 0.75f;
				}
				else if (style is XYStyle)
				{
					foregroundAlpha = 0.65f;
				}
				plot.setForegroundAlpha(foregroundAlpha);
			}
			// Text display type 1 shows labels, and types 2 and 3 show values.
			// processStandardPlotOptions adds cumulative values for type 2, and convertPieChart
			// also turns labels on for type 3.
			plot.setShowLabel(od.getTextDisplayType() == 1);
			plot.setShowValue(od.getTextDisplayType() == 2 || od.getTextDisplayType() == 3);
			ItemShape itemShape = new ItemShape();
			// Legacy shape choices 1, 4, 5 and 8 map to shape types 1 to 4; other choices leave
			// the ItemShape as constructed.
			switch (od.getShapeChoice())
			{
			case 1:
				itemShape.setShapeType(1);
				break;
			case 4:
				itemShape.setShapeType(2);
				break;
			case 5:
				itemShape.setShapeType(3);
				break;
			case 8:
				itemShape.setShapeType(4);
				break;
			}
			// ChartAxisUtil.toShapeSize converts the legacy shape size; convertXYChart reuses the
			// same value through toSizeCoefficient.
			double shapeSize = (double)ChartAxisUtil.toShapeSize(od.getShapeSize());
			itemShape.setShapeSize(shapeSize);
			plot.setItemShape(itemShape);
			// The item label format comes from the data text type and spec via createDataFormat;
			// convertPieChart may replace it.
			int dataTextType = od.getDataTextType();
			ChartElement.LegacyFormatSpec dataTextFormat = od.getDataTextFormat();
			cytanor.report.chart.format.ChartFormat itemLabelFormat = ChartConverter.createDataFormat(dataTextType, dataTextFormat, od);
			plot.setItemLabelFormat(itemLabelFormat);
		}

		/// <summary>
		/// For StandardPlot styles: cumulative values for text display type 2, the category axis
		/// through processSeriesAxisOptions, the data axis through processNumberAxisOptions, and
		/// the item label position.
		/// </summary>
		private static void processStandardPlotOptions(ChartElement od, StandardPlot plot)
		{
			plot.setShowCumulativeValues(od.getTextDisplayType() == 2);
			BaseAxis categoryAxis = plot.getCategoryAxis();
			ChartConverter.processSeriesAxisOptions(od, categoryAxis);
			plot.setCategoryAxis(categoryAxis);
			DiscreteNumberAxis valueAxis = plot.getDataAxis();
			ChartConverter.processNumberAxisOptions(od, valueAxis);
			int style = od.getStyle();
			// Percent bar, line and area styles get a fixed 0 to 1 range. It is set after
			// processNumberAxisOptions, so it overrides any range taken from the element.
			if (ChartAxisUtil.isBarPercentStyle(style) || ChartAxisUtil.isLinePercentStyle(style) || ChartAxisUtil.isAreaPercentStyle(style))
			{
				valueAxis.setRange(new NumberRange(0.0, 1.0));
			}
			plot.setDataAxis(valueAxis);
			// Orientations 0 to 3 map to positions 10 to 13; other values fall back to 10.
			switch (od.getSeriesLabelOrientation())
			{
			case 0:
				plot.setItemLabelPosition(10);
				break;
			case 1:
				plot.setItemLabelPosition(11);
				break;
			case 2:
				plot.setItemLabelPosition(12);
				break;
			case 3:
				plot.setItemLabelPosition(13);
				break;
			default:
				plot.setItemLabelPosition(10);
				break;
			}
		}

		/// <summary>
		/// Gantt charts get the common options, the Gantt dataset, the category axis via
		/// processSeriesAxisOptions and a date data axis. Foreground alpha is fixed at 1,
		/// overriding any transparency from processPlotOptions.
		/// </summary>
		private static void convertGanttChart(ChartElement od, Chart2 nd, GanttPlot seriesPlot)
		{
			ChartConverter.processPlotOptions(od, seriesPlot);
			ChartConverter.applyGanttDataset(od, nd, seriesPlot);
			cytanor.report.chart.axis.GroupAxis categoryAxis = seriesPlot.getCategoryAxis();
			ChartConverter.processSeriesAxisOptions(od, categoryAxis);
			seriesPlot.setCategoryAxis(categoryAxis);
			cytanor.report.chart.axis.ContinuousDateAxis dataAxis = seriesPlot.getDataAxis();
			ChartConverter.processDateAxisOptions(od, dataAxis);
			seriesPlot.setDataAxis(dataAxis);
			seriesPlot.setForegroundAlpha(1f);
			nd.setPlot(seriesPlot);
		}

		/// <summary>
		/// Stock charts get the common options, the stock dataset, a group category axis and a
		/// continuous number data axis.
		/// </summary>
		private static void convertStockChart(ChartElement od, Chart2 nd, StockPlot seriesPlot)
		{
			ChartConverter.processPlotOptions(od, seriesPlot);
			ChartConverter.applyStockDataset(od, nd, seriesPlot);
			cytanor.report.chart.axis.GroupAxis categoryAxis = seriesPlot.getCategoryAxis();
			ChartConverter.processSeriesAxisOptions(od, categoryAxis);
			seriesPlot.setCategoryAxis(categoryAxis);
			cytanor.report.chart.axis.ContinuousNumberAxis dataAxis = seriesPlot.getDataAxis();
			ChartConverter.processNumberAxisOptions(od, dataAxis);
			seriesPlot.setDataAxis(dataAxis);
			nd.setPlot(seriesPlot);
		}

		/// <summary>
		/// XY charts build their numeric category axis inline from the series/value axis settings,
		/// without inversion or tick-label fitting, and use processNumberAxisOptions for the data
		/// axis. Automatic scale is then forced on for both axes, overriding the element's setting
		/// on the data axis. The shape size becomes the plot's size coefficient.
		/// </summary>
		private static void convertXYChart(ChartElement od, Chart2 nd, XYPlot seriesPlot)
		{
			ChartConverter.processPlotOptions(od, seriesPlot);
			ChartConverter.applyXYDataset(od, nd, seriesPlot);
			cytanor.report.chart.axis.ContinuousNumberAxis categoryAxis = seriesPlot.getCategoryAxis();
			ChartTitle chartTitle = new ChartTitle(new Font("SansSerif", Font.BOLD, 14), 0);
			chartTitle.setTitle(od.getSeriesValueAxisTitleText());
			chartTitle.setShowAutoTitle(od.getSeriesValueAutoTitleFlag());
			if (od.getSeriesValueAutoTitleFlag())
			{
				chartTitle.SetAutoTitle(od.getSeriesValueAxisTitleText());
			}
			Font seriesValueAxisTitleFont = od.getSeriesValueAxisTitleFont();
			if (seriesValueAxisTitleFont != null)
			{
				chartTitle.setFont(seriesValueAxisTitleFont);
			}
			int seriesValueAxisTitleColor = od.getColor(10443);
			if (seriesValueAxisTitleColor != -1)
			{
				chartTitle.setColor(seriesValueAxisTitleColor);
			}
			categoryAxis.setTitle(chartTitle);
			Font font = new Font("SansSerif", Font.PLAIN, 12);
			if (od.getTextFont() != null)
			{
				font = od.getTextFont();
			}
			categoryAxis.setTickLabelFont(font);
			int seriesValueAxisFontColor = od.getColor(10445);
			if (seriesValueAxisFontColor != -1)
			{
				categoryAxis.setTickLabelColor(seriesValueAxisFontColor);
			}
			categoryAxis.setGridlinesVisible(od.isSeriesValueAxisGridLines());
			categoryAxis.setAutomaticScale(true);
			AxisPosition axisPosition = AxisPosition.NoneValue;
			if (od.isLeftVertical())
			{
				axisPosition = AxisPosition.OnMinValue;
			}
			if (od.isTopHorizontal())
			{
				axisPosition = AxisPosition.OnMaxValue;
			}
			categoryAxis.setAxisPosition(axisPosition);
			seriesPlot.setCategoryAxis(categoryAxis);
			cytanor.report.chart.axis.ContinuousNumberAxis dataAxis = seriesPlot.getDataAxis();
			ChartConverter.processNumberAxisOptions(od, dataAxis);
			dataAxis.setAutomaticScale(true);
			seriesPlot.setDataAxis(dataAxis);
			double shapeSize = (double)ChartAxisUtil.toSizeCoefficient(od.getShapeSize());
			seriesPlot.setSizeCoefficient(shapeSize);
			nd.setPlot(seriesPlot);
		}

		/// <summary>
		/// Copies element-level properties to newChart, then the legend, header title, subtitle and
		/// footnote. It then picks a plot by legacy style code and runs the matching convert
		/// method.
		/// </summary>
		public static void convertChartToChart2(ChartElement oldChart, Chart2 newChart)
		{
			newChart.setSuppress(oldChart.isSuppress());
			newChart.setSuppressFormula(oldChart.getSuppressFormula());
			newChart.setSuppressIfDuplicated(oldChart.isSuppressIfDuplicated());
			newChart.setSuppressIfDuplicatedFormula(oldChart.getSuppressIfDuplicatedFormula());
			newChart.setToolTipsText(oldChart.getToolTipsText());
			newChart.setToolTipsTextFormula(oldChart.getToolTipsTextFormula());
			newChart.setLeftLineStyle(oldChart.getLeftLineStyle());
			newChart.setLeftLineStyleFormula(oldChart.getLeftLineStyleFormula());
			newChart.setTopLineStyle(oldChart.getTopLineStyle());
			newChart.setTopLineStyleFormula(oldChart.getTopLineStyleFormula());
			newChart.setRightLineStyle(oldChart.getRightLineStyle());
			newChart.setRightLineStyleFormula(oldChart.getRightLineStyleFormula());
			newChart.setBottomLineStyle(oldChart.getBottomLineStyle());
			newChart.setBottomLineStyleFormula(oldChart.getBottomLineStyleFormula());
			newChart.setForeColor(oldChart.getForeColor());
			newChart.setForeColorFormula(oldChart.getForeColorFormula());
			newChart.setBackColor(oldChart.getBackColor());
			newChart.setBackColorFormula(oldChart.getBackColorFormula());
			newChart.setDropShadow(oldChart.isDropShadow());
			newChart.setDropShadowFormula(oldChart.getDropShadowFormula());
			newChart.setHyperlinkUrl(oldChart.getHyperlinkUrl());
			newChart.setHyperlinkUrlFormula(oldChart.getHyperlinkUrlFormula());
			// The orientation is stored as a string; swapped axes mean horizontal.
			if (oldChart.getSwapAxes())
			{
				newChart.setPlotOrientation("PlotOrientation.HORIZONTAL");
			}
			else
			{
				newChart.setPlotOrientation("PlotOrientation.VERTICAL");
			}
			Legend legend = new Legend();
			LegendPlacement legendPlacement = LegendPlacement.NoneInstance;
			// Legend placement and styling apply only when series labels are shown; otherwise
			// placement is None and font and color stay at their defaults. Codes 0 and 3 map to
			// right, 4 to left, 1 and 2 to bottom, and anything else to right.
			if (oldChart.isSeriesLabelsDisplayedFlag())
			{
				switch (oldChart.getLegendPlacement())
				{
				case 0:
				case 3:
					legendPlacement = LegendPlacement.RightInstance;
					break;
				case 4:
					legendPlacement = LegendPlacement.LeftInstance;
					break;
				case 1:
				case 2:
					legendPlacement = LegendPlacement.BottomInstance;
					break;
				default:
					legendPlacement = LegendPlacement.RightInstance;
					break;
				}
				Font legendFont = oldChart.getLegendFont();
				if (legendFont != null)
				{
					legend.setLegendFont(legendFont);
				}
				int legendColor = oldChart.getColor(10447);
				if (legendColor != -1)
				{
					legend.setLegendColor(legendColor);
				}
			}
			legend.setLegendPlacement(legendPlacement);
			newChart.setLegend(legend);
			// When auto-title is on, the legacy header text is also set as the auto title.
			ChartTitle headerTitle = newChart.getHeaderTitle();
			headerTitle.setTitle(oldChart.getTitle());
			headerTitle.setShowAutoTitle(oldChart.getAutoTitleFlag());
			if (oldChart.getAutoTitleFlag())
			{
				headerTitle.SetAutoTitle(oldChart.getTitle());
			}
			Font titleFont = oldChart.getTitleFont();
			if (titleFont != null)
			{
				headerTitle.setFont(titleFont);
			}
			int titleColor = oldChart.getColor(10440);
			if (titleColor != -1)
			{
				headerTitle.setColor(titleColor);
			}
			newChart.setHeaderTitle(headerTitle);
			ChartTitle subtitle = newChart.getSubtitle();
			// Unlike the header and footnote, the subtitle text is copied only when auto-subtitle
			// is off.
			subtitle.setShowAutoTitle(oldChart.getAutoSubtitleFlag());
			if (!oldChart.getAutoSubtitleFlag())
			{
				subtitle.setTitle(oldChart.getSubtitle());
			}
			Font subtitleFont = oldChart.getSubtitleFont();
			if (subtitleFont != null)
			{
				subtitle.setFont(subtitleFont);
			}
			int subtitleColor = oldChart.getColor(10441);
			if (subtitleColor != -1)
			{
				subtitle.setColor(subtitleColor);
			}
			newChart.setSubtitle(subtitle);
			ChartTitle footnote = newChart.getFootnote();
			footnote.setTitle(oldChart.getFootnote());
			footnote.setShowAutoTitle(oldChart.getAutoFootnoteFlag());
			if (oldChart.getAutoFootnoteFlag())
			{
				footnote.SetAutoTitle(oldChart.getFootnote());
			}
			Font footnoteFont = oldChart.getFootnoteFont();
			if (footnoteFont != null)
			{
				footnote.setFont(footnoteFont);
			}
			int footnoteColor = oldChart.getColor(10442);
			if (footnoteColor != -1)
			{
				footnote.setColor(footnoteColor);
			}
			newChart.setFootnote(footnote);
			// Several legacy codes share a target: for example 40 and 799 both become a 3D pie,
			// and 1063, 1065 and 1066 a 2D ring. Each case takes the style's default plot.
			switch (oldChart.getStyle())
			{
			case 0:
				ChartConverter.convertBarChart(oldChart, newChart, (BarPlot)BarStyle.Bar2D.getDefaultPlot());
				break;
			case 1:
				ChartConverter.convertBarChart(oldChart, newChart, (BarPlot)BarStyle.Bar2DStacked.getDefaultPlot());
				break;
			case 2:
				ChartConverter.convertBarChart(oldChart, newChart, (BarPlot)BarStyle.Bar2DPercent.getDefaultPlot());
				break;
			case 3:
				ChartConverter.convertBarChart(oldChart, newChart, (BarPlot)BarStyle.Bar3D.getDefaultPlot());
				break;
			case 4:
				ChartConverter.convertBarChart(oldChart, newChart, (BarPlot)BarStyle.Bar3DStacked.getDefaultPlot());
				break;
			case 5:
				ChartConverter.convertBarChart(oldChart, newChart, (BarPlot)BarStyle.Bar3DPercent.getDefaultPlot());
				break;
			case 40:
			case 799:
				ChartConverter.convertPieChart(oldChart, newChart, (PiePlot)PieStyle.Pie3D.getDefaultPlot());
				break;
			case 160:
			case 1330:
				ChartConverter.convert3DChart(oldChart, newChart, (Chart3DPlot)Chart3DStyle.BarInstance.getDefaultPlot());
				break;
			case 266:
				ChartConverter.convertLineChart(oldChart, newChart, (LinePlot)LineStyle.LineInstance.getDefaultPlot());
				break;
			case 267:
				ChartConverter.convertLineChart(oldChart, newChart, (LinePlot)LineStyle.LineStackedInstance.getDefaultPlot());
				break;
			case 268:
				ChartConverter.convertLineChart(oldChart, newChart, (LinePlot)LineStyle.LinePercentInstance.getDefaultPlot());
				break;
			case 269:
				ChartConverter.convertLineChart(oldChart, newChart, (LinePlot)LineStyle.LineMarkerInstance.getDefaultPlot());
				break;
			case 270:
				ChartConverter.convertLineChart(oldChart, newChart, (LinePlot)LineStyle.LineMarkerStackedInstance.getDefaultPlot());
				break;
			case 271:
				ChartConverter.convertLineChart(oldChart, newChart, (LinePlot)LineStyle.LineMarkerPercentInstance.getDefaultPlot());
				break;
			case 532:
				ChartConverter.convertAreaChart(oldChart, newChart, (AreaPlot)AreaStyle.Area2DStackedInstance.getDefaultPlot());
				break;
			case 533:
				ChartConverter.convertAreaChart(oldChart, newChart, (AreaPlot)AreaStyle.Area2DPercentInstance.getDefaultPlot());
				break;
			case 534:
				ChartConverter.convertAreaChart(oldChart, newChart, (AreaPlot)AreaStyle.Area3DStackedInstance.getDefaultPlot());
				break;
			case 535:
				ChartConverter.convertAreaChart(oldChart, newChart, (AreaPlot)AreaStyle.Area3DPercentInstance.getDefaultPlot());
				break;
			case 798:
				ChartConverter.convertPieChart(oldChart, newChart, (PiePlot)PieStyle.Pie2D.getDefaultPlot());
				break;
			case 800:
			case 801:
				ChartConverter.convertPieChart(oldChart, newChart, (MultiplePiePlot)MultiplePieStyle.Pie3DMultipleInstance.getDefaultPlot());
				break;
			case 1063:
			case 1065:
			case 1066:
				ChartConverter.convertPieChart(oldChart, newChart, (PiePlot)PieStyle.Ring2D.getDefaultPlot());
				break;
			case 1064:
				ChartConverter.convertPieChart(oldChart, newChart, (PiePlot)PieStyle.Ring3D.getDefaultPlot());
				break;
			case 1331:
				ChartConverter.convert3DChart(oldChart, newChart, (Chart3DPlot)Chart3DStyle.PyramidInstance.getDefaultPlot());
				break;
			case 1332:
				ChartConverter.convert3DChart(oldChart, newChart, (Chart3DPlot)Chart3DStyle.OctagonInstance.getDefaultPlot());
				break;
			case 1333:
				ChartConverter.convert3DChart(oldChart, newChart, (Chart3DPlot)Chart3DStyle.CutCornerInstance.getDefaultPlot());
				break;
			case 1596:
				ChartConverter.convert3DChart(oldChart, newChart, (Chart3DPlot)Chart3DStyle.SurfaceInstance.getDefaultPlot());
				break;
			case 1597:
				ChartConverter.convert3DChart(oldChart, newChart, (Chart3DPlot)Chart3DStyle.SurfaceSolidInstance.getDefaultPlot());
				break;
			case 1598:
				ChartConverter.convert3DChart(oldChart, newChart, (Chart3DPlot)Chart3DStyle.SurfaceHoneycombInstance.getDefaultPlot());
				break;
			case 1862:
				ChartConverter.convertXYChart(oldChart, newChart, (XYPlot)XYStyle.ScatterInstance.getDefaultPlot());
				break;
			case 2128:
				ChartConverter.convertPolarChart(oldChart, newChart, (PolarPlot)PolarStyle.PolarInstance.getDefaultPlot());
				break;
			case 2129:
				ChartConverter.convertPolarChart(oldChart, newChart, (PolarPlot)PolarStyle.PolarStackedInstance.getDefaultPlot());
				break;
			case 2394:
				ChartConverter.convertXYChart(oldChart, newChart, (XYPlot)XYStyle.BubbleInstance.getDefaultPlot());
				break;
			case 2660:
				ChartConverter.convertStockChart(oldChart, newChart, (StockPlot)StockStyle.StockHighLowInstance.getDefaultPlot());
				break;
			case 2661:
				// Style 2661 becomes high-low-open-close only with at least four fields; otherwise
				// it becomes high-low.
				if (oldChart.getFieldCount() < 4)
				{
					ChartConverter.convertStockChart(oldChart, newChart, (StockPlot)StockStyle.StockHighLowInstance.getDefaultPlot());
				}
				else
				{
					ChartConverter.convertStockChart(oldChart, newChart, (StockPlot)StockStyle.StockHighLowOpenCloseInstance.getDefaultPlot());
				}
				break;
			case 3458:
				ChartConverter.convertGanttChart(oldChart, newChart, (GanttPlot)GanttStyle.Gantt.getDefaultPlot());
				break;
			case 5000:
				ChartConverter.convert3DChart(oldChart, newChart, (Chart3DPlot)Chart3DStyle.AreaConnectedSeriesInstance.getDefaultPlot());
				break;
			case 5001:
				ChartConverter.convert3DChart(oldChart, newChart, (Chart3DPlot)Chart3DStyle.AreaConnectedGroupsInstance.getDefaultPlot());
				break;
			case 5002:
				ChartConverter.convert3DChart(oldChart, newChart, (Chart3DPlot)Chart3DStyle.FloatingCubesInstance.getDefaultPlot());
				break;
			default:
				// Unknown style codes fall back to a 2D bar chart.
				ChartConverter.convertBarChart(oldChart, newChart, (BarPlot)BarStyle.Bar2D.getDefaultPlot());
				break;
			}
		}
	}
}
