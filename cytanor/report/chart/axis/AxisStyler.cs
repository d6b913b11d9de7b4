/*
 * Copies axis settings from the report chart model onto the chart library's plots and axes.
 * Callers use one of three public entry points, for category, polar or XY plots. Each fetches the
 * model axes at indices 0 and 2 and, for whichever is present, sets gridlines, placement or
 * visibility, and title and tick-label styling. It then hands off to private helpers chosen by the
 * model axis type. These set inversion and ranges, build tick units (optionally from formulas or
 * division counts measured against dataset bounds), configure date axes and category label layout,
 * and turn model markers into plot markers. The class has no fields, but it writes back to the
 * model in two places: the relayout flags set by ApplyXYPlotStyle and the formatting properties
 * set on a tick label format in ApplyTickUnits.
 */
using System;
using IKVM.Runtime;
using cytanor.lib.util;

namespace cytanor.report.chart.axis
{
	/// <summary>
	/// A holder of static methods with no fields of its own.
	/// </summary>
	public class AxisStyler : java.lang.Object
	{
		internal AxisStyler()
		{
		}

		/// <summary>
		/// Styles the axis title from the model title's font and color, and the tick labels from
		/// the model axis's own tick-label font and color. Every public entry point calls this for
		/// each axis it handles.
		/// </summary>
		private static void ApplyTitleAndTickLabels(cytanor.jfree.chart.axis.Axis axis, BaseAxis baseAxis)
		{
			ChartTitle title = baseAxis.getTitle();
			axis.setLabelFont(title.getFont());
			axis.setLabelPaint(ColorUtils.toJavaColor(title.getColor()));
			axis.setTickLabelFont(baseAxis.getTickLabelFont());
			axis.setTickLabelPaint(ColorUtils.toJavaColor(baseAxis.getTickLabelColor()));
		}

		/// <summary>
		/// Configures a category axis from a group axis. Tick-label thinning comes first and is
		/// always applied. Then the method either switches on auto-adjusting labels or applies an
		/// explicit angle, width ratio and line count after clamping each one.
		/// </summary>
		private static void ApplyGroupAxis(cytanor.jfree.chart.axis.CategoryAxis categoryAxis, GroupAxis groupAxis)
		{
			int showEachNth = groupAxis.getShowEachNthTickLabel();
			// A formula, when present, is evaluated with the configured every-Nth value as its
			// fallback argument. Its result replaces that value only if it is non-null and
			// positive, so a result of 0 or -2 keeps the configured count.
			if (groupAxis.getShowEachNthTickLabelFormula() != null)
			{
				java.lang.Number formulaValue = (java.lang.Number)FormulaEvaluator.EvaluateObject(groupAxis.getShowEachNthTickLabelFormula(), java.lang.Integer.valueOf(showEachNth), null);
				if (formulaValue != null && formulaValue.intValue() > 0)
				{
					showEachNth = formulaValue.intValue();
				}
			}
			categoryAxis.setShowEachNthTickLabel(showEachNth);
			// Auto-fit applies when the flag is set or when none of the three explicit label
			// settings is given. In that case the method returns right after setting the default
			// line count, so angle and width ratio are not touched.
			bool noExplicitSettings = groupAxis.getTickLabelMaximumLines() == null && groupAxis.getTickLabelRotationAngle() == null && groupAxis.getTickLabelWidthRatio() == null;
			if (groupAxis.isAutoFitTickLabel() || noExplicitSettings)
			{
				categoryAxis.setAutoAdjustTickLabels(true);
				categoryAxis.setMaximumCategoryLabelLines(GroupAxis.DefaultMaximumLinesValue.intValue());
				return;
			}
			categoryAxis.setAutoAdjustTickLabels(false);
			// The angle starts at the model default and is clamped into [0, 1.5707963267948966].
			// For example, -0.3 becomes 0, which skips the block below and leaves the axis's label
			// positions as they were.
			double angle = GroupAxis.DefaultRotationAngleValue.doubleValue();
			if (groupAxis.getTickLabelRotationAngle() != null)
			{
				angle = groupAxis.getTickLabelRotationAngle().doubleValue();
			}
			if (angle < 0.0)
			{
				angle = 0.0;
			}
			if (angle > 1.5707963267948966)
			{
				angle = 1.5707963267948966;
			}
			if (angle != 0.0)
			{
				cytanor.jfree.chart.axis.CategoryLabelPositions categoryLabelPositions;
				// An angle within 1E-07 of the upper clamp limit gets hand-built positions for the
				// four edges, each rotated by -angle with the RANGE width type and ratio 0.5. Any
				// other nonzero angle uses the library's up-rotation factory.
				if (Math.Abs(angle - 1.5707963267948966) < 1E-07)
				{
					categoryLabelPositions = new cytanor.jfree.chart.axis.CategoryLabelPositions(new cytanor.jfree.chart.axis.CategoryLabelPosition(org.jfree.ui.RectangleAnchor.BOTTOM, org.jfree.text.TextBlockAnchor.CENTER_LEFT, org.jfree.ui.TextAnchor.BOTTOM_LEFT, -angle, cytanor.jfree.chart.axis.CategoryLabelWidthType.RANGE, 0.5f), new cytanor.jfree.chart.axis.CategoryLabelPosition(org.jfree.ui.RectangleAnchor.TOP, org.jfree.text.TextBlockAnchor.CENTER_RIGHT, org.jfree.ui.TextAnchor.TOP_RIGHT, -angle, cytanor.jfree.chart.axis.CategoryLabelWidthType.RANGE, 0.5f), new cytanor.jfree.chart.axis.CategoryLabelPosition(org.jfree.ui.RectangleAnchor.RIGHT, org.jfree.text.TextBlockAnchor.BOTTOM_RIGHT, org.jfree.ui.TextAnchor.BOTTOM_RIGHT, -angle, cytanor.jfree.chart.axis.CategoryLabelWidthType.RANGE, 0.5f), new cytanor.jfree.chart.axis.CategoryLabelPosition(org.jfree.ui.RectangleAnchor.LEFT, org.jfree.text.TextBlockAnchor.TOP_LEFT, org.jfree.ui.TextAnchor.TOP_LEFT, -angle, cytanor.jfree.chart.axis.CategoryLabelWidthType.RANGE, 0.5f));
				}
				else
				{
					categoryLabelPositions = cytanor.jfree.chart.axis.CategoryLabelPositions.createUpRotationLabelPositions(angle);
				}
				categoryAxis.setCategoryLabelPositions(categoryLabelPositions);
			}
			// The width ratio defaults from the model and is clamped to [0, 1], so 1.4 becomes 1
			// and -0.2 becomes 0.
			float widthRatio = GroupAxis.DefaultWidthRatioValue.floatValue();
			if (groupAxis.getTickLabelWidthRatio() != null)
			{
				widthRatio = groupAxis.getTickLabelWidthRatio().floatValue();
			}
			if (widthRatio < 0f)
			{
				widthRatio = 0f;
			}
			if (widthRatio > 1f)
			{
				widthRatio = 1f;
			}
			categoryAxis.setMaximumCategoryLabelWidthRatio(widthRatio);
			// The line count defaults from the model and is raised to at least 1, so 0 or a
			// negative count yields a single line.
			int maximumLines = GroupAxis.DefaultMaximumLinesValue.intValue();
			if (groupAxis.getTickLabelMaximumLines() != null)
			{
				maximumLines = groupAxis.getTickLabelMaximumLines().intValue();
			}
			if (maximumLines < 1)
			{
				maximumLines = 1;
			}
			categoryAxis.setMaximumCategoryLabelLines(maximumLines);
		}

		/// <summary>
		/// Configures a date axis: line color, inversion, an optional fixed date range, vertical
		/// labels, a tick label format, and optionally a fixed tick unit built from the step type
		/// and count. When ignoreRange is true, both the range and the fixed tick unit are skipped.
		/// </summary>
		private static void ApplyDateAxis(cytanor.jfree.chart.axis.DateAxis dateAxis, ContinuousDateAxis continuousDateAxis, bool ignoreRange, cytanor.report.chart.format.FormatingProperties formatingProperties)
		{
			dateAxis.setAxisLinePaint(ColorUtils.toJavaColor(continuousDateAxis.getAxisLineColor()));
			// When the model's relayout flag is set (ApplyXYPlotStyle sets it on continuous-style
			// domain axes), inversion is the opposite of the model's inverse-order setting.
			// Otherwise inversion follows that setting directly.
			if (continuousDateAxis.IsRelayoutNeeded())
			{
				dateAxis.setInverted(!continuousDateAxis.isInverseOrder());
			}
			else
			{
				dateAxis.setInverted(continuousDateAxis.isInverseOrder());
			}
			if (!ignoreRange)
			{
				DateRange dateRange = continuousDateAxis.getDateRange();
				dateAxis.setAutoRange(dateRange.isAutoRange());
				// Fixed dates are applied only with auto-range off and both bounds present. With
				// auto-range off and a bound missing, no dates are set here.
				if (!dateRange.isAutoRange() && dateRange.HasBothBounds())
				{
					dateAxis.setMaximumDate(dateRange.getUpperBound());
					dateAxis.setMinimumDate(dateRange.getLowerBound());
				}
			}
			dateAxis.setVerticalTickLabels(continuousDateAxis.isRotateLabels());
			cytanor.report.chart.format.ChartFormat tickLabelFormat = continuousDateAxis.getTickLabelFormat();
			// A model format that is itself a DateFormat becomes the override, adjusted to the
			// formatting properties' time zone. Otherwise, standard date tick units built from the
			// same properties drive tick selection.
			if (tickLabelFormat is java.text.DateFormat)
			{
				dateAxis.setDateFormatOverride(ChartAxisUtil.WithTimeZone((java.text.DateFormat)(object)tickLabelFormat, formatingProperties));
			}
			else
			{
				dateAxis.setStandardTickUnits(ChartAxisUtil.CreateDateTickUnits(formatingProperties));
			}
			if (!ignoreRange && continuousDateAxis.getDateStepWidthType() != null)
			{
				// ChartAxisUtil maps the model step type to a tick unit constant, and the step
				// count defaults to 1. The label format reuses the model's DateFormat when there
				// is one; otherwise it is a format chosen for that unit.
				int unit = ChartAxisUtil.GetDateTickUnit(continuousDateAxis.getDateStepWidthType().intValue());
				int steps = 1;
				if (continuousDateAxis.getNumberOfDateSteps() != null)
				{
					steps = continuousDateAxis.getNumberOfDateSteps().intValue();
				}
				java.text.DateFormat dateFormat;
				if (tickLabelFormat is java.text.DateFormat)
				{
					dateFormat = ChartAxisUtil.WithTimeZone((java.text.DateFormat)(object)tickLabelFormat, formatingProperties);
				}
				else
				{
					dateFormat = ChartAxisUtil.GetDateTickFormat(unit, formatingProperties);
				}
				cytanor.jfree.chart.axis.DateTickUnit tickUnit = new cytanor.jfree.chart.axis.DateTickUnit(unit, steps, dateFormat);
				dateAxis.setTickUnit(tickUnit);
			}
		}

		/// <summary>
		/// Chooses the tick label format and tick units for a number axis. A fixed step width wins
		/// over a division count. With only a division count, the span to divide comes from dataset
		/// bounds under auto-range, or from the model's bounds otherwise, and the resulting unit is
		/// rounded up to a standard unit. Every caller runs ApplyDiscreteNumberAxis first, because
		/// the auto-range branch reads the axis range that call configured.
		/// </summary>
		private static void ApplyTickUnits(cytanor.jfree.chart.axis.NumberAxis numberAxis, DiscreteNumberAxis discreteAxis, cytanor.jfree.data.general.Dataset dataset, cytanor.report.chart.plot.ChartStyle style, java.util.Locale locale, bool isDomain)
		{
			// Percent styles use a locale percent format forced to the pattern 0.00%, so 0.125
			// shows as 12.50%. Other styles start from the locale's plain number format.
			bool isPercent = ChartAxisUtil.IsPercentStyle(style);
			java.text.NumberFormat numberFormat;
			if (isPercent)
			{
				java.text.DecimalFormat decimalFormat = (java.text.DecimalFormat)java.text.NumberFormat.getPercentInstance(locale);
				decimalFormat.applyPattern("0.00%");
				numberFormat = decimalFormat;
			}
			else
			{
				numberFormat = java.text.NumberFormat.getNumberInstance(locale);
			}
			// A NumberFormat on the model replaces either default. It is given formatting
			// properties with the default time zone, the locale and -1, and that change is made on
			// the model's own format object.
			if (discreteAxis.getTickLabelFormat() is java.text.NumberFormat)
			{
				cytanor.report.chart.format.ChartFormat tickLabelFormat = discreteAxis.getTickLabelFormat();
				tickLabelFormat.setFormatingProperties(new cytanor.report.chart.format.FormatingProperties(java.util.TimeZone.getDefault(), locale, -1));
				numberFormat = (java.text.NumberFormat)(object)tickLabelFormat;
			}
			// These are the standard units for the locale. They are replaced below only when a
			// custom format is used with neither step width nor divisions set and the style is not
			// percent.
			cytanor.jfree.chart.axis.TickUnitSource tickUnitSource = ChartAxisUtil.CreateNumberTickUnits(locale);
			java.lang.Double stepWidth = discreteAxis.getStepWidth();
			java.lang.Number divisions = discreteAxis.getNumberOfDivisions();
			// Formula results override the step width and division count only when non-null and
			// positive, with the configured values passed as the formulas' fallback arguments. A
			// division formula's result is stored as a Double.
			if (discreteAxis.getStepWidthFormula() != null)
			{
				java.lang.Number number = (java.lang.Number)FormulaEvaluator.EvaluateObject(discreteAxis.getStepWidthFormula(), stepWidth, null);
				if (number != null && number.doubleValue() > 0.0)
				{
					stepWidth = java.lang.Double.valueOf(number.doubleValue());
				}
			}
			if (discreteAxis.getNumberOfDivisionsFormula() != null)
			{
				java.lang.Number number2 = (java.lang.Number)FormulaEvaluator.EvaluateObject(discreteAxis.getNumberOfDivisionsFormula(), (java.lang.Integer)(object)divisions, null);
				if (number2 != null && number2.intValue() > 0)
				{
					divisions = java.lang.Double.valueOf(number2.doubleValue());
				}
			}
			// The override format is set only for custom or percent formats. In the plain case,
			// labels come from the standard tick units' formatters.
			if (discreteAxis.getTickLabelFormat() is java.text.NumberFormat || isPercent)
			{
				numberAxis.setNumberFormatOverride(numberFormat);
				if (stepWidth == null && divisions == null && !isPercent)
				{
					tickUnitSource = ChartAxisUtil.CreateNumberTickUnits(locale, ChartAxisUtil.GetNumberFormat(discreteAxis.getTickLabelFormat()));
				}
			}
			numberAxis.setStandardTickUnits(tickUnitSource);
			// A fixed step width becomes the tick unit, formatted with the chosen format. In
			// JFreeChart's setTickUnit(unit, notify, turnOffAutoSelect) form, this call sends no
			// change event and switches off automatic unit selection.
			if (stepWidth != null)
			{
				cytanor.jfree.chart.axis.NumberTickUnit tickUnit = new cytanor.jfree.chart.axis.NumberTickUnit(stepWidth.doubleValue(), numberFormat);
				numberAxis.setTickUnit(tickUnit, false, true);
			}
			else if (divisions != null)
			{
				// In the division path, the span comes from dataset bounds when the model range is
				// automatic (category or XY data) or from the model's bounds when both are set. In
				// any other case length stays 0, so unitSize is 0 and no unit is set.
				NumberRange range = discreteAxis.getRange();
				double length = 0.0;
				double divisionCount = divisions.doubleValue();
				double lower = 0.0;
				double upper = 0.0;
				if (range.isAutoRange())
				{
					bool automaticScale = false;
					if (discreteAxis is ContinuousNumberAxis)
					{
						automaticScale = ((ContinuousNumberAxis)discreteAxis).isAutomaticScale();
					}
					if (dataset is cytanor.jfree.data.category.CategoryDataset)
					{
						cytanor.jfree.data.Range categoryRange = FindCategoryRange(automaticScale, (cytanor.jfree.data.category.CategoryDataset)dataset, style);
						length = GetRangeLength(categoryRange);
						lower = categoryRange != null ? categoryRange.getLowerBound() : 0.0;
						upper = categoryRange != null ? categoryRange.getUpperBound() : 0.0;
					}
					else if (dataset is cytanor.jfree.data.xy.XYDataset)
					{
						cytanor.jfree.data.Range xyRange = FindXYRange(automaticScale, isDomain, (cytanor.jfree.data.xy.XYDataset)dataset);
						length = GetRangeLength(xyRange);
						lower = xyRange != null ? xyRange.getLowerBound() : 0.0;
						upper = xyRange != null ? xyRange.getUpperBound() : 0.0;
					}
				}
				else if (range.HasBounds())
				{
					length = range.getUpperBound().doubleValue() - range.getLowerBound().doubleValue();
				}
				// Example: data bounds 0..95 and 5 divisions give unitSize 19. If the standard
				// source's ceiling unit is 20, ticks step by 20, and for a non-negative auto range
				// the upper bound becomes 20 * 5 + 0 = 100, so exactly five divisions fit above
				// the data's lower bound.
				double unitSize = length / divisionCount;
				if (unitSize > 0.0)
				{
					cytanor.jfree.chart.axis.TickUnitSource standardTickUnits = numberAxis.getStandardTickUnits();
					if (standardTickUnits != null)
					{
						cytanor.jfree.chart.axis.NumberTickUnit numberTickUnit = (cytanor.jfree.chart.axis.NumberTickUnit)standardTickUnits.getCeilingTickUnit(unitSize);
						// The new unit copies the standard unit's size and formatter, so in this
						// path labels follow that formatter, while the fixed-step path above uses
						// the chosen format.
						numberAxis.setTickUnit(new cytanor.jfree.chart.axis.NumberTickUnit(numberTickUnit.getSize(), numberTickUnit.getNumberFormatter()), false, true);
						// Only auto ranges are stretched to fit the divisions, based on the axis's
						// current range. An all non-negative range extends the top from the data's
						// lower bound, and an all non-positive range extends the bottom from the
						// data's upper bound. A range crossing zero is widened symmetrically; for
						// example, axis -30..70 with unit 20 and 5 divisions gives half 50, so the
						// range becomes -50..70.
						if (range.isAutoRange())
						{
							double lowerBound = numberAxis.getRange().getLowerBound();
							double upperBound = numberAxis.getRange().getUpperBound();
							if (lowerBound >= 0.0 && upperBound >= 0.0)
							{
								numberAxis.setUpperBound(numberTickUnit.getSize() * divisionCount + lower);
							}
							else if (lowerBound <= 0.0 && upperBound <= 0.0)
							{
								numberAxis.setLowerBound(-1.0 * numberTickUnit.getSize() * divisionCount + upper);
							}
							else
							{
								double half = numberTickUnit.getSize() * divisionCount / 2.0;
								numberAxis.setUpperBound(Math.Max(upperBound, half));
								numberAxis.setLowerBound(Math.Min(lowerBound, -1.0 * half));
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets vertical labels and inversion for a continuous number axis. On a NumberAxis it also
		/// makes auto-range include zero unless automatic scaling is on; percent styles leave that
		/// setting untouched. When the model axis is also a DiscreteNumberAxis, callers run this
		/// after ApplyDiscreteNumberAxis, so the inversion set here is the one that stays.
		/// </summary>
		private static void ApplyContinuousNumberAxis(cytanor.jfree.chart.axis.ValueAxis valueAxis, ContinuousNumberAxis continuousAxis, bool isPercent)
		{
			valueAxis.setVerticalTickLabels(continuousAxis.isRotateLabels());
			// The pending-update flag, set by ApplyXYPlotStyle for continuous styles, flips
			// inversion relative to the model setting.
			if (continuousAxis.IsUpdatePending())
			{
				valueAxis.setInverted(!continuousAxis.isInverseOrder());
			}
			else
			{
				valueAxis.setInverted(continuousAxis.isInverseOrder());
			}
			if (valueAxis is cytanor.jfree.chart.axis.NumberAxis)
			{
				cytanor.jfree.chart.axis.NumberAxis numberAxis = (cytanor.jfree.chart.axis.NumberAxis)valueAxis;
				if (!isPercent)
				{
					numberAxis.setAutoRangeIncludesZero(!continuousAxis.isAutomaticScale());
				}
			}
		}

		/// <summary>
		/// Sets the line color and inversion, and, unless ignoreRange is true, switches auto-range
		/// on or off. A fixed range is applied only with auto-range off and both bounds present.
		/// </summary>
		private static void ApplyDiscreteNumberAxis(cytanor.jfree.chart.axis.ValueAxis valueAxis, DiscreteNumberAxis discreteAxis, bool isPercent, bool ignoreRange)
		{
			valueAxis.setAxisLinePaint(ColorUtils.toJavaColor(discreteAxis.getAxisLineColor()));
			valueAxis.setInverted(discreteAxis.isInverseOrder());
			if (!ignoreRange)
			{
				NumberRange range = discreteAxis.getRange();
				valueAxis.setAutoRange(range.isAutoRange());
				if (!range.isAutoRange() && range.HasBounds())
				{
					valueAxis.setRange(range.getLowerBound().doubleValue(), range.getUpperBound().doubleValue());
				}
			}
		}

		/// <summary>
		/// Returns the span of a range. A null range (no data bounds found) counts as 0, so the
		/// division path in ApplyTickUnits sets no unit.
		/// </summary>
		private static double GetRangeLength(cytanor.jfree.data.Range range)
		{
			double result;
			if (range == null)
			{
				result = 0.0;
			}
			else
			{
				result = range.getUpperBound() - range.getLowerBound();
			}
			return result;
		}

		/// <summary>
		/// Builds one plot marker per model marker, in model order, each with its color and a
		/// stroke made from its line style and width. Values come from formulas only when a formula
		/// exists and the chart builder has a data source; otherwise the stored values are used.
		/// </summary>
		private static java.util.List CreateMarkers(IAxisMarkers axisMarkers, ChartBuilder chartBuilder)
		{
			java.util.ArrayList markers = new java.util.ArrayList();
			int i = 0;
			while (true)
			{
				if (i >= axisMarkers.getMarkersCount())
				{
					break;
				}
				cytanor.jfree.chart.plot.Marker chartMarker = null;
				AbstractMarker marker = axisMarkers.getMarker(i);
				java.awt.Color javaColor = ColorUtils.toJavaColor(marker.getColor());
				java.awt.Stroke stroke = ChartAxisUtil.GetLineStroke(marker.getLineStyle(), marker.getLineWidth());
				if (axisMarkers.getMarker(i) is LineMarker)
				{
					LineMarker lineMarker = (LineMarker)marker;
					double value;
					// A date formula gets the stored value as a Timestamp fallback, converted from
					// double to long milliseconds, and the result's epoch milliseconds become the
					// marker value. A numeric formula uses EvaluateDouble with the stored value as
					// fallback.
					if (lineMarker.getValueFormula() != null && chartBuilder.GetDataSource() != null)
					{
						if (lineMarker.isValueFormulaDate())
						{
							java.sql.Timestamp timestamp = (java.sql.Timestamp)FormulaEvaluator.EvaluateObject(lineMarker.getValueFormula(), new java.sql.Timestamp(ByteCodeHelper.d2l(lineMarker.getValue())), null);
							value = timestamp.getTime();
						}
						else
						{
							value = (double)FormulaEvaluator.EvaluateDouble(lineMarker.getValueFormula(), lineMarker.getValue(), null);
						}
					}
					else
					{
						value = (double)lineMarker.getValue();
					}
					chartMarker = new cytanor.jfree.chart.plot.ValueMarker(value, javaColor, stroke);
				}
				else if (axisMarkers.getMarker(i) is IntervalMarker)
				{
					IntervalMarker intervalMarker = (IntervalMarker)marker;
					double firstValue;
					if (intervalMarker.getFirstValueFormula() != null && chartBuilder.GetDataSource() != null)
					{
						if (intervalMarker.isFirstValueFormulaDate())
						{
							java.sql.Timestamp timestamp2 = (java.sql.Timestamp)FormulaEvaluator.EvaluateObject(intervalMarker.getFirstValueFormula(), new java.sql.Timestamp(ByteCodeHelper.d2l(intervalMarker.getFirstValue())), null);
							firstValue = timestamp2.getTime();
						}
						else
						{
							firstValue = (double)FormulaEvaluator.EvaluateDouble(intervalMarker.getFirstValueFormula(), intervalMarker.getFirstValue(), null);
						}
					}
					else
					{
						firstValue = (double)intervalMarker.getFirstValue();
					}
					double secondValue;
					if (intervalMarker.getSecondValueFormula() != null && chartBuilder.GetDataSource() != null)
					{
						if (intervalMarker.isFirstValueFormulaDate())
						{
							java.sql.Timestamp timestamp3 = (java.sql.Timestamp)FormulaEvaluator.EvaluateObject(intervalMarker.getSecondValueFormula(), new java.sql.Timestamp(ByteCodeHelper.d2l(intervalMarker.getSecondValue())), null);
							secondValue = timestamp3.getTime();
						}
						else
						{
							secondValue = (double)FormulaEvaluator.EvaluateDouble(intervalMarker.getSecondValueFormula(), intervalMarker.getSecondValue(), null);
						}
					}
					else
					{
						secondValue = (double)intervalMarker.getSecondValue();
					}
					// The ends are ordered with Min and Max, so a first value of 50 and a second
					// of 10 give the interval 10..50.
					chartMarker = new cytanor.jfree.chart.plot.IntervalMarker(Math.Min(firstValue, secondValue), Math.Max(firstValue, secondValue), javaColor, stroke, null, null, 1f);
				}
				markers.add(chartMarker);
				i++;
			}
			return markers;
		}

		/// <summary>
		/// Returns the data span for the division path on category data, chosen by style. Simple
		/// bars and non-percent lines use plain bounds, widened to include 0 unless automatic
		/// scaling is on. Stacked bars and non-percent areas use stacked bounds without widening,
		/// and percent bars, lines and areas use the fixed range 0..1. Any other style uses plain
		/// bounds, while a bar style that is none of simple, stacked or percent returns null.
		/// </summary>
		private static cytanor.jfree.data.Range FindCategoryRange(bool automaticScale, cytanor.jfree.data.category.CategoryDataset dataset, cytanor.report.chart.plot.ChartStyle style)
		{
			cytanor.jfree.data.Range result = null;
			if (style is cytanor.report.chart.plot.BarStyle)
			{
				cytanor.report.chart.plot.BarStyle barStyle = (cytanor.report.chart.plot.BarStyle)style;
				if (barStyle.isSimpleBar())
				{
					result = cytanor.jfree.data.general.DatasetUtilities.findRangeBounds(dataset);
					if (result != null && !automaticScale)
					{
						result = cytanor.jfree.data.Range.expandToInclude(result, 0.0);
					}
				}
				else
				{
					if (barStyle.isStackedBar())
					{
						result = cytanor.jfree.data.general.DatasetUtilities.findStackedRangeBounds(dataset);
						return result;
					}
					if (barStyle.isPercentBar())
					{
						result = new cytanor.jfree.data.Range(0.0, 1.0);
						return result;
					}
				}
			}
			else if (style is cytanor.report.chart.plot.LineStyle)
			{
				if (((cytanor.report.chart.plot.LineStyle)style).isPercentLine())
				{
					result = new cytanor.jfree.data.Range(0.0, 1.0);
					return result;
				}
				result = cytanor.jfree.data.general.DatasetUtilities.findRangeBounds(dataset);
				if (result != null && !automaticScale)
				{
					result = cytanor.jfree.data.Range.expandToInclude(result, 0.0);
					return result;
				}
			}
			else if (style is cytanor.report.chart.plot.AreaStyle)
			{
				if (((cytanor.report.chart.plot.AreaStyle)style).isPercentArea())
				{
					result = new cytanor.jfree.data.Range(0.0, 1.0);
					return result;
				}
				result = cytanor.jfree.data.general.DatasetUtilities.findStackedRangeBounds(dataset);
			}
			else
			{
				result = cytanor.jfree.data.general.DatasetUtilities.findRangeBounds(dataset);
			}
			return result;
		}

		/// <summary>
		/// Returns the domain or range bounds of XY data, depending on isDomain, widened to include
		/// 0 unless automatic scaling is on. For example, bounds 5..40 become 0..40.
		/// </summary>
		private static cytanor.jfree.data.Range FindXYRange(bool automaticScale, bool isDomain, cytanor.jfree.data.xy.XYDataset dataset)
		{
			cytanor.jfree.data.Range result;
			if (isDomain)
			{
				result = cytanor.jfree.data.general.DatasetUtilities.findDomainBounds(dataset);
			}
			else
			{
				result = cytanor.jfree.data.general.DatasetUtilities.findRangeBounds(dataset);
			}
			if (result != null && !automaticScale)
			{
				result = cytanor.jfree.data.Range.expandToInclude(result, 0.0);
			}
			return result;
		}

		/// <summary>
		/// Applies the domain model axis (index 0) to the category axis and the range model axis
		/// (index 2) to the value axis. Either step is skipped when its model axis is null.
		/// </summary>
		public static void ApplyCategoryPlotStyle(cytanor.jfree.chart.plot.CategoryPlot plot, cytanor.report.chart.plot.AbstractPlot abstractPlot, cytanor.report.chart.format.FormatingProperties formatingProperties, ChartBuilder chartBuilder, bool ignoreRange)
		{
			BaseAxis baseAxis = ChartAxisUtil.GetAxis(abstractPlot, 0);
			BaseAxis baseAxis2 = ChartAxisUtil.GetAxis(abstractPlot, 2);
			if (baseAxis != null)
			{
				plot.setDomainGridlinesVisible(baseAxis.isGridlinesVisible());
				plot.setDomainGridlinePaint(ColorUtils.toJavaColor(baseAxis.getGridlineColor()));
				cytanor.jfree.chart.axis.CategoryAxis domainAxis = plot.getDomainAxis();
				// Tick marks are hidden on the category axis in every case.
				domainAxis.setTickMarksVisible(false);
				// For 3D bar and stacked-area renderers, the domain axis line is hidden and its
				// color goes elsewhere. It is painted onto the first background range marker, if
				// that marker is a ValueMarker, and onto the renderer's bottom wall when vertical
				// or left wall when horizontal.
				if (plot.getRenderer() is cytanor.jfree.chart.renderer.category.BarRenderer3D || plot.getRenderer() is cytanor.jfree.chart.renderer.category.StackedAreaRenderer3D)
				{
					domainAxis.setAxisLineVisible(false);
					java.awt.Color javaColor = ColorUtils.toJavaColor(baseAxis.getAxisLineColor());
					java.util.Collection rangeMarkers = plot.getRangeMarkers(org.jfree.ui.Layer.BACKGROUND);
					if (rangeMarkers != null)
					{
						java.util.Iterator iterator = rangeMarkers.iterator();
						if (iterator.hasNext())
						{
							cytanor.jfree.chart.plot.Marker marker = (cytanor.jfree.chart.plot.Marker)iterator.next();
							if (marker is cytanor.jfree.chart.plot.ValueMarker)
							{
								((cytanor.jfree.chart.plot.ValueMarker)marker).setPaint(javaColor);
							}
						}
					}
					if (plot.getRenderer() is cytanor.jfree.chart.renderer.category.BarRenderer3D)
					{
						if (plot.getOrientation() == cytanor.jfree.chart.plot.PlotOrientation.VERTICAL)
						{
							((cytanor.jfree.chart.renderer.category.BarRenderer3D)plot.getRenderer()).setBottomWallPaint(javaColor);
						}
						else
						{
							((cytanor.jfree.chart.renderer.category.BarRenderer3D)plot.getRenderer()).setLeftWallPaint(javaColor);
						}
					}
					if (plot.getRenderer() is cytanor.jfree.chart.renderer.category.StackedAreaRenderer3D)
					{
						if (plot.getOrientation() == cytanor.jfree.chart.plot.PlotOrientation.VERTICAL)
						{
							((cytanor.jfree.chart.renderer.category.StackedAreaRenderer3D)plot.getRenderer()).setBottomWallPaint(javaColor);
						}
						else
						{
							((cytanor.jfree.chart.renderer.category.StackedAreaRenderer3D)plot.getRenderer()).setLeftWallPaint(javaColor);
						}
					}
				}
				else
				{
					domainAxis.setAxisLinePaint(ColorUtils.toJavaColor(baseAxis.getAxisLineColor()));
				}
				// OnMaxValue puts the axis at top or right and OnMinValue at bottom or left. Any
				// other position hides the axis, but the styling below is still applied.
				AxisPosition axisPosition = baseAxis.getAxisPosition();
				if (axisPosition.equals(AxisPosition.OnMaxValue))
				{
					plot.setDomainAxisLocation(cytanor.jfree.chart.axis.AxisLocation.TOP_OR_RIGHT);
				}
				else if (axisPosition.equals(AxisPosition.OnMinValue))
				{
					plot.setDomainAxisLocation(cytanor.jfree.chart.axis.AxisLocation.BOTTOM_OR_LEFT);
				}
				else
				{
					domainAxis.setVisible(false);
				}
				ApplyTitleAndTickLabels(domainAxis, baseAxis);
				// For this dataset type, inverse order is applied by telling the dataset to invert
				// its columns and rows, while the category axis itself is not inverted.
				if (plot.getDataset() is cytanor.jfree.data.category.SolrivikCategoryDataset)
				{
					cytanor.jfree.data.category.SolrivikCategoryDataset solrivikCategoryDataset = (cytanor.jfree.data.category.SolrivikCategoryDataset)plot.getDataset();
					solrivikCategoryDataset.setInvertedColumns(baseAxis.isInverseOrder());
					solrivikCategoryDataset.setInvertedRows(baseAxis.isInverseOrder());
				}
				if (baseAxis is GroupAxis)
				{
					ApplyGroupAxis(domainAxis, (GroupAxis)baseAxis);
				}
			}
			if (baseAxis2 != null)
			{
				plot.setRangeGridlinesVisible(baseAxis2.isGridlinesVisible());
				plot.setRangeGridlinePaint(ColorUtils.toJavaColor(baseAxis2.getGridlineColor()));
				cytanor.jfree.chart.axis.ValueAxis rangeAxis = plot.getRangeAxis();
				// 3D renderers also hide the range axis line and paint its color onto the other
				// wall than in the domain case: the left wall when vertical, the bottom wall when
				// horizontal.
				if (plot.getRenderer() is cytanor.jfree.chart.renderer.category.BarRenderer3D || plot.getRenderer() is cytanor.jfree.chart.renderer.category.StackedAreaRenderer3D)
				{
					rangeAxis.setAxisLineVisible(false);
				}
				ApplyTitleAndTickLabels(rangeAxis, baseAxis2);
				if (plot.getRenderer() is cytanor.jfree.chart.renderer.category.BarRenderer3D)
				{
					java.awt.Color javaColor2 = ColorUtils.toJavaColor(baseAxis2.getAxisLineColor());
					if (plot.getOrientation() == cytanor.jfree.chart.plot.PlotOrientation.VERTICAL)
					{
						((cytanor.jfree.chart.renderer.category.BarRenderer3D)plot.getRenderer()).setLeftWallPaint(javaColor2);
					}
					else
					{
						((cytanor.jfree.chart.renderer.category.BarRenderer3D)plot.getRenderer()).setBottomWallPaint(javaColor2);
					}
				}
				else if (plot.getRenderer() is cytanor.jfree.chart.renderer.category.StackedAreaRenderer3D)
				{
					java.awt.Color javaColor3 = ColorUtils.toJavaColor(baseAxis2.getAxisLineColor());
					if (plot.getOrientation() == cytanor.jfree.chart.plot.PlotOrientation.VERTICAL)
					{
						((cytanor.jfree.chart.renderer.category.StackedAreaRenderer3D)plot.getRenderer()).setLeftWallPaint(javaColor3);
					}
					else
					{
						((cytanor.jfree.chart.renderer.category.StackedAreaRenderer3D)plot.getRenderer()).setBottomWallPaint(javaColor3);
					}
				}
				// On the range axis, OnMinValue maps to TOP_OR_LEFT and OnMaxValue to
				// BOTTOM_OR_RIGHT; any other position hides the axis.
				AxisPosition axisPosition2 = baseAxis2.getAxisPosition();
				if (axisPosition2.equals(AxisPosition.OnMinValue))
				{
					plot.setRangeAxisLocation(cytanor.jfree.chart.axis.AxisLocation.TOP_OR_LEFT);
				}
				else if (axisPosition2.equals(AxisPosition.OnMaxValue))
				{
					plot.setRangeAxisLocation(cytanor.jfree.chart.axis.AxisLocation.BOTTOM_OR_RIGHT);
				}
				else
				{
					rangeAxis.setVisible(false);
				}
				// The percent flag keeps ApplyContinuousNumberAxis from changing whether zero is
				// included in the auto range.
				bool isPercent = ChartAxisUtil.IsPercentStyle(abstractPlot.getStyle());
				if (baseAxis2 is DiscreteNumberAxis)
				{
					ApplyDiscreteNumberAxis(rangeAxis, (DiscreteNumberAxis)baseAxis2, isPercent, ignoreRange);
				}
				if (baseAxis2 is ContinuousNumberAxis)
				{
					ContinuousNumberAxis continuousNumberAxis = (ContinuousNumberAxis)baseAxis2;
					ApplyContinuousNumberAxis(rangeAxis, continuousNumberAxis, isPercent);
					// Markers built from the model are added to the plot's range markers one by
					// one, in model order.
					java.util.List list = CreateMarkers(continuousNumberAxis, chartBuilder);
					java.util.Iterator iterator2 = list.iterator();
					while (iterator2.hasNext())
					{
						cytanor.jfree.chart.plot.Marker value = (cytanor.jfree.chart.plot.Marker)iterator2.next();
						plot.addRangeMarker(value);
					}
				}
				// Tick units are set after the range configuration above, since the division path
				// reads the axis's current range. The false argument selects range bounds for XY
				// data.
				if (rangeAxis is cytanor.jfree.chart.axis.NumberAxis && baseAxis2 is DiscreteNumberAxis)
				{
					ApplyTickUnits((cytanor.jfree.chart.axis.NumberAxis)rangeAxis, (DiscreteNumberAxis)baseAxis2, plot.getDataset(), abstractPlot.getStyle(), formatingProperties.getLocale(), false);
				}
				if (rangeAxis is cytanor.jfree.chart.axis.DateAxis && baseAxis2 is ContinuousDateAxis)
				{
					ApplyDateAxis((cytanor.jfree.chart.axis.DateAxis)rangeAxis, (ContinuousDateAxis)baseAxis2, ignoreRange, formatingProperties);
					// The model axis is cast to IAxisMarkers so its markers can be added as range
					// markers after the date settings.
					java.util.List list2 = CreateMarkers((IAxisMarkers)(object)baseAxis2, chartBuilder);
					java.util.Iterator iterator3 = list2.iterator();
					while (iterator3.hasNext())
					{
						cytanor.jfree.chart.plot.Marker value2 = (cytanor.jfree.chart.plot.Marker)iterator3.next();
						plot.addRangeMarker(value2);
					}
				}
			}
		}

		/// <summary>
		/// Maps the angle model axis (index 0) onto the polar plot's angular gridlines and labels,
		/// and the radius model axis (index 2) onto its value axis. A NoneValue position hides the
		/// angle labels or the radius axis; any other position shows them. Only a discrete number
		/// radius axis gets range and tick-unit handling. ApplyTickUnits still checks the style for
		/// percent formatting itself.
		/// </summary>
		public static void ApplyPolarPlotStyle(cytanor.jfree.chart.plot.SolrivikPolarPlot plot, cytanor.report.chart.plot.AbstractPlot abstractPlot, java.util.Locale locale, bool ignoreRange)
		{
			BaseAxis baseAxis = ChartAxisUtil.GetAxis(abstractPlot, 0);
			BaseAxis baseAxis2 = ChartAxisUtil.GetAxis(abstractPlot, 2);
			if (baseAxis != null)
			{
				plot.setAngleGridlinesVisible(baseAxis.isGridlinesVisible());
				plot.setAngleGridlinePaint(ColorUtils.toJavaColor(baseAxis.getGridlineColor()));
				AxisPosition axisPosition = baseAxis.getAxisPosition();
				if (axisPosition.equals(AxisPosition.NoneValue))
				{
					plot.setAngleLabelsVisible(false);
				}
				else
				{
					plot.setAngleLabelsVisible(true);
				}
				plot.setAngleLabelFont(baseAxis.getTickLabelFont());
				plot.setAngleLabelPaint(ColorUtils.toJavaColor(baseAxis.getTickLabelColor()));
			}
			if (baseAxis2 != null)
			{
				plot.setRadiusGridlinesVisible(baseAxis2.isGridlinesVisible());
				plot.setRadiusGridlinePaint(ColorUtils.toJavaColor(baseAxis2.getGridlineColor()));
				AxisPosition axisPosition2 = baseAxis2.getAxisPosition();
				cytanor.jfree.chart.axis.ValueAxis axis = plot.getAxis();
				ApplyTitleAndTickLabels(axis, baseAxis2);
				if (axisPosition2.equals(AxisPosition.NoneValue))
				{
					axis.setVisible(false);
				}
				else
				{
					axis.setVisible(true);
				}
				if (baseAxis2 is DiscreteNumberAxis)
				{
					ApplyDiscreteNumberAxis(axis, (DiscreteNumberAxis)baseAxis2, false, ignoreRange);
					if (axis is cytanor.jfree.chart.axis.NumberAxis)
					{
						ApplyTickUnits((cytanor.jfree.chart.axis.NumberAxis)axis, (DiscreteNumberAxis)baseAxis2, plot.getDataset(), abstractPlot.getStyle(), locale, false);
					}
				}
			}
		}

		/// <summary>
		/// Follows the same pattern as ApplyCategoryPlotStyle but for XY plots, without 3D wall
		/// handling or dataset inversion. Both axes are value axes, so number, date and marker
		/// handling can apply to either. The domain axis passes true to ApplyTickUnits so that its
		/// division span uses the data's domain bounds.
		/// </summary>
		public static void ApplyXYPlotStyle(cytanor.jfree.chart.plot.XYPlot plot, cytanor.report.chart.plot.AbstractPlot abstractPlot, cytanor.report.chart.format.FormatingProperties formatingProperties, ChartBuilder chartBuilder, bool ignoreRange, bool markRelayout)
		{
			BaseAxis baseAxis = ChartAxisUtil.GetAxis(abstractPlot, 0);
			BaseAxis baseAxis2 = ChartAxisUtil.GetAxis(abstractPlot, 2);
			if (baseAxis != null)
			{
				// With markRelayout set and a continuous style, the domain model axis is flagged
				// before any styling. ApplyContinuousNumberAxis and ApplyDateAxis below then see
				// the flag and flip inversion; the range model axis is not flagged here.
				if (markRelayout && abstractPlot.getStyle() is cytanor.report.chart.plot.ContinuousStyle)
				{
					if (baseAxis is ContinuousNumberAxis)
					{
						((ContinuousNumberAxis)baseAxis).SetUpdatePending(true);
					}
					if (baseAxis is ContinuousDateAxis)
					{
						((ContinuousDateAxis)baseAxis).SetRelayoutNeeded(true);
					}
				}
				plot.setDomainGridlinesVisible(baseAxis.isGridlinesVisible());
				plot.setDomainGridlinePaint(ColorUtils.toJavaColor(baseAxis.getGridlineColor()));
				cytanor.jfree.chart.axis.ValueAxis domainAxis = plot.getDomainAxis();
				ApplyTitleAndTickLabels(domainAxis, baseAxis);
				// Domain placement maps OnMaxValue to top or right and OnMinValue to bottom or
				// left; any other position hides the axis.
				AxisPosition axisPosition = baseAxis.getAxisPosition();
				if (axisPosition.equals(AxisPosition.OnMaxValue))
				{
					plot.setDomainAxisLocation(cytanor.jfree.chart.axis.AxisLocation.TOP_OR_RIGHT);
				}
				else if (axisPosition.equals(AxisPosition.OnMinValue))
				{
					plot.setDomainAxisLocation(cytanor.jfree.chart.axis.AxisLocation.BOTTOM_OR_LEFT);
				}
				else
				{
					domainAxis.setVisible(false);
				}
				// For a model axis that is both discrete and continuous, the discrete step runs
				// first and the continuous step then overrides its inversion. Markers are added as
				// domain markers.
				if (baseAxis is DiscreteNumberAxis)
				{
					ApplyDiscreteNumberAxis(domainAxis, (DiscreteNumberAxis)baseAxis, false, ignoreRange);
				}
				if (baseAxis is ContinuousNumberAxis)
				{
					ContinuousNumberAxis continuousNumberAxis = (ContinuousNumberAxis)baseAxis;
					ApplyContinuousNumberAxis(domainAxis, continuousNumberAxis, false);
					java.util.List list = CreateMarkers(continuousNumberAxis, chartBuilder);
					java.util.Iterator iterator = list.iterator();
					while (iterator.hasNext())
					{
						cytanor.jfree.chart.plot.Marker value = (cytanor.jfree.chart.plot.Marker)iterator.next();
						plot.addDomainMarker(value);
					}
				}
				// Tick units come after the range setup because the division path reads the axis's
				// current range.
				if (domainAxis is cytanor.jfree.chart.axis.NumberAxis && baseAxis is DiscreteNumberAxis)
				{
					ApplyTickUnits((cytanor.jfree.chart.axis.NumberAxis)domainAxis, (DiscreteNumberAxis)baseAxis, plot.getDataset(), abstractPlot.getStyle(), formatingProperties.getLocale(), true);
				}
				// A date domain axis gets the date settings and its markers; a date axis paired
				// with any other model type gets neither.
				if (domainAxis is cytanor.jfree.chart.axis.DateAxis && baseAxis is ContinuousDateAxis)
				{
					ApplyDateAxis((cytanor.jfree.chart.axis.DateAxis)domainAxis, (ContinuousDateAxis)baseAxis, ignoreRange, formatingProperties);
					java.util.List list2 = CreateMarkers((IAxisMarkers)(object)baseAxis, chartBuilder);
					java.util.Iterator iterator2 = list2.iterator();
					while (iterator2.hasNext())
					{
						cytanor.jfree.chart.plot.Marker value2 = (cytanor.jfree.chart.plot.Marker)iterator2.next();
						plot.addDomainMarker(value2);
					}
				}
			}
			if (baseAxis2 != null)
			{
				plot.setRangeGridlinesVisible(baseAxis2.isGridlinesVisible());
				plot.setRangeGridlinesVisible(baseAxis2.isGridlinesVisible());
				plot.setRangeGridlinePaint(ColorUtils.toJavaColor(baseAxis2.getGridlineColor()));
				cytanor.jfree.chart.axis.ValueAxis rangeAxis = plot.getRangeAxis();
				ApplyTitleAndTickLabels(rangeAxis, baseAxis2);
				// Range placement uses the same mapping as the category plot: OnMinValue to
				// TOP_OR_LEFT and OnMaxValue to BOTTOM_OR_RIGHT.
				AxisPosition axisPosition2 = baseAxis2.getAxisPosition();
				if (axisPosition2.equals(AxisPosition.OnMinValue))
				{
					plot.setRangeAxisLocation(cytanor.jfree.chart.axis.AxisLocation.TOP_OR_LEFT);
				}
				else if (axisPosition2.equals(AxisPosition.OnMaxValue))
				{
					plot.setRangeAxisLocation(cytanor.jfree.chart.axis.AxisLocation.BOTTOM_OR_RIGHT);
				}
				else
				{
					rangeAxis.setVisible(false);
				}
				if (baseAxis2 is DiscreteNumberAxis)
				{
					ApplyDiscreteNumberAxis(rangeAxis, (DiscreteNumberAxis)baseAxis2, false, ignoreRange);
				}
				if (baseAxis2 is ContinuousNumberAxis)
				{
					ContinuousNumberAxis continuousNumberAxis2 = (ContinuousNumberAxis)baseAxis2;
					ApplyContinuousNumberAxis(rangeAxis, continuousNumberAxis2, false);
					java.util.List list3 = CreateMarkers(continuousNumberAxis2, chartBuilder);
					java.util.Iterator iterator3 = list3.iterator();
					while (iterator3.hasNext())
					{
						cytanor.jfree.chart.plot.Marker value3 = (cytanor.jfree.chart.plot.Marker)iterator3.next();
						plot.addRangeMarker(value3);
					}
				}
				if (rangeAxis is cytanor.jfree.chart.axis.NumberAxis && baseAxis2 is DiscreteNumberAxis)
				{
					// Tick units for the range axis, with false selecting range bounds for the
					// division span.
					ApplyTickUnits((cytanor.jfree.chart.axis.NumberAxis)rangeAxis, (DiscreteNumberAxis)baseAxis2, plot.getDataset(), abstractPlot.getStyle(), formatingProperties.getLocale(), false);
				}
			}
		}
	}
}
