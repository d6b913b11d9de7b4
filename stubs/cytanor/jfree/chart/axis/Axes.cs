// Stand-in for the relocated chart library's axes (cytanor.jfree.chart.axis): ranges, tick units and label settings kept as state.
using System;
using System.Collections.Generic;
using java.awt;
using cytanor.jfree.data;
using Range = cytanor.jfree.data.Range;

namespace cytanor.jfree.chart.axis
{
    public sealed partial class AxisLocation : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly AxisLocation TOP_OR_LEFT = new("AxisLocation.TOP_OR_LEFT"), TOP_OR_RIGHT = new("AxisLocation.TOP_OR_RIGHT"),
            BOTTOM_OR_LEFT = new("AxisLocation.BOTTOM_OR_LEFT"), BOTTOM_OR_RIGHT = new("AxisLocation.BOTTOM_OR_RIGHT");
        private readonly string name;
        private AxisLocation(string name) { this.name = name; }
        public AxisLocation getOpposite() => this == TOP_OR_LEFT ? BOTTOM_OR_RIGHT : this == TOP_OR_RIGHT ? BOTTOM_OR_LEFT : this == BOTTOM_OR_LEFT ? TOP_OR_RIGHT : TOP_OR_LEFT;
        public override string toString() => name;
    }

    public sealed partial class CategoryLabelWidthType : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly CategoryLabelWidthType CATEGORY = new("CategoryLabelWidthType.CATEGORY"), RANGE = new("CategoryLabelWidthType.RANGE");
        private readonly string name;
        private CategoryLabelWidthType(string name) { this.name = name; }
        public override string toString() => name;
    }

    [Serializable]
    public partial class CategoryLabelPosition : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly org.jfree.ui.RectangleAnchor categoryAnchor; private readonly org.jfree.text.TextBlockAnchor labelAnchor;
        private readonly org.jfree.ui.TextAnchor rotationAnchor; private readonly double angle; private readonly CategoryLabelWidthType widthType; private readonly float widthRatio;
        public CategoryLabelPosition() : this(org.jfree.ui.RectangleAnchor.CENTER, org.jfree.text.TextBlockAnchor.BOTTOM_CENTER, org.jfree.ui.TextAnchor.CENTER, 0.0, CategoryLabelWidthType.CATEGORY, 0.95f) { }
        public CategoryLabelPosition(org.jfree.ui.RectangleAnchor categoryAnchor, org.jfree.text.TextBlockAnchor labelAnchor) : this(categoryAnchor, labelAnchor, org.jfree.ui.TextAnchor.CENTER, 0.0, CategoryLabelWidthType.CATEGORY, 0.95f) { }
        public CategoryLabelPosition(org.jfree.ui.RectangleAnchor categoryAnchor, org.jfree.text.TextBlockAnchor labelAnchor, CategoryLabelWidthType widthType, float widthRatio) : this(categoryAnchor, labelAnchor, org.jfree.ui.TextAnchor.CENTER, 0.0, widthType, widthRatio) { }
        public CategoryLabelPosition(org.jfree.ui.RectangleAnchor categoryAnchor, org.jfree.text.TextBlockAnchor labelAnchor, org.jfree.ui.TextAnchor rotationAnchor, double angle, CategoryLabelWidthType widthType, float widthRatio)
        { this.categoryAnchor = categoryAnchor; this.labelAnchor = labelAnchor; this.rotationAnchor = rotationAnchor; this.angle = angle; this.widthType = widthType; this.widthRatio = widthRatio; }
        public virtual org.jfree.ui.RectangleAnchor getCategoryAnchor() => categoryAnchor;
        public virtual org.jfree.text.TextBlockAnchor getLabelAnchor() => labelAnchor;
        public virtual org.jfree.ui.TextAnchor getRotationAnchor() => rotationAnchor;
        public virtual double getAngle() => angle;
        public virtual CategoryLabelWidthType getWidthType() => widthType;
        public virtual float getWidthRatio() => widthRatio;
    }

    [Serializable]
    public partial class CategoryLabelPositions : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly CategoryLabelPositions STANDARD = new(
            new CategoryLabelPosition(org.jfree.ui.RectangleAnchor.BOTTOM, org.jfree.text.TextBlockAnchor.BOTTOM_CENTER),
            new CategoryLabelPosition(org.jfree.ui.RectangleAnchor.TOP, org.jfree.text.TextBlockAnchor.TOP_CENTER),
            new CategoryLabelPosition(org.jfree.ui.RectangleAnchor.RIGHT, org.jfree.text.TextBlockAnchor.CENTER_RIGHT, CategoryLabelWidthType.RANGE, 0.30f),
            new CategoryLabelPosition(org.jfree.ui.RectangleAnchor.LEFT, org.jfree.text.TextBlockAnchor.CENTER_LEFT, CategoryLabelWidthType.RANGE, 0.30f));
        public static readonly CategoryLabelPositions UP_90 = createUpRotationLabelPositions(Math.PI / 2.0), DOWN_90 = createDownRotationLabelPositions(Math.PI / 2.0),
            UP_45 = createUpRotationLabelPositions(Math.PI / 4.0), DOWN_45 = createDownRotationLabelPositions(Math.PI / 4.0);
        private readonly CategoryLabelPosition top, bottom, left, right;
        public CategoryLabelPositions() : this(new(), new(), new(), new()) { }
        public CategoryLabelPositions(CategoryLabelPosition top, CategoryLabelPosition bottom, CategoryLabelPosition left, CategoryLabelPosition right) { this.top = top; this.bottom = bottom; this.left = left; this.right = right; }
        public static CategoryLabelPositions createUpRotationLabelPositions(double angle) => new(
            new CategoryLabelPosition(org.jfree.ui.RectangleAnchor.BOTTOM, org.jfree.text.TextBlockAnchor.BOTTOM_LEFT, org.jfree.ui.TextAnchor.BOTTOM_LEFT, -angle, CategoryLabelWidthType.RANGE, 0.50f),
            new CategoryLabelPosition(org.jfree.ui.RectangleAnchor.TOP, org.jfree.text.TextBlockAnchor.TOP_RIGHT, org.jfree.ui.TextAnchor.TOP_RIGHT, -angle, CategoryLabelWidthType.RANGE, 0.50f),
            new CategoryLabelPosition(org.jfree.ui.RectangleAnchor.RIGHT, org.jfree.text.TextBlockAnchor.BOTTOM_RIGHT, org.jfree.ui.TextAnchor.BOTTOM_RIGHT, -angle, CategoryLabelWidthType.RANGE, 0.50f),
            new CategoryLabelPosition(org.jfree.ui.RectangleAnchor.LEFT, org.jfree.text.TextBlockAnchor.TOP_LEFT, org.jfree.ui.TextAnchor.TOP_LEFT, -angle, CategoryLabelWidthType.RANGE, 0.50f));
        public static CategoryLabelPositions createDownRotationLabelPositions(double angle) => new(
            new CategoryLabelPosition(org.jfree.ui.RectangleAnchor.BOTTOM, org.jfree.text.TextBlockAnchor.BOTTOM_RIGHT, org.jfree.ui.TextAnchor.BOTTOM_RIGHT, angle, CategoryLabelWidthType.RANGE, 0.50f),
            new CategoryLabelPosition(org.jfree.ui.RectangleAnchor.TOP, org.jfree.text.TextBlockAnchor.TOP_LEFT, org.jfree.ui.TextAnchor.TOP_LEFT, angle, CategoryLabelWidthType.RANGE, 0.50f),
            new CategoryLabelPosition(org.jfree.ui.RectangleAnchor.RIGHT, org.jfree.text.TextBlockAnchor.TOP_RIGHT, org.jfree.ui.TextAnchor.TOP_RIGHT, angle, CategoryLabelWidthType.RANGE, 0.50f),
            new CategoryLabelPosition(org.jfree.ui.RectangleAnchor.LEFT, org.jfree.text.TextBlockAnchor.BOTTOM_LEFT, org.jfree.ui.TextAnchor.BOTTOM_LEFT, angle, CategoryLabelWidthType.RANGE, 0.50f));
        public virtual CategoryLabelPosition getLabelPosition(org.jfree.ui.RectangleEdge edge) =>
            edge == org.jfree.ui.RectangleEdge.TOP ? top : edge == org.jfree.ui.RectangleEdge.BOTTOM ? bottom : edge == org.jfree.ui.RectangleEdge.LEFT ? left : right;
    }

    [Serializable]
    public abstract partial class TickUnit : java.lang.Object, java.lang.Comparable, java.io.Serializable.__Interface
    {
        private readonly double size; private readonly int minorTickCount;
        protected TickUnit(double size) : this(size, 0) { }
        protected TickUnit(double size, int minorTickCount) { this.size = size; this.minorTickCount = minorTickCount; }
        public virtual double getSize() => size;
        public virtual int getMinorTickCount() => minorTickCount;
        public virtual string valueToString(double value) => java.lang.String.valueOf(value);
        public virtual int compareTo(object o) => o is TickUnit t ? size.CompareTo(t.size) : -1;
        int IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is TickUnit t && t.size == size;
        public override int hashCode() => size.GetHashCode();
    }

    [Serializable]
    public partial class NumberTickUnit : TickUnit
    {
        private readonly java.text.NumberFormat formatter;
        /// <summary>
        /// Without a formatter the unit prints ticks with String.valueOf. JFreeChart's one-argument
        /// constructor supplies a default number format instead, and its two- and three-argument
        /// constructors reject a null formatter; this stub stores null and accepts it.
        /// </summary>
        public NumberTickUnit(double size) : this(size, null) { }
        public NumberTickUnit(double size, java.text.NumberFormat formatter) : base(size) { this.formatter = formatter; }
        public NumberTickUnit(double size, java.text.NumberFormat formatter, int minorTickCount) : base(size, minorTickCount) { this.formatter = formatter; }
        public virtual java.text.NumberFormat getNumberFormatter() => formatter;
        public override string valueToString(double value) => formatter != null ? formatter.format(value) : java.lang.String.valueOf(value);
    }

    [Serializable]
    public partial class DateTickUnit : TickUnit
    {
        private readonly DateTickUnitType unitType; private readonly int count; private readonly java.text.DateFormat formatter;
        public const int YEAR = 0, MONTH = 1, DAY = 2, HOUR = 3, MINUTE = 4, SECOND = 5, MILLISECOND = 6;
        private static DateTickUnitType Type(int unit) => unit switch
        {
            YEAR => DateTickUnitType.YEAR, MONTH => DateTickUnitType.MONTH, DAY => DateTickUnitType.DAY, HOUR => DateTickUnitType.HOUR,
            MINUTE => DateTickUnitType.MINUTE, SECOND => DateTickUnitType.SECOND, MILLISECOND => DateTickUnitType.MILLISECOND,
            _ => throw new java.lang.IllegalArgumentException("DateTickUnit.getCalendarField(): unit " + unit + " not defined."),
        };
        public DateTickUnit(int unit, int count) : this(Type(unit), count, null) { }
        public DateTickUnit(int unit, int count, java.text.DateFormat formatter) : this(Type(unit), count, formatter) { }
        /// <summary>
        /// The formatter stays null here, whereas JFreeChart fills in a short date format when none
        /// is given.
        /// </summary>
        public DateTickUnit(DateTickUnitType unitType, int multiple) : this(unitType, multiple, null) { }
        public DateTickUnit(DateTickUnitType unitType, int multiple, java.text.DateFormat formatter) : base(unitType.Millis() * multiple) { this.unitType = unitType; count = multiple; this.formatter = formatter; }
        public virtual DateTickUnitType getUnitType() => unitType;
        public virtual int getMultiple() => count;
        /// <summary>
        /// There is no valueToString override, so date ticks print as plain millisecond numbers
        /// through TickUnit. JFreeChart's DateTickUnit formats them as dates with its formatter.
        /// </summary>
        public virtual java.text.DateFormat getFormatter() => formatter;
    }

    public sealed partial class DateTickUnitType : java.lang.Object, java.io.Serializable.__Interface
    {
        /// <summary>
        /// Year and month use averaged lengths here (365.25 and 30.4375 days). JFreeChart counts a
        /// year as 365 days and a month as 31 days, so the unit sizes differ.
        /// </summary>
        public static readonly DateTickUnitType YEAR = new("DateTickUnitType.YEAR", 365.25 * 86400000), MONTH = new("DateTickUnitType.MONTH", 30.4375 * 86400000),
            DAY = new("DateTickUnitType.DAY", 86400000), HOUR = new("DateTickUnitType.HOUR", 3600000), MINUTE = new("DateTickUnitType.MINUTE", 60000),
            SECOND = new("DateTickUnitType.SECOND", 1000), MILLISECOND = new("DateTickUnitType.MILLISECOND", 1);
        private readonly string name; private readonly double millis;
        private DateTickUnitType(string name, double millis) { this.name = name; this.millis = millis; }
        internal double Millis() => millis;
        public override string toString() => name;
    }

    public partial interface TickUnitSource
    {
        TickUnit getLargerTickUnit(TickUnit unit);
        TickUnit getCeilingTickUnit(TickUnit unit);
        TickUnit getCeilingTickUnit(double size);
    }

    [Serializable]
    public partial class TickUnits : java.lang.Object, TickUnitSource, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private List<TickUnit> units = new();
        public TickUnits() { }
        public virtual void add(TickUnit unit) { if (unit == null) throw new java.lang.NullPointerException("Null 'unit' argument."); units.Add(unit); units.Sort((a, b) => a.getSize().CompareTo(b.getSize())); }
        public virtual int size() => units.Count;
        public virtual TickUnit get(int pos) => units[pos];
        public virtual TickUnit getLargerTickUnit(TickUnit unit) { int i = units.FindIndex(u => u.getSize() > unit.getSize()); return i < 0 ? units[^1] : units[i]; }
        public virtual TickUnit getCeilingTickUnit(TickUnit unit) => getCeilingTickUnit(unit.getSize());
        public virtual TickUnit getCeilingTickUnit(double size) { int i = units.FindIndex(u => u.getSize() >= size); return i < 0 ? units[^1] : units[i]; }
        public virtual object clone() { var c = (TickUnits)MemberwiseClone(); c.units = new(units); return c; }
    }

    [Serializable]
    public abstract partial class Axis : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        private bool visible = true, axisLineVisible = true, tickLabelsVisible = true, tickMarksVisible = true, notify = true;
        private string label;
        /// <summary>
        /// These fonts, paints and strokes start as null in this stub, unlike JFreeChart, which
        /// gives an axis a default font, paint and stroke. None of the setters here reject null.
        /// </summary>
        private Font labelFont, tickLabelFont;
        private Paint labelPaint, axisLinePaint, tickLabelPaint, tickMarkPaint;
        private Stroke axisLineStroke, tickMarkStroke;
        private org.jfree.ui.RectangleInsets labelInsets = new(3, 3, 3, 3), tickLabelInsets = new(2, 4, 2, 4);
        private double labelAngle, fixedDimension;
        private float tickMarkInsideLength, tickMarkOutsideLength = 2.0f;
        private plot.Plot plot;
        [NonSerialized] private List<@event.AxisChangeListener> listeners = new();
        protected Axis(string label) { this.label = label; }
        public virtual bool isVisible() => visible; public virtual void setVisible(bool v) { visible = v; fireChangeEvent(); }
        public virtual string getLabel() => label; public virtual void setLabel(string l) { label = l; fireChangeEvent(); }
        public virtual Font getLabelFont() => labelFont; public virtual void setLabelFont(Font f) { labelFont = f; fireChangeEvent(); }
        public virtual Paint getLabelPaint() => labelPaint; public virtual void setLabelPaint(Paint p) { labelPaint = p; fireChangeEvent(); }
        public virtual org.jfree.ui.RectangleInsets getLabelInsets() => labelInsets; public virtual void setLabelInsets(org.jfree.ui.RectangleInsets i) { labelInsets = i; fireChangeEvent(); }
        public virtual double getLabelAngle() => labelAngle; public virtual void setLabelAngle(double a) { labelAngle = a; fireChangeEvent(); }
        public virtual bool isAxisLineVisible() => axisLineVisible; public virtual void setAxisLineVisible(bool v) { axisLineVisible = v; fireChangeEvent(); }
        public virtual Paint getAxisLinePaint() => axisLinePaint; public virtual void setAxisLinePaint(Paint p) { axisLinePaint = p; fireChangeEvent(); }
        public virtual Stroke getAxisLineStroke() => axisLineStroke; public virtual void setAxisLineStroke(Stroke s) { axisLineStroke = s; fireChangeEvent(); }
        public virtual bool isTickLabelsVisible() => tickLabelsVisible; public virtual void setTickLabelsVisible(bool v) { tickLabelsVisible = v; fireChangeEvent(); }
        public virtual Font getTickLabelFont() => tickLabelFont; public virtual void setTickLabelFont(Font f) { tickLabelFont = f; fireChangeEvent(); }
        public virtual Paint getTickLabelPaint() => tickLabelPaint; public virtual void setTickLabelPaint(Paint p) { tickLabelPaint = p; fireChangeEvent(); }
        public virtual org.jfree.ui.RectangleInsets getTickLabelInsets() => tickLabelInsets; public virtual void setTickLabelInsets(org.jfree.ui.RectangleInsets i) { tickLabelInsets = i; fireChangeEvent(); }
        public virtual bool isTickMarksVisible() => tickMarksVisible; public virtual void setTickMarksVisible(bool v) { tickMarksVisible = v; fireChangeEvent(); }
        public virtual float getTickMarkInsideLength() => tickMarkInsideLength; public virtual void setTickMarkInsideLength(float l) { tickMarkInsideLength = l; fireChangeEvent(); }
        public virtual float getTickMarkOutsideLength() => tickMarkOutsideLength; public virtual void setTickMarkOutsideLength(float l) { tickMarkOutsideLength = l; fireChangeEvent(); }
        public virtual Paint getTickMarkPaint() => tickMarkPaint; public virtual void setTickMarkPaint(Paint p) { tickMarkPaint = p; fireChangeEvent(); }
        public virtual Stroke getTickMarkStroke() => tickMarkStroke; public virtual void setTickMarkStroke(Stroke s) { tickMarkStroke = s; fireChangeEvent(); }
        public virtual double getFixedDimension() => fixedDimension; public virtual void setFixedDimension(double d) { fixedDimension = d; fireChangeEvent(); }
        public virtual plot.Plot getPlot() => plot; public virtual void setPlot(plot.Plot p) { plot = p; configure(); }
        public abstract void configure();
        public virtual void addChangeListener(@event.AxisChangeListener l) => listeners.Add(l);
        public virtual void removeChangeListener(@event.AxisChangeListener l) => listeners.Remove(l);
        public virtual void notifyListeners(@event.AxisChangeEvent e) { if (!notify) return; foreach (var l in listeners.ToArray()) l.axisChanged(e); }
        protected virtual void fireChangeEvent() => notifyListeners(new @event.AxisChangeEvent(this));
        public virtual object clone() { var c = (Axis)MemberwiseClone(); c.listeners = new(); return c; }
    }

    [Serializable]
    public partial class CategoryAxis : Axis
    {
        private double lowerMargin = 0.05, upperMargin = 0.05, categoryMargin = 0.2;
        private int maximumCategoryLabelLines = 1; private float maximumCategoryLabelWidthRatio;
        private int categoryLabelPositionOffset = 4;
        private CategoryLabelPositions categoryLabelPositions = CategoryLabelPositions.STANDARD;
        private readonly Dictionary<object, Font> tickLabelFonts = new(); private readonly Dictionary<object, Paint> tickLabelPaints = new();
        public CategoryAxis() : this(null) { }
        public CategoryAxis(string label) : base(label) { }
        public virtual double getLowerMargin() => lowerMargin; public virtual void setLowerMargin(double m) { lowerMargin = m; fireChangeEvent(); }
        public virtual double getUpperMargin() => upperMargin; public virtual void setUpperMargin(double m) { upperMargin = m; fireChangeEvent(); }
        public virtual double getCategoryMargin() => categoryMargin; public virtual void setCategoryMargin(double m) { categoryMargin = m; fireChangeEvent(); }
        public virtual int getMaximumCategoryLabelLines() => maximumCategoryLabelLines; public virtual void setMaximumCategoryLabelLines(int l) { maximumCategoryLabelLines = l; fireChangeEvent(); }
        public virtual float getMaximumCategoryLabelWidthRatio() => maximumCategoryLabelWidthRatio; public virtual void setMaximumCategoryLabelWidthRatio(float r) { maximumCategoryLabelWidthRatio = r; fireChangeEvent(); }
        public virtual int getCategoryLabelPositionOffset() => categoryLabelPositionOffset; public virtual void setCategoryLabelPositionOffset(int o) { categoryLabelPositionOffset = o; fireChangeEvent(); }
        public virtual CategoryLabelPositions getCategoryLabelPositions() => categoryLabelPositions; public virtual void setCategoryLabelPositions(CategoryLabelPositions p) { categoryLabelPositions = p ?? throw new java.lang.IllegalArgumentException("Null 'positions' argument."); fireChangeEvent(); }
        public virtual Font getTickLabelFont(IComparable category) => tickLabelFonts.TryGetValue(category, out var f) ? f : getTickLabelFont();
        public virtual void setTickLabelFont(IComparable category, Font font) { if (font == null) tickLabelFonts.Remove(category); else tickLabelFonts[category] = font; fireChangeEvent(); }
        public virtual Paint getTickLabelPaint(IComparable category) => tickLabelPaints.TryGetValue(category, out var p) ? p : getTickLabelPaint();
        public virtual void setTickLabelPaint(IComparable category, Paint paint) { if (paint == null) tickLabelPaints.Remove(category); else tickLabelPaints[category] = paint; fireChangeEvent(); }
        public override void configure() { }
        private int showEachNthTickLabel = 1; private bool autoAdjustTickLabels;
        public virtual int getShowEachNthTickLabel() => showEachNthTickLabel;
        public virtual void setShowEachNthTickLabel(int n) { if (n < 1) throw new java.lang.IllegalArgumentException("showEachNthTickLabel must be at least 1"); showEachNthTickLabel = n; fireChangeEvent(); }
        public virtual bool isAutoAdjustTickLabels() => autoAdjustTickLabels; public virtual void setAutoAdjustTickLabels(bool b) { autoAdjustTickLabels = b; fireChangeEvent(); }
    }

    [Serializable]
    public partial class CategoryAxis3D : CategoryAxis
    {
        public CategoryAxis3D() : this(null) { }
        public CategoryAxis3D(string label) : base(label) { }
    }

    [Serializable]
    public abstract partial class ValueAxis : Axis
    {
        public const double DEFAULT_LOWER_BOUND = 0.0, DEFAULT_UPPER_BOUND = 1.0, DEFAULT_LOWER_MARGIN = 0.05, DEFAULT_UPPER_MARGIN = 0.05;
        private Range range = new(DEFAULT_LOWER_BOUND, DEFAULT_UPPER_BOUND);
        private bool autoRange = true, inverted, verticalTickLabels, autoTickUnitSelection = true, positiveArrowVisible, negativeArrowVisible;
        private double lowerMargin = DEFAULT_LOWER_MARGIN, upperMargin = DEFAULT_UPPER_MARGIN, fixedAutoRange, autoRangeMinimumSize = 1.0E-8;
        private Range defaultAutoRange = new(0.0, 1.0);
        private TickUnitSource standardTickUnits;
        private int minorTickCount;
        protected ValueAxis(string label, TickUnitSource standardTickUnits) : base(label) { this.standardTickUnits = standardTickUnits; }
        public virtual Range getRange() => range;
        public virtual void setRange(Range range) => setRange(range, true, true);
        public virtual void setRange(Range range, bool turnOffAutoRange, bool notify)
        {
            if (range == null) throw new java.lang.IllegalArgumentException("Null 'range' argument.");
            if (range.getLength() <= 0.0) throw new java.lang.IllegalArgumentException("A positive range length is required: " + range);
            if (turnOffAutoRange) autoRange = false;
            this.range = range;
            if (notify) fireChangeEvent();
        }
        public virtual void setRange(double lower, double upper) => setRange(new Range(lower, upper));
        public virtual void setRangeWithMargins(Range range) => setRange(Range.expand(range, lowerMargin, upperMargin));
        public virtual void setRangeWithMargins(double lower, double upper) => setRangeWithMargins(new Range(lower, upper));
        public virtual double getLowerBound() => range.getLowerBound();
        public virtual void setLowerBound(double min) { if (range.getUpperBound() > min) setRange(new Range(min, range.getUpperBound())); else setRange(new Range(min, min + 1.0)); }
        public virtual double getUpperBound() => range.getUpperBound();
        public virtual void setUpperBound(double max) { if (range.getLowerBound() < max) setRange(new Range(range.getLowerBound(), max)); else setRange(new Range(max - 1.0, max)); }
        public virtual bool isAutoRange() => autoRange;
        public virtual void setAutoRange(bool auto) { autoRange = auto; if (auto) autoAdjustRange(); fireChangeEvent(); }
        public virtual double getAutoRangeMinimumSize() => autoRangeMinimumSize; public virtual void setAutoRangeMinimumSize(double s) { autoRangeMinimumSize = s; fireChangeEvent(); }
        public virtual Range getDefaultAutoRange() => defaultAutoRange; public virtual void setDefaultAutoRange(Range r) { defaultAutoRange = r; fireChangeEvent(); }
        public virtual double getFixedAutoRange() => fixedAutoRange; public virtual void setFixedAutoRange(double l) { fixedAutoRange = l; fireChangeEvent(); }
        public virtual double getLowerMargin() => lowerMargin; public virtual void setLowerMargin(double m) { lowerMargin = m; if (autoRange) autoAdjustRange(); fireChangeEvent(); }
        public virtual double getUpperMargin() => upperMargin; public virtual void setUpperMargin(double m) { upperMargin = m; if (autoRange) autoAdjustRange(); fireChangeEvent(); }
        public virtual bool isInverted() => inverted; public virtual void setInverted(bool f) { inverted = f; fireChangeEvent(); }
        public virtual bool isVerticalTickLabels() => verticalTickLabels; public virtual void setVerticalTickLabels(bool f) { verticalTickLabels = f; fireChangeEvent(); }
        public virtual bool isAutoTickUnitSelection() => autoTickUnitSelection; public virtual void setAutoTickUnitSelection(bool f) { autoTickUnitSelection = f; fireChangeEvent(); }
        public virtual void setAutoTickUnitSelection(bool f, bool notify) { autoTickUnitSelection = f; if (notify) fireChangeEvent(); }
        public virtual bool isPositiveArrowVisible() => positiveArrowVisible; public virtual void setPositiveArrowVisible(bool v) { positiveArrowVisible = v; fireChangeEvent(); }
        public virtual bool isNegativeArrowVisible() => negativeArrowVisible; public virtual void setNegativeArrowVisible(bool v) { negativeArrowVisible = v; fireChangeEvent(); }
        public virtual TickUnitSource getStandardTickUnits() => standardTickUnits; public virtual void setStandardTickUnits(TickUnitSource s) { standardTickUnits = s; fireChangeEvent(); }
        public virtual int getMinorTickCount() => minorTickCount; public virtual void setMinorTickCount(int c) { minorTickCount = c; fireChangeEvent(); }
        protected abstract void autoAdjustRange();
        public override void configure() { if (isAutoRange()) autoAdjustRange(); }
        // Auto range: the plot's data bounds (ValueAxisPlot) with the margins.
        protected Range DataRange() => getPlot() is plot.ValueAxisPlot vap ? vap.getDataRange(this) : null;
    }

    [Serializable]
    public partial class NumberAxis : ValueAxis
    {
        private bool autoRangeIncludesZero = true, autoRangeStickyZero = true;
        private NumberTickUnit tickUnit = new(1.0);
        private java.text.NumberFormat numberFormatOverride;
        public NumberAxis() : this(null) { }
        public NumberAxis(string label) : base(label, createStandardTickUnits()) { }
        public static TickUnitSource createStandardTickUnits()
        {
            var units = new TickUnits();
            for (double m = 1e-10; m < 1e10; m *= 10) { units.add(StandardUnit(m)); units.add(StandardUnit(m * 2.5)); units.add(StandardUnit(m * 5)); }
            return units;
        }
        // A standard unit formats its ticks with as many decimals as its size has.
        private static NumberTickUnit StandardUnit(double size)
        {
            string digits = ((decimal)size).ToString(System.Globalization.CultureInfo.InvariantCulture);
            int decimals = digits.Contains('.') ? digits.TrimEnd('0').Length - digits.IndexOf('.') - 1 : 0;
            return new NumberTickUnit(size, new java.text.DecimalFormat(decimals == 0 ? "#,##0" : "#,##0." + new string('0', decimals)));
        }
        public virtual bool getAutoRangeIncludesZero() => autoRangeIncludesZero; public virtual void setAutoRangeIncludesZero(bool f) { autoRangeIncludesZero = f; if (isAutoRange()) autoAdjustRange(); fireChangeEvent(); }
        public virtual bool getAutoRangeStickyZero() => autoRangeStickyZero; public virtual void setAutoRangeStickyZero(bool f) { autoRangeStickyZero = f; if (isAutoRange()) autoAdjustRange(); fireChangeEvent(); }
        public virtual NumberTickUnit getTickUnit() => tickUnit;
        public virtual void setTickUnit(NumberTickUnit unit) => setTickUnit(unit, true, true);
        public virtual void setTickUnit(NumberTickUnit unit, bool notify, bool turnOffAutoSelect) { tickUnit = unit ?? throw new java.lang.IllegalArgumentException("Null 'unit' argument."); if (turnOffAutoSelect) setAutoTickUnitSelection(false, false); if (notify) fireChangeEvent(); }
        public virtual java.text.NumberFormat getNumberFormatOverride() => numberFormatOverride; public virtual void setNumberFormatOverride(java.text.NumberFormat f) { numberFormatOverride = f; fireChangeEvent(); }
        /// <summary>
        /// The fixed auto range is ignored here; JFreeChart's NumberAxis uses it when it is
        /// positive. Example: data from 2 to 8 with zero included gives 0 to 8. The sticky zero
        /// keeps the lower bound at 0, and the 5% upper margin raises the upper bound to 8.4.
        /// </summary>
        protected override void autoAdjustRange()
        {
            var r = DataRange();
            // With no data range, or a plot that is not a ValueAxisPlot, this stub sets the
            // default auto range as it is, with no margins. JFreeChart skips the adjustment when
            // there is no such plot, and when the data range is null it runs the default range
            // through the usual margin steps.
            if (r == null) { setRange(getDefaultAutoRange(), false, false); return; }
            double upper = r.getUpperBound(), lower = r.getLowerBound();
            if (autoRangeIncludesZero) { lower = Math.Min(lower, 0.0); upper = Math.Max(upper, 0.0); }
            double range = upper - lower, minRange = getAutoRangeMinimumSize();
            if (range < minRange) { double expand = (minRange - range) / 2; upper += expand; lower -= expand; range = upper - lower; }
            if (!(autoRangeIncludesZero && autoRangeStickyZero && upper == 0.0)) upper += getUpperMargin() * range;
            if (!(autoRangeIncludesZero && autoRangeStickyZero && lower == 0.0)) lower -= getLowerMargin() * range;
            setRange(new Range(lower, upper), false, false);
        }
    }

    [Serializable]
    public partial class NumberAxis3D : NumberAxis
    {
        public NumberAxis3D() : this(null) { }
        public NumberAxis3D(string label) : base(label) { }
    }

    [Serializable]
    public partial class LogarithmicAxis : NumberAxis
    {
        private bool allowNegativesFlag, strictValuesFlag = true, expTickLabelsFlag, log10TickLabelsFlag, autoRangeNextLogFlag;
        public LogarithmicAxis(string label) : base(label) { setAutoRangeIncludesZero(false); }
        public virtual void setAllowNegativesFlag(bool f) => allowNegativesFlag = f; public virtual bool getAllowNegativesFlag() => allowNegativesFlag;
        public virtual void setStrictValuesFlag(bool f) => strictValuesFlag = f; public virtual bool getStrictValuesFlag() => strictValuesFlag;
        public virtual void setExpTickLabelsFlag(bool f) => expTickLabelsFlag = f; public virtual bool getExpTickLabelsFlag() => expTickLabelsFlag;
        public virtual void setLog10TickLabelsFlag(bool f) => log10TickLabelsFlag = f; public virtual bool getLog10TickLabelsFlag() => log10TickLabelsFlag;
        public virtual void setAutoRangeNextLogFlag(bool f) { autoRangeNextLogFlag = f; autoAdjustRange(); } public virtual bool getAutoRangeNextLogFlag() => autoRangeNextLogFlag;
        /// <summary>
        /// This stub uses its own formula for values between -10 and 10, not JFreeChart's adjusted
        /// logarithm. Example: -5 gives log10(1) = 0 unless negatives are allowed, and then it
        /// gives -log10(6).
        /// </summary>
        public virtual double switchedLog10(double val) => val > 10.0 || val < -10.0 ? (val < 0 ? -Math.Log10(-val) : Math.Log10(val)) : allowNegativesFlag && val < 0 ? -Math.Log10(-val + 1) : Math.Log10(val < 0 ? 1 : val + (allowNegativesFlag ? 1 : 0));
        protected override void autoAdjustRange()
        {
            var r = DataRange();
            if (r == null) { setRange(getDefaultAutoRange(), false, false); return; }
            double lower = r.getLowerBound(), upper = r.getUpperBound();
            if (!allowNegativesFlag && lower <= 0) lower = Math.Min(upper, 1.0) <= 0 ? 1e-10 : Math.Min(1.0, upper) / 10;
            if (autoRangeNextLogFlag && lower > 0) { lower = Math.Pow(10, Math.Floor(Math.Log10(lower))); upper = Math.Pow(10, Math.Ceiling(Math.Log10(upper))); }
            if (upper <= lower) upper = lower * 10;
            setRange(new Range(lower, upper), false, false);
        }
    }

    [Serializable]
    public partial class DateAxis : ValueAxis
    {
        private java.text.DateFormat dateFormatOverride;
        public DateAxis() : this(null) { }
        public DateAxis(string label) : base(label, null) { }
        private DateTickUnit tickUnit;
        public virtual DateTickUnit getTickUnit() => tickUnit;
        public virtual void setTickUnit(DateTickUnit unit) { tickUnit = unit; setAutoTickUnitSelection(false, false); fireChangeEvent(); }
        public virtual void setTickUnit(DateTickUnit unit, bool notify, bool turnOffAutoSelection) { tickUnit = unit; if (turnOffAutoSelection) setAutoTickUnitSelection(false, false); if (notify) fireChangeEvent(); }
        private static double Millis(java.util.Date d) => d.getTime();
        public virtual void setMinimumDate(java.util.Date date) { double ms = Millis(date), max = getUpperBound(); setRange(new Range(ms, max > ms ? max : ms + 1.0)); }
        public virtual void setMaximumDate(java.util.Date date) { double ms = Millis(date), min = getLowerBound(); setRange(new Range(min < ms ? min : ms - 1.0, ms)); }
        public virtual java.text.DateFormat getDateFormatOverride() => dateFormatOverride; public virtual void setDateFormatOverride(java.text.DateFormat f) { dateFormatOverride = f; fireChangeEvent(); }
        /// <summary>
        /// Unlike JFreeChart, this stub ignores the fixed auto range, the minimum range size and
        /// the default auto range. With no data range it always sets 0 to 1.
        /// </summary>
        protected override void autoAdjustRange()
        {
            var r = DataRange();
            if (r == null) { setRange(new Range(0, 1), false, false); return; }
            // The length is at least 2 ms, so a single instant still gets a span. Example: lower =
            // upper = 1000 gives len 2, and the 5% margins make 999.9 to 1000.1.
            double lower = r.getLowerBound(), upper = r.getUpperBound(), len = Math.Max(upper - lower, 2.0);
            setRange(new Range(lower - len * getLowerMargin(), upper + len * getUpperMargin()), false, false);
        }
    }
}
