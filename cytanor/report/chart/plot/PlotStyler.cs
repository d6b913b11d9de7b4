/*
 * Turns a chart's report-level plot settings into settings on an already built plotting-library
 * plot. The constructor checks its inputs and captures the plot settings, palette, group names,
 * compressed-axis flag, orientation, localization resources and formatting properties; none of
 * these fields change after construction. ApplyStyle sets the shared general settings, then picks
 * one type-specific configurator by the plot's runtime type. Each configurator sets renderer
 * options and item labels, and the category, polar and XY ones end by handing axis work to
 * AxisStyler. ApplyDrawingSupplier is a separate entry point that installs a CustomDrawingSupplier
 * for colors, shapes and outlines, recursing into the inner pie plot of a multiple-pie plot.
 */
namespace cytanor.report.chart.plot
{
    using AxisPosition = cytanor.report.chart.axis.AxisPosition;
    using AxisStyler = cytanor.report.chart.axis.AxisStyler;
    using BaseAxis = cytanor.report.chart.axis.BaseAxis;
    using ContinuousNumberAxis = cytanor.report.chart.axis.ContinuousNumberAxis;
    using DiscreteNumberAxis = cytanor.report.chart.axis.DiscreteNumberAxis;
    using NumberRange = cytanor.report.chart.axis.NumberRange;
    using CustomDrawingSupplier = cytanor.report.chart.jfree.CustomDrawingSupplier;
    using Doughnut3DPiePlot = cytanor.report.chart.jfree.Doughnut3DPiePlot;
    using Plot3D = cytanor.chart3d.Plot3D;
    using Axis3D = cytanor.chart3d.axis.Axis3D;
    using TickLabelAxis = cytanor.chart3d.axis.TickLabelAxis;
    using JFreePlot = cytanor.jfree.chart.plot.Plot;
    using JFreePiePlot = cytanor.jfree.chart.plot.PiePlot;
    using JFreeXYPlot = cytanor.jfree.chart.plot.XYPlot;
    using CategoryPlot = cytanor.jfree.chart.plot.CategoryPlot;
    using GradientPiePainter = cytanor.jfree.chart.plot.GradientPiePainter;
    using SolrivikPiePlot = cytanor.jfree.chart.plot.SolrivikPiePlot;
    using SolrivikPolarPlot = cytanor.jfree.chart.plot.SolrivikPolarPlot;
    using SolrivikRingPlot = cytanor.jfree.chart.plot.SolrivikRingPlot;
    using JFreeMultiplePiePlot = cytanor.jfree.chart.plot.MultiplePiePlot;
    using CategorySeriesLabelGenerator = cytanor.jfree.chart.labels.CategorySeriesLabelGenerator;
    using ChartCategorySeriesLabelGenerator = cytanor.jfree.chart.labels.ChartCategorySeriesLabelGenerator;
    using FormattedLabelGenerator = cytanor.jfree.chart.labels.FormattedLabelGenerator;
    using GroupNameLabelGenerator = cytanor.jfree.chart.labels.GroupNameLabelGenerator;
    using GroupNameValuesContainer = cytanor.jfree.chart.labels.GroupNameValuesContainer;
    using ItemLabelPosition = cytanor.jfree.chart.labels.ItemLabelPosition;
    using PieSectionLabelGenerator = cytanor.jfree.chart.labels.PieSectionLabelGenerator;
    using StandardXYItemLabelGenerator = cytanor.jfree.chart.labels.StandardXYItemLabelGenerator;
    using XYItemLabelGenerator = cytanor.jfree.chart.labels.XYItemLabelGenerator;
    using AbstractRenderer = cytanor.jfree.chart.renderer.AbstractRenderer;
    using BarRenderer = cytanor.jfree.chart.renderer.category.BarRenderer;
    using BarRenderer3D = cytanor.jfree.chart.renderer.category.BarRenderer3D;
    using GanttRenderer = cytanor.jfree.chart.renderer.category.GanttRenderer;
    using GradientAreaPainter = cytanor.jfree.chart.renderer.category.GradientAreaPainter;
    using GradientBarPainter3D = cytanor.jfree.chart.renderer.category.GradientBarPainter3D;
    using SimpleGradientBarPainter = cytanor.jfree.chart.renderer.category.SimpleGradientBarPainter;
    using StackedAreaRenderer2D = cytanor.jfree.chart.renderer.category.StackedAreaRenderer2D;
    using StackedAreaRenderer3D = cytanor.jfree.chart.renderer.category.StackedAreaRenderer3D;
    using StackedBarRenderer = cytanor.jfree.chart.renderer.category.StackedBarRenderer;
    using StackedBarRenderer3D = cytanor.jfree.chart.renderer.category.StackedBarRenderer3D;
    using StockChartRenderer = cytanor.jfree.chart.renderer.category.StockChartRenderer;
    using XYBarRenderer = cytanor.jfree.chart.renderer.xy.XYBarRenderer;
    using SimpleGradientXYBarPainter = cytanor.jfree.chart.renderer.xy.SimpleGradientXYBarPainter;
    using StackedXYAreaRenderer2D = cytanor.jfree.chart.renderer.xy.StackedXYAreaRenderer2D;
    using LegendItem = cytanor.jfree.chart.LegendItem;
    using LegendItemCollection = cytanor.jfree.chart.LegendItemCollection;
    using ChartColor = cytanor.jfree.chart.ChartColor;
    using Range = cytanor.jfree.data.Range;
    using Layer = org.jfree.ui.Layer;

    /// <summary>
    /// Configures a plot, using the data from a given chart.
    /// </summary>
    public class PlotStyler : java.lang.Object
    {
        /// <summary>
        /// The localization resources of the chart.
        /// </summary>
        private java.util.ResourceBundle localizationResources;

        /// <summary>
        /// The plot settings of the chart.
        /// </summary>
        private AbstractPlot abstractPlot;

        /// <summary>
        /// The palette that keeps the series colors, can be null.
        /// </summary>
        private PaintPalette paintPalette;

        /// <summary>
        /// The group names for the x-axis values, can be null.
        /// </summary>
        private GroupNameValuesContainer groupNameValues;

        /// <summary>
        /// The formatting properties of the chart.
        /// </summary>
        private readonly cytanor.report.chart.format.FormatingProperties formatingProperties;

        /// <summary>
        /// Specifies if this plot configurator belongs to a chart using an compressed axis.
        /// </summary>
        private bool compressedAxis;

        /// <summary>
        /// Specifies if the chart has a horizontal plot orientation.
        /// </summary>
        private bool horizontal;

        /// <summary>
        /// Create a new configurator for a plot taking some meta attributes from the Chart.
        /// </summary>
        /// <param name="plot">
        /// The plot.
        /// </param>
        /// <param name="chart">
        /// The chart from which the meta information is taken.
        /// </param>
        /// <param name="palette">
        /// Can be null. For non-3D Charts used to keep the colors unchanged between different Chart images. For 3D plots the color by serial setting is respected.
        /// </param>
        /// <param name="groupNames">
        /// GroupNameValuesContainer for grouping on different x-axis values (data axis for bar and line charts)
        /// </param>
        /// <param name="compressed">
        /// State that indicates if the chart uses an compressed axis.
        /// </param>
        public PlotStyler(AbstractPlot plot, Chart2 chart, PaintPalette palette, GroupNameValuesContainer groupNames, bool compressed)
        {
            // The chart is checked before the plot, so when both are null the exception names
            // 'chart'. Either check throws before any field is assigned.
            if (chart == null) {
                string message = "Parameter 'chart' is null";
                throw new java.lang.IllegalArgumentException(message);
            }

            // A null plot is rejected here because every configurator reads its settings from this
            // field without a further null check.
            if (plot == null) {
                string message = "Parameter 'plot' is null";
                throw new java.lang.IllegalArgumentException(message);
            }

            // The resources are kept only for ApplyGeneralSettings, which looks up the localized
            // no-data message with them.
            this.localizationResources = chart.getLocalizationResources();
            this.abstractPlot = plot;
            this.paintPalette = palette;
            this.groupNameValues = groupNames;
            this.compressedAxis = compressed;
            // The flag is true only when the orientation string equals
            // "PlotOrientation.HORIZONTAL" exactly; any other string gives vertical. It drives bar
            // label positions and is passed to AxisStyler.ApplyXYPlotStyle, but Gantt bars ignore
            // it and are always treated as horizontal.
            this.horizontal = java.lang.String
                           .instancehelper_equals(chart.getPlotOrientation(), "PlotOrientation.HORIZONTAL");
            // These properties supply the locale for every number and date format built here, and
            // they are pushed into each ChartFormat before that format is used.
            this.formatingProperties = ChartAxisUtil.GetFormatingProperties(chart);
        }

        /// <summary>
        /// Configures a given plot, using data from the plot configurator.
        /// </summary>
        /// <param name="plot">
        /// The plot.
        /// </param>
        /// <param name="builder">
        /// The chart builder.
        /// </param>
        public virtual void ApplyStyle(JFreePlot plot, ChartBuilder builder)
        {
            // General settings come first, for every plot type. This also covers the inner plot of
            // a multiple-pie plot, because ConfigureMultiplePiePlot calls back into this method.
            ApplyGeneralSettings(plot, this.abstractPlot, this.localizationResources);
            // Only the first matching branch runs. A plot that matches none of these types gets
            // only the general settings and, where it applies, the marker step below.
            if (plot is CategoryPlot)
                this.ConfigureCategoryPlot((CategoryPlot) plot, builder);
            else if (plot is JFreePiePlot)
                this.ConfigurePiePlot((JFreePiePlot) plot);
            else if (plot is JFreeMultiplePiePlot)
                this.ConfigureMultiplePiePlot((JFreeMultiplePiePlot) plot, builder);
            else if (plot is Plot3D)
                Configure3DPlot((Plot3D) plot);
            else if (plot is SolrivikPolarPlot)
                this.ConfigurePolarPlot((SolrivikPolarPlot) plot);
            else if (plot is JFreeXYPlot) this.ConfigureXYPlot((JFreeXYPlot) plot, builder);

            // After type-specific configuration, the background-layer range markers of a category
            // plot are made opaque. A null marker collection is skipped.
            if (plot is CategoryPlot) {
                CategoryPlot categoryPlot = (CategoryPlot) plot;
                java.util.Collection
                    markers = categoryPlot.getRangeMarkers(Layer.BACKGROUND);
                if (markers != null) ChartUtil.MakeMarkersOpaque(markers);
            }

            // XY plots get the same opaque treatment for their background-layer range markers. Any
            // other plot type is left as configured above.
            if (plot is JFreeXYPlot) {
                JFreeXYPlot xyPlot = (JFreeXYPlot) plot;
                java.util.Collection
                    markers = xyPlot.getRangeMarkers(Layer.BACKGROUND);
                if (markers != null) ChartUtil.MakeMarkersOpaque(markers);
            }
        }

        /// <summary>
        /// Configures the colors of the given Plot using data from the given AbstractChart
        /// </summary>
        /// <param name="plot">
        /// the plot
        /// </param>
        /// <param name="keepSeriesPaints">
        /// if false, the series paints of color-by-series renderers are looked up in advance
        /// </param>
        public virtual void ApplyDrawingSupplier(JFreePlot plot, bool keepSeriesPaints)
        {
            // A fresh supplier is built on every call. For a multiple-pie plot, the recursive call
            // below builds a second one for the inner plot, so CreateDrawingSupplier runs once for
            // the outer plot and once for the inner plot. With a gradient setting, that also means
            // the palette's gradient is applied once per call.
            CustomDrawingSupplier supplier = CreateDrawingSupplier(this.abstractPlot, this.paintPalette);
            // The inner pie plot is handled first, with the same keepSeriesPaints flag, and then
            // the outer plot gets its own supplier below.
            if (plot is JFreeMultiplePiePlot) {
                JFreeMultiplePiePlot multiplePiePlot = (JFreeMultiplePiePlot) plot;
                JFreePlot piePlot = multiplePiePlot.getPieChart().getPlot();
                this.ApplyDrawingSupplier(piePlot, keepSeriesPaints);
            }

            // The supplier is installed before the legend shapes are fixed, so legend items read
            // from the plot in the next step are built against this supplier.
            plot.setDrawingSupplier(supplier);
            // Only category plots are affected by this step. Other plot types pass through it
            // unchanged.
            ApplyLegendItemShape(plot, this.abstractPlot);
            // When series paints are not kept, each color-by-series XY or polar renderer is asked
            // for the paint of every series index in order (for three series: 0, 1, then 2). This
            // resolves the paints once the new supplier is in place. Category plots are never
            // handled here.
            if (!keepSeriesPaints) {
                if (plot is JFreeXYPlot) {
                    JFreeXYPlot xyPlot = (JFreeXYPlot) plot;
                    if (xyPlot.getRenderer() is AbstractRenderer
                        && ((AbstractRenderer) xyPlot.getRenderer()).isColorBySeries()) {
                        AbstractRenderer renderer = (AbstractRenderer) xyPlot.getRenderer();
                        cytanor.jfree.data.xy.XYDataset dataset = xyPlot.getDataset();
                        // A null dataset skips the lookup, and a dataset with no series runs the
                        // loop zero times.
                        if (dataset != null) {
                            for (int series = 0; series < dataset.getSeriesCount(); series++)
                                renderer.lookupSeriesPaint(series);
                        }
                    }
                }
                else if (plot is SolrivikPolarPlot) {
                    // Polar plots follow the same rule as XY plots: only a renderer that colors by
                    // series gets its series paints looked up.
                    SolrivikPolarPlot polarPlot = (SolrivikPolarPlot) plot;
                    if (polarPlot.getRenderer() is AbstractRenderer
                        && ((AbstractRenderer) polarPlot.getRenderer()).isColorBySeries()) {
                        AbstractRenderer renderer = (AbstractRenderer) polarPlot.getRenderer();
                        cytanor.jfree.data.xy.XYDataset dataset = polarPlot.getDataset();
                        // As in the XY branch, a null dataset skips the lookup and an empty one
                        // runs the loop zero times.
                        if (dataset != null) {
                            for (int series = 0; series < dataset.getSeriesCount(); series++)
                                renderer.lookupSeriesPaint(series);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a copy of the legend items with the shapes of the given item shape.
        /// </summary>
        /// <param name="legendItems">
        /// The legend items.
        /// </param>
        /// <param name="itemShape">
        /// The item shape.
        /// </param>
        /// <param name="style">
        /// The chart style.
        /// </param>
        /// <returns>
        /// the new legend items.
        /// </returns>
        private static LegendItemCollection ScaleLegendItems(LegendItemCollection legendItems, ItemShape itemShape, ChartStyle style)
        {
            // A null collection is rejected with an IllegalArgumentException rather than being
            // treated as empty.
            if (legendItems == null) {
                string message = "Parameter 'legendItems' is null.";
                throw new java.lang.IllegalArgumentException(message);
            }

            // The item shape is required, because both the replacement shape and the scale factor
            // come from it.
            if (itemShape == null) {
                string message = "Parameter 'itemShape' is null.";
                throw new java.lang.IllegalArgumentException(message);
            }

            // When the item shape yields a scaled shape, it replaces every legend item's shape.
            // When it yields null, each item keeps its own shape, scaled by the shape size.
            java.awt.Shape shape = itemShape.GetScaledShape();
            LegendItemCollection result = new LegendItemCollection();
            // Items are processed in index order and added to the new collection in that same
            // order, so the legend order is preserved.
            for (int index = 0; index < legendItems.getItemCount(); index++) {
                LegendItem item = legendItems.get(index);
                if (shape != null) {
                    item.setShape(shape);
                }
                else {
                    // Line styles keep the item's current shape unchanged when no scaled shape is
                    // available. Only non-line styles are rescaled.
                    if (!(style is LineStyle)) {
                        // The same factor is used for both directions, and the scaling is about
                        // the origin. For example, a size of 1.5 turns a 6 by 6 shape into a 9 by
                        // 9 shape, and a size of 1.0 leaves it as it is.
                        double size = itemShape.getShapeSize();
                        java.awt.geom.AffineTransform transform =
                            java.awt.geom.AffineTransform.getScaleInstance(size, size);
                        java.awt.Shape scaled = transform.createTransformedShape(item.getShape());
                        item.setShape(scaled);
                    }
                }

                result.add(item);
            }

            // The returned collection has the same count as the input, which is empty when the
            // input is empty.
            return result;
        }

        /// <summary>
        /// Configures the item labels of a CategoryPlot.
        /// </summary>
        /// <param name="categoryPlot">
        /// The CategoryPlot
        /// </param>
        private void ConfigureItemLabels(CategoryPlot categoryPlot)
        {
            // Font and paint are set whether or not labels end up visible, so they take effect if
            // labels are switched on later.
            cytanor.jfree.chart.renderer.category.CategoryItemRenderer renderer = categoryPlot.getRenderer();
            renderer.setBaseItemLabelFont(this.abstractPlot.getItemLabelFont());
            renderer.setBaseItemLabelPaint(
                
                cytanor.lib.util.ColorUtils.toJavaColor(this.abstractPlot.getItemLabelColor()));
            // Labels become visible when either the label or the value flag is set. When neither
            // is set, visibility, generator and positions are left as the renderer has them. The
            // generator can be null for settings types not handled by
            // CreateCategoryLabelGenerator.
            if (this.abstractPlot.isShowLabel() || this.abstractPlot.isShowValue()) {
                renderer.setBaseItemLabelsVisible(true);
                cytanor.jfree.chart.labels.CategoryItemLabelGenerator generator = this.CreateCategoryLabelGenerator();
                renderer.setBaseItemLabelGenerator(generator);
                if (renderer is BarRenderer) {
                    // Both values start at 0. For bar renderers whose settings are not Gantt, Bar
                    // or Stock settings, they stay 0, so the alignment-0 branch runs with position
                    // 0.
                    int position = 0;
                    int alignment = 0;
                    bool horizontalBars;
                    // Gantt bars are always laid out as horizontal. The casts require the settings
                    // to be a GanttPlot whenever the renderer is a GanttRenderer; otherwise they
                    // throw.
                    if (renderer is GanttRenderer) {
                        horizontalBars = true;
                        position = LabelPositionFactory.MapAnchorToIndex(((GanttPlot) this.abstractPlot).getItemLabelPosition());
                        alignment = ((GanttPlot) this.abstractPlot).getItemLabelAlignment();
                    }
                    else {
                        // For other bar renderers, the direction follows the chart's orientation
                        // flag.
                        horizontalBars = this.horizontal;
                        if (this.abstractPlot is BarPlot) {
                            position = LabelPositionFactory.MapAnchorToIndex(((BarPlot) this.abstractPlot).getItemLabelPosition());
                            alignment = ((BarPlot) this.abstractPlot).getItemLabelAlignment();
                        }
                        else {
                            if (this.abstractPlot is StockPlot) {
                                position = LabelPositionFactory.MapAnchorToIndex(
                                    ((StockPlot) this.abstractPlot).getItemLabelPosition());
                                alignment = ((StockPlot) this.abstractPlot).getItemLabelAlignment();
                            }
                        }
                    }

                    BarRenderer barRenderer = (BarRenderer) renderer;
                    // Alignment 1 selects vertical label positions, 2 selects horizontal ones and
                    // 0 selects positions by chart style. Any other value leaves the bar
                    // renderer's positions untouched. In every branch, a selector that returns
                    // null leaves that position unset.
                    if (alignment == 1) {
                        ItemLabelPosition positive =
                            LabelPositionFactory.SelectVerticalLabelPosition(horizontalBars, position, true);
                        if (positive != null)
                            barRenderer.setBasePositiveItemLabelPosition(positive);
                        ItemLabelPosition negative =
                            LabelPositionFactory.SelectVerticalLabelPosition(horizontalBars, position, false);
                        if (negative != null)
                            barRenderer.setBaseNegativeItemLabelPosition(negative);
                    }
                    else if (alignment == 2) {
                        ItemLabelPosition positive =
                            LabelPositionFactory.SelectHorizontalLabelPosition(horizontalBars, position, true);
                        if (positive != null)
                            barRenderer.setBasePositiveItemLabelPosition(positive);
                        ItemLabelPosition negative =
                            LabelPositionFactory.SelectHorizontalLabelPosition(horizontalBars, position, false);
                        if (negative != null)
                            barRenderer.setBaseNegativeItemLabelPosition(negative);
                    }
                    else if (alignment == 0) {
                        // The style index comes from the chart style. Four positions are chosen
                        // from it: the positive position from the bar selector, the negative from
                        // the area selector, and the positive and negative fallbacks from the line
                        // and stacked selectors.
                        int styleIndex = LabelPositionFactory.GetStyleIndex(this.abstractPlot.getStyle());
                        ItemLabelPosition positive =
                            LabelPositionFactory.SelectBarLabelPosition(horizontalBars, position, styleIndex);
                        if (positive != null)
                            barRenderer.setBasePositiveItemLabelPosition(positive);
                        ItemLabelPosition negative =
                            LabelPositionFactory.SelectAreaLabelPosition(horizontalBars, position, styleIndex);
                        if (negative != null)
                            barRenderer.setBaseNegativeItemLabelPosition(negative);
                        ItemLabelPosition positiveFallback =
                            LabelPositionFactory.SelectLineLabelPosition(horizontalBars, position, styleIndex);
                        if (positiveFallback != null)
                            barRenderer.setPositiveItemLabelPositionFallback(positiveFallback);
                        ItemLabelPosition negativeFallback =
                            LabelPositionFactory.SelectStackedLabelPosition(horizontalBars, position, styleIndex);
                        if (negativeFallback != null)
                            barRenderer.setNegativeItemLabelPositionFallback(negativeFallback);
                    }
                }
                else {
                    // For non-bar renderers, only StandardPlot settings give a position, and only
                    // the positive position is set. The cast assumes the renderer is an
                    // AbstractRenderer.
                    if (this.abstractPlot is StandardPlot) {
                        int position = LabelPositionFactory.MapAnchorToIndex(
                            ((StandardPlot) this.abstractPlot).getItemLabelPosition());
                        ItemLabelPosition labelPosition = LabelPositionFactory.GetDefaultLabelPosition(position);
                        if (labelPosition != null)
                            ((AbstractRenderer) renderer).setBasePositiveItemLabelPosition(labelPosition);
                    }
                }
            }

            // The same renderer instance that was read at the start is set back on the plot after
            // its properties have been changed.
            categoryPlot.setRenderer(renderer);
        }

        /// <summary>
        /// Configures a CategoryPlot.
        /// </summary>
        /// <param name="categoryPlot">
        /// The CategoryPlot
        /// </param>
        /// <param name="builder">
        /// The chart builder.
        /// </param>
        private void ConfigureCategoryPlot(CategoryPlot categoryPlot, ChartBuilder builder)
        {
            cytanor.jfree.chart.renderer.category.CategoryItemRenderer renderer = categoryPlot.getRenderer();
            // With these flags on, per-series outline paint, outline stroke, shape and stroke are
            // taken from the plot's drawing supplier instead of the renderer's defaults. Renderers
            // that are not AbstractRenderers are skipped.
            if (renderer is AbstractRenderer) {
                AbstractRenderer abstractRenderer = (AbstractRenderer) renderer;
                abstractRenderer.setAutoPopulateSeriesOutlinePaint(true);
                abstractRenderer.setAutoPopulateSeriesOutlineStroke(true);
                abstractRenderer.setAutoPopulateSeriesShape(true);
                abstractRenderer.setAutoPopulateSeriesStroke(true);
            }

            ChartStyle style = this.abstractPlot.getStyle();
            // One legend label generator is created and shared by bar renderers. It generates by
            // series when the chart colors by series.
            ChartCategorySeriesLabelGenerator legendLabelGenerator = new ChartCategorySeriesLabelGenerator();
            legendLabelGenerator.setGenerateBySeries(this.abstractPlot.isColorBySeries());
            // The gradient runs horizontally only when the setting equals HorizontalSetting. With
            // no gradient setting the flag stays false, and no gradient painter is installed
            // below.
            bool horizontalGradient = false;
            if (this.abstractPlot.getGradientSetting() != null) {
                horizontalGradient = this.abstractPlot.getGradientSetting().equals(AbstractPlot.GradientSetting.HorizontalSetting);
            }

            if (renderer is BarRenderer) {
                BarRenderer barRenderer = (BarRenderer) renderer;
                barRenderer.setDrawBarOutline(this.abstractPlot.isDrawOutline());
                barRenderer
                    .setLegendItemLabelGenerator(legendLabelGenerator);
                if (this.abstractPlot.getGradientSetting() != null) {
                    // A 3D bar renderer gets the 3D gradient painter. Every other bar renderer
                    // gets the simple gradient painter.
                    if (barRenderer is BarRenderer3D) {
                        barRenderer.setBarPainter(new GradientBarPainter3D(horizontalGradient));
                    }
                    else {
                        barRenderer.setBarPainter(new SimpleGradientBarPainter(horizontalGradient));
                    }
                }

                // Stock and Gantt renderers skip the bar-specific options. All other bar renderers
                // require BarPlot settings and a BarStyle style, and the casts throw if these do
                // not match.
                if (!(renderer is StockChartRenderer) && !(renderer is GanttRenderer)) {
                    BarPlot barPlot = (BarPlot) this.abstractPlot;
                    barRenderer.setItemMargin(barPlot.getBarMarginPercent());
                    barRenderer.setMaximumBarWidth(barPlot.getBarWidth());
                    // Percent bars skip both the base-in-range setting and the totals labels.
                    if (!((BarStyle) style).isPercentBar()) {
                        // The bar base is counted in the axis range only when the data axis is not
                        // automatically scaled. The cast requires the data axis to be a
                        // ContinuousNumberAxis.
                        barRenderer.setIncludeBaseInRange(
                            !((ContinuousNumberAxis) barPlot.getDataAxis()).isAutomaticScale());
                        // Totals are labeled only when totals are shown, values are not cumulative
                        // and the item label format is not a percent format.
                        if (barPlot.isShowTotal() && !barPlot.isShowCumulativeValues()
                                            && !ChartAxisUtil.IsPercentFormat(
                                                this.abstractPlot.getItemLabelFormat())) {
                            // The locale's default number format is used unless the configured
                            // label format is itself a NumberFormat. In that case the settings'
                            // own format object receives the formatting properties and is used
                            // instead.
                            java.text.NumberFormat numberFormat =
                                java.text.NumberFormat.getInstance(this.formatingProperties.getLocale());
                            cytanor.report.chart.format.ChartFormat labelFormat;
                            if (this.abstractPlot.getItemLabelFormat() is java.text.NumberFormat) {
                                labelFormat = this.abstractPlot.getItemLabelFormat();
                                labelFormat.setFormatingProperties(this.formatingProperties);
                                numberFormat = (java.text.NumberFormat) labelFormat;
                            }

                            cytanor.jfree.chart.labels.CategoryItemLabelGenerator totalsGenerator =
                                FormattedLabelGenerator.getInstance("{2}", numberFormat);
                            // The two checks are independent, so a renderer that matches both
                            // types has the totals generator set twice.
                            if (renderer is StackedBarRenderer) {
                                ((StackedBarRenderer) renderer).setTotalsGenerator(totalsGenerator);
                            }

                            if (renderer is StackedBarRenderer3D) {
                                ((StackedBarRenderer3D) renderer).setTotalsGenerator(totalsGenerator);
                            }
                        }
                    }
                }
            }
            else {
                // A line renderer requires LinePlot settings, and the cast throws otherwise. The
                // outline flag controls whether the base lines are drawn at all.
                if (renderer is cytanor.jfree.chart.renderer.category.LineAndShapeRenderer) {
                    cytanor.jfree.chart.renderer.category.LineAndShapeRenderer lineRenderer =
                        (cytanor.jfree.chart.renderer.category.LineAndShapeRenderer) categoryPlot.getRenderer();
                    LinePlot linePlot = (LinePlot) this.abstractPlot;
                    // When connected lines are wanted, lines are drawn across null values.
                    lineRenderer.setLinesIcludeNull(linePlot.isDrawConnectedLines());
                    DrawOutOfScale outOfScale = linePlot.getDrawOutOfScale();
                    // The out-of-scale setting holds a boxed boolean, which is unwrapped here to
                    // decide whether points outside the axis range are drawn.
                    lineRenderer.setDrawOutOfRange(outOfScale.getValue().booleanValue());
                    lineRenderer.setBaseLinesVisible(this.abstractPlot.isDrawOutline());
                }
                else {
                    // Area renderers get the outline flag. Only the stacked 2D and 3D variants
                    // also get a gradient painter when a gradient is set.
                    if (renderer is cytanor.jfree.chart.renderer.category.AreaRenderer) {
                        ((cytanor.jfree.chart.renderer.category.AreaRenderer) renderer).setOutline(
                            this.abstractPlot.isDrawOutline());
                        if (this.abstractPlot.getGradientSetting() != null) {
                            if (renderer is StackedAreaRenderer2D) {
                                ((StackedAreaRenderer2D) renderer).setPainter(new GradientAreaPainter(horizontalGradient));
                            }

                            if (renderer is StackedAreaRenderer3D) {
                                ((StackedAreaRenderer3D) renderer).setPainter(new GradientAreaPainter(horizontalGradient));
                            }
                        }
                    }
                    else {
                        if (renderer is GanttRenderer) {
                            GanttRenderer ganttRenderer = (GanttRenderer) renderer;
                            ganttRenderer
                                .setLegendItemLabelGenerator(legendLabelGenerator);
                        }
                    }
                }
            }

            // Item labels are set up after the renderer options, and the axes are styled last,
            // with the compressed-axis flag.
            this.ConfigureItemLabels(categoryPlot);
            AxisStyler.ApplyCategoryPlotStyle(
                categoryPlot, this.abstractPlot, this.formatingProperties, builder, this.compressedAxis);
        }

        /// <summary>
        /// Configures an SolrivikPolarPlot.
        /// </summary>
        /// <param name="polarPlot">
        /// the SolrivikPolarPlot
        /// </param>
        private void ConfigurePolarPlot(SolrivikPolarPlot polarPlot)
        {
            // Polar plots have their axes styled first and then their renderer's auto-populate
            // flags turned on. Polar plots have no item-label setup.
            AxisStyler.ApplyPolarPlotStyle(
                polarPlot, this.abstractPlot, this.formatingProperties.getLocale(), this.compressedAxis);
            if (polarPlot.getRenderer() is AbstractRenderer) {
                AbstractRenderer renderer = (AbstractRenderer) polarPlot.getRenderer();
                renderer.setAutoPopulateSeriesOutlinePaint(true);
                renderer.setAutoPopulateSeriesOutlineStroke(true);
                renderer.setAutoPopulateSeriesShape(true);
                renderer.setAutoPopulateSeriesStroke(true);
            }
        }

        /// <summary>
        /// Configures a MultiplePiePlot, its inner pie plot and the titles of the single pies.
        /// </summary>
        /// <param name="multiplePiePlot">
        /// The MultiplePiePlot.
        /// </param>
        /// <param name="builder">
        /// The chart builder.
        /// </param>
        private void ConfigureMultiplePiePlot(JFreeMultiplePiePlot multiplePiePlot, ChartBuilder builder)
        {
            // The inner plot is styled through ApplyStyle. It therefore receives the general
            // settings and, when it is a pie plot, the full pie configuration.
            JFreePlot innerPlot = multiplePiePlot.getPieChart().getPlot();
            this.ApplyStyle(innerPlot, builder);
            cytanor.jfree.chart.title.TextTitle title = multiplePiePlot.getPieChart().getTitle();
            // The settings must be the report-level PiePlot, and the cast throws otherwise. Each
            // single pie's title uses the item label font and color.
            PiePlot piePlot = (PiePlot) this.abstractPlot;
            title.setFont(piePlot.getItemLabelFont());
            title.setPaint(
                cytanor.lib.util.ColorUtils.toJavaColor(piePlot.getItemLabelColor()));
            JFreePlot pieChartPlot = multiplePiePlot.getPieChart().getPlot();
            // The gradient painter is set after ApplyStyle, which already installs one on a
            // SolrivikPiePlot inner plot, so here it is set a second time.
            if (this.abstractPlot.getGradientSetting() != null && pieChartPlot is SolrivikPiePlot) {
                ((SolrivikPiePlot) pieChartPlot).setPiePainter(new GradientPiePainter());
            }
        }

        /// <summary>
        /// Configures a PiePlot, which can be used for
        /// pies as well as Rings, simply build a SolrivikRingPlot instead of a PiePlot.
        /// </summary>
        /// <param name="piePlot">
        /// The PiePlot or SolrivikRingPlot
        /// </param>
        private void ConfigurePiePlot(JFreePiePlot piePlot)
        {
            // For the legend, shape type 0 is replaced by type 2 at the same size. This is the
            // same substitution CreateDrawingSupplier makes for polar and bubble styles.
            ItemShape itemShape = this.abstractPlot.getItemShape();
            java.awt.Shape legendShape;
            if (itemShape.getShapeType() == 0) {
                legendShape = (new ItemShape(2, itemShape.getShapeSize())).GetScaledShape();
            }
            else {
                legendShape = itemShape.GetScaledShape();
            }

            piePlot.setLegendItemShape(legendShape);
            // Section outlines follow the chart's draw-outline flag.
            piePlot.setSectionOutlinesVisible(this.abstractPlot.isDrawOutline());
            // For rings, the separators are hidden, but their paint and stroke are still set from
            // the outline color, style and width.
            if (piePlot is SolrivikRingPlot) {
                SolrivikRingPlot ringPlot = (SolrivikRingPlot) piePlot;
                ringPlot.setSeparatorsVisible(false);
                ringPlot.setSeparatorPaint(
                    
                    cytanor.lib.util.ColorUtils.toJavaColor(this.abstractPlot.getOutlineColor()));
                ringPlot.setSeparatorStroke(
                    ChartAxisUtil.GetLineStroke(this.abstractPlot.getOutlineStyle(), this.abstractPlot.getOutlineWidth()));
            }

            PiePlot settings = (PiePlot) this.abstractPlot;
            // Only indexes inside the dataset are exploded, and all of them by the same percent.
            // For example, indexes {1, 5, -1} with 3 items explode only the section at index 1. A
            // null dataset explodes nothing.
            int[] sectionIndexes = settings.getSectionIndexes();
            cytanor.jfree.data.general.PieDataset dataset = piePlot.getDataset();
            if (dataset != null) {
                for (int index = 0; index < sectionIndexes.Length; index++) {
                    int section = sectionIndexes[index];
                    if (section >= 0 && section < dataset.getItemCount())
                        piePlot.setExplodePercent(dataset.getKey(section), settings.getExpandPercent());
                }
            }

            // One flag, the ignore-zero-values setting, controls both the null and the zero
            // handling.
            piePlot.setIgnoreNullValues(settings.isIgnoreZeroValues());
            piePlot.setIgnoreZeroValues(settings.isIgnoreZeroValues());
            piePlot.setStartAngle(settings.getRotationAngle());
            piePlot.setLabelGap(settings.getItemLabelGap());
            java.awt.Color labelBackColor =
                cytanor.lib.util.ColorUtils.toJavaColor(settings.getItemLabelBackColor());
            piePlot.setLabelBackgroundPaint(labelBackColor);
            // When no label background color is set, the label shadow is removed too.
            if (labelBackColor == null) {
                piePlot.setLabelShadowPaint(null);
            }

            piePlot.setLabelFont(settings.getItemLabelFont());
            piePlot.setLabelPaint(
                
                cytanor.lib.util.ColorUtils.toJavaColor(settings.getItemLabelColor()));
            java.awt.Color outlineColor =
                cytanor.lib.util.ColorUtils.toJavaColor(settings.getItemLabelOutlineColor());
            int outlineStyle = settings.getItemLabelOutlineStyle();
            int outlineWidth = settings.getItemLabelOutlineWidth();
            // With label outlines off, label links are hidden and the label outline paint and
            // stroke are cleared. With them on, links and outlines share one color and one stroke,
            // and link visibility is left as the plot already has it.
            if (!settings.isDrawItemLabelOutline()) {
                piePlot.setLabelLinksVisible(false);
                piePlot.setLabelOutlinePaint(null);
                piePlot.setLabelOutlineStroke(null);
            }
            else {
                java.awt.Stroke stroke = ChartAxisUtil.GetLineStroke(outlineStyle, outlineWidth);
                piePlot.setLabelLinkPaint(outlineColor);
                piePlot.setLabelLinkStroke(stroke);
                piePlot.setLabelOutlinePaint(outlineColor);
                piePlot.setLabelOutlineStroke(stroke);
            }

            // The legend layout installs the legend label generator, and the settings build the
            // section label generator, both using the configured locale.
            PieLegendLayout legendLayout = settings.getLegendLayout();
            legendLayout.ApplyLegendGenerator(piePlot, settings, this.formatingProperties.getLocale());
            PieSectionLabelGenerator labelGenerator =
                settings.CreateLabelGenerator(this.formatingProperties.getLocale());
            piePlot.setLabelGenerator(labelGenerator);
            // Gradient painters exist only for SolrivikPiePlot, and a Doughnut3DPiePlot also needs
            // a gradient doughnut painter.
            if (this.abstractPlot.getGradientSetting() != null && piePlot is SolrivikPiePlot) {
                ((SolrivikPiePlot) piePlot).setPiePainter(new GradientPiePainter());
                if (piePlot is Doughnut3DPiePlot) {
                    ((Doughnut3DPiePlot) piePlot).SetDoughnutPainter(new cytanor.jfree.chart.plot.GradientDoughnutPainter());
                }
            }
        }

        /// <summary>
        /// Sets fixed legend items with the item shape of the chart on a category plot.
        /// </summary>
        /// <param name="plot">
        /// The plot.
        /// </param>
        /// <param name="settings">
        /// The plot settings of the chart.
        /// </param>
        private static void ApplyLegendItemShape(JFreePlot plot, AbstractPlot settings)
        {
            // Shape type 0 at size exactly 1.0 leaves the legend untouched. This matches
            // CreateDrawingSupplier, which sets no scale factor in that case.
            ItemShape itemShape = settings.getItemShape();
            if (itemShape.getShapeType() == 0 && itemShape.getShapeSize() == 1.0F) {
                return;
            }

            // For polar and bubble styles, shape type 0 is again replaced by type 2 at the same
            // size.
            if (IsPolarOrBubbleStyle(settings.getStyle()) && settings.getItemShape().getShapeType() == 0) {
                itemShape = new ItemShape(2, settings.getItemShape().getShapeSize());
            }

            // Only category plots get fixed legend items. They are a snapshot of the legend items
            // at the time of this call, so later changes to the series are not reflected.
            if (plot is CategoryPlot) {
                CategoryPlot categoryPlot = (CategoryPlot) plot;
                LegendItemCollection legendItems = categoryPlot.getLegendItems();
                // When the plot returns null legend items, nothing is fixed and the plot keeps
                // building its legend itself.
                if (legendItems != null) {
                    LegendItemCollection scaledItems = ScaleLegendItems(legendItems, itemShape, settings.getStyle());
                    categoryPlot.setFixedLegendItems(scaledItems);
                }
            }
        }

        /// <summary>
        /// Applies general chart settings of the Chart.
        /// </summary>
        /// <param name="plot">
        /// The plot.
        /// </param>
        /// <param name="settings">
        /// The plot settings of the chart.
        /// </param>
        /// <param name="resources">
        /// The localization resources.
        /// </param>
        private static void ApplyGeneralSettings(JFreePlot plot, AbstractPlot settings, java.util.ResourceBundle resources)
        {
            // The no-data message is looked up under the key "NoDataAvailable" in the chart's
            // localization resources.
            plot.setNoDataMessage(ChartAxisUtil.getMsg("NoDataAvailable", resources));
            // The foreground alpha and the background color are applied to every plot type.
            // Configure3DPlot later clears the background for 3D plots.
            plot.setForegroundAlpha(settings.getForegroundAlpha());
            java.awt.Color backColor = cytanor.lib.util.ColorUtils.toJavaColor(settings.getBackColor());
            plot.setBackgroundPaint(backColor);
        }

        /// <summary>
        /// Configures the item labels of an XYPlot.
        /// </summary>
        /// <param name="xyPlot">
        /// XYPlot to configure
        /// </param>
        private void ConfigureXYItemLabels(JFreeXYPlot xyPlot)
        {
            // With neither labels nor values shown, the method returns at once. The renderer font,
            // the ContinuousBarPlot label positions and the setRenderer call are then all skipped.
            if (!this.abstractPlot.isShowLabel() && !this.abstractPlot.isShowValue()) {
                return;
            }

            cytanor.jfree.chart.renderer.xy.XYItemRenderer renderer = xyPlot.getRenderer();
            // XYPlot settings build their own generator. Font and paint are set either way, but a
            // null generator leaves label visibility unchanged.
            if (this.abstractPlot is XYPlot) {
                XYItemLabelGenerator generator = ((XYPlot) this.abstractPlot).CreateItemLabelGenerator(this.formatingProperties.getLocale());
                renderer.setBaseItemLabelFont(this.abstractPlot.getItemLabelFont());
                renderer.setBaseItemLabelPaint(
                    
                    cytanor.lib.util.ColorUtils.toJavaColor(this.abstractPlot.getItemLabelColor()));
                if (generator != null) {
                    renderer.setBaseItemLabelsVisible(true);
                    renderer.setBaseItemLabelGenerator(generator);
                }
            }
            else {
                // Other settings get labels only for a continuous style. Otherwise no generator is
                // set, but the ContinuousBarPlot positions below still apply.
                if (this.abstractPlot.getStyle() is ContinuousStyle) {
                    StandardXYItemLabelGenerator generator = null;
                    // The pattern is "{1}" for label only, "{2}" for value only, and "{1}  {2}"
                    // (two spaces between) when both are shown.
                    java.lang.StringBuilder pattern = new java.lang.StringBuilder();
                    if (this.abstractPlot.isShowLabel()) {
                        pattern.append("{1}");
                        if (this.abstractPlot.isShowValue()) {
                            pattern.append("  ");
                        }
                    }

                    if (this.abstractPlot.isShowValue()) {
                        pattern.append("{2}");
                    }

                    // The y values use the locale's default number format unless the label format
                    // is a NumberFormat, which is then prepared and used instead.
                    java.text.NumberFormat numberFormat =
                        java.text.NumberFormat.getInstance(this.formatingProperties.getLocale());
                    cytanor.report.chart.format.ChartFormat labelFormat = this.abstractPlot.getItemLabelFormat();
                    if (labelFormat is java.text.NumberFormat) {
                        labelFormat.setFormatingProperties(this.formatingProperties);
                        numberFormat = (java.text.NumberFormat) labelFormat;
                    }

                    // For numeric x values, the same number format is used for both x and y. A
                    // group-name container switches to the group-name generator.
                    if (((ContinuousStyle) this.abstractPlot.getStyle()).isNumber()) {
                        if (pattern.length() > 0) {
                            if (this.groupNameValues != null) {
                                generator = new GroupNameLabelGenerator(pattern.toString(), numberFormat, numberFormat);
                                ((GroupNameLabelGenerator) generator).setGroupNameValues(this.groupNameValues);
                            }
                            else {
                                generator = new StandardXYItemLabelGenerator(pattern.toString(), numberFormat, numberFormat);
                            }
                        }
                    }
                    else {
                        // For date x values, style 3 is DateFormat.SHORT in the chart locale. It
                        // is replaced only when the label format is a DateFormat; a NumberFormat
                        // label format affects only the y values.
                        java.text.DateFormat dateFormat = java.text.DateFormat.getDateInstance(
                            3, this.formatingProperties.getLocale());
                        if (labelFormat is java.text.DateFormat) {
                            labelFormat.setFormatingProperties(this.formatingProperties);
                            dateFormat = (java.text.DateFormat) labelFormat;
                        }

                        if (pattern.length() > 0) {
                            // The time-zone adjusted copy is used for the x values, while the y
                            // values keep the number format.
                            java.text.DateFormat xFormat =
                                ChartAxisUtil.WithTimeZone(dateFormat, this.formatingProperties);
                            if (this.groupNameValues != null) {
                                generator = new GroupNameLabelGenerator(pattern.toString(), xFormat, numberFormat);
                                ((GroupNameLabelGenerator) generator).setGroupNameValues(this.groupNameValues);
                            }
                            else {
                                generator = new StandardXYItemLabelGenerator(pattern.toString(), xFormat, numberFormat);
                            }
                        }
                    }

                    // Font and paint are applied after the generator is chosen. They are set even
                    // when no generator was built.
                    renderer.setBaseItemLabelFont(this.abstractPlot.getItemLabelFont());
                    renderer.setBaseItemLabelPaint(
                        
                        cytanor.lib.util.ColorUtils.toJavaColor(
                            this.abstractPlot.getItemLabelColor()));
                    if (generator != null) {
                        renderer.setBaseItemLabelsVisible(true);
                        renderer.setBaseItemLabelGenerator(generator);
                    }
                }
            }

            // Continuous bar settings always use style index 0 and the chart's orientation. Unlike
            // the category path, the positions are set even when a selector returns null.
            if (this.abstractPlot is ContinuousBarPlot) {
                int styleIndex = 0;
                int position = LabelPositionFactory.MapAnchorToIndex(
                    ((ContinuousBarPlot) this.abstractPlot).getItemLabelPosition());
                ItemLabelPosition positive = LabelPositionFactory.SelectBarLabelPosition(this.horizontal, position, styleIndex);
                renderer.setBasePositiveItemLabelPosition(positive);
                ItemLabelPosition negative = LabelPositionFactory.SelectAreaLabelPosition(this.horizontal, position, styleIndex);
                renderer.setBaseNegativeItemLabelPosition(negative);
            }

            // The renderer that was read at the start is set back on the plot.
            xyPlot.setRenderer(renderer);
        }

        /// <summary>
        /// Configures an XYPlot.
        /// </summary>
        /// <param name="xyPlot">
        /// XYPlot to configure
        /// </param>
        /// <param name="builder">
        /// The chart builder.
        /// </param>
        private void ConfigureXYPlot(JFreeXYPlot xyPlot, ChartBuilder builder)
        {
            // The outline flag is read once and reused by whichever renderer branch applies.
            bool drawOutline = this.abstractPlot.isDrawOutline();
            cytanor.jfree.chart.renderer.xy.XYItemRenderer renderer = xyPlot.getRenderer();
            bool horizontalGradient = false;
            if (this.abstractPlot.getGradientSetting() != null) {
                horizontalGradient = this.abstractPlot.getGradientSetting().equals(AbstractPlot.GradientSetting.HorizontalSetting);
            }

            // These are the same auto-populate flags as for category plots, so the drawing
            // supplier supplies the per-series outlines, shapes and strokes.
            if (renderer is AbstractRenderer) {
                AbstractRenderer abstractRenderer = (AbstractRenderer) renderer;
                abstractRenderer.setAutoPopulateSeriesOutlinePaint(true);
                abstractRenderer.setAutoPopulateSeriesOutlineStroke(true);
                abstractRenderer.setAutoPopulateSeriesShape(true);
                abstractRenderer.setAutoPopulateSeriesStroke(true);
            }

            // Bubble, line, XY bar and stacked XY area renderers each get their own outline
            // option. Any other renderer gets only the flags above.
            if (renderer is cytanor.jfree.chart.renderer.xy.BubbleItemRenderer) {
                ((cytanor.jfree.chart.renderer.xy.BubbleItemRenderer) renderer).setDrawOutlines(drawOutline);
            }
            else {
                if (renderer is cytanor.jfree.chart.renderer.xy.XYLineAndShapeRenderer) {
                    cytanor.jfree.chart.renderer.xy.XYLineAndShapeRenderer lineRenderer =
                        (cytanor.jfree.chart.renderer.xy.XYLineAndShapeRenderer) renderer;
                    // Line options apply only when the settings are a ContinuousLinePlot. Other
                    // settings leave the line renderer as it is.
                    if (this.abstractPlot is ContinuousLinePlot) {
                        ContinuousLinePlot linePlot = (ContinuousLinePlot) this.abstractPlot;
                        lineRenderer.setLinesIcludeNull(linePlot.isDrawConnectedLines());
                        DrawOutOfScale outOfScale = linePlot.getDrawOutOfScale();
                        lineRenderer.setDrawOutOfRange(outOfScale.getValue().booleanValue());
                        lineRenderer.setDrawOutlines(drawOutline);
                    }
                }
                else {
                    if (renderer is XYBarRenderer) {
                        XYBarRenderer barRenderer = (XYBarRenderer) renderer;
                        barRenderer.setDrawBarOutline(drawOutline);
                        // The XY bar gradient painter follows the same horizontal or vertical flag
                        // as the category bars.
                        if (this.abstractPlot.getGradientSetting() != null) {
                            barRenderer.setBarPainter(new SimpleGradientXYBarPainter(horizontalGradient));
                        }
                    }
                    else {
                        if (renderer is StackedXYAreaRenderer2D) {
                            StackedXYAreaRenderer2D areaRenderer = (StackedXYAreaRenderer2D) renderer;
                            areaRenderer.setOutline(drawOutline);
                            if (this.abstractPlot.getGradientSetting() != null) {
                                areaRenderer.setPainter(new GradientAreaPainter(horizontalGradient));
                            }
                        }
                    }
                }
            }

            // Labels are configured before the axes. The orientation flag is passed on so the XY
            // axes can be placed for a horizontal chart.
            this.ConfigureXYItemLabels(xyPlot);
            AxisStyler.ApplyXYPlotStyle(
                xyPlot, this.abstractPlot, this.formatingProperties, builder, this.compressedAxis, this.horizontal);
        }

        /// <summary>
        /// Creates a new DrawingSupplier from the chart style and shape.
        /// </summary>
        /// <param name="settings">
        /// The plot settings of the chart.
        /// </param>
        /// <param name="palette">
        /// The palette that keeps the series colors, can be null.
        /// </param>
        /// <returns>
        /// a new DrawingSupplier.
        /// </returns>
        private static CustomDrawingSupplier CreateDrawingSupplier(AbstractPlot settings, PaintPalette palette)
        {
            // The palette, which may be null, becomes the source of series paints. The paint
            // sequence below is set alongside it.
            CustomDrawingSupplier supplier = new CustomDrawingSupplier();
            supplier.SetSeriesPaintSource(palette);
            java.awt.Color[] colors;
            // With a gradient, the color sequence (or DefaultPaints when the sequence is null) is
            // expanded by makeBrighterDarkerGradient, and the palette gets the gradient too.
            // Without one, the sequence is passed on as it is, even when it is null.
            if (settings.getGradientSetting() != null) {
                colors = settings.getColorSequence();
                if (colors == null) {
                    colors = AbstractPlot.DefaultPaints;
                }

                supplier.SetPaintSequence(ChartColor.makeBrighterDarkerGradient(colors));
                if (palette != null) {
                    palette.ApplyBrighterDarkerGradient(settings.getGradientSetting());
                }
            }
            else {
                supplier.SetPaintSequence(settings.getColorSequence());
            }

            ItemShape itemShape = settings.getItemShape();
            // Polar and bubble styles never use shape type 0. It is replaced by type 2 at the same
            // size before the fixed shape is scaled.
            if (IsPolarOrBubbleStyle(settings.getStyle()) && itemShape.getShapeType() == 0) {
                ItemShape defaultShape = new ItemShape(2, itemShape.getShapeSize());
                supplier.SetFixedShape(defaultShape.GetScaledShape());
            }
            else {
                supplier.SetFixedShape(itemShape.GetScaledShape());
            }

            // The outline paint is always set. The outline stroke, which is also used as the
            // series stroke, is set only when outlines are drawn and the outline style is not 0.
            java.awt.Color outlineColor = cytanor.lib.util.ColorUtils.toJavaColor(settings.getOutlineColor());
            supplier.SetOutlinePaint(outlineColor);
            if (settings.isDrawOutline() && settings.getOutlineStyle() != 0) {
                java.awt.Stroke stroke =
                    ChartAxisUtil.GetLineStroke(settings.getOutlineStyle(), settings.getOutlineWidth());
                supplier.SetOutlineStroke(stroke);
                supplier.setStroke(stroke);
            }

            // The scale factor is set only for shape type 0 at a size other than 1. For example, a
            // size of 2.0 gives a factor of 2.0, while type 0 at size 1 sets no factor.
            if (itemShape.getShapeType() == 0 && itemShape.getShapeSize() != 1f) {
                supplier.SetScaleFactor(java.lang.Double.valueOf(itemShape.getShapeSize()));
            }

            return supplier;
        }

        /// <summary>
        /// Configures a 3D plot with the wall, floor, axes and summary value settings of the chart.
        /// </summary>
        /// <param name="plot3D">
        /// the 3D plot to configure
        /// </param>
        private void Configure3DPlot(Plot3D plot3D)
        {
            // The 3D plot's background is cleared, and the plot's back color goes to the floor
            // instead. The settings must be a Chart3DPlot, or the cast throws.
            plot3D.setBackgroundPaint(null);
            Chart3DPlot settings = (Chart3DPlot) this.abstractPlot;
            java.awt.Color wallColor =
                cytanor.lib.util.ColorUtils.toJavaColor(settings.getWallBackColor());
            plot3D.setWallPaint(wallColor);
            java.awt.Color floorColor = cytanor.lib.util.ColorUtils.toJavaColor(settings.getBackColor());
            plot3D.setFloorPaint(floorColor);
            plot3D.setViewParams(settings.getViewParams());
            // Colors run by rows exactly when the chart does not color by series.
            plot3D.setColorByRows(!this.abstractPlot.isColorBySeries());
            plot3D.setDrawOutline(this.abstractPlot.isDrawOutline());

            // ---- summary values
            plot3D.setSummaryValuesVisible(settings.isShowValue());
            plot3D.setSummaryValuesLabelsVisible(settings.isShowLabel());
            plot3D.setSummaryValuesFont(settings.getItemLabelFont());
            plot3D.setSummaryValuesPaint(
                cytanor.lib.util.ColorUtils.toJavaColor(settings.getItemLabelColor()));

            // number format
            java.text.NumberFormat valueFormat =
                java.text.NumberFormat.getNumberInstance(this.formatingProperties.getLocale());
            // The summary values use the locale's number format unless the item label format is a
            // NumberFormat, which then receives the formatting properties first.
            cytanor.report.chart.format.ChartFormat labelFormat;
            if (settings.getItemLabelFormat() is java.text.NumberFormat) {
                labelFormat = settings.getItemLabelFormat();
                labelFormat.setFormatingProperties(this.formatingProperties);
                valueFormat = (java.text.NumberFormat) labelFormat;
            }

            plot3D.setSummaryValuesFormatter(valueFormat);
            // The category axis settings go to the column axis, the series axis settings to the
            // row axis, and the data axis settings to both summary axes.
            BaseAxis categoryAxis = settings.getCategoryAxis();
            cytanor.report.chart.ChartTitle
                categoryTitle = categoryAxis.getTitle();
            java.awt.Font categoryTitleFont = categoryTitle.getFont();
            java.awt.Color categoryTitleColor = cytanor.lib.util.ColorUtils.toJavaColor(categoryTitle.getColor());
            plot3D.getAxis(Axis3D.ColumnAxisType).SetTitleFont(categoryTitleFont);
            plot3D.getAxis(Axis3D.ColumnAxisType).SetTitlePaint(categoryTitleColor);
            plot3D.getAxis(Axis3D.ColumnAxisType).SetLabelFont(categoryAxis.getTickLabelFont());
            plot3D.getAxis(Axis3D.ColumnAxisType)
                .SetLabelPaint(cytanor.lib.util.ColorUtils.toJavaColor(
                        categoryAxis.getTickLabelColor()));
            // Column inversion is applied only when the plot has a dataset. The data-axis
            // inversion further down is applied regardless.
            if (plot3D.getDataset() != null) {
                plot3D.setColumnInverted(categoryAxis.isInverseOrder());
            }

            plot3D.setColumnAxisPaint(
                cytanor.lib.util.ColorUtils.toJavaColor(categoryAxis.getAxisLineColor()));
            // An axis is hidden exactly when its position equals NoneValue. The same rule is used
            // for the row and summary axes.
            bool categoryAxisVisible =
                !categoryAxis.getAxisPosition().equals(AxisPosition.NoneValue);
            plot3D.getAxis(Axis3D.ColumnAxisType).setVisible(categoryAxisVisible);
            BaseAxis seriesAxis = settings.getSeriesAxis();
            cytanor.report.chart.ChartTitle
                seriesTitle = seriesAxis.getTitle();
            java.awt.Font seriesTitleFont = seriesTitle.getFont();
            java.awt.Color seriesTitleColor = cytanor.lib.util.ColorUtils.toJavaColor(seriesTitle.getColor());
            plot3D.getAxis(Axis3D.RowAxisType).SetTitleFont(seriesTitleFont);
            plot3D.getAxis(Axis3D.RowAxisType).SetTitlePaint(seriesTitleColor);
            plot3D.getAxis(Axis3D.RowAxisType).SetLabelFont(seriesAxis.getTickLabelFont());
            plot3D.getAxis(Axis3D.RowAxisType)
                .SetLabelPaint(cytanor.lib.util.ColorUtils.toJavaColor(
                        seriesAxis.getTickLabelColor()));
            // As with the columns, row inversion is applied only when a dataset is present.
            if (plot3D.getDataset() != null) {
                plot3D.setRowInverted(seriesAxis.isInverseOrder());
            }

            plot3D.setRowAxisPaint(
                cytanor.lib.util.ColorUtils.toJavaColor(seriesAxis.getAxisLineColor()));
            bool seriesAxisVisible =
                !seriesAxis.getAxisPosition().equals(AxisPosition.NoneValue);
            plot3D.getAxis(Axis3D.RowAxisType).setVisible(seriesAxisVisible);
            DiscreteNumberAxis dataAxis =
                settings.getDataAxis();
            cytanor.report.chart.ChartTitle
                dataTitle = dataAxis.getTitle();
            java.awt.Font dataTitleFont = dataTitle.getFont();
            java.awt.Color dataTitleColor = cytanor.lib.util.ColorUtils.toJavaColor(dataTitle.getColor());
            plot3D.getAxis(Axis3D.SummaryLeftAxisType).SetTitleFont(dataTitleFont);
            plot3D.getAxis(Axis3D.SummaryLeftAxisType).SetTitlePaint(dataTitleColor);
            plot3D.getAxis(Axis3D.SummaryRightAxisType).SetTitleFont(dataTitleFont);
            plot3D.getAxis(Axis3D.SummaryRightAxisType).SetTitlePaint(dataTitleColor);
            plot3D.getAxis(Axis3D.SummaryLeftAxisType).SetLabelFont(dataAxis.getTickLabelFont());
            plot3D.getAxis(Axis3D.SummaryLeftAxisType)
                .SetLabelPaint(cytanor.lib.util.ColorUtils.toJavaColor(
                        dataAxis.getTickLabelColor()));
            plot3D.getAxis(Axis3D.SummaryRightAxisType).SetLabelFont(dataAxis.getTickLabelFont());
            plot3D.getAxis(Axis3D.SummaryRightAxisType)
                .SetLabelPaint(cytanor.lib.util.ColorUtils.toJavaColor(
                        dataAxis.getTickLabelColor()));
            // Inversion and grid lines come from the data axis and apply to the whole 3D plot.
            plot3D.setInverted(dataAxis.isInverseOrder());
            plot3D.setGridLinesVisible(dataAxis.isGridlinesVisible());
            plot3D.setGridLinesPaint(
                cytanor.lib.util.ColorUtils.toJavaColor(dataAxis.getGridlineColor()));
            plot3D.setSummaryAxisPaint(
                cytanor.lib.util.ColorUtils.toJavaColor(dataAxis.getAxisLineColor()));
            bool dataAxisVisible =
                !dataAxis.getAxisPosition().equals(AxisPosition.NoneValue);
            plot3D.getAxis(Axis3D.SummaryLeftAxisType).setVisible(dataAxisVisible);
            plot3D.getAxis(Axis3D.SummaryRightAxisType).setVisible(dataAxisVisible);
            NumberRange range;
            // A fixed range is set only on a non-compressed axis that is not auto-ranged and has
            // both bounds. For example, bounds 0 and 100 give Range(0.0, 100.0). In every other
            // case no range is set here.
            if (!this.compressedAxis) {
                range = dataAxis.getRange();
                if (!range.isAutoRange() && range.getLowerBound() != null && range.getUpperBound() != null) {
                    plot3D.setRange(new Range(range.getLowerBound().doubleValue(),
                        range.getUpperBound().doubleValue()));
                }
            }

            // A NumberFormat tick format switches off automatic formatting and is set on both
            // summary axes, which the casts require to be TickLabelAxis instances. Any other
            // format leaves automatic formatting on.
            cytanor.report.chart.format.ChartFormat tickLabelFormat = dataAxis.getTickLabelFormat();
            if (tickLabelFormat is java.text.NumberFormat) {
                tickLabelFormat.setFormatingProperties(this.formatingProperties);
                plot3D.setAutoSummaryAxisFormatting(false);
                ((TickLabelAxis) plot3D.getAxis(Axis3D.SummaryLeftAxisType))
                    .SetNumberFormat((java.text.NumberFormat) tickLabelFormat);
                ((TickLabelAxis) plot3D.getAxis(Axis3D.SummaryRightAxisType))
                    .SetNumberFormat((java.text.NumberFormat) tickLabelFormat);
            }
            else {
                plot3D.setAutoSummaryAxisFormatting(true);
            }

            // The division count and step width come from their formula, or from the plain value
            // when there is no formula. A fractional count is truncated, so 4.7 becomes 4, and a
            // null result is passed on as null.
            java.lang.Number divisions = (java.lang.Number) FormulaEvaluator.EvaluateObject(dataAxis.getNumberOfDivisionsFormula(),
                dataAxis.getNumberOfDivisions(), null);
            plot3D.setDivisionsCount(divisions != null ? java.lang.Integer.valueOf(divisions.intValue()) : null);
            java.lang.Number stepWidth =
                (java.lang.Number) FormulaEvaluator.EvaluateObject(dataAxis.getStepWidthFormula(), dataAxis.getStepWidth(), null);
            plot3D.setStepWidth(
                stepWidth != null ? java.lang.Double.valueOf(stepWidth.doubleValue()) : null);
        }

        /// <summary>
        /// Indicates if the chart style is polarstyle or the bubble xystyle.
        /// </summary>
        private static bool IsPolarOrBubbleStyle(ChartStyle style)
        {
            // The result is true for any PolarStyle and for a style equal to the bubble XY style,
            // and false otherwise.
            bool result = false;
            if (style is PolarStyle) {
                result = true;
            }

            if (style.equals(XYStyle.BubbleInstance)) {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Completes CategoryItemLabelGenerator. The real number and date formats are already set.
        /// </summary>
        /// <returns>
        /// the label generator of the plot type, or null
        /// </returns>
        private cytanor.jfree.chart.labels.CategoryItemLabelGenerator CreateCategoryLabelGenerator()
        {
            // The settings types are tested in order, and the first match builds the generator.
            // Gantt settings receive the full formatting properties while the others get only the
            // locale. Any other settings type yields null.
            cytanor.jfree.chart.labels.CategoryItemLabelGenerator generator = null;
            java.util.Locale locale = this.formatingProperties.getLocale();
            if (this.abstractPlot is BarPlot) {
                generator = ((BarPlot) this.abstractPlot).CreateLabelGenerator(locale);
            }
            else {
                if (this.abstractPlot is AreaPlot) {
                    generator = ((AreaPlot) this.abstractPlot).CreateCategoryLabelGenerator(locale);
                }
                else {
                    if (this.abstractPlot is LinePlot) {
                        generator = ((LinePlot) this.abstractPlot).CreateLabelGenerator(locale);
                    }
                    else {
                        if (this.abstractPlot is GanttPlot) {
                            generator = ((GanttPlot) this.abstractPlot).CreateItemLabelGenerator(this.formatingProperties);
                        }
                        else {
                            if (this.abstractPlot is StockPlot) {
                                generator = ((StockPlot) this.abstractPlot).CreateDefaultLabelGenerator(locale);
                            }
                        }
                    }
                }
            }

            return generator;
        }
    }
}
