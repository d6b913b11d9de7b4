/*
 * Builds placeholder datasets for a report chart and renders the chart with them into images or
 * onto a supplied graphics context. The constructor and refresh store the chart and at once
 * rebuild the datasets array, so each drawing method uses sample data chosen for the chart passed
 * most recently. CreateSampleDatasets handles either a single AbstractPlot or every sub-plot of a
 * CombinedPlot, and calls CreateSampleDataset for each one. That method reads the inverse-order
 * flag from the plot's category axis, then picks a SampleDataFactory dataset from the plot's style
 * and the type of dataset configured on the plot. The drawing methods all pass the cached array
 * and a target rectangle to chart.DrawChartWithDatasets; the zoomed ones also swap the chart's
 * back color for the duration of the draw.
 */
namespace cytanor.report {
    /// <summary>
    /// Pairs a Chart2 with one sample dataset per plot; the two fields change together only through
    /// refresh, which keeps the array built from the chart currently held.
    /// </summary>
    public class DChartSample : java.lang.Object {
        /// <summary>
        /// Chart being previewed; CreateSampleDatasets reads its plot structure, and every drawing
        /// method renders it and may briefly change its back color.
        /// </summary>
        private Chart2 chart;

        /// <summary>
        /// Sample data handed to DrawChartWithDatasets; for a CombinedPlot, entry i was built from
        /// combined.getPlot(i), and the array itself is null when the plot is neither an
        /// AbstractPlot nor a CombinedPlot.
        /// </summary>
        private cytanor.jfree.data.general.Dataset[] datasets;

        /// <summary>
        /// Chooses a sample dataset for one plot in two steps: it first works out whether the
        /// category axis is in inverse order, then matches the plot's style against a long chain of
        /// style instances and, within the matched style, branches on the concrete type of the
        /// plot's configured dataset. Most category factories take the inverse flag so the sample
        /// categories can follow the axis order; pie, polar, scatter, bubble and the continuous
        /// styles ignore it. The result is null whenever neither the style nor the source type
        /// matches a branch.
        /// </summary>
        private cytanor.jfree.data.general.Dataset CreateSampleDataset(cytanor.report.chart.plot.AbstractPlot plot) {
            cytanor.jfree.data.general.Dataset dataset = null;
            cytanor.report.chart.dataset.BaseDataset source = plot.getDataset();
            cytanor.report.chart.plot.ChartStyle style = plot.getStyle();
            // Stays false for any plot type other than the three checked below, and when that
            // plot's axis is null, so samples then come out in normal order.
            bool inverse = false;
            // StandardPlot exposes a BaseAxis, while Gantt and stock plots expose a GroupAxis,
            // which is why each needs its own cast and null check even though they all only read
            // isInverseOrder.
            if (plot is cytanor.report.chart.plot.StandardPlot) {
                cytanor.report.chart.axis.BaseAxis categoryAxis = ((cytanor.report.chart.plot.StandardPlot)plot).getCategoryAxis();
                if (categoryAxis != null) {
                    inverse = categoryAxis.isInverseOrder();
                }
            } else if (plot is cytanor.report.chart.plot.GanttPlot) {
                // Gantt plots keep their task categories on a GroupAxis; its inverse flag is
                // passed on to CreateGanttDataset further down.
                cytanor.report.chart.axis.GroupAxis ganttAxis = ((cytanor.report.chart.plot.GanttPlot)plot).getCategoryAxis();
                if (ganttAxis != null) {
                    inverse = ganttAxis.isInverseOrder();
                }
            } else if (plot is cytanor.report.chart.plot.StockPlot) {
                // Stock plots read the same flag from their GroupAxis so the stock category
                // samples can follow the axis order.
                cytanor.report.chart.axis.GroupAxis stockAxis = ((cytanor.report.chart.plot.StockPlot)plot).getCategoryAxis();
                if (stockAxis != null) {
                    inverse = stockAxis.isInverseOrder();
                }
            }
            // The style is compared by equals against shared style instances, so it must not be
            // null, and only the first matching branch of this else-if chain runs. Each style
            // branch then treats OneGroupDataset and TwoGroupsDataset alike and picks separate
            // samples for ForEachRecordDataset and ForAllRecordsDataset.
            if (style.equals(cytanor.report.chart.plot.BarStyle.Bar2D)) {
                // Any other source type falls through every inner test and leaves dataset null for
                // this style.
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesRecentYears(inverse);
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSingleSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSumPerYearDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.BarStyle.Bar3D)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesRecentYears(inverse);
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSingleSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSumPerYearDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.BarStyle.Bar2DStacked)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesRecentYears(inverse);
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSumPerYearDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.BarStyle.Bar3DStacked)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesRecentYears(inverse);
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSumPerYearDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.BarStyle.Bar2DPercent)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesSpreadYears(inverse);
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoSeriesAlternatingByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSumPerYearDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.BarStyle.Bar3DPercent)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesSpreadYears(inverse);
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoSeriesAlternatingByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSumPerYearDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.LineStyle.LineInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesTenYears(inverse);
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSingleSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateRatioCategoryDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.LineStyle.LineStackedInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesSevenYears(inverse);
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoSeriesSevenYears(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateRatioCategoryDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.LineStyle.LinePercentInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesSevenYearsRatio(inverse);
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoSeriesSevenYearsRatio(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateRatioCategoryDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.LineStyle.LineMarkerInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesTenYears(inverse);
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSingleSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateRatioCategoryDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.LineStyle.LineMarkerStackedInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesSevenYears(inverse);
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoSeriesSevenYears(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateRatioCategoryDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.LineStyle.LineMarkerPercentInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesSevenYearsRatio(inverse);
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoSeriesSevenYearsRatio(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateRatioCategoryDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.AreaStyle.Area2DStackedInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesTenYears(inverse);
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSingleSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateRatioCategoryDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.AreaStyle.Area2DPercentInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesTenYearsWide(inverse);
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoSeriesAlternatingByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateRatioCategoryDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.AreaStyle.Area3DStackedInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesTenYears(inverse);
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSingleSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateRatioCategoryDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.AreaStyle.Area3DPercentInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesTenYearsWide(inverse);
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoSeriesAlternatingByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateRatioCategoryDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.PieStyle.Pie2D)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreatePieDataset();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreatePieDataset();
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreatePieDataset();
                }
            } else if (style.equals(cytanor.report.chart.plot.PieStyle.Pie3D)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreatePieDataset();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreatePieDataset();
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreatePieDataset();
                }
            } else if (style.equals(cytanor.report.chart.plot.MultiplePieStyle.Pie3DMultipleInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesFiveYears();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesFiveYears();
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesFiveYears();
                }
            } else if (style.equals(cytanor.report.chart.plot.PieStyle.Ring2D)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreatePieDataset();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreatePieDataset();
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreatePieDataset();
                }
            } else if (style.equals(cytanor.report.chart.plot.PieStyle.Ring3D)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreatePieDataset();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreatePieDataset();
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreatePieDataset();
                }
            } else if (style.equals(cytanor.report.chart.plot.Chart3DStyle.BarInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesFiveYearSample();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSingleSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSumPerYearDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.Chart3DStyle.PyramidInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesFiveYearSample();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSingleSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSumPerYearDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.Chart3DStyle.OctagonInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesFiveYearSample();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSingleSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSumPerYearDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.Chart3DStyle.CutCornerInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesFiveYearSample();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSingleSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSumPerYearDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.Chart3DStyle.CylinderInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesFiveYearSample();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSingleSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSumPerYearDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.Chart3DStyle.ConeInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesFiveYearSample();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSingleSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSumPerYearDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.Chart3DStyle.SurfaceInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesFiveYearSample();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoCategoriesByYear();
                }
            } else if (style.equals(cytanor.report.chart.plot.Chart3DStyle.SurfaceSolidInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesFiveYearSample();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoCategoriesByYear();
                }
            } else if (style.equals(cytanor.report.chart.plot.Chart3DStyle.SurfaceHoneycombInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesFiveYearSample();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoCategoriesByYear();
                }
            } else if (style.equals(cytanor.report.chart.plot.XYStyle.ScatterInstance)) {
                if (source is cytanor.report.chart.dataset.XYOneGroupDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateScatterDataset();
                } else if (source is cytanor.report.chart.dataset.XYForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateScatterDataset();
                } else if (source is cytanor.report.chart.dataset.XYForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateScatterDataset();
                }
            } else if (style.equals(cytanor.report.chart.plot.PolarStyle.PolarInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreatePolarDataset();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreatePolarDataset();
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreatePolarDataset();
                }
            } else if (style.equals(cytanor.report.chart.plot.PolarStyle.PolarStackedInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateRotatedPolarDataset();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateRotatedPolarDataset();
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateRotatedPolarDataset();
                }
            } else if (style.equals(cytanor.report.chart.plot.XYStyle.BubbleInstance)) {
                if (source is cytanor.report.chart.dataset.XYOneGroupDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateBubbleDataset();
                } else if (source is cytanor.report.chart.dataset.XYForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateBubbleDataset();
                } else if (source is cytanor.report.chart.dataset.XYForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateBubbleDataset();
                }
            } else if (style.equals(cytanor.report.chart.plot.StockStyle.StockHighLowInstance)) {
                if (source is cytanor.report.chart.dataset.StockOneGroupDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateStockCategoryTenYears(inverse);
                } else if (source is cytanor.report.chart.dataset.StockForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateStockCategoryFiveYears(inverse);
                } else if (source is cytanor.report.chart.dataset.StockForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateStockCategoryFiveYears(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.StockStyle.StockHighLowOpenCloseInstance)) {
                if (source is cytanor.report.chart.dataset.StockOneGroupDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateStockCategoryTenYears(inverse);
                } else if (source is cytanor.report.chart.dataset.StockForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateStockCategoryFiveYears(inverse);
                } else if (source is cytanor.report.chart.dataset.StockForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateStockCategoryFiveYears(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.Chart3DStyle.FloatingCubesInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesFiveYearSample();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSingleSeriesByYear(inverse);
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSumPerYearDataset(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.Chart3DStyle.AreaConnectedSeriesInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesFiveYearSample();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoCategoriesByYear();
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoSeriesByYear(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.Chart3DStyle.AreaConnectedGroupsInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateThreeSeriesFiveYearSample();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoCategoriesByYear();
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateTwoSeriesByYear(inverse);
                }
            } else if (style.equals(cytanor.report.chart.plot.GanttStyle.Gantt)) {
                if (source is cytanor.report.chart.dataset.GanttOneGroupDataset || source is cytanor.report.chart.dataset.GanttTwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateGanttDataset(inverse);
                } else if (source is cytanor.report.chart.dataset.GanttForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateGanttDataset(inverse);
                }
            }
            // These continuous-style checks are separate if statements, not part of the else-if
            // chain above. Each one is evaluated for every style, and a match overwrites whatever
            // the chain assigned. Numeric-axis styles get XY samples, date-axis styles get
            // time-series samples, and per-record and all-records sources share the single-curve
            // sample.
            if (style.equals(cytanor.report.chart.plot.ContinuousBarStyle.BarNumberInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSineCosineXYDataset();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSineXYDataset();
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSineXYDataset();
                }
            }
            // Date-axis bars use time-series samples, with sine and cosine curves for grouped
            // sources and a sine curve alone otherwise.
            if (style.equals(cytanor.report.chart.plot.ContinuousBarStyle.BarDateInstance)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSineCosineTimeSeriesDataset();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSineTimeSeriesDataset();
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSineTimeSeriesDataset();
                }
            }
            // Same choices as the numeric-axis bar check above.
            if (style.equals(cytanor.report.chart.plot.ContinuousLineStyle.LineNumber)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSineCosineXYDataset();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSineXYDataset();
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSineXYDataset();
                }
            }
            // Same choices as the date-axis bar check above.
            if (style.equals(cytanor.report.chart.plot.ContinuousLineStyle.LineDate)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSineCosineTimeSeriesDataset();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSineTimeSeriesDataset();
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSineTimeSeriesDataset();
                }
            }
            // Continuous areas use table datasets; the record-based sources get the sine-plus-one
            // variant.
            if (style.equals(cytanor.report.chart.plot.ContinuousAreaStyle.NumberAreaStyle)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSineCosineTableDataset();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSinePlusOneTableDataset();
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSinePlusOneTableDataset();
                }
            }
            // Date-axis areas use the time-table variants of the same pair of samples.
            if (style.equals(cytanor.report.chart.plot.ContinuousAreaStyle.DateAreaStyle)) {
                if (source is cytanor.report.chart.dataset.OneGroupDataset || source is cytanor.report.chart.dataset.TwoGroupsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSineCosineTimeTableDataset();
                } else if (source is cytanor.report.chart.dataset.ForEachRecordDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSinePlusOneTimeTableDataset();
                } else if (source is cytanor.report.chart.dataset.ForAllRecordsDataset) {
                    dataset = cytanor.report.chart.SampleDataFactory.CreateSinePlusOneTimeTableDataset();
                }
            }
            // Null when no style or source branch matched, which then becomes this plot's entry in
            // the datasets array.
            return dataset;
        }

        /// <summary>
        /// Renders into a new ARGB image, drawing the chart inside a margin of offset pixels on
        /// every side. For example, width 400, height 300 and offset 10 give a rectangle at (10,
        /// 10) of size 380 by 280. The offset should stay at most half of the smaller dimension, or
        /// the rectangle size turns negative. Unlike the zoomed methods, this one leaves the
        /// chart's back color as it is.
        /// </summary>
        public virtual java.awt.image.BufferedImage getImage(int width, int height, int offset) {
            // A new TYPE_INT_ARGB image starts fully transparent, so the margin and anything the
            // chart does not paint stay transparent.
            java.awt.image.BufferedImage image = new java.awt.image.BufferedImage(width, height, java.awt.image.BufferedImage.TYPE_INT_ARGB);
            java.awt.Graphics2D graphics = image.createGraphics();
            chart.DrawChartWithDatasets(graphics, datasets, new java.awt.geom.Rectangle2D.Double(offset, 
            offset, width - 2 * offset, height - 2 * offset));
            // Frees the graphics context created on the image; the returned image keeps the drawn
            // pixels.
            graphics.dispose();
            return image;
        }

        /// <summary>
        /// Builds the array that drawing uses: one entry for a single AbstractPlot, or one per
        /// sub-plot of a CombinedPlot in index order. It returns null for any other plot type and
        /// for a null plot, because the is tests are false for null.
        /// </summary>
        private cytanor.jfree.data.general.Dataset[] CreateSampleDatasets() {
            cytanor.report.chart.plot.ChartPlot plot = chart.getPlot();
            cytanor.jfree.data.general.Dataset[] result = null;
            if (plot is cytanor.report.chart.plot.AbstractPlot) {
                // A single plot still gets a one-element array, because DrawChartWithDatasets
                // always takes an array.
                result = new cytanor.jfree.data.general.Dataset[1];
                result[0] = this.CreateSampleDataset((cytanor.report.chart.plot.AbstractPlot)plot);
            } else if (plot is cytanor.report.chart.plot.CombinedPlot) {
                cytanor.report.chart.plot.CombinedPlot combined = (cytanor.report.chart.plot.CombinedPlot)plot;
                // The array size comes from combined.size(), and the loop asks getPlot for every
                // index from 0 to size - 1, so the two must agree.
                result = new cytanor.jfree.data.general.Dataset[combined.size()];
                for (int i = 0; i < result.Length; i++) {
                    result[i] = this.CreateSampleDataset(combined.getPlot(i));
                }
            }
            return result;
        }

        /// <summary>
        /// Swaps in a new chart and rebuilds the sample data; the assignment must come first,
        /// because CreateSampleDatasets reads the plot from the chart field.
        /// </summary>
        public virtual void refresh(Chart2 newChart) {
            chart = newChart;
            datasets = CreateSampleDatasets();
        }

        /// <summary>
        /// Delegates to refresh, so a new instance already holds datasets; a null chart fails in
        /// refresh when chart.getPlot is called.
        /// </summary>
        public DChartSample(Chart2 chart) {
            refresh(chart);
        }

        /// <summary>
        /// Shortcut for an offset of 0, so the chart fills the whole width-by-height image.
        /// </summary>
        public virtual java.awt.image.BufferedImage getImage(int width, int height) {
            return getImage(width, height, 0);
        }

        /// <summary>
        /// Draws onto a graphics context supplied by the caller, scaled by zoom. Because the scale
        /// is applied first, width and height are in unzoomed units: zoom 2 with width 300 covers
        /// 600 device pixels. The method disposes g2 at the end, so the caller must not draw with
        /// it afterwards.
        /// </summary>
        public virtual void drawChart(java.awt.Graphics2D g2, double zoom, int width, int height) {
            g2.scale(zoom, zoom);
            // Saves the chart's back color, sets it to -1 for this draw only, and restores it
            // after drawing, so the Chart2 object is left with its original setting.
            int backColor = chart.getBackColor();
            chart.setBackColor(-1);
            // Turns on fractional font metrics so text widths scale smoothly with a non-integer
            // zoom instead of snapping to whole pixels.
            g2.setRenderingHint(java.awt.RenderingHints.KEY_FRACTIONALMETRICS, 
            java.awt.RenderingHints.VALUE_FRACTIONALMETRICS_ON);
            // The rectangle starts at the origin with no margin, unlike getImage with an offset.
            chart.DrawChartWithDatasets(g2, datasets, new java.awt.geom.Rectangle2D.Double(0, 0, 
            width, height));
            chart.setBackColor(backColor);
            g2.dispose();
        }

        /// <summary>
        /// Renders into a new width-by-height ARGB image with the chart laid out at its original
        /// origwidth by origheight size and then scaled by zoom. The output size is normally
        /// origwidth * zoom by origheight * zoom: zoom 1.5 with an original of 400 by 200 fills a
        /// 600 by 300 image. If the output is smaller than that, the drawing is clipped at the
        /// image edge.
        /// </summary>
        public virtual java.awt.image.BufferedImage getScaledImage(int width, int height, double zoom, int origwidth, int origheight)
         {
            // A BufferedImage cannot have a zero or negative size, so these cases return null and
            // the caller must check for it.
            if (width <= 0 || height <= 0) {
                return null;
            }
            java.awt.image.BufferedImage image = new java.awt.image.BufferedImage(width, height, java.awt.image.BufferedImage.TYPE_INT_ARGB);
            java.awt.Graphics2D graphics = image.createGraphics();
            // Scaling before drawing lets the chart lay out at its original size while the pixels
            // land at the zoomed size.
            graphics.scale(zoom, zoom);
            // Same save, set to -1 and restore sequence as drawChart, so the chart's stored back
            // color is unchanged when this method returns.
            int backColor = chart.getBackColor();
            chart.setBackColor(-1);
            graphics.setRenderingHint(java.awt.RenderingHints.KEY_FRACTIONALMETRICS, 
            java.awt.RenderingHints.VALUE_FRACTIONALMETRICS_ON);
            chart.DrawChartWithDatasets(graphics, datasets, new java.awt.geom.Rectangle2D.Double(0, 0, 
            origwidth, origheight));
            chart.setBackColor(backColor);
            graphics.dispose();
            return image;
        }

        /// <summary>
        /// Static access to the same five-year three-series sample that CreateSampleDataset returns
        /// for grouped sources on the 3D bar-like and surface styles; it needs no chart or instance
        /// state.
        /// </summary>
        public static cytanor.jfree.data.category.CategoryDataset getSample3DDataset() {
            return cytanor.report.chart.SampleDataFactory.CreateThreeSeriesFiveYearSample();
        }
    }
}
