/*
 * Computes a cross-tab's cell grid from grouped report rows. Render narrows the data source to the
 * cross-tab's row range and replaces the model's summary fields with temporary copies, one
 * ungrouped and one per group. It then runs the summaries and builds row and column headers, cells
 * and a style. Groups are held row groups first, then column groups, and BuildLayout depends on
 * that split. The data source's selection state is restored when Render ends, whether or not it
 * fails.
 */
using cytanor.config;
using cytanor.error;
using cytanor.report.i18n;
using cytanor.report.renderer;
using cytanor.report.renderer.@base;
using cytanor.report.renderer.crosstab;
using cytanor.report.renderer.doc;
using cytanor.report.rowsource;
using cytanor.report.summary;
using java.lang;
using java.util;

namespace cytanor.report.crosstab
{
	[System.Serializable]
	public class CrossTabRowSource : GroupedRowSource
	{
		private readonly ICrossTabModel model;

		private readonly CrossTab crossTab;

		private static readonly ConfigValue cellLimit;

		public virtual CrossTabLayout2 Render(ICrossTabMetrics metrics)
		{
			ReportRendererBase renderer = this.GetColumnMetadata();
			ReportRowProcessor dataSource = renderer.GetDataSource();
			int savedRow = dataSource.GetColumnCount();
			bool savedSelection = dataSource.HasGroupSummary();
			// Selection is turned off while the summaries run, and the finally block restores the
			// saved values even when an exception is thrown.
			dataSource.SetSelectionActive(false);
			try
			{
				int[] range = ChartAxisUtil.GetDataRange(this.crossTab);
				this.MarkSortedSummaries();
				// Only rows from range[0] to range[1] of the report's row source are fed into the
				// summaries.
				base.SetRowSource(FilteredRowSource.WrapRange(dataSource.GetRowSource(), this, range[0], range[1]));
				// Each original summary field gets one ungrouped total copy plus one copy per
				// group. For example, 2 summaries and 3 groups give 2 × (1 + 3) = 8 temporary
				// fields.
				SummaryField[] summaryFields = this.GetSummaryFields();
				ArrayList temporaryFields = new ArrayList();
				for (int i = 0; i < summaryFields.Length; i++)
				{
					SummaryField summaryField = summaryFields[i];
					SummaryField totalField = ChartAxisUtil.CopySummaryField(renderer, this.crossTab, summaryField, CrossTabRowSource.BuildTemporaryName(true, i, 0));
					totalField.setGroup(null);
					temporaryFields.add(totalField);
					for (int j = 0; j < this.getGroupCount(); j++)
					{
						Group group = this.getGroup(j);
						SummaryField groupField = ChartAxisUtil.CopySummaryField(renderer, this.crossTab, summaryField, CrossTabRowSource.BuildTemporaryName(false, i, j));
						groupField.setGroup(group);
						// When a group sorts by summary (sort 4), its order's first summary field
						// is replaced by this group's copy, so the sort uses values computed on
						// the temporary fields.
						if (group.getSort() == 4 && group.getBySummaryOrder() != null)
						{
							BySummaryOrder bySummaryOrder = group.getBySummaryOrder();
							bySummaryOrder.removeSummaryField(0);
							bySummaryOrder.addSummaryField(groupField);
						}
						temporaryFields.add(groupField);
					}
				}
				base.SetSummaryFields((SummaryField[])temporaryFields.toArray(new SummaryField[temporaryFields.size()]));
				this.GetRowSource().TryAdvance();
				base.ComputeSummaries(this.GetSummaryFields());
				// A summary-sorted, cached source takes a second advance-and-compute pass over the
				// same fields.
				if (this.IsSummarySorted() && this.IsCached())
				{
					this.GetRowSource().TryAdvance();
					base.ComputeSummaries(this.GetSummaryFields());
				}
				return this.BuildLayout(metrics);
			}
			catch (ReportException ex)
			{
				object[] arguments = new object[0];
				// Any ReportException is rethrown wrapped in a CrosstabRenderFailed error.
				throw ReportExceptionFactory.createReportExceptionWithCause(ex, ReportErrorCode.CrosstabRenderFailed, arguments);
			}
			finally
			{
				dataSource.SetCurrentRow(savedRow);
				dataSource.SetSelectionActive(savedSelection);
			}
		}

		/// <summary>
		/// The base class receives the groups and summary fields collected from the model before
		/// the fields of this class are set.
		/// </summary>
		public CrossTabRowSource(ReportRendererBase renderer, ICrossTabModel model, CrossTab crossTab) : base(renderer, CrossTabRowSource.CollectGroups(model), CrossTabRowSource.CollectSummaryFields(model))
		{
			this.model = model;
			this.crossTab = crossTab;
		}

		/// <summary>
		/// Recomputes one summary over an explicit list of data row indexes. Each index is
		/// positioned as index + 1, and the second field is read only when present, so secondValues
		/// otherwise stay null. Calculate then runs over the whole span 0 to rows.size().
		/// </summary>
		private object ComputeTotal(SummaryField summaryField, List rows)
		{
			object[] values = new object[rows.size()];
			object[] secondValues = new object[rows.size()];
			for (int i = 0; i < values.Length; i++)
			{
				Integer row = (Integer)rows.get(i);
				base.SetCurrentRow(row.intValue() + 1);
				values[i] = base.GetFieldValue(true, summaryField.getField());
				if (summaryField.getField2nd() != null)
				{
					secondValues[i] = base.GetFieldValue(true, summaryField.getField2nd());
				}
			}
			return SummaryFunctionFactory.Calculate(summaryField.getSummaryOperation(), values, secondValues, 0, rows.size(), summaryField.getSummaryNth());
		}

		private CrossTabCell2[][] BuildCells(CrossTabBuilder rows, CrossTabBuilder columns)
		{
			IRowSource rowSource = this.GetRowSource();
			int rowCount = rows.getCellCount();
			int columnCount = columns.getCellCount();
			// If either axis is empty, the result is an empty grid with only an info log, not an
			// error.
			if (rowCount == 0)
			{
				BaseUtils.info("Crosstab has no rows");
				return new CrossTabCell2[0][];
			}
			if (columnCount == 0)
			{
				BaseUtils.info("Crosstab has no columns");
				return new CrossTabCell2[0][];
			}
			int limit = ((Integer)CrossTabRowSource.cellLimit.get()).intValue();
			// A limit of zero or below disables the check. For example, 200 rows × 60 columns =
			// 12000 cells throws when the limit is 10000.
			if (limit > 0 && rowCount * columnCount > limit)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.CrosstabCellLimitExceeded, new object[]
				{
					Integer.valueOf(rowCount),
					Integer.valueOf(columnCount),
					CrossTabRowSource.cellLimit.get()
				});
			}
			CrossTabCell2[][] cells = new CrossTabCell2[rowCount][];
			for (int k = 0; k < rowCount; k++)
			{
				cells[k] = new CrossTabCell2[columnCount];
			}
			Set rowEntries = rows.GetEntries();
			Set columnEntries = columns.GetEntries();
			int summaryCount = this.model.getSummaryFieldsCount();
			Iterator rowIterator = rowEntries.iterator();
			// Every row header entry is paired with every column header entry. The data rows a
			// cell covers are the intersection of the two entries' index lists.
			while (rowIterator.hasNext())
			{
				Map.Entry rowEntry = (Map.Entry)rowIterator.next();
				CellKey rowKey = (CellKey)rowEntry.getKey();
				List rowIndexes = ((ICrossTabCell)rowEntry.getValue()).GetCellIndexes();
				Iterator columnIterator = columnEntries.iterator();
				while (columnIterator.hasNext())
				{
					Map.Entry columnEntry = (Map.Entry)columnIterator.next();
					CellKey columnKey = (CellKey)columnEntry.getKey();
					List columnIndexes = ((ICrossTabCell)columnEntry.getValue()).GetCellIndexes();
					List sharedRows = this.Intersect(rowIndexes, columnIndexes);
					// -1 marks a cell with no data rows, and the row source is still moved there.
					int firstRow = (sharedRows.isEmpty() ? -1 : ((Integer)sharedRows.get(0)).intValue());
					rowSource.MoveTo(firstRow);
					CrossTabCell3[] cellValues = new CrossTabCell3[summaryCount];
					for (int i = 0; i < summaryCount; i++)
					{
						// The prefix built from the last group index selects the copy grouped by
						// the innermost group, which is the last column group when any exists.
						string name = CrossTabRowSource.BuildTemporaryName(false, i, this.getGroupCount() - 1);
						object value;
						if (firstRow == -1)
						{
							value = null;
						}
						else if (rowKey.IsTotal() || columnKey.IsTotal())
						{
							SummaryField totalField = this.model.getSummaryField(i);
							value = this.ComputeTotal(totalField, sharedRows);
						}
						else
						{
							SummaryField groupField = this.getSummaryField(name);
							// Reads the group summary at the position set by MoveTo above.
							value = base.GetFieldValue(false, groupField);
						}
						// The field element is always looked up on the row-axis lookup, by row
						// level, column level and summary index.
						FieldElement fieldElement = this.model.GetAxis(CrossTabBuilder.AxisKind.Row).GetCell(rowKey.GetLevel(), columnKey.GetLevel(), i);
						// A null value is replaced by a default chosen by the field's value type:
						// types 6 and 7 get Integer 0, type 8 gets FALSE, and all others get "".
						if (value == null)
						{
							int valueType = fieldElement.getField().getValueType();
							if (valueType != 6 && valueType != 7)
							{
								if (valueType != 8)
								{
									value = "";
								}
								else
								{
									value = Boolean.FALSE;
								}
							}
							else
							{
								value = Integer.valueOf(0);
							}
						}
						cellValues[i] = new CrossTabCell3(value, fieldElement, firstRow);
					}
					// Header key positions give the cell's slot in the grid.
					cells[rowKey.GetPosition()][columnKey.GetPosition()] = new CrossTabCell2(cellValues);
				}
			}
			return cells;
		}

		/// <summary>
		/// Null groups are skipped. Row groups are added before column groups, and BuildLayout
		/// splits the list on that order.
		/// </summary>
		private static Group[] CollectGroups(ICrossTabModel model)
		{
			ArrayList groups = new ArrayList();
			for (int i = 0; i < model.GetRowGroupCount(); i++)
			{
				Group rowGroup = model.GetRowGroup(i);
				if (rowGroup != null)
				{
					groups.add(rowGroup);
				}
			}
			for (int i = 0; i < model.GetColumnGroupCount(); i++)
			{
				Group columnGroup = model.GetColumnGroup(i);
				if (columnGroup != null)
				{
					groups.add(columnGroup);
				}
			}
			return (Group[])groups.toArray(new Group[groups.size()]);
		}

		private static SummaryField[] CollectSummaryFields(ICrossTabModel model)
		{
			SummaryField[] summaryFields = new SummaryField[model.getSummaryFieldsCount()];
			for (int i = 0; i < summaryFields.Length; i++)
			{
				summaryFields[i] = model.getSummaryField(i);
			}
			return summaryFields;
		}

		/// <summary>
		/// Rows are built from groups [0, rowGroupCount) and columns from [rowGroupCount,
		/// groupCount). Finish runs only when at least one column group exists. The rendered
		/// headers, cells and style are then passed, with the current render session's row source,
		/// to CrossTabModelFactory.
		/// </summary>
		private CrossTabLayout2 BuildLayout(ICrossTabMetrics metrics)
		{
			CrossTabBuilder rows = new CrossTabBuilder(CrossTabBuilder.AxisKind.Row);
			int rowGroupCount = this.model.GetRowGroupCount();
			rows.Build(this, this.model, 0, rowGroupCount);
			rows.Render(this.model);
			CrossTabBuilder columns = new CrossTabBuilder(CrossTabBuilder.AxisKind.Column);
			columns.Build(this, this.model, rowGroupCount, this.getGroupCount());
			if (rowGroupCount < this.getGroupCount())
			{
				columns.Finish();
			}
			columns.Render(this.model);
			CrossTabCell2[][] cells = this.BuildCells(rows, columns);
			List rowHeaders = rows.GetRenderedHeaders();
			List columnHeaders = columns.GetRenderedHeaders();
			int summaryCount = this.model.getSummaryFieldsCount();
			CrossTabStyle style = this.CreateStyle();
			RenderSession current = RenderSession.getCurrent();
			IRowSource rowSource = current.getDataProvider(null).GetRowSource();
			return CrossTabModelFactory.CreateModel(this.model.getDescriptionSection(), rowHeaders, columnHeaders, cells, summaryCount, style, rowSource, metrics);
		}

		/// <summary>
		/// Keeps the order of first and any duplicates in it, and uses a hash set for membership
		/// tests on second. For example, [3, 5, 7] and [7, 3] give [3, 7].
		/// </summary>
		private List Intersect(List first, List second)
		{
			ArrayList result = new ArrayList();
			HashSet lookup = new HashSet(second);
			Iterator iterator = first.iterator();
			while (iterator.hasNext())
			{
				Integer row = (Integer)iterator.next();
				if (lookup.contains(row))
				{
					result.add(row);
				}
			}
			return result;
		}

		/// <summary>
		/// For example, (true, 1, any) gives "CrosstabTemporaryTotal 1 " and (false, 1, 2) gives
		/// "CrosstabTemporary 1 2 ". The trailing space keeps a prefix match for "… 1 2 " from also
		/// matching "… 1 23 ".
		/// </summary>
		private static string BuildTemporaryName(bool total, int summaryIndex, int groupIndex)
		{
			if (total)
			{
				return new StringBuilder().append("CrosstabTemporaryTotal ").append(summaryIndex).append(" ").toString();
			}
			return new StringBuilder().append("CrosstabTemporary ").append(summaryIndex).append(" ").append(groupIndex).append(" ").toString();
		}

		/// <summary>
		/// Returns the first current summary field whose name starts with the given prefix,
		/// compared ordinally. Throws IllegalStateException when none matches.
		/// </summary>
		private SummaryField getSummaryField(string name)
		{
			SummaryField[] summaryFields = this.GetSummaryFields();
			int count = summaryFields.Length;
			for (int i = 0; i < count; i++)
			{
				SummaryField summaryField = summaryFields[i];
				if (summaryField.getName().StartsWith(name, System.StringComparison.Ordinal))
				{
					return summaryField;
				}
			}
			string message = new StringBuilder().append("SummaryField ").append(name).append(" not found").toString();
			throw new IllegalStateException(message);
		}

		/// <summary>
		/// Copies settings from the cross-tab's row header list, column header list and options
		/// onto a new style. Colours and the drop shadow are evaluated from their formulas against
		/// the element's stored values.
		/// </summary>
		private CrossTabStyle CreateStyle()
		{
			CrossTabStyle style = new CrossTabStyle();
			CrossTab crossTab = this.crossTab;
			style.SetRowTitle(GeneralPropertyFormulas.GetToolTipText(crossTab));
			style.SetColumnTitle(GeneralPropertyFormulas.GetToolTipText(crossTab));
			CrossTabHeaderList rows = crossTab.getRows();
			style.SetKeepTogether(rows.getIndentLabel());
			style.SetPadding(rows.getIndentLabelSize());
			style.SetShowEmptyCells(rows.getSuppressEmptyLines());
			CrossTabHeaderList columns = crossTab.getColumns();
			style.SetShowSubtotals(columns.getIndentLabel());
			style.SetMaxRowsPerPage(columns.getIndentLabelSize());
			style.SetAlignLabels(columns.getSuppressEmptyLines());
			CrossTabOptions options = crossTab.getOptions();
			style.setSummaryHorizontal(options.getSummaryHorizontal());
			int cellMarginsX = options.getCellMarginsX();
			int cellMarginsY = options.getCellMarginsY();
			// Borders are shown when either margin is positive. The X margin becomes row spacing
			// and the Y margin becomes column spacing.
			style.SetShowBorders(cellMarginsX > 0 || cellMarginsY > 0);
			style.SetRowSpacing(cellMarginsX);
			style.SetColumnSpacing(cellMarginsY);
			style.SetShowColumnBands(options.getRepeatColumnLabels());
			style.SetShowRowBands(options.getRepeatRowLabels());
			style.setWrapEnabled(options.getWrapEnabled());
			style.SetShowRowHeaders(BorderMetrics.HasTotalOnStart(columns));
			style.SetShowColumnHeaders(BorderMetrics.HasTotalOnStart(rows));
			style.SetShowRowTotals(BorderMetrics.HasSuppressTotal(rows.getGrandTotal()));
			style.SetShowColumnTotals(BorderMetrics.HasSuppressTotal(columns.getGrandTotal()));
			style.setShowGrid(options.getShowGrid());
			if (options.getShowGrid())
			{
				style.SetGridLineFormats(crossTab.getCrossTabGridLineFormat());
			}
			int backColor = FormulaEvaluator.EvaluateInt(crossTab.getBackColorFormula(), crossTab.getBackColor(), crossTab.getField());
			int foreColor = FormulaEvaluator.EvaluateInt(crossTab.getForeColorFormula(), crossTab.getForeColor(), crossTab.getField());
			bool dropShadow = FormulaEvaluator.EvaluateBool(crossTab.getDropShadowFormula(), crossTab.isDropShadow(), crossTab.getField());
			// BoxStyle takes the shadow as 1 or 0 rather than a bool.
			int shadow = dropShadow ? 1 : 0;
			int topLineStyle = crossTab.getTopLineStyle();
			int leftLineStyle = crossTab.getLeftLineStyle();
			int bottomLineStyle = crossTab.getBottomLineStyle();
			int rightLineStyle = crossTab.getRightLineStyle();
			int borderStyle = 20;
			BoxStyle boxStyle = new BoxStyle(topLineStyle, leftLineStyle, bottomLineStyle, rightLineStyle, borderStyle, foreColor, backColor, shadow, 0, 0, 0);
			style.SetRenderTarget(boxStyle);
			return style;
		}

		/// <summary>
		/// The formatted argument is not passed on; the group value is always requested with false.
		/// </summary>
		public override object GetValueAt(bool formatted, int index)
		{
			return this.GetFormattedGroupValue(false, index);
		}

		/// <summary>
		/// The limit is re-read through get() each time BuildCells runs.
		/// </summary>
		static CrossTabRowSource()
		{
			CrossTabRowSource.cellLimit = new ConfigValue(ConfigKey.CROSSTAB_CELL_LIMIT);
		}

		/// <summary>
		/// Deserialization constructor; all state is restored by the base class.
		/// </summary>
		protected CrossTabRowSource(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
