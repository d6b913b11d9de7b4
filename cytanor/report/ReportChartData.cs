/*
 * Turns report rows into the chart-library dataset that a plot draws, along with optional per-key
 * colors and per-point group labels. BuildDataset is the entry point: it narrows the report's row
 * source to the chart's data range, then either recomputes the summaries over those rows or reuses
 * the report's own summary stores. It then picks one Create…Dataset builder by dataset kind and
 * style, and finally runs the color pass. The builders walk the shared row source from row 0,
 * branch on dataMode and the group count, and read cell flags to find group rows. The palette and
 * groupNameValues fields are filled during BuildDataset and read afterwards through the two
 * getters.
 */
using cytanor.error;
using cytanor.jfree.chart.labels;
using cytanor.jfree.data.category;
using cytanor.jfree.data.gantt;
using cytanor.jfree.data.general;
using cytanor.jfree.data.time;
using cytanor.jfree.data.xy;
using cytanor.lib.list;
using cytanor.lib.util;
using cytanor.report.chart;
using cytanor.report.chart.format;
using cytanor.report.chart.jfree;
using cytanor.report.chart.plot;
using cytanor.report.formula;
using cytanor.report.i18n;
using cytanor.report.rowsource;
using cytanor.report.summary;
using IKVM.Attributes;
using ikvm.extensions;
using System;
using System.Runtime.Serialization;

namespace cytanor.report
{
  /// <summary>
  /// The ChartData is a preprocessed data source for charts. It calculates the summary operations and provides the data
  /// of these operations and the grouped joints in an optimized way.
  /// </summary>
  [Serializable]
  public class ReportChartData : GroupedRowSource
  {
    /// <summary>
    /// The owning chart. It supplies the data range, the formatting properties, the plot axes, the
    /// header title, the shared color map and the color sequence counter.
    /// </summary>
    private readonly Chart2 chart;
    /// <summary>
    /// Plot style. CreateDataset uses type tests on it to pick a builder, and Equals checks against
    /// the shared style instances to pick stacked, percent, scatter, high-low or polar-stacked
    /// variants.
    /// </summary>
    private readonly ChartStyle style;
    /// <summary>
    /// The chart's own dataset description. Its concrete type picks the builder, and in mode 1 the
    /// category builder casts it to read a label field.
    /// </summary>
    private readonly cytanor.report.chart.dataset.BaseDataset chartDataset;
    /// <summary>
    /// A private copy of the plot's color sequence, or of the default paints. It is set only when a
    /// color formula or a chart color map exists, and GetPaletteColor indexes it modulo its length.
    /// </summary>
    private java.awt.Color[] colors;
    /// <summary>
    /// Formula that yields a color per key. It is null unless the plot has one, in which case
    /// ComputeColors and EvaluateColor feed it a default color and a prompt field before each
    /// evaluation.
    /// </summary>
    private FormulaField colorFormula;
    /// <summary>
    /// Key-to-color map built by ComputeColors. It stays null when ComputeColors returns early, so
    /// readers of GetColorMap must allow for null.
    /// </summary>
    private PaintPalette palette;
    /// <summary>
    /// Maps a series index and an item index to the outer group's label text. It is created only by
    /// the grouped branches of the number and date builders, and FillGaps rewrites its item indexes
    /// after inserting zero periods.
    /// </summary>
    private GroupNameValuesContainer groupNameValues;
    /// <summary>
    /// The group-count code from DatasetHelper. Values 0, 1 and 2 pick the branches in every
    /// builder, and value 1 alone rules out reusing the report's summaries in BuildDataset.
    /// </summary>
    private int dataMode;
    /// <summary>
    /// When true, ComputeColors takes colors from the chart's shared color map, so equal group keys
    /// keep equal colors across charts that share that map.
    /// </summary>
    private bool sameColorsForSameGroups;

    /// <summary>
    /// The base class receives the report renderer and the dataset's groups and sums before any
    /// field is set, which is why the renderer lookup is a static helper.
    /// </summary>
    public ReportChartData(AbstractPlot ap)
      : base(GetRenderer(ap), cytanor.report.chart.dataset.DatasetHelper.GetGroups(ap.getDataset()), cytanor.report.chart.dataset.DatasetHelper.GetSums(ap.getDataset()))
    {
      this.sameColorsForSameGroups = false;
      this.style = ap.getStyle();
      this.chartDataset = ap.getDataset();
      this.chart = this.chartDataset.getChart();
      this.dataMode = cytanor.report.chart.dataset.DatasetHelper.GetGroupCount(this.chartDataset);
      // Colors are copied only when something will assign per-key colors; otherwise colors stays
      // null and the palette is never built. Array.Clone gives this instance its own array,
      // separate from the plot's.
      if (ap.getColorFormula() != null || this.chart.GetColorMap() != null)
      {
        if (ap.getColorSequence() != null)
          this.colors = (java.awt.Color[]) ap.getColorSequence().Clone();
        else
          this.colors = (java.awt.Color[]) AbstractPlot.DefaultPaints.Clone();
        this.colorFormula = ap.getColorFormula();
      }
      // Overrides the false set above. Same-group colors apply only when the plot asks for them
      // and DChartUtilities reports the chart as sitting in a group header or footer.
      this.sameColorsForSameGroups = ap.isSameColorsForSameGroups() && DChartUtilities.isInGroupHeaderFooter(this.chart);
    }

    /// <summary>
    /// Returns null until BuildDataset has run ComputeColors to the point of building a palette.
    /// </summary>
    public virtual PaintPalette GetColorMap()
    {
      return this.palette;
    }

    /// <summary>
    /// Returns null unless one of the grouped number or date builders ran during BuildDataset.
    /// </summary>
    public virtual GroupNameValuesContainer GetGroupNameValues()
    {
      return this.groupNameValues;
    }

    /// <summary>
    /// Builds the dataset for the current range of report rows, or returns null when that range
    /// holds no rows. The summaries come from one of two paths: they are recomputed over the
    /// filtered rows, or the matching report stores are sliced to the range. CreateDataset then
    /// reads them and ComputeColors walks the same rows again. The processor's position and
    /// selection flag are saved first and restored in the finally block on every exit, including
    /// the early null return and exceptions.
    /// </summary>
    public virtual Dataset BuildDataset()
    {
      ReportRendererBase renderer = this.GetColumnMetadata();
      ReportRowProcessor processor = renderer.GetDataSource();
      // The processor's current position, as read by GetColumnCount. It is restored through
      // SetCurrentRow at the end, so report rendering resumes where it was.
      int savedRow = processor.GetColumnCount();
      bool selectionActive = processor.HasGroupSummary();
      // Selection is switched off while the chart reads rows, and the finally block puts back the
      // value read from HasGroupSummary.
      processor.SetSelectionActive(false);
      try
      {
        // range[0] and range[1] are the first and last report rows, both inclusive; the reuse path
        // below derives its row count from them.
        int[] range = ChartAxisUtil.GetDataRange(this.chart);
        // Summary fields are attached to their group before the row source is wrapped and the
        // summaries are computed.
        this.MarkSortedSummaries();
        this.SetRowSource(FilteredRowSource.WrapRange(processor.GetRowSource(), this, range[0], range[1]));
        // An empty range ends the build here with null. No dataset and no colors are produced, and
        // the finally block still restores the processor.
        if (this.GetRowSource() == null || this.GetRowSource().getRowCount() == 0)
        {
          BaseUtils.info("[ChartData] The data source is empty");
          return null;
        }
        // The report's own summary stores are reused only when ChartAxisUtil says they fit this
        // chart and dataMode is not 1.
        bool useOriginalData = ChartAxisUtil.CanUseReportSummaries(this.chart, renderer) && this.dataMode != 1;
        if (!useOriginalData)
        {
          if (BaseUtils.isDebug())
            BaseUtils.debug("[Chart] sort and create own dataset.");
          SummaryField[] originalFields = this.GetSummaryFields();
          // With summary-based sorting and more than one group, the outer group's order fields are
          // computed too. Their copies go in front of the chart's fields, so both are filled in
          // one pass.
          if (this.IsSummarySorted() && this.getGroupCount() > 1)
          {
            BySummaryOrder order = this.getGroup(0).getBySummaryOrder();
            if (order != null)
            {
              int count = order.getSummaryFieldCount();
              SummaryField[] orderFields = new SummaryField[count];
              // Each pass takes the order's first field, appends a copy tied to group 0, and
              // removes the original. Index 0 is therefore always the next untouched field. With
              // fields A and B, the order becomes A', B' after two passes.
              for (int index = 0; index < count; ++index)
              {
                SummaryField orderField = order.getSummaryField(0);
                SummaryField copy = ChartAxisUtil.CopySummaryField(this.GetColumnMetadata(), this.chart, orderField, "Temporary");
                copy.setGroup(this.getGroup(0));
                order.removeSummaryField(0);
                order.addSummaryField(copy);
                orderFields[index] = copy;
              }
              // The combined array holds the order copies first and then the original fields. For
              // example, 2 copies and 3 fields give 5 entries, with the originals at indexes 2 to
              // 4.
              this.SetSummaryFields(new SummaryField[count + originalFields.Length]);
              Array.Copy(orderFields, 0, this.GetSummaryFields(), 0, orderFields.Length);
              Array.Copy(originalFields, 0, this.GetSummaryFields(), orderFields.Length, originalFields.Length);
            }
          }
          // Advances the filtered row source before any summary is computed.
          this.GetRowSource().TryAdvance();
          if (this.GetSummaryFields() != null && this.GetSummaryFields().Length > 0)
          {
            // Picks the computation by dataMode. Any other value leaves the summary values as they
            // were.
            switch (this.dataMode)
            {
              case 2:
                this.ComputeSummaries(this.GetSummaryFields());
                break;
              case 1:
                this.ComputeRecordSummaries(this.GetSummaryFields());
                break;
              case 0:
                this.ComputeTotalSummaries(this.GetSummaryFields());
                break;
            }
          }
          // Sorted summaries on a cached source get a second full pass, after one more advance of
          // the row source.
          if (this.IsSummarySorted() && this.IsCached())
          {
            this.GetRowSource().TryAdvance();
            this.ComputeSummaries(this.GetSummaryFields());
          }
          // Percent display applies only to fields whose value type is 6 or 7. The group count is
          // passed so that ToPercentages knows which flagged rows to total.
          for (int index = 0; index < this.GetSummaryFields().Length; ++index)
          {
            SummaryField summaryField = this.GetSummaryFields()[index];
            if (summaryField != null && summaryField.getShowPercentVal() && (summaryField.getValueType() == 6 || summaryField.getValueType() == 7))
              this.GetSummaryValues()[index] = this.ToPercentages(this.GetSummaryValues()[index], this.getGroupCount());
          }
          // Drops the temporary order entries again. The values for the original fields are the
          // tail of the array: with 5 values and 3 originals, indexes 2, 3 and 4 become the new 0,
          // 1 and 2.
          if (this.IsSummarySorted() && this.getGroupCount() > 1)
          {
            this.SetSummaryFields(originalFields);
            SummaryFieldBase[] values = new SummaryFieldBase[originalFields.Length];
            for (int index = 0; index < values.Length; ++index)
              values[index] = this.GetSummaryValues()[this.GetSummaryValues().Length - values.Length + index];
            this.SetSummaryValues(values);
            // A sort index of -1 is written back on every original field once its values are in
            // place.
            for (int index = 0; index < this.GetSummaryFields().Length; ++index)
              this.GetSummaryFields()[index].SetSortIndex(-1);
          }
        }
        else
        {
          if (BaseUtils.isDebug())
            BaseUtils.debug("[Chart] use the original report data.");
          // The reuse path maps report rows to chart rows by offset. For example, range [10, 14]
          // gives 5 rows, and report row 10 becomes chart row 0.
          int rowCount = range[1] - range[0] + 1;
          this.SetSummaryValues(new SummaryFieldBase[this.GetSummaryFields().Length]);
          for (int index = 0; index < this.GetSummaryFields().Length; ++index)
          {
            SummaryFieldBase source = null;
            // Finds the report summary that compareSummaryFields matches to this chart field. The
            // first match wins, and an unmatched field keeps a null value.
            for (int reportIndex = 0; reportIndex < renderer.summaryFields.Length; ++reportIndex)
            {
              if (ChartConverter.compareSummaryFields(this.GetSummaryFields()[index], renderer.summaryFields[reportIndex]))
              {
                source = processor.GetSummaryValues()[reportIndex];
                break;
              }
            }
            if (source != null)
            {
              // A ValueStore is used as is, without slicing; any other store is copied row by row
              // into a timeline starting at index 0.
              if (source is ValueStore)
              {
                this.GetSummaryValues()[index] = source;
              }
              else
              {
                // Copies the report values for rows range[0] to range[1] into positions 0 to
                // rowCount-1.
                ValueTimeline timeline = new ValueTimeline(null);
                for (int row = 0; row < rowCount; ++row)
                  timeline.Update(source.GetValue(row + range[0]), row);
                this.GetSummaryValues()[index] = timeline;
              }
            }
          }
          // Groups with sort code 4 take their per-row group indexes from the matching report
          // group, sliced to the same range, so the chart order follows the report's.
          for (int groupIndex = 0; groupIndex < this.getGroupCount(); ++groupIndex)
          {
            if (this.getGroup(groupIndex).getSort() == 4)
            {
              for (int reportGroup = 0; reportGroup < renderer.getGroupCount(); ++reportGroup)
              {
                if (ChartAxisUtil.GroupsAlike(this.getGroup(groupIndex), renderer.getGroup(reportGroup)))
                {
                  BySummaryOrder reportOrder = renderer.getGroup(reportGroup).getBySummaryOrder();
                  object[] reportIndexes = reportOrder.GetGroupIndexes();
                  BySummaryOrder chartOrder = this.getGroup(groupIndex).getBySummaryOrder();
                  // Uses the same offset as above: with range [10, 14], chartIndexes[0] is
                  // reportIndexes[10].
                  object[] chartIndexes = new object[rowCount];
                  for (int row = 0; row < rowCount; ++row)
                    chartIndexes[row] = reportIndexes[row + range[0]];
                  chartOrder.SetGroupIndexes(chartIndexes);
                  // Turns the summary cache on once a group's indexes have been copied.
                  this.SetSummaryCacheEnabled(true);
                  break;
                }
              }
            }
          }
          // Rewinds the row source so that the builders and the color pass start from the
          // beginning.
          this.GetRowSource().Rewind();
        }
        // The dataset is built before the colors, because ComputeColors reads the final summary
        // fields and walks the prepared rows afresh.
        Dataset result = this.CreateDataset();
        this.ComputeColors();
        return result;
      }
      catch (ReportException ex)
      {
        // Wraps a ReportException from any step in a new report exception that carries the fsz
        // error code.
        throw ReportExceptionFactory.createReportExceptionWithCause(ex, ReportErrorCode.fsz, new object[0]);
      }
      finally
      {
        // Runs on every exit, including the early null return, so the report processor is never
        // left at the chart's position or with selection off.
        processor.SetCurrentRow(savedRow);
        processor.SetSelectionActive(selectionActive);
      }
    }

    /// <summary>
    /// Delegates to CollatingComparer.CompareWeighted, with the group's sort code as the weight
    /// argument.
    /// </summary>
    private static int CompareBySortType(int sortType, object left, object right)
    {
      return CollatingComparer.CompareWeighted(left, right, sortType);
    }

    /// <summary>
    /// Appends one row of stock values to parallel lists: values[0] goes to firstValues and
    /// values[1] to secondValues. The third and fourth stores are read only when their lists exist,
    /// which CreateStockDataset arranges for every style except high-low.
    /// </summary>
    private static void AddStockValues(int row, SummaryFieldBase[] values, java.util.ArrayList secondValues, java.util.ArrayList firstValues, java.util.ArrayList thirdValues, java.util.ArrayList fourthValues)
    {
      firstValues.@add((java.lang.Number) values[0].GetValue(row));
      secondValues.@add((java.lang.Number) values[1].GetValue(row));
      if (thirdValues != null)
        thirdValues.@add((java.lang.Number) values[2].GetValue(row));
      if (fourthValues != null)
        fourthValues.@add((java.lang.Number) values[3].GetValue(row));
    }

    /// <summary>
    /// Rebuilds a two-group category dataset in a fixed order. Columns follow columnKeys as
    /// collected, and rows follow the sorted inner-group values. A key pair missing from the source
    /// gets a null value, so every row has a cell in every column.
    /// </summary>
    private SolrivikCategoryDataset ReorderCategories(SolrivikCategoryDataset source, java.util.ArrayList columnKeys, java.util.ArrayList rowValues)
    {
      SolrivikCategoryDataset result;
      if (this.style.Equals(LineStyle.LinePercentInstance) || this.style.Equals(LineStyle.LineMarkerPercentInstance))
        result = new StackedCategoryDataset(true);
      else if (this.style.Equals(LineStyle.LineStackedInstance) || this.style.Equals(LineStyle.LineMarkerStackedInstance))
        result = new StackedCategoryDataset(false);
      else
        result = new SolrivikCategoryDataset();
      this.SetCurrentRow(0);
      // The inner values are sorted ascending when group 1's sort code is 0 and descending
      // otherwise, then turned into display keys.
      java.util.ArrayList rowKeys = this.SortGroupKeys(rowValues, this.getGroup(1).getSort() == 0);
      for (int column = 0; column < columnKeys.size(); ++column)
      {
        for (int row = 0; row < rowKeys.size(); ++row)
        {
          int rowIndex = source.getRowIndex((IComparable) rowKeys.@get(row));
          int columnIndex = source.getColumnIndex((IComparable) columnKeys.@get(column));
          java.lang.Number value = null;
          // Both keys must exist in the source; otherwise the cell is added with a null value.
          if (rowIndex != -1 && columnIndex != -1)
            value = source.getValue(rowIndex, columnIndex);
          result.addValue(value, (IComparable) rowKeys.@get(row), (IComparable) columnKeys.@get(column));
        }
      }
      return result;
    }

    /// <summary>
    /// Adds one task, named by str, for row i. Rows where either date is null add nothing.
    /// </summary>
    private static void AddTask(TaskSeries ts, SummaryFieldBase[] arr, string str, int i)
    {
      java.util.Date start = (java.util.Date) arr[0].GetValue(i);
      java.util.Date end = (java.util.Date) arr[1].GetValue(i);
      if (start != null && end != null)
      {
        // Orders the two dates so that the period runs from the earlier to the later. For example,
        // a start of 5 March and an end of 1 March give the period 1 March to 5 March.
        java.util.Date date1 = !start.before(end) ? end : start;
        java.util.Date date2 = !start.before(end) ? start : end;
        Task task = new Task(str, new SimpleTimePeriod(date1, date2));
        if (arr.Length > 2)
          task.setPercentComplete(ChartAxisUtil.ToDouble(arr[2].GetValue(i)));
        ts.@add(task);
      }
    }

    /// <summary>
    /// Copies a time-table dataset. For histogram series it inserts zero-valued periods next to
    /// items whose neighbours are not adjacent, so bars drop to zero across gaps. itemIndex tracks
    /// each item's new position, and the label map for the series is rewritten to those positions.
    /// Example with monthly items Jan and Apr: Jan, a zero Feb, a zero Mar, then Apr. Jan's label
    /// stays at 0 and Apr's moves to 3.
    /// </summary>
    private TimeTableXYDataset FillGaps(TimeTableXYDataset ttxyd)
    {
      FormatingProperties formatingProperties = ChartAxisUtil.GetFormatingProperties(this.chart);
      TimeTableXYDataset result = new TimeTableXYDataset(formatingProperties.getTimeZone(), formatingProperties.getLocale());
      for (int seriesIndex = 0; seriesIndex < ttxyd.getSeriesCount(); ++seriesIndex)
      {
        // The label map for this series, keyed by the item's original position. It is emptied and
        // refilled with shifted positions once the series is done.
        java.util.HashMap names = this.groupNameValues.getSeries(seriesIndex);
        java.util.HashMap shiftedNames = null;
        int itemIndex = 0;
        string seriesKey = (string) (object) ttxyd.getSeriesKey(seriesIndex);
        for (int item = 0; item < ttxyd.getItemCount(); ++item)
        {
          if (this.IsHistogramOperation(seriesIndex))
          {
            RegularTimePeriod period = (RegularTimePeriod) ttxyd.getTimePeriod(item);
            if (item > 0)
            {
              RegularTimePeriod previous = period.previous();
              // A gap before this item exists when the previous item lies earlier than this
              // period's predecessor.
              if ((ttxyd.getTimePeriod(item - 1)).CompareTo(previous) < 0)
              {
                // If the zero period added after the previous item is the same period, itemIndex
                // is not advanced again. For example, with Jan and Mar, Feb is added once and
                // counted once.
                if (!previous.Equals(result.getTimePeriod(result.getItemCount() - 1)))
                  ++itemIndex;
                result.@add(previous, java.lang.Double.valueOf(0.0), seriesKey, true);
              }
            }
            java.lang.Integer key = java.lang.Integer.valueOf(item);
            // Labels move from the item's original position to its position in the result.
            if (names.containsKey(key))
            {
              string name = (string) names.@get(key);
              if (shiftedNames == null)
                shiftedNames = new java.util.HashMap();
              shiftedNames.put(java.lang.Integer.valueOf(itemIndex), name);
            }
            result.@add(ttxyd.getTimePeriod(item), ttxyd.getY(seriesIndex, item), seriesKey, true);
            ++itemIndex;
            // Mirrors the check before the item, looking at the next item instead of the previous
            // one.
            if (item < ttxyd.getItemCount() - 1)
            {
              RegularTimePeriod next = period.next();
              if ((ttxyd.getTimePeriod(item + 1)).CompareTo(next) > 0)
              {
                if (!next.Equals(result.getTimePeriod(result.getItemCount() - 1)))
                  ++itemIndex;
                result.@add(next, java.lang.Double.valueOf(0.0), seriesKey, true);
              }
            }
          }
          else
          {
            result.@add(ttxyd.getTimePeriod(item), ttxyd.getY(seriesIndex, item), seriesKey, true);
          }
        }
        // Only histogram series collect shifted labels; other series keep their map untouched.
        if (shiftedNames != null)
        {
          names.keySet().clear();
          names.putAll(shiftedNames);
        }
      }
      return result;
    }

    /// <summary>
    /// Evaluates a color formula and returns an integer color. A null formula gives 0. An empty
    /// formula, a missing formula tree, a null result, a non-number result or a Java exception all
    /// give the formula's default attribute.
    /// </summary>
    private int EvaluateColorFormula(FormulaField ff, GroupedRowSource rows, ReportRendererBase renderer)
    {
      if (ff == null)
        return 0;
      java.lang.Number number = (java.lang.Number) ff.getDefaultAttribute();
      int num1 = number.intValue();
      try
      {
        if (ff.getFormula() != null && ff.getFormula().Length > 0)
        {
          FormulaHost host = new FormulaHost(rows, renderer, ff.getCurrentField(), number);
          host.SetFormulaData(ff);
          host.Prepare();
          object obj = ff.EvaluateValue(ff.getCurrentField(), number, host);
          // The value is computed before the tree check, but it is returned only when a tree
          // exists.
          if (ff.getFormulaTree() == null)
            return num1;
          if (obj == null)
            return num1;
          if (obj is java.lang.Number)
            return ((java.lang.Number) obj).intValue();
          BaseUtils.info(Msg.getMsg("InvalidFormInteger", new object[] { ff, obj }));
        }
      }
      catch (System.Exception ex)
      {
        // Java exceptions are logged and fall through to the default. Other throwables are
        // rethrown unchanged.
        java.lang.Throwable mapped = ikvm.runtime.Util.mapException(ex) as java.lang.Throwable;
        if (!(mapped is java.lang.Exception))
          throw;
        BaseUtils.printStackTrace(mapped);
      }
      return num1;
    }

    /// <summary>
    /// Computes one summary over every row of the filtered source with a fresh tracker. The tracker
    /// is registered, initialised, fed each row in order and then accumulated. The store mapped to
    /// the field is returned, and the row position is set to 0 before and after.
    /// </summary>
    private SummaryFieldBase ComputeSummary(SummaryField sf)
    {
      SummaryTracker.InitializeStatics();
      SummaryTracker tracker = new SummaryTracker(this, this.GetColumnMetadata().GetFormulaContext().GetAstFactory(), false, this.getRowCount());
      this.SetCurrentRow(0);
      tracker.Add(sf, this.dataMode, this.dataMode);
      tracker.init();
      IRowSource rows = this.GetRowSource();
      while (rows.next())
        tracker.ApplyValue(this.dataMode);
      // Runs once after the last row, with the final position plus one.
      tracker.AccumulateValue(rows.GetColumnCount() + 1);
      this.SetCurrentRow(0);
      return (SummaryFieldBase) tracker.GetStoresByField().@get(sf);
    }

    /// <summary>
    /// Static because the constructor passes its result to the base constructor, before any
    /// instance field exists.
    /// </summary>
    private static ReportRendererBase GetRenderer(AbstractPlot ap)
    {
      Chart2 plotChart = ap.getDataset().getChart();
      return plotChart.getEngine().ReportModel;
    }

    /// <summary>
    /// Returns a copy of u in which each counted row holds its share of the total, in percent. In
    /// dataMode 2 only rows with a cell flag from 1 to i are totalled and rewritten; other rows
    /// keep the copied value. Example: 20, 30 and 50 total 100 and become 20, 30 and 50 percent.
    /// </summary>
    private SummaryFieldBase ToPercentages(SummaryFieldBase u, int i)
    {
      IRowSource rows = this.GetRowSource();
      int rowCount = rows.getRowCount();
      SummaryFieldBase result = u.CreateCopy();
      double total = 0.0;
      for (int index = 0; index < rowCount; ++index)
      {
        if (this.dataMode == 2)
        {
          // Reads the flag at the loop index itself, not at the row source's current position.
          int level = (sbyte) rows.GetCellFlag(index);
          if (level == 0 || level > i)
            continue;
        }
        total += ChartAxisUtil.ToDouble(u.GetValue(index));
      }
      for (int index = 0; index < rowCount; ++index)
      {
        if (this.dataMode == 2)
        {
          int level = (sbyte) rows.GetCellFlag(index);
          if (level == 0 || level > i)
            continue;
        }
        result.Update(new java.lang.Double(ChartAxisUtil.ToDouble(u.GetValue(index)) / total * 100.0), index);
      }
      return result;
    }

    /// <summary>
    /// The palette takes the key first and the color second, the reverse of this method's argument
    /// order.
    /// </summary>
    private void AddColor(java.awt.Color c1, IComparable c2)
    {
      this.palette.Add(c2, c1);
    }

    /// <summary>
    /// Linear search by key equality; a new XYSeries is created and added when no series matches.
    /// Later rows with the same key then share that series.
    /// </summary>
    private static XYSeries GetOrAddSeries(IComparable c, PolarXYDataset pxyd)
    {
      for (int index = 0; index < pxyd.getSeriesCount(); ++index)
      {
        if ((pxyd.getSeries(index)).getKey().Equals(c))
          return pxyd.getSeries(index);
      }
      XYSeries s = new XYSeries(c);
      pxyd.addSeries(s);
      return s;
    }

    /// <summary>
    /// Orders listed values by their list position, ahead of any unlisted value. Two unlisted
    /// values fall back to weighted collation with weight 0. Example with list [B, A]: B before A,
    /// and A before an unlisted C.
    /// </summary>
    private static int CompareBySpecifiedOrder(java.util.ArrayList order, object left, object right)
    {
      int leftIndex = order.indexOf(left);
      int rightIndex = order.indexOf(right);
      if (leftIndex < 0)
      {
        if (rightIndex < 0)
          return CollatingComparer.CompareWeighted(left, right, 0);
        return 1;
      }
      if (rightIndex < 0)
        return -1;
      return java.lang.Integer.compare(leftIndex, rightIndex);
    }

    /// <summary>
    /// Sorts the raw values with CollatingComparer and converts each into its level-1 display key.
    /// When ascending is false the sorted array is read from its end, which gives descending keys.
    /// </summary>
    private java.util.ArrayList SortGroupKeys(java.util.ArrayList values, bool ascending)
    {
      object[] sorted = values.toArray();
      java.util.Arrays.sort(sorted, new CollatingComparer());
      java.util.ArrayList keys = new java.util.ArrayList(sorted.Length);
      if (ascending)
      {
        for (int index = 0; index < sorted.Length; ++index)
          keys.@add(ChartAxisUtil.GetGroupValueText(sorted[index], 1, this));
      }
      else
      {
        int last = sorted.Length - 1;
        for (int index = 0; index < sorted.Length; ++index)
          keys.@add(ChartAxisUtil.GetGroupValueText(sorted[last - index], 1, this));
      }
      return keys;
    }

    /// <summary>
    /// Maps a group's period code to a regular time period in the chart's time zone: 0 gives Day, 1
    /// to 3 Week, 4 and 6 Month, 5 Quarter, 7 Year, 8 Second, 9 Minute, 10 and 11 Hour. Any other
    /// code falls back to Day.
    /// </summary>
    private RegularTimePeriod CreateTimePeriod(java.util.Date d, int i)
    {
      FormatingProperties formatingProperties = ChartAxisUtil.GetFormatingProperties(this.chart);
      switch (i)
      {
        case 0:
          return new Day(d, formatingProperties.getTimeZone());
        case 1:
          return new Week(d, formatingProperties.getTimeZone(), formatingProperties.getLocale(), formatingProperties.getFirstDayOfWeek());
        case 2:
          return new Week(d, formatingProperties.getTimeZone(), formatingProperties.getLocale(), formatingProperties.getFirstDayOfWeek());
        case 3:
          return new Week(d, formatingProperties.getTimeZone(), formatingProperties.getLocale(), formatingProperties.getFirstDayOfWeek());
        case 4:
          return new Month(d, formatingProperties.getTimeZone(), formatingProperties.getLocale());
        case 5:
          return new Quarter(d, formatingProperties.getTimeZone(), formatingProperties.getLocale());
        case 6:
          return new Month(d, formatingProperties.getTimeZone(), formatingProperties.getLocale());
        case 7:
          return new Year(d, formatingProperties.getTimeZone(), formatingProperties.getLocale());
        case 8:
          return new Second(d, formatingProperties.getTimeZone());
        case 9:
          return new Minute(d, formatingProperties.getTimeZone());
        case 10:
          return new Hour(d, formatingProperties.getTimeZone());
        case 11:
          return new Hour(d, formatingProperties.getTimeZone());
        default:
          return new Day(d, formatingProperties.getTimeZone());
      }
    }

    /// <summary>
    /// Fills the palette for single-group charts. Each counted row is keyed by the last group's
    /// value. A color already in the shared map is reused; otherwise the formula colors the key,
    /// and without a formula the chart's next sequence color does. New colors are written back to
    /// the shared map when one is given.
    /// </summary>
    private void AssignGroupColors(java.util.HashMap hm, bool colorFormula)
    {
      int colorIndex = 0;
      IRowSource rows = this.GetRowSource();
      while (rows.next())
      {
        if (this.dataMode == 2)
        {
          // In dataMode 2 only rows flagged 1 or 2 are colored; other rows do not advance
          // colorIndex.
          int level = (sbyte) rows.GetCellFlag(rows.GetColumnCount());
          if (level != 1 && level != 2)
            continue;
        }
        IComparable field = (IComparable) this.GetValueAt(false, this.getGroupCount() - 1);
        // When a shared map is present, its entry wins over the formula, so a key colored by one
        // chart keeps that color in the next.
        if (hm != null && hm.containsKey(field))
        {
          this.AddColor((java.awt.Color) hm.@get(field), field);
        }
        else if (colorFormula)
        {
          int color = this.EvaluateColor(colorIndex);
          this.AddColor(ColorUtils.toJavaColor(color), field);
          if (hm != null)
            hm.put(field, ColorUtils.toJavaColor(color));
        }
        else if (hm != null)
        {
          java.awt.Color color = this.GetPaletteColor(this.chart.NextSequence());
          hm.put(field, color);
          this.AddColor(color, field);
        }
        ++colorIndex;
        // dataMode 0 colors just the first row.
        if (this.dataMode == 0)
          break;
      }
    }

    /// <summary>
    /// Adds one point taken from row i of the stores. Null values become 0. The first argument
    /// picks a two-value add; otherwise the series is treated as an XYZSeries and gets a third
    /// value. Callers pass the scatter flag here.
    /// </summary>
    private static void AddXYValues(bool pie, XYSeries xys, SummaryFieldBase[] arr, int i)
    {
      int yIndex = 1;
      int zIndex = 2;
      // With a single store, x, y and z all read arr[0].
      if (arr.Length < 2)
      {
        yIndex = 0;
        zIndex = 0;
      }
      java.lang.Number xPoint = (java.lang.Number) arr[0].GetValue(i);
      if (xPoint == null)
        xPoint = new java.lang.Double(0.0);
      java.lang.Number yPoint = (java.lang.Number) arr[yIndex].GetValue(i);
      if (yPoint == null)
        yPoint = new java.lang.Double(0.0);
      if (pie)
      {
        xys.@add(xPoint, yPoint);
      }
      else
      {
        java.lang.Number zPoint = (java.lang.Number) arr[zIndex].GetValue(i);
        if (zPoint == null)
          zPoint = new java.lang.Double(0.0);
        ((XYZSeries) xys).@add(xPoint, yPoint, zPoint);
      }
    }

    /// <summary>
    /// Operation codes 0, 6 and 9 count as histogram operations. With one group, field i's
    /// operation decides; with more groups, field 0's operation decides for every series.
    /// </summary>
    private bool IsHistogramOperation(int i)
    {
      int operation;
      if (this.getGroupCount() == 1)
        operation = this.GetSummaryFields()[i].getSummaryOperation();
      else
        operation = this.GetSummaryFields()[0].getSummaryOperation();
      switch (operation)
      {
        case 0:
        case 6:
        case 9:
          return true;
        default:
          return false;
      }
    }

    /// <summary>
    /// The display key of the group value at level i for the current row.
    /// </summary>
    private IComparable GetGroupKey(int i)
    {
      return ChartAxisUtil.GetGroupValueText(this.GetFormattedGroupValue(false, i), i, this);
    }

    /// <summary>
    /// Evaluates the color formula for one key. The formula sees a prompt field holding the first
    /// summary's value at the current row, and position i's palette color as its default. A
    /// negative result is read as a palette index.
    /// </summary>
    private int EvaluateColor(int i)
    {
      PromptField promptField = new PromptField(this.GetColumnMetadata());
      if (this.style is GanttStyle)
        promptField.setPromptType(15);
      else
        promptField.setPromptType(6);
      promptField.setAllowMultipleValues(false);
      try
      {
        promptField.setDiscreteOrRangeType(0);
        // Prompt setup failures that are Java exceptions become report exceptions; other
        // throwables are rethrown.
        promptField.setPromptValue(this.GetSummaryValues()[0].GetValue(this.GetRowSource().GetColumnCount()));
      }
      catch (System.Exception ex)
      {
        java.lang.Throwable mapped = ikvm.runtime.Util.mapException(ex) as java.lang.Throwable;
        if (!(mapped is java.lang.Exception))
          throw;
        throw ReportExceptionFactory.createReportExceptionWithCause(mapped);
      }
      int defaultColor = ColorUtils.toCcColor(this.GetPaletteColor(i));
      this.colorFormula.SetDefaultAttribute(java.lang.Integer.valueOf(defaultColor));
      this.colorFormula.setCurrentField(promptField);
      int color = this.EvaluateColorFormula(this.colorFormula, this, this.GetColumnMetadata());
      // Example: a result of -3 gives the palette color at index 3, taken modulo the palette
      // length.
      if (color < 0)
        return ColorUtils.toCcColor(this.GetPaletteColor(-color));
      return color;
    }

    /// <summary>
    /// Wraps around the palette. Example: with 5 colors, index 7 gives colors[2].
    /// </summary>
    private java.awt.Color GetPaletteColor(int i)
    {
      return this.colors[i % this.colors.Length];
    }

    /// <summary>
    /// Fills the palette for two-group charts, keyed by the inner group's value. In dataMode 2,
    /// colorIndex restarts at each outer-group row, so inner keys get formula positions within
    /// their outer group. arrayList keeps the first color given to a key, and later rows with the
    /// same key add nothing.
    /// </summary>
    private void AssignSubGroupColors(java.util.HashMap hm, bool colorFormula)
    {
      int colorIndex = 0;
      java.util.ArrayList arrayList = new java.util.ArrayList();
      IRowSource rows = this.GetRowSource();
      while (rows.next())
      {
        if (this.dataMode == 2)
        {
          int level = (sbyte) rows.GetCellFlag(rows.GetColumnCount());
          // A flag of 1 starts a new outer group, so the formula index is reset before the row is
          // colored.
          if (this.getGroupCount() > 1 && level == 1)
            colorIndex = 0;
          if (level != 1 && level != 2)
            continue;
        }
        IComparable field = (IComparable) this.GetValueAt(false, this.getGroupCount() - 1);
        // A key found in the shared map takes that color on its first appearance only.
        if (hm != null && hm.containsKey(field) && !arrayList.contains(field))
        {
          this.AddColor((java.awt.Color) hm.@get(field), field);
          arrayList.@add(field);
        }
        else
        {
          java.awt.Color color = null;
          if (colorFormula)
            color = ColorUtils.toJavaColor(this.EvaluateColor(colorIndex));
          else if (hm != null && !hm.containsKey(field))
            color = this.GetPaletteColor(this.chart.NextSequence());
          if (!arrayList.contains(field))
          {
            this.AddColor(color, field);
            arrayList.@add(field);
            if (hm != null)
              hm.put(field, color);
          }
        }
        ++colorIndex;
        if (this.dataMode == 0)
          break;
      }
    }

    /// <summary>
    /// Computes each field once over all rows, with running totals turned off first, then enables
    /// the summary cache.
    /// </summary>
    private void ComputeTotalSummaries(SummaryField[] sfarr)
    {
      this.SetCurrentRow(0);
      this.SetSummaryValues(new SummaryFieldBase[sfarr.Length]);
      for (int index = 0; index < sfarr.Length; ++index)
      {
        SummaryField sf = sfarr[index];
        sf.setRunningTotal(false);
        this.GetSummaryValues()[index] = this.ComputeSummary(sf);
      }
      this.SetSummaryCacheEnabled(true);
      this.SetCurrentRow(0);
    }

    /// <summary>
    /// Stores the field's value for every row, indexed by the row source's current position.
    /// </summary>
    private SummaryFieldBase CollectFieldValues(Field f)
    {
      this.SetCurrentRow(0);
      DefaultValueList valueList = new DefaultValueList(null);
      IRowSource rows = this.GetRowSource();
      while (rows.next())
        valueList.Update(this.GetFieldValue(false, f), rows.GetColumnCount());
      this.SetCurrentRow(0);
      return valueList;
    }

    /// <summary>
    /// Builds one store per field, with running totals on. Operation codes 0, 1, 4, 5, 13, 14, 17,
    /// 19 and 20 read the raw field values per row. Codes 2, 3, 7, 8 and 11 give a store holding 0
    /// at index 0, and codes 6 and 9 one holding 1. Any other code is computed as a full summary.
    /// </summary>
    private void ComputeRecordSummaries(SummaryField[] sfarr)
    {
      this.SetCurrentRow(0);
      this.SetSummaryValues(new SummaryFieldBase[sfarr.Length]);
      for (int index = 0; index < sfarr.Length; ++index)
      {
        SummaryField sf = sfarr[index];
        sf.setRunningTotal(true);
        switch (sf.getSummaryOperation())
        {
          case 0:
          case 1:
          case 4:
          case 5:
          case 13:
          case 14:
          case 17:
          case 19:
          case 20:
            this.GetSummaryValues()[index] = this.CollectFieldValues(sf.getField());
            break;
          case 2:
          case 3:
          case 7:
          case 8:
          case 11:
            ValueStore zeroStore = new ValueStore(null);
            zeroStore.Update(java.lang.Integer.valueOf(0), 0);
            this.GetSummaryValues()[index] = zeroStore;
            break;
          case 6:
          case 9:
            ValueStore oneStore = new ValueStore(null);
            oneStore.Update(java.lang.Integer.valueOf(1), 0);
            this.GetSummaryValues()[index] = oneStore;
            break;
          default:
            this.GetSummaryValues()[index] = this.ComputeSummary(sf);
            break;
        }
      }
      this.SetSummaryCacheEnabled(true);
      this.SetCurrentRow(0);
    }

    /// <summary>
    /// After the base marking, every summary field is attached to the innermost group: group 1 when
    /// there are two groups, group 0 when there is one. With no groups, or more than two, the
    /// fields are left as the base set them.
    /// </summary>
    protected internal override void MarkSortedSummaries()
    {
      base.MarkSortedSummaries();
      Group group = null;
      if (this.getGroupCount() == 2)
        group = this.getGroup(1);
      else if (this.getGroupCount() == 1)
        group = this.getGroup(0);
      if (group == null)
        return;
      for (int index = 0; index < this.GetSummaryFields().Length; ++index)
      {
        SummaryField summaryField = this.GetSummaryFields()[index];
        summaryField.setGroup(group);
      }
    }

    /// <summary>
    /// Builds a throwaway period for the current date only to learn its class, so the series
    /// accepts the same period type that CreateTimePeriod produces for code i.
    /// </summary>
    private TimeSeries CreateTimeSeries(string str, int i)
    {
      RegularTimePeriod period = this.CreateTimePeriod(new java.util.Date(), i);
      return new TimeSeries(str, period.getClass());
    }

    /// <summary>
    /// Builds a time-table dataset. Mode 0 puts every summary on one day, and mode 1 puts each row
    /// on its own day. Grouped mode uses the outer group's date key as the period and records label
    /// text per point, then fills histogram gaps.
    /// </summary>
    private Dataset CreateTimeTableDataset()
    {
      TimeTableXYDataset timeTableXyDataset = new TimeTableXYDataset();
      this.SetCurrentRow(0);
      IRowSource rows = this.GetRowSource();
      SummaryFieldBase[] values = this.GetSummaryValues();
      if (this.dataMode == 0)
      {
        for (int index = 0; index < values.Length; ++index)
        {
          // Every series shares the epoch day, so all total values stack at one period.
          Day day = new Day(new java.util.Date(0L));
          timeTableXyDataset.@add(day, (java.lang.Number) values[index].GetValue(0), this.GetSummaryFields()[index].getName(), true);
        }
      }
      else if (this.dataMode == 1)
      {
        while (rows.next())
        {
          int row = rows.GetColumnCount();
          for (int index = 0; index < values.Length; ++index)
          {
            // Row r is placed r days after the epoch. For example, row 3 gives 3 × 86,400,000 =
            // 259,200,000 ms.
            Day day = new Day(new java.util.Date(row * 86400000L));
            timeTableXyDataset.@add(day, (java.lang.Number) values[index].GetValue(row), this.GetSummaryFields()[index].getName(), true);
          }
        }
      }
      else
      {
        Group group = this.getGroup(0);
        this.groupNameValues = new GroupNameValuesContainer();
        if (this.getGroupCount() == 1)
        {
          int groupIndex = 0;
          while (rows.next())
          {
            // Rows flagged 1 carry a group value; a row whose date key is null is skipped without
            // advancing groupIndex.
            if ((sbyte) rows.GetCellFlag(rows.GetColumnCount()) == 1)
            {
              java.util.Date date = this.GetDateKey(0, groupIndex);
              if (date == null)
                continue;
              for (int index = 0; index < values.Length; ++index)
              {
                // The period type follows the outer group's period code, the same code that
                // GetDateKey uses for spacing.
                RegularTimePeriod period = this.CreateTimePeriod(date, group.getSectionWillBePrinted());
                timeTableXyDataset.@add(period, (java.lang.Number) values[index].GetValue(rows.GetColumnCount()), this.GetSummaryFields()[index].getName(), true);
                this.groupNameValues.@add(index, groupIndex, this.GetGroupKey(0).ToString());
              }
              ++groupIndex;
            }
          }
        }
        else if (this.getGroupCount() == 2)
        {
          // The period is taken from the latest outer-group row and carried over to the inner rows
          // after it. Rows before the first dated outer row are skipped.
          RegularTimePeriod period = null;
          int groupIndex = 0;
          while (rows.next())
          {
            int level = (sbyte) rows.GetCellFlag(rows.GetColumnCount());
            if (level != 1 && level != 2)
              continue;
            if (level == 1)
            {
              java.util.Date date = this.GetDateKey(0, groupIndex);
              if (date != null)
                period = this.CreateTimePeriod(date, group.getSectionWillBePrinted());
            }
            // Each counted row advances groupIndex, including inner rows, and that index feeds
            // GetDateKey for non-date keys.
            if (period == null)
              continue;
            string seriesName = this.GetGroupKey(1).ToString();
            timeTableXyDataset.@add(period, (java.lang.Number) values[0].GetValue(rows.GetColumnCount()), seriesName, true);
            // Finds the position of the series named by the inner key. That position and the
            // latest item index are where the outer label is recorded.
            int seriesIndex = 0;
            for (int index = 0; index < timeTableXyDataset.getSeriesCount(); ++index)
            {
              IComparable seriesKey = timeTableXyDataset.getSeriesKey(index);
              if (seriesKey.Equals(seriesName))
              {
                seriesIndex = index;
                break;
              }
            }
            this.groupNameValues.@add(seriesIndex, timeTableXyDataset.getItemCount() - 1, this.GetGroupKey(0).ToString());
            ++groupIndex;
          }
        }
        // Gap filling runs only for grouped data, because it relies on the labels recorded above.
        timeTableXyDataset = this.FillGaps(timeTableXyDataset);
      }
      return timeTableXyDataset;
    }

    /// <summary>
    /// Builds a polar dataset, stacked when the style is the polar stacked instance. Points are
    /// placed at angles from ChartAxisUtil.GetPolarAngle, which takes a position and a position
    /// count. Categories name the positions.
    /// </summary>
    private Dataset CreatePolarDataset()
    {
      PolarXYDataset pxyd = new PolarXYDataset(this.style.Equals(PolarStyle.PolarStackedInstance));
      this.SetCurrentRow(0);
      IRowSource rows = this.GetRowSource();
      SummaryFieldBase[] values = this.GetSummaryValues();
      if (this.dataMode == 0)
      {
        for (int index = 0; index < values.Length; ++index)
        {
          XYSeries series = new XYSeries(this.GetSummaryFields()[index].getName());
          // In mode 0, the single value per field is the first coordinate and 0 the second.
          series.@add((java.lang.Number) values[index].GetValue(0), new java.lang.Double(0.0));
          pxyd.addSeries(series);
        }
      }
      else if (this.dataMode == 1)
      {
        for (int index = 0; index < values.Length; ++index)
        {
          XYSeries xySeries = new XYSeries(this.GetSummaryFields()[index].getName());
          // In mode 1 every row is one angle position, and categories are the row numbers "0" to
          // "n-1".
          double count = rows.getRowCount();
          this.SetCurrentRow(0);
          while (rows.next())
          {
            int row = rows.GetColumnCount();
            xySeries.@add(ChartAxisUtil.GetPolarAngle(row, count), (java.lang.Number) values[index].GetValue(row));
          }
          pxyd.addSeries(xySeries);
        }
        string[] categories = new string[rows.getRowCount()];
        for (int index = 0; index < categories.Length; ++index)
          categories[index] = java.lang.String.valueOf(index);
        pxyd.setCategories(categories);
      }
      else if (this.getGroupCount() == 1)
      {
        // The first pass collects outer-group labels from flag-1 rows to learn the category count.
        // The second pass places each field's values at those positions.
        StringList stringList = new StringList();
        while (rows.next())
        {
          if ((sbyte) rows.GetCellFlag(rows.GetColumnCount()) == 1)
          {
            IComparable field = this.GetGroupKey(0);
            stringList.addElement(field.ToString());
          }
        }
        // Example: with 4 outer groups, the positions 0 to 3 are passed to GetPolarAngle with a
        // count of 4.
        double count = stringList.size();
        for (int index = 0; index < values.Length; ++index)
        {
          XYSeries xySeries = new XYSeries(this.GetSummaryFields()[index].getName());
          this.SetCurrentRow(0);
          int position = 0;
          while (rows.next())
          {
            int row = rows.GetColumnCount();
            if ((sbyte) rows.GetCellFlag(rows.GetColumnCount()) == 1)
              xySeries.@add(ChartAxisUtil.GetPolarAngle(position++, count), (java.lang.Number) values[index].GetValue(row));
          }
          pxyd.addSeries(xySeries);
        }
        pxyd.setCategories(stringList.toArray());
      }
      else if (this.getGroupCount() == 2)
      {
        // Two-group mode collects, per counted row, the inner key, the row and the outer-group
        // position, then builds one series per inner key.
        StringList stringList = new StringList();
        java.util.ArrayList arrayList = new java.util.ArrayList();
        IntList intList1 = new IntList();
        IntList intList2 = new IntList();
        // Starts at -1 so that the first flag-1 row gives position 0. Inner rows reuse the latest
        // outer position.
        int categoryIndex = -1;
        while (rows.next())
        {
          int row = rows.GetColumnCount();
          int level = (sbyte) rows.GetCellFlag(rows.GetColumnCount());
          if (level != 1 && level != 2)
            continue;
          if (level == 1)
          {
            IComparable field1 = this.GetGroupKey(0);
            stringList.addElement(field1.ToString());
            ++categoryIndex;
          }
          IComparable field2 = this.GetGroupKey(1);
          arrayList.@add(field2);
          intList1.addElement(row);
          intList2.addElement(categoryIndex);
        }
        this.SetCurrentRow(0);
        double count = stringList.size();
        // Only the first summary store is plotted in two-group mode.
        for (int index1 = 0; index1 < arrayList.size(); ++index1)
        {
          XYSeries series = GetOrAddSeries((IComparable) arrayList.@get(index1), pxyd);
          int index2 = intList1.elementAt(index1);
          series.@add(ChartAxisUtil.GetPolarAngle(intList2.elementAt(index1), count), (java.lang.Number) values[0].GetValue(index2));
        }
        // One angle per outer-group category, used to pad the series.
        java.lang.Double[] doubleArray = new java.lang.Double[stringList.size()];
        for (int index = 0; index < count; ++index)
          doubleArray[index] = ChartAxisUtil.GetPolarAngle(index, count);
        // Every series gets a point at every category angle. A missing one is added with value 0,
        // so each series closes over all categories.
        for (int index1 = 0; index1 < pxyd.getSeriesCount(); ++index1)
        {
          XYSeries series = pxyd.getSeries(index1);
          for (int index2 = 0; index2 < doubleArray.Length; ++index2)
          {
            if (!ChartAxisUtil.HasItemAt(series, doubleArray[index2]))
              series.@add(doubleArray[index2], new java.lang.Double(0.0));
          }
        }
        pxyd.setCategories(stringList.toArray());
      }
      return pxyd;
    }

    /// <summary>
    /// Builds a scatter or bubble dataset. Mode 0 gives one series titled by the chart header, mode
    /// 1 one series per row, and one group one series per outer-group row. With any other group
    /// count the dataset is returned without series.
    /// </summary>
    private Dataset CreateXYDataset()
    {
      bool scatter = this.style.Equals(XYStyle.ScatterInstance);
      AbstractXYDataset xyDataset;
      if (scatter)
        xyDataset = new ScatterXYDataset();
      else
        xyDataset = new BubbleXYZDataset();
      this.SetCurrentRow(0);
      IRowSource rows = this.GetRowSource();
      if (this.dataMode == 0)
      {
        // The header title goes through ChartBuilder.ResolveTitle before it becomes the series
        // key.
        XYSeries series = ChartAxisUtil.CreateXYSeries(scatter, ChartBuilder.ResolveTitle(this.chart.getHeaderTitle()));
        AddXYValues(scatter, series, this.GetSummaryValues(), 0);
        ((SolrivikSeriesDataset) xyDataset).addSeries(series);
      }
      else if (this.dataMode == 1)
      {
        while (rows.next())
        {
          int row = rows.GetColumnCount();
          // In mode 1 each row becomes its own series, keyed by the row number.
          XYSeries series = ChartAxisUtil.CreateXYSeries(scatter, new java.lang.Integer(row));
          AddXYValues(scatter, series, this.GetSummaryValues(), row);
          ((SolrivikSeriesDataset) xyDataset).addSeries(series);
        }
      }
      else if (this.getGroupCount() == 1)
      {
        while (rows.next())
        {
          // Only flag-1 rows add a series, keyed by the outer group's display text.
          if ((sbyte) rows.GetCellFlag(rows.GetColumnCount()) == 1)
          {
            XYSeries series = ChartAxisUtil.CreateXYSeries(scatter, this.GetGroupKey(0).ToString());
            AddXYValues(scatter, series, this.GetSummaryValues(), rows.GetColumnCount());
            ((SolrivikSeriesDataset) xyDataset).addSeries(series);
          }
        }
      }
      return xyDataset;
    }

    /// <summary>
    /// Builds Gantt task series: one series of per-row tasks in mode 1, one series of per-group
    /// tasks with one group, and one series per outer group with two groups. When the category axis
    /// is inverted, series and tasks are both reversed.
    /// </summary>
    private Dataset CreateGanttDataset()
    {
      TaskSeriesCollection taskSeriesCollection = new TaskSeriesCollection();
      this.SetCurrentRow(0);
      IRowSource rows = this.GetRowSource();
      if (this.dataMode == 1)
      {
        TaskSeries ts = new TaskSeries("Gantt");
        while (rows.next())
        {
          int row = rows.GetColumnCount();
          AddTask(ts, this.GetSummaryValues(), java.lang.String.valueOf(row), row);
        }
        taskSeriesCollection.@add(ts);
      }
      else if (this.getGroupCount() == 1)
      {
        // The single series is named by the group field: a database field's short name, or the
        // field name otherwise.
        Field field = this.getGroup(0).getField();
        string name;
        if (field is DatabaseField)
          name = ((DatabaseField) field).getShortName();
        else
          name = field.getName();
        TaskSeries ts = new TaskSeries(name);
        while (rows.next())
        {
          if ((sbyte) rows.GetCellFlag(rows.GetColumnCount()) == 1)
            AddTask(ts, this.GetSummaryValues(), this.GetGroupKey(0).ToString(), rows.GetColumnCount());
        }
        taskSeriesCollection.@add(ts);
      }
      else if (this.getGroupCount() == 2)
      {
        // A new series starts at each outer-group row, and every row of that group then adds a
        // task labeled by the inner key.
        TaskSeries ts = null;
        while (rows.next())
        {
          if ((sbyte) rows.GetCellFlag(rows.GetColumnCount()) == 1)
          {
            ts = new TaskSeries(this.GetGroupKey(0).ToString());
            taskSeriesCollection.@add(ts);
          }
          AddTask(ts, this.GetSummaryValues(), this.GetGroupKey(1).ToString(), rows.GetColumnCount());
        }
      }
      // Builds a copy with the series in reverse order and each series' tasks in reverse order, so
      // the inverted axis lists them top-down.
      if (((GanttPlot) this.chart.getPlot()).getCategoryAxis().isInverseOrder())
      {
        TaskSeriesCollection reversedCollection = new TaskSeriesCollection();
        for (int index1 = taskSeriesCollection.getSeriesCount() - 1; index1 >= 0; --index1)
        {
          TaskSeries series = taskSeriesCollection.getSeries(index1);
          TaskSeries reversedSeries = new TaskSeries((string) (object) series.getKey());
          java.util.List tasks = series.getTasks();
          for (int index2 = tasks.size() - 1; index2 >= 0; --index2)
            reversedSeries.@add((Task) tasks.@get(index2));
          reversedCollection.@add(reversedSeries);
        }
        taskSeriesCollection = reversedCollection;
      }
      return taskSeriesCollection;
    }

    /// <summary>
    /// Builds a one-series stock dataset from parallel value lists. The high-low style uses two
    /// lists and every other stock style uses four. Categories are an empty label in mode 0, row
    /// numbers in mode 1, and outer group keys with one group.
    /// </summary>
    private Dataset CreateStockDataset()
    {
      bool highLow = this.style.Equals(StockStyle.StockHighLowInstance);
      java.util.ArrayList secondValues = new java.util.ArrayList();
      java.util.ArrayList firstValues = new java.util.ArrayList();
      java.util.ArrayList thirdValues = null;
      java.util.ArrayList fourthValues = null;
      // The third and fourth lists exist only when the style is not high-low, which also tells
      // AddStockValues whether to read stores 2 and 3.
      if (!highLow)
      {
        thirdValues = new java.util.ArrayList();
        fourthValues = new java.util.ArrayList();
      }
      java.util.ArrayList categories = new java.util.ArrayList();
      this.SetCurrentRow(0);
      IRowSource rows = this.GetRowSource();
      if (this.dataMode == 0)
      {
        // Mode 0 has a single category with an empty label, holding row 0 of each store.
        categories.@add("");
        AddStockValues(0, this.GetSummaryValues(), secondValues, firstValues, thirdValues, fourthValues);
      }
      else if (this.dataMode == 1)
      {
        while (rows.next())
        {
          int row = rows.GetColumnCount();
          categories.@add(new java.lang.Integer(row));
          AddStockValues(row, this.GetSummaryValues(), secondValues, firstValues, thirdValues, fourthValues);
        }
      }
      else if (this.getGroupCount() == 1)
      {
        while (rows.next())
        {
          int row = rows.GetColumnCount();
          // Reads the cell flag at the row source's current position, the same position used to
          // fetch the values.
          if ((sbyte) rows.GetCellFlag(row) == 1)
          {
            categories.@add(this.GetGroupKey(0));
            AddStockValues(row, this.GetSummaryValues(), secondValues, firstValues, thirdValues, fourthValues);
          }
        }
      }
      // Reverses every value list and the category list together, so each value stays aligned with
      // its category.
      if (((StockPlot) this.chart.getPlot()).getCategoryAxis().isInverseOrder())
      {
        java.util.ArrayList reversedSecond = new java.util.ArrayList(secondValues.size());
        for (int index = secondValues.size() - 1; index >= 0; --index)
          reversedSecond.@add(secondValues.@get(index));
        secondValues = reversedSecond;
        java.util.ArrayList reversedFirst = new java.util.ArrayList(firstValues.size());
        for (int index = firstValues.size() - 1; index >= 0; --index)
          reversedFirst.@add(firstValues.@get(index));
        firstValues = reversedFirst;
        if (thirdValues != null)
        {
          java.util.ArrayList reversedThird = new java.util.ArrayList(thirdValues.size());
          for (int index = thirdValues.size() - 1; index >= 0; --index)
            reversedThird.@add(thirdValues.@get(index));
          thirdValues = reversedThird;
        }
        if (fourthValues != null)
        {
          java.util.ArrayList reversedFourth = new java.util.ArrayList(fourthValues.size());
          for (int index = fourthValues.size() - 1; index >= 0; --index)
            reversedFourth.@add(fourthValues.@get(index));
          fourthValues = reversedFourth;
        }
        java.util.ArrayList reversedCategories = new java.util.ArrayList(categories.size());
        for (int index = categories.size() - 1; index >= 0; --index)
          reversedCategories.@add(categories.@get(index));
        categories = reversedCategories;
      }
      // Each list becomes the single row of a two-dimensional array, one array per value kind.
      java.lang.Number[][] secondSeries = new java.lang.Number[1][];
      java.lang.Number[][] firstSeries = new java.lang.Number[1][];
      secondSeries[0] = (java.lang.Number[]) secondValues.toArray(new java.lang.Number[secondValues.size()]);
      firstSeries[0] = (java.lang.Number[]) firstValues.toArray(new java.lang.Number[firstValues.size()]);
      StockCategoryDataset stockDataset;
      if (highLow)
      {
        // The second list is passed before the first, which matches how the lists are passed to
        // AddStockValues.
        stockDataset = new StockCategoryDataset(secondSeries, firstSeries);
      }
      else
      {
        java.lang.Number[][] thirdSeries = new java.lang.Number[1][];
        java.lang.Number[][] fourthSeries = new java.lang.Number[1][];
        thirdSeries[0] = (java.lang.Number[]) thirdValues.toArray(new java.lang.Number[thirdValues.size()]);
        fourthSeries[0] = (java.lang.Number[]) fourthValues.toArray(new java.lang.Number[fourthValues.size()]);
        stockDataset = new StockCategoryDataset(secondSeries, firstSeries, thirdSeries, fourthSeries);
      }
      // Category keys and the series key are set after construction; the series is named after the
      // first summary field.
      stockDataset.setCategoryKeys((IComparable[]) categories.toArray(new IComparable[categories.size()]));
      stockDataset.setSeriesKeys(new string[] { this.GetSummaryFields()[0].getName() });
      return stockDataset;
    }

    /// <summary>
    /// Builds a pie dataset. Slices are one per summary field, or one per row or per outer group
    /// when a single field exists. With one group and several fields, each slice is that field's
    /// total over all rows.
    /// </summary>
    private Dataset CreatePieDataset()
    {
      DefaultPieDataset defaultPieDataset = new DefaultPieDataset();
      this.SetCurrentRow(0);
      IRowSource rows = this.GetRowSource();
      SummaryFieldBase[] values = this.GetSummaryValues();
      if (this.dataMode == 0)
      {
        for (int index = 0; index < values.Length; ++index)
          defaultPieDataset.setValue(this.GetSummaryFields()[index].getName(), (java.lang.Number) values[index].GetValue(0));
      }
      else if (this.dataMode == 1)
      {
        // With several fields in mode 1, only row 0 of each store is used, giving one slice per
        // field.
        if (this.GetSummaryFields().Length > 1)
        {
          for (int index = 0; index < values.Length; ++index)
            defaultPieDataset.setValue(this.GetSummaryFields()[index].getName(), (java.lang.Number) values[index].GetValue(0));
        }
        else
        {
          while (rows.next())
          {
            int row = rows.GetColumnCount();
            defaultPieDataset.setValue(new java.lang.Integer(row), (java.lang.Number) values[0].GetValue(row));
          }
        }
      }
      else if (this.getGroupCount() == 1)
      {
        // Sums every row index from 0 to getRowCount()-1, not only flag-1 rows, and skips nulls.
        // For example, 5, null and 7 give 12.
        if (this.GetSummaryFields().Length > 1)
        {
          for (int index = 0; index < values.Length; ++index)
          {
            double num = 0.0;
            for (int i = 0; i < rows.getRowCount(); ++i)
            {
              if (values[index].GetValue(i) != null)
                num += ((java.lang.Number) values[index].GetValue(i)).doubleValue();
            }
            defaultPieDataset.setValue(this.GetSummaryFields()[index].getName(), num);
          }
        }
        else
        {
          while (rows.next())
          {
            int row = rows.GetColumnCount();
            if ((sbyte) rows.GetCellFlag(row) == 1)
              defaultPieDataset.setValue(this.GetGroupKey(0), (java.lang.Number) values[0].GetValue(row));
          }
        }
      }
      return defaultPieDataset;
    }

    /// <summary>
    /// Builds the palette when a color formula or same-group coloring applies. The shared map is
    /// used only when same-group coloring is on and groups exist. A formula counts only when it is
    /// not empty and has value type 6 after its default and current field are set. Without either,
    /// the palette stays null.
    /// </summary>
    private void ComputeColors()
    {
      if (this.colorFormula == null && !this.sameColorsForSameGroups)
        return;
      java.util.HashMap seriesNames = null;
      if (this.sameColorsForSameGroups && this.getGroupCount() != 0)
        seriesNames = this.chart.GetColorMap();
      bool isFormula = true;
      if (this.colorFormula == null)
      {
        isFormula = false;
      }
      else
      {
        // Sets a default of 1 and the first summary field as the current field before the empty
        // and value-type checks.
        this.colorFormula.SetDefaultAttribute(java.lang.Integer.valueOf(1));
        this.colorFormula.setCurrentField(this.GetSummaryFields()[0]);
        if (this.colorFormula.isEmpty() || this.colorFormula.getValueType() != 6)
          isFormula = false;
      }
      if (!isFormula && seriesNames == null)
        return;
      this.palette = new PaintPalette();
      this.SetCurrentRow(0);
      // One group colors outer keys, two groups color inner keys, and any other count colors rows
      // when a formula is usable.
      if (this.getGroupCount() == 1)
        this.AssignGroupColors(seriesNames, isFormula);
      else if (this.getGroupCount() == 2)
        this.AssignSubGroupColors(seriesNames, isFormula);
      else
        this.AssignRecordColors(isFormula);
    }

    /// <summary>
    /// Picks a builder by dataset kind, then by style. Polar and pie are checked before the
    /// continuous styles, and a continuous style chooses the number or date builder by isNumber.
    /// Any other dataset kind yields null.
    /// </summary>
    private Dataset CreateDataset()
    {
      if (this.chartDataset is cytanor.report.chart.dataset.StandardDataset)
      {
        if (this.style is PolarStyle)
          return this.CreatePolarDataset();
        if (this.style is PieStyle)
          return this.CreatePieDataset();
        if (this.style is ContinuousStyle)
          return ((ContinuousStyle) this.style).isNumber() ? this.CreateNumberDataset() : this.CreateDateDataset();
        return this.CreateCategoryDataset();
      }
      if (this.chartDataset is cytanor.report.chart.dataset.XYDataset)
        return this.CreateXYDataset();
      if (this.chartDataset is cytanor.report.chart.dataset.GanttDataset)
        return this.CreateGanttDataset();
      if (this.chartDataset is cytanor.report.chart.dataset.StockDataset)
        return this.CreateStockDataset();
      return null;
    }

    /// <summary>
    /// Builds a category dataset, stacked for the stacked and percent line styles. Mode 0 uses a
    /// single empty column and mode 1 one column per row. One group gives one column per outer
    /// group, and two groups give inner keys as rows and outer keys as columns, reordered when the
    /// inner sort code is 0 or 1.
    /// </summary>
    private Dataset CreateCategoryDataset()
    {
      SolrivikCategoryDataset solrivikCategoryDataset1;
      if (this.style.Equals(LineStyle.LinePercentInstance) || this.style.Equals(LineStyle.LineMarkerPercentInstance))
        solrivikCategoryDataset1 = new StackedCategoryDataset(true);
      else if (this.style.Equals(LineStyle.LineStackedInstance) || this.style.Equals(LineStyle.LineMarkerStackedInstance))
        solrivikCategoryDataset1 = new StackedCategoryDataset(false);
      else
        solrivikCategoryDataset1 = new SolrivikCategoryDataset();
      this.SetCurrentRow(0);
      IRowSource rows = this.GetRowSource();
      SummaryFieldBase[] values = this.GetSummaryValues();
      if (this.dataMode == 0)
      {
        for (int index = 0; index < values.Length; ++index)
          solrivikCategoryDataset1.addValue((java.lang.Number) values[index].GetValue(0), this.GetSummaryFields()[index].getName(), "");
      }
      else if (this.dataMode == 1)
      {
        // In mode 1 the dataset is cast to the per-record kind to read an optional label field.
        // Without one, row numbers are the column keys.
        Field labelField = ((cytanor.report.chart.dataset.ForEachRecordDataset) this.chartDataset).getLabelField();
        while (rows.next())
        {
          int row = rows.GetColumnCount();
          object columnKey;
          if (labelField != null)
          {
            // The key keeps the row number for ordering and shows the label field's value. That
            // value is read from the report renderer's data source.
            GroupSortKey sortKey = new GroupSortKey(this, new java.lang.Integer(row), 0);
            sortKey.SetDisplayValue(true, this.GetColumnMetadata().GetDataSource().GetFieldValue(false, labelField));
            columnKey = sortKey;
          }
          else
          {
            columnKey = new java.lang.Integer(row);
          }
          for (int index = 0; index < values.Length; ++index)
            solrivikCategoryDataset1.addValue((java.lang.Number) values[index].GetValue(row), this.GetSummaryFields()[index].getName(), (IComparable) columnKey);
        }
      }
      else if (this.getGroupCount() == 1)
      {
        while (rows.next())
        {
          if ((sbyte) rows.GetCellFlag(rows.GetColumnCount()) == 1)
          {
            for (int index = 0; index < values.Length; ++index)
              solrivikCategoryDataset1.addValue((java.lang.Number) values[index].GetValue(rows.GetColumnCount()), this.GetSummaryFields()[index].getName(), this.GetGroupKey(0));
          }
        }
      }
      else if (this.getGroupCount() == 2)
      {
        IComparable rowkey = null;
        int ecm = this.getGroup(1).getSort();
        // Inner sort codes 0 and 1 trigger a rebuild after the loop, with outer keys in collected
        // order and inner values sorted.
        bool flag = ecm == 1 || ecm == 0;
        java.util.ArrayList arrayList1 = new java.util.ArrayList();
        java.util.ArrayList arrayList2 = new java.util.ArrayList();
        while (rows.next())
        {
          int level = (sbyte) rows.GetCellFlag(rows.GetColumnCount());
          if (level != 1 && level != 2)
            continue;
          if (level == 1)
          {
            // The outer key is taken on flag-1 rows and reused for the inner rows that follow.
            rowkey = this.GetGroupKey(0);
            if (flag)
              arrayList1.@add(rowkey);
          }
          // The inner key is the dataset row and the latest outer key is the column.
          for (int index = 0; index < values.Length; ++index)
            solrivikCategoryDataset1.addValue((java.lang.Number) values[index].GetValue(rows.GetColumnCount()), this.GetGroupKey(1), rowkey);
          if (flag)
          {
            object field = this.GetFormattedGroupValue(false, 1);
            if (!arrayList2.contains(field))
              arrayList2.@add(field);
          }
        }
        // The rebuilt dataset keeps the collected column order and puts its rows in sorted order.
        if (flag)
          solrivikCategoryDataset1 = this.ReorderCategories(solrivikCategoryDataset1, arrayList1, arrayList2);
      }
      // Any two-group chart gets a row comparator: sort codes 0, 1, 16 and 17 use weighted
      // collation, and code 3 uses the group's specified order of names. Any other code sets a
      // null comparator.
      if (this.getGroupCount() == 2)
      {
        java.util.Comparator comparator = null;
        Group group = this.getGroup(1);
        int sort = group.getSort();
        switch (sort)
        {
          case 0:
          case 1:
          case 16:
          case 17:
            comparator = new SortOrderComparator(sort);
            break;
          case 3:
            SpecifiedOrder specifiedOrder = group.getSpecifiedOrder();
            int count = specifiedOrder.getCount();
            java.util.ArrayList arrayList = new java.util.ArrayList();
            for (int index = 0; index < count; ++index)
              arrayList.@add(specifiedOrder.getName(index));
            comparator = new ListOrderComparator(arrayList);
            break;
        }
        solrivikCategoryDataset1.setRowComparator(comparator);
      }
      return solrivikCategoryDataset1;
    }

    /// <summary>
    /// Continuous bar and line styles get an XY series collection; the other continuous styles get
    /// a table XY dataset.
    /// </summary>
    private Dataset CreateNumberDataset()
    {
      if (this.style is ContinuousBarStyle || this.style is ContinuousLineStyle)
        return this.CreateXYSeriesDataset();
      return this.CreateTableXYDataset();
    }

    /// <summary>
    /// Builds numeric-x series. Mode 0 puts each field at x = 0, and mode 1 uses the row number as
    /// x. Grouped mode takes x from GetNumberKey and records the outer label at each point's item
    /// index.
    /// </summary>
    private Dataset CreateXYSeriesDataset()
    {
      XYSeriesCollection xySeriesCollection = new XYSeriesCollection();
      this.SetCurrentRow(0);
      IRowSource rows = this.GetRowSource();
      SummaryFieldBase[] values = this.GetSummaryValues();
      if (this.dataMode == 0)
      {
        for (int index = 0; index < values.Length; ++index)
        {
          XYSeries series = new XYSeries(this.GetSummaryFields()[index].getName());
          series.@add(new java.lang.Double(0.0), (java.lang.Number) values[index].GetValue(0), false);
          xySeriesCollection.addSeries(series);
        }
      }
      else if (this.dataMode == 1)
      {
        while (rows.next())
        {
          int row = rows.GetColumnCount();
          java.lang.Integer integer = new java.lang.Integer(row);
          for (int index = 0; index < values.Length; ++index)
          {
            // Series are created on first use, so series index equals field index.
            if (xySeriesCollection.getSeriesCount() <= index)
              xySeriesCollection.addSeries(new XYSeries(this.GetSummaryFields()[index].getName()));
            XYSeries series = xySeriesCollection.getSeries(index);
            series.@add(integer, (java.lang.Number) values[index].GetValue(row), false);
          }
        }
      }
      else
      {
        this.groupNameValues = new GroupNameValuesContainer();
        if (this.getGroupCount() == 1)
        {
          int groupIndex = 0;
          while (rows.next())
          {
            if ((sbyte) rows.GetCellFlag(rows.GetColumnCount()) == 1)
            {
              for (int index = 0; index < values.Length; ++index)
              {
                if (xySeriesCollection.getSeriesCount() <= index)
                  xySeriesCollection.addSeries(new XYSeries(this.GetSummaryFields()[index].getName()));
                XYSeries series = xySeriesCollection.getSeries(index);
                // Rows whose key is null add no point, though groupIndex still advances.
                java.lang.Number xPoint = this.GetNumberKey(0, groupIndex);
                if (xPoint != null)
                {
                  // The label is recorded before the add, at the index the new item will take.
                  this.groupNameValues.@add(index, series.getItemCount(), this.GetGroupKey(0).ToString());
                  series.@add(xPoint, (java.lang.Number) values[index].GetValue(rows.GetColumnCount()), false);
                }
              }
              ++groupIndex;
            }
          }
        }
        else if (this.getGroupCount() == 2)
        {
          java.lang.Number xPoint = null;
          int groupIndex = 0;
          while (rows.next())
          {
            int level = (sbyte) rows.GetCellFlag(rows.GetColumnCount());
            if (level != 1 && level != 2)
              continue;
            if (level == 1)
              xPoint = this.GetNumberKey(0, groupIndex);
            if (xPoint == null)
              continue;
            // In two-group mode a series is keyed by the inner group value. seriesIndex starts at
            // the current count, which is the index a newly added series takes.
            int seriesIndex = xySeriesCollection.getSeriesCount();
            XYSeries seriesByKey = null;
            IComparable field = this.GetGroupKey(1);
            for (int index = 0; index < xySeriesCollection.getSeriesCount(); ++index)
            {
              if (field.Equals(xySeriesCollection.getSeriesKey(index)))
              {
                seriesByKey = xySeriesCollection.getSeries(index);
                seriesIndex = index;
                break;
              }
            }
            if (seriesByKey == null)
            {
              seriesByKey = new XYSeries(field);
              xySeriesCollection.addSeries(seriesByKey);
            }
            // As in the one-group case, the label's item index is the count before the point is
            // added.
            this.groupNameValues.@add(seriesIndex, seriesByKey.getItemCount(), this.GetGroupKey(0).ToString());
            seriesByKey.@add(xPoint, (java.lang.Number) values[0].GetValue(rows.GetColumnCount()), false);
            ++groupIndex;
          }
        }
      }
      return xySeriesCollection;
    }

    /// <summary>
    /// Builds a table XY dataset with the same modes as CreateXYSeriesDataset. Series are collected
    /// in a list and added to the table only after all rows are read. updateXPoints runs at the
    /// end.
    /// </summary>
    private Dataset CreateTableXYDataset()
    {
      DefaultTableXYDataset tableXyDataset = new DefaultTableXYDataset();
      this.SetCurrentRow(0);
      IRowSource rows = this.GetRowSource();
      SummaryFieldBase[] values = this.GetSummaryValues();
      if (this.dataMode == 0)
      {
        for (int index = 0; index < values.Length; ++index)
        {
          XYSeries series = new XYSeries(this.GetSummaryFields()[index].getName(), true, false);
          series.@add(new java.lang.Double(0.0), (java.lang.Number) values[index].GetValue(0), false);
          tableXyDataset.addSeries(series);
        }
      }
      else if (this.dataMode == 1)
      {
        // Series are matched by name to a list of series collected so far, in first-seen order.
        java.util.ArrayList arrayList = new java.util.ArrayList();
        while (rows.next())
        {
          int row = rows.GetColumnCount();
          java.lang.Integer integer = new java.lang.Integer(row);
          for (int index1 = 0; index1 < values.Length; ++index1)
          {
            XYSeries xySeries = null;
            string name = this.GetSummaryFields()[index1].getName();
            for (int index2 = 0; index2 < arrayList.size(); ++index2)
            {
              if (name.Equals(((Series) arrayList.@get(index2)).getKey()))
              {
                xySeries = (XYSeries) arrayList.@get(index2);
                break;
              }
            }
            if (xySeries == null)
            {
              xySeries = new XYSeries(name, true, false);
              arrayList.@add(xySeries);
            }
            xySeries.@add(integer, (java.lang.Number) values[index1].GetValue(row), false);
          }
        }
        java.util.Iterator iterator = arrayList.iterator();
        while (iterator.hasNext())
        {
          XYSeries xySeries = (XYSeries) iterator.next();
          tableXyDataset.addSeries(xySeries);
        }
      }
      else
      {
        this.groupNameValues = new GroupNameValuesContainer();
        if (this.getGroupCount() == 1)
        {
          int groupIndex = 0;
          java.util.ArrayList arrayList = new java.util.ArrayList();
          while (rows.next())
          {
            if ((sbyte) rows.GetCellFlag(rows.GetColumnCount()) == 1)
            {
              for (int index1 = 0; index1 < values.Length; ++index1)
              {
                XYSeries xySeries = null;
                string name = this.GetSummaryFields()[index1].getName();
                for (int index2 = 0; index2 < arrayList.size(); ++index2)
                {
                  if (name.Equals(((Series) arrayList.@get(index2)).getKey()))
                  {
                    xySeries = (XYSeries) arrayList.@get(index2);
                    break;
                  }
                }
                if (xySeries == null)
                {
                  xySeries = new XYSeries(name, true, false);
                  arrayList.@add(xySeries);
                }
                java.lang.Number xPoint = this.GetNumberKey(0, groupIndex);
                if (xPoint != null)
                {
                  this.groupNameValues.@add(index1, xySeries.getItemCount(), this.GetGroupKey(0).ToString());
                  xySeries.@add(xPoint, (java.lang.Number) values[index1].GetValue(rows.GetColumnCount()), false);
                }
              }
              ++groupIndex;
            }
          }
          java.util.Iterator iterator = arrayList.iterator();
          while (iterator.hasNext())
          {
            XYSeries xySeries = (XYSeries) iterator.next();
            tableXyDataset.addSeries(xySeries);
          }
        }
        else if (this.getGroupCount() == 2)
        {
          java.lang.Number xPoint = null;
          int groupIndex = 0;
          java.util.ArrayList arrayList = new java.util.ArrayList();
          // The outer labels are counted in order of appearance and stored only for outer rows
          // with a usable numeric key.
          java.util.HashMap seriesNames = new java.util.HashMap();
          while (rows.next())
          {
            int level = (sbyte) rows.GetCellFlag(rows.GetColumnCount());
            if (level != 1 && level != 2)
              continue;
            if (level == 1)
            {
              xPoint = this.GetNumberKey(0, groupIndex);
              // Example: the third usable outer group is stored under key 2.
              if (xPoint != null)
                seriesNames.put(java.lang.Integer.valueOf(seriesNames.size()), this.GetGroupKey(0).ToString());
            }
            if (xPoint == null)
              continue;
            XYSeries xySeries = null;
            IComparable name = this.GetGroupKey(1);
            for (int index = 0; index < arrayList.size(); ++index)
            {
              if (name.Equals(((Series) arrayList.@get(index)).getKey()))
              {
                xySeries = (XYSeries) arrayList.@get(index);
                break;
              }
            }
            if (xySeries == null)
            {
              xySeries = new XYSeries(name, true, false);
              arrayList.@add(xySeries);
            }
            // Only the first summary store is plotted in two-group mode.
            xySeries.@add(xPoint, (java.lang.Number) values[0].GetValue(rows.GetColumnCount()), true);
            ++groupIndex;
          }
          // Every series receives the same outer-label map.
          for (int index = 0; index < arrayList.size(); ++index)
            this.groupNameValues.addSeries(seriesNames);
          java.util.Iterator iterator = arrayList.iterator();
          while (iterator.hasNext())
          {
            XYSeries xySeries = (XYSeries) iterator.next();
            tableXyDataset.addSeries(xySeries);
          }
        }
      }
      // updateXPoints runs after all series are added.
      tableXyDataset.updateXPoints();
      return tableXyDataset;
    }

    /// <summary>
    /// Continuous bar and line styles get a time series collection; the other continuous styles get
    /// a time-table dataset.
    /// </summary>
    private Dataset CreateDateDataset()
    {
      if (this.style is ContinuousBarStyle || this.style is ContinuousLineStyle)
        return this.CreateTimeSeriesDataset();
      return this.CreateTimeTableDataset();
    }

    /// <summary>
    /// Builds time series with the chart's time zone, locale and first day of week. Mode 0 uses the
    /// epoch day and mode 1 one day per row. Grouped mode uses periods from the outer group's date
    /// keys and records labels.
    /// </summary>
    private Dataset CreateTimeSeriesDataset()
    {
      FormatingProperties formatingProperties = ChartAxisUtil.GetFormatingProperties(this.chart);
      TimeSeriesCollection tsc = new TimeSeriesCollection(null, formatingProperties.getTimeZone(), formatingProperties.getLocale(), formatingProperties.getFirstDayOfWeek());
      this.SetCurrentRow(0);
      IRowSource rows = this.GetRowSource();
      SummaryFieldBase[] values = this.GetSummaryValues();
      if (this.dataMode == 0)
      {
        for (int index = 0; index < values.Length; ++index)
        {
          TimeSeries timeSeries = this.CreateTimeSeries(this.GetSummaryFields()[index].getName(), 0);
          Day day = new Day(new java.util.Date(0L));
          timeSeries.@add(day, (java.lang.Number) values[index].GetValue(0), false);
          tsc.addSeries(timeSeries);
        }
      }
      else if (this.dataMode == 1)
      {
        while (rows.next())
        {
          int row = rows.GetColumnCount();
          for (int index = 0; index < values.Length; ++index)
          {
            if (tsc.getSeriesCount() <= index)
              tsc.addSeries(this.CreateTimeSeries(this.GetSummaryFields()[index].getName(), 0));
            TimeSeries series = tsc.getSeries(index);
            // Row r maps to r days after the epoch; for example, row 2 gives 172,800,000 ms.
            Day day = new Day(new java.util.Date(row * 86400000L));
            series.@add(day, (java.lang.Number) values[index].GetValue(row), false);
          }
        }
      }
      else
      {
        this.groupNameValues = new GroupNameValuesContainer();
        Group group = this.getGroup(0);
        if (this.getGroupCount() == 1)
        {
          int groupIndex = 0;
          while (rows.next())
          {
            if ((sbyte) rows.GetCellFlag(rows.GetColumnCount()) == 1)
            {
              java.util.Date date = this.GetDateKey(0, groupIndex);
              if (date == null)
                continue;
              for (int index = 0; index < values.Length; ++index)
              {
                if (tsc.getSeriesCount() <= index)
                  tsc.addSeries(this.CreateTimeSeries(this.GetSummaryFields()[index].getName(), group.getSectionWillBePrinted()));
                TimeSeries timeSeries = tsc.getSeries(index);
                RegularTimePeriod period = this.CreateTimePeriod(date, group.getSectionWillBePrinted());
                timeSeries.@add(period, (java.lang.Number) values[index].GetValue(rows.GetColumnCount()), false);
                this.groupNameValues.@add(index, groupIndex, this.GetGroupKey(0).ToString());
              }
              ++groupIndex;
            }
          }
        }
        else if (this.getGroupCount() == 2)
        {
          RegularTimePeriod period = null;
          int groupIndex = 0;
          while (rows.next())
          {
            int level = (sbyte) rows.GetCellFlag(rows.GetColumnCount());
            if (level != 1 && level != 2)
              continue;
            if (level == 1)
            {
              java.util.Date date = this.GetDateKey(0, groupIndex);
              if (date != null)
                period = this.CreateTimePeriod(date, group.getSectionWillBePrinted());
            }
            if (period == null)
              continue;
            // Finds the inner key's series, or creates it; seriesIndex becomes the new series'
            // index when it is created.
            int seriesIndex = tsc.getSeriesCount();
            TimeSeries seriesByKey = null;
            IComparable field = this.GetGroupKey(1);
            for (int index = 0; index < tsc.getSeriesCount(); ++index)
            {
              if (field.Equals(tsc.getSeriesKey(index)))
              {
                seriesByKey = tsc.getSeries(index);
                seriesIndex = index;
                break;
              }
            }
            if (seriesByKey == null)
            {
              seriesByKey = this.CreateTimeSeries(field.ToString(), group.getSectionWillBePrinted());
              tsc.addSeries(seriesByKey);
            }
            seriesByKey.@add(period, (java.lang.Number) values[0].GetValue(rows.GetColumnCount()), false);
            // Recorded after the add, so the label goes to the index of the newest item.
            this.groupNameValues.@add(seriesIndex, seriesByKey.getItemCount() - 1, this.GetGroupKey(0).ToString());
            ++groupIndex;
          }
        }
        // Only the line-date style wraps histogram series, together with their label maps; other
        // series are added unchanged.
        if (this.style == ContinuousLineStyle.LineDate)
        {
          TimeSeriesCollection timeSeriesCollection = new TimeSeriesCollection(null, formatingProperties.getTimeZone(), formatingProperties.getLocale(), formatingProperties.getFirstDayOfWeek());
          for (int index = 0; index < tsc.getSeriesCount(); ++index)
          {
            if (this.IsHistogramOperation(index))
              timeSeriesCollection.addSeries(new HistogramTimeSeries(tsc.getSeries(index), this.groupNameValues.getSeries(index)));
            else
              timeSeriesCollection.addSeries(tsc.getSeries(index));
          }
          tsc = timeSeriesCollection;
        }
      }
      return tsc;
    }

    /// <summary>
    /// Colors each row through the formula, keyed by its row number as text. It does nothing
    /// without a usable formula, and in mode 0 only the first row is colored.
    /// </summary>
    private void AssignRecordColors(bool colorFormula)
    {
      if (!colorFormula)
        return;
      IRowSource rows = this.GetRowSource();
      while (rows.next())
      {
        int row = rows.GetColumnCount();
        int color = this.EvaluateColor(row);
        java.awt.Color javaColor = ColorUtils.toJavaColor(color);
        TextRow key = new TextRow();
        key.SetText(java.lang.String.valueOf(row));
        this.AddColor(javaColor, key);
        if (this.dataMode == 0)
          break;
      }
    }

    /// <summary>
    /// Numeric x for the group value at this level. An Other bucket becomes 0.0, and wrapper keys
    /// are unwrapped. A null value gives null, and any non-numeric value falls back to the group
    /// position, so a text key at position 4 gives 4.0.
    /// </summary>
    private java.lang.Number GetNumberKey(int level, int index)
    {
      object value = this.GetValueAt(false, level);
      if (value is SummaryKey)
      {
        SummaryKey summaryKey = (SummaryKey) value;
        if (summaryKey.IsOther())
          value = new java.lang.Double(0.0);
        else
          value = summaryKey.GetKeyValue();
      }
      if (value is OriginalSortKey)
        value = ((OriginalSortKey) value).GetKeyValue();
      if (value == null)
        return null;
      if (value is java.lang.Number)
        return (java.lang.Number) value;
      return new java.lang.Double(index);
    }

    /// <summary>
    /// Other-bucket keys give null and are skipped. Non-date keys are spaced by a unit no shorter
    /// than the group's longest period, so each key falls in a period of its own.
    /// Example: index 3 with the day unit gives 3 × 86,400,000 ms.
    /// </summary>
    private java.util.Date GetDateKey(int level, int index)
    {
      // The Other bucket gives null here, unlike GetNumberKey, so callers skip it.
      object value = this.GetValueAt(false, level);
      if (value is SummaryKey)
      {
        SummaryKey summaryKey = (SummaryKey) value;
        if (summaryKey.IsOther())
          value = null;
        else
          value = summaryKey.GetKeyValue();
      }
      if (value is OriginalSortKey)
        value = ((OriginalSortKey) value).GetKeyValue();
      if (value is DateRow)
        value = ((DateRow) value).GetKeyValue();
      if (value == null)
        return null;
      if (value is java.util.Date)
        return (java.util.Date) value;
      // The unit per period code matches CreateTimePeriod: weeks for 1 to 3, months of 31 days for
      // 4 and 6, quarters of 92 days for 5, years of 366 days for 7.
      long second = 1000L;
      long minute = 60L * second;
      long hour = 60L * minute;
      long day = 24L * hour;
      long unit;
      switch (this.getGroup(level).getSectionWillBePrinted())
      {
        case 0:
          unit = day;
          break;
        case 1:
        case 2:
        case 3:
          unit = 7L * day;
          break;
        case 4:
        case 6:
          unit = 31L * day;
          break;
        case 5:
          unit = 92L * day;
          break;
        case 7:
          unit = 366L * day;
          break;
        case 8:
          unit = second;
          break;
        case 9:
          unit = minute;
          break;
        case 10:
        case 11:
          unit = hour;
          break;
        default:
          unit = day;
          break;
      }
      // Example: position 2 with code 5 gives 2 × 92 × 86,400,000 = 15,897,600,000 ms.
      return new java.util.Date(index * unit);
    }

    /// <summary>
    /// In dataMode 2, counts the rows from 0 up to the current position, inclusive, whose flag is
    /// from 1 to the group count, plus row 0 always. Any other mode gives 1. Example: flags 0, 1,
    /// 2, 0, 1 at positions 0 to 4 with 2 groups give 4 at position 4.
    /// </summary>
    public override int GetRowIndexBase()
    {
      IRowSource rows = this.GetRowSource();
      if (this.dataMode != 2)
        return 1;
      int groupCount = this.getGroupCount();
      int num = 0;
      for (int index = 0; index <= rows.GetColumnCount(); ++index)
      {
        int level = (sbyte) rows.GetCellFlag(index);
        if (level > 0 && level <= groupCount || index == 0)
          ++num;
      }
      return num;
    }

    /// <summary>
    /// Serialization constructor; all state is restored by the base class.
    /// </summary>
    [HideFromJava]
    protected ReportChartData(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Comparator that orders group values by a specified list of names, through
    /// CompareBySpecifiedOrder.
    /// </summary>
    private sealed class ListOrderComparator : java.util.Comparator
    {
      private readonly java.util.ArrayList order;

      internal ListOrderComparator(java.util.ArrayList order)
      {
        this.order = order;
      }

      public int compare(object left, object right)
      {
        return ReportChartData.CompareBySpecifiedOrder(this.order, left, right);
      }

      /// <summary>
      /// This member and the members after it forward to the Comparator interface's default
      /// implementations, so chained and reversed comparators behave like standard Java ones.
      /// </summary>
      public java.util.Comparator thenComparing(java.util.Comparator other)
      {
        return java.util.Comparator.__DefaultMethods.thenComparing(this, other);
      }

      /// <summary>
      /// Equality is object identity.
      /// </summary>
      public bool equals(object other)
      {
        return this.Equals(other);
      }

      public java.util.Comparator reversed()
      {
        return java.util.Comparator.__DefaultMethods.reversed(this);
      }

      public java.util.Comparator thenComparing(java.util.function.Function keyExtractor, java.util.Comparator keyComparator)
      {
        return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
      }

      public java.util.Comparator thenComparing(java.util.function.Function keyExtractor)
      {
        return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
      }

      public java.util.Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor)
      {
        return java.util.Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
      }

      public java.util.Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor)
      {
        return java.util.Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
      }

      public java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor)
      {
        return java.util.Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
      }
    }

    /// <summary>
    /// Comparator that orders group values by weighted collation with a fixed sort code.
    /// </summary>
    private sealed class SortOrderComparator : java.util.Comparator
    {
      private readonly int sortType;

      internal SortOrderComparator(int sortType)
      {
        this.sortType = sortType;
      }

      public int compare(object left, object right)
      {
        return ReportChartData.CompareBySortType(this.sortType, left, right);
      }

      public java.util.Comparator thenComparing(java.util.Comparator other)
      {
        return java.util.Comparator.__DefaultMethods.thenComparing(this, other);
      }

      public bool equals(object other)
      {
        return this.Equals(other);
      }

      /// <summary>
      /// The reversed comparator forwards to the Comparator default, which inverts this
      /// comparator's result.
      /// </summary>
      public java.util.Comparator reversed()
      {
        return java.util.Comparator.__DefaultMethods.reversed(this);
      }

      public java.util.Comparator thenComparing(java.util.function.Function keyExtractor, java.util.Comparator keyComparator)
      {
        return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
      }

      public java.util.Comparator thenComparing(java.util.function.Function keyExtractor)
      {
        return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
      }

      public java.util.Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor)
      {
        return java.util.Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
      }

      public java.util.Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor)
      {
        return java.util.Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
      }

      public java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor)
      {
        return java.util.Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
      }
    }
  }
}
