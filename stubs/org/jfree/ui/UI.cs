// Stand-in for JCommon's UI constants and RectangleInsets (org.jfree.ui).
namespace org.jfree.ui
{
    [global::System.Serializable]
    public sealed partial class TextAnchor : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly TextAnchor
            TOP_LEFT = new("TextAnchor.TOP_LEFT"),
            TOP_CENTER = new("TextAnchor.TOP_CENTER"),
            TOP_RIGHT = new("TextAnchor.TOP_RIGHT"),
            HALF_ASCENT_LEFT = new("TextAnchor.HALF_ASCENT_LEFT"),
            HALF_ASCENT_CENTER = new("TextAnchor.HALF_ASCENT_CENTER"),
            HALF_ASCENT_RIGHT = new("TextAnchor.HALF_ASCENT_RIGHT"),
            CENTER_LEFT = new("TextAnchor.CENTER_LEFT"),
            CENTER = new("TextAnchor.CENTER"),
            CENTER_RIGHT = new("TextAnchor.CENTER_RIGHT"),
            BASELINE_LEFT = new("TextAnchor.BASELINE_LEFT"),
            BASELINE_CENTER = new("TextAnchor.BASELINE_CENTER"),
            BASELINE_RIGHT = new("TextAnchor.BASELINE_RIGHT"),
            BOTTOM_LEFT = new("TextAnchor.BOTTOM_LEFT"),
            BOTTOM_CENTER = new("TextAnchor.BOTTOM_CENTER"),
            BOTTOM_RIGHT = new("TextAnchor.BOTTOM_RIGHT");
        private readonly string name;
        private TextAnchor(string name) { this.name = name; }
        public override string toString() => name;
        public override bool equals(object o) => o is TextAnchor x && x.name == name;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(name);
    }
    [global::System.Serializable]
    public sealed partial class RectangleAnchor : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly RectangleAnchor
            CENTER = new("RectangleAnchor.CENTER"),
            TOP = new("RectangleAnchor.TOP"),
            TOP_LEFT = new("RectangleAnchor.TOP_LEFT"),
            TOP_RIGHT = new("RectangleAnchor.TOP_RIGHT"),
            BOTTOM = new("RectangleAnchor.BOTTOM"),
            BOTTOM_LEFT = new("RectangleAnchor.BOTTOM_LEFT"),
            BOTTOM_RIGHT = new("RectangleAnchor.BOTTOM_RIGHT"),
            LEFT = new("RectangleAnchor.LEFT"),
            RIGHT = new("RectangleAnchor.RIGHT");
        private readonly string name;
        private RectangleAnchor(string name) { this.name = name; }
        public override string toString() => name;
        public override bool equals(object o) => o is RectangleAnchor x && x.name == name;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(name);
    }
    [global::System.Serializable]
    public sealed partial class RectangleEdge : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly RectangleEdge
            TOP = new("RectangleEdge.TOP"),
            BOTTOM = new("RectangleEdge.BOTTOM"),
            LEFT = new("RectangleEdge.LEFT"),
            RIGHT = new("RectangleEdge.RIGHT");
        private readonly string name;
        private RectangleEdge(string name) { this.name = name; }
        public override string toString() => name;
        public override bool equals(object o) => o is RectangleEdge x && x.name == name;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(name);
        public static bool isTopOrBottom(RectangleEdge edge) => edge == TOP || edge == BOTTOM;
        public static bool isLeftOrRight(RectangleEdge edge) => edge == LEFT || edge == RIGHT;
        public static RectangleEdge opposite(RectangleEdge edge) => edge == TOP ? BOTTOM : edge == BOTTOM ? TOP : edge == LEFT ? RIGHT : edge == RIGHT ? LEFT : null;
    }
    [global::System.Serializable]
    public sealed partial class Layer : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly Layer
            FOREGROUND = new("Layer.FOREGROUND"),
            BACKGROUND = new("Layer.BACKGROUND");
        private readonly string name;
        private Layer(string name) { this.name = name; }
        public override string toString() => name;
        public override bool equals(object o) => o is Layer x && x.name == name;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(name);
    }
    [global::System.Serializable]
    public sealed partial class HorizontalAlignment : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly HorizontalAlignment
            LEFT = new("HorizontalAlignment.LEFT"),
            RIGHT = new("HorizontalAlignment.RIGHT"),
            CENTER = new("HorizontalAlignment.CENTER");
        private readonly string name;
        private HorizontalAlignment(string name) { this.name = name; }
        public override string toString() => name;
        public override bool equals(object o) => o is HorizontalAlignment x && x.name == name;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(name);
    }
    [global::System.Serializable]
    public sealed partial class VerticalAlignment : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly VerticalAlignment
            TOP = new("VerticalAlignment.TOP"),
            BOTTOM = new("VerticalAlignment.BOTTOM"),
            CENTER = new("VerticalAlignment.CENTER");
        private readonly string name;
        private VerticalAlignment(string name) { this.name = name; }
        public override string toString() => name;
        public override bool equals(object o) => o is VerticalAlignment x && x.name == name;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(name);
    }
    [global::System.Serializable]
    public sealed partial class UnitType : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly UnitType
            ABSOLUTE = new("UnitType.ABSOLUTE"),
            RELATIVE = new("UnitType.RELATIVE");
        private readonly string name;
        private UnitType(string name) { this.name = name; }
        public override string toString() => name;
        public override bool equals(object o) => o is UnitType x && x.name == name;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(name);
    }

    [global::System.Serializable]
    public sealed partial class LengthAdjustmentType : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly LengthAdjustmentType NO_CHANGE = new("NO_CHANGE"), EXPAND = new("EXPAND"), CONTRACT = new("CONTRACT");
        private readonly string name;
        private LengthAdjustmentType(string name) { this.name = name; }
        public override string toString() => name;
    }

    public partial interface GradientPaintTransformer { }

    [global::System.Serializable]
    public partial class Size2D : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        public double width, height;
        public Size2D() : this(0.0, 0.0) { }
        public Size2D(double width, double height) { this.width = width; this.height = height; }
        public virtual double getWidth() => width; public virtual void setWidth(double w) => width = w;
        public virtual double getHeight() => height; public virtual void setHeight(double h) => height = h;
        public override string toString() => "Size2D[width=" + width + ", height=" + height + "]";
        public virtual object clone() => MemberwiseClone();
    }

    [global::System.Serializable]
    public partial class RectangleInsets : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly RectangleInsets ZERO_INSETS = new(UnitType.ABSOLUTE, 0.0, 0.0, 0.0, 0.0);
        private readonly UnitType unitType;
        private readonly double top, left, bottom, right;
        public RectangleInsets() : this(1.0, 1.0, 1.0, 1.0) { }
        public RectangleInsets(double top, double left, double bottom, double right) : this(UnitType.ABSOLUTE, top, left, bottom, right) { }
        public RectangleInsets(UnitType unitType, double top, double left, double bottom, double right)
        {
            this.unitType = unitType ?? throw new java.lang.IllegalArgumentException("Null 'unitType' argument.");
            this.top = top; this.left = left; this.bottom = bottom; this.right = right;
        }
        public virtual UnitType getUnitType() => unitType;
        public virtual double getTop() => top;
        public virtual double getLeft() => left;
        public virtual double getBottom() => bottom;
        public virtual double getRight() => right;
        public virtual double calculateTopInset(double height) => unitType == UnitType.RELATIVE ? top * height : top;
        public virtual double calculateBottomInset(double height) => unitType == UnitType.RELATIVE ? bottom * height : bottom;
        public virtual double calculateLeftInset(double width) => unitType == UnitType.RELATIVE ? left * width : left;
        public virtual double calculateRightInset(double width) => unitType == UnitType.RELATIVE ? right * width : right;
        public virtual java.awt.geom.Rectangle2D createAdjustedRectangle(java.awt.geom.Rectangle2D @base, LengthAdjustmentType widthType, LengthAdjustmentType heightType)
        {
            double x = @base.getX(), y = @base.getY(), w = @base.getWidth(), h = @base.getHeight();
            // With RELATIVE units, EXPAND here grows the rectangle by inset fractions of its
            // original size. JCommon instead uses outsets, so its expanded rectangle trims back to
            // the original.
            if (widthType == LengthAdjustmentType.EXPAND) { double l = calculateLeftInset(w); w += l + calculateRightInset(w); x -= l; }
            else if (widthType == LengthAdjustmentType.CONTRACT) { double l = calculateLeftInset(w); w -= l + calculateRightInset(w); x += l; }
            if (heightType == LengthAdjustmentType.EXPAND) { double t = calculateTopInset(h); h += t + calculateBottomInset(h); y -= t; }
            else if (heightType == LengthAdjustmentType.CONTRACT) { double t = calculateTopInset(h); h -= t + calculateBottomInset(h); y += t; }
            return new java.awt.geom.Rectangle2D.Double(x, y, w, h);
        }
        public virtual void trim(java.awt.geom.Rectangle2D area)
        {
            double w = area.getWidth(), h = area.getHeight(), l = calculateLeftInset(w), r = calculateRightInset(w), t = calculateTopInset(h), b = calculateBottomInset(h);
            area.setRect(area.getX() + l, area.getY() + t, w - l - r, h - t - b);
        }
        public virtual double trimWidth(double width) => width - calculateLeftInset(width) - calculateRightInset(width);
        /// <summary>
        /// For RELATIVE insets, this adds fractions of the given width. JCommon's extendWidth uses
        /// outsets, so that trimming the result restores the input. With left = right = 0.1 on a
        /// width of 80, this gives 80 + 8 + 8 = 96, while JCommon gives 100, and trimWidth(100) is
        /// 80.
        /// </summary>
        public virtual double extendWidth(double width) => width + calculateLeftInset(width) + calculateRightInset(width);
        public virtual double trimHeight(double height) => height - calculateTopInset(height) - calculateBottomInset(height);
        /// <summary>
        /// Heights under RELATIVE units differ from JCommon in the same way.
        /// </summary>
        public virtual double extendHeight(double height) => height + calculateTopInset(height) + calculateBottomInset(height);
        public override bool equals(object o) => o is RectangleInsets r && r.unitType == unitType && r.top == top && r.left == left && r.bottom == bottom && r.right == right;
        public override int hashCode() => (int)(top * 31 + left * 17 + bottom * 13 + right * 7);
        public override string toString() => "RectangleInsets[t=" + top + ",l=" + left + ",b=" + bottom + ",r=" + right + "]";
    }
}
