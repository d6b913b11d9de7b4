// Stand-in for javax.swing.border: borders keep their geometry and colours and report insets; drawing goes through Graphics calls only.
namespace javax.swing.border
{
    public partial interface Border
    {
        void paintBorder(java.awt.Component c, java.awt.Graphics g, int x, int y, int width, int height);
        java.awt.Insets getBorderInsets(java.awt.Component c);
        bool isBorderOpaque();
    }

    public abstract partial class AbstractBorder : java.lang.Object, Border, java.io.Serializable.__Interface
    {
        public virtual void paintBorder(java.awt.Component c, java.awt.Graphics g, int x, int y, int width, int height) { }
        public virtual java.awt.Insets getBorderInsets(java.awt.Component c) => getBorderInsets(c, new java.awt.Insets(0, 0, 0, 0));
        public virtual java.awt.Insets getBorderInsets(java.awt.Component c, java.awt.Insets insets) { insets.left = insets.top = insets.right = insets.bottom = 0; return insets; }
        public virtual bool isBorderOpaque() => false;
        public virtual java.awt.Rectangle getInteriorRectangle(java.awt.Component c, int x, int y, int width, int height) => getInteriorRectangle(c, this, x, y, width, height);
        public static java.awt.Rectangle getInteriorRectangle(java.awt.Component c, Border b, int x, int y, int width, int height)
        {
            java.awt.Insets insets = b != null ? b.getBorderInsets(c) : new java.awt.Insets(0, 0, 0, 0);
            return new java.awt.Rectangle(x + insets.left, y + insets.top, width - insets.right - insets.left, height - insets.top - insets.bottom);
        }
        /// <summary>
        /// A negative width or height returns -1 here, unlike Swing, whose
        /// AbstractBorder.getBaseline throws IllegalArgumentException for it.
        /// </summary>
        public virtual int getBaseline(java.awt.Component c, int width, int height) => -1;
    }

    public partial class EmptyBorder : AbstractBorder
    {
        protected int left, right, top, bottom;
        public EmptyBorder(int top, int left, int bottom, int right) { this.top = top; this.right = right; this.bottom = bottom; this.left = left; }
        public EmptyBorder(java.awt.Insets borderInsets) : this(borderInsets.top, borderInsets.left, borderInsets.bottom, borderInsets.right) { }
        public override java.awt.Insets getBorderInsets(java.awt.Component c, java.awt.Insets insets)
        {
            insets.left = left; insets.top = top; insets.right = right; insets.bottom = bottom;
            return insets;
        }
        public virtual java.awt.Insets getBorderInsets() => new java.awt.Insets(top, left, bottom, right);
        public override bool isBorderOpaque() => false;
    }

    public partial class MatteBorder : EmptyBorder
    {
        protected java.awt.Color color;
        protected Icon tileIcon;
        public MatteBorder(int top, int left, int bottom, int right, java.awt.Color matteColor) : base(top, left, bottom, right) { color = matteColor; }
        public MatteBorder(java.awt.Insets borderInsets, java.awt.Color matteColor) : base(borderInsets) { color = matteColor; }
        public MatteBorder(int top, int left, int bottom, int right, Icon tileIcon) : base(top, left, bottom, right) { this.tileIcon = tileIcon; }
        public MatteBorder(java.awt.Insets borderInsets, Icon tileIcon) : base(borderInsets) { this.tileIcon = tileIcon; }
        public MatteBorder(Icon tileIcon) : this(-1, -1, -1, -1, tileIcon) { }
        public override void paintBorder(java.awt.Component c, java.awt.Graphics g, int x, int y, int width, int height)
        {
            // A MatteBorder made from a tile icon has a null colour, so this stub paints nothing
            // for it. Swing's MatteBorder tiles the icon across the four edges in that case.
            if (color == null) return;
            java.awt.Color oldColor = g.getColor();
            g.setColor(color);
            g.fillRect(x, y, width, top);
            g.fillRect(x, y + top, left, height - top);
            g.fillRect(x + left, y + height - bottom, width - left, bottom);
            g.fillRect(x + width - right, y + top, right, height - top - bottom);
            g.setColor(oldColor);
        }
        public virtual java.awt.Color getMatteColor() => color;
        public virtual Icon getTileIcon() => tileIcon;
        public override bool isBorderOpaque() => color != null;
    }

    public partial class LineBorder : AbstractBorder
    {
        protected int thickness;
        protected java.awt.Color lineColor;
        protected bool roundedCorners;
        public static Border createBlackLineBorder() => new LineBorder(java.awt.Color.black, 1);
        public static Border createGrayLineBorder() => new LineBorder(java.awt.Color.gray, 1);
        public LineBorder(java.awt.Color color) : this(color, 1, false) { }
        protected LineBorder(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { thickness = 1; }
        public LineBorder(java.awt.Color color, int thickness) : this(color, thickness, false) { }
        public LineBorder(java.awt.Color color, int thickness, bool roundedCorners) { lineColor = color; this.thickness = thickness; this.roundedCorners = roundedCorners; }
        public override void paintBorder(java.awt.Component c, java.awt.Graphics g, int x, int y, int width, int height)
        {
            if (thickness <= 0) return;
            java.awt.Color oldColor = g.getColor();
            g.setColor(lineColor);
            // The roundedCorners flag is ignored here, so this always draws square nested
            // rectangles. Swing's LineBorder draws rounded shapes when that flag is set.
            for (int i = 0; i < thickness; i++) g.drawRect(x + i, y + i, width - i - i - 1, height - i - i - 1);
            g.setColor(oldColor);
        }
        public override java.awt.Insets getBorderInsets(java.awt.Component c, java.awt.Insets insets) { insets.set(thickness, thickness, thickness, thickness); return insets; }
        public virtual java.awt.Color getLineColor() => lineColor;
        public virtual int getThickness() => thickness;
        public virtual bool getRoundedCorners() => roundedCorners;
        public override bool isBorderOpaque() => !roundedCorners;
    }

    public partial class BevelBorder : AbstractBorder
    {
        public const int RAISED = 0, LOWERED = 1;
        protected int bevelType;
        protected java.awt.Color highlightOuter, highlightInner, shadowInner, shadowOuter;
        public BevelBorder(int bevelType) { this.bevelType = bevelType; }
        public virtual java.awt.Color getHighlightOuterColor(java.awt.Component c) => highlightOuter ?? c.getBackground().brighter().brighter();
        public virtual java.awt.Color getHighlightInnerColor(java.awt.Component c) => highlightInner ?? c.getBackground().brighter();
        public virtual java.awt.Color getShadowInnerColor(java.awt.Component c) => shadowInner ?? c.getBackground().darker();
        public virtual java.awt.Color getShadowOuterColor(java.awt.Component c) => shadowOuter ?? c.getBackground().darker().darker();
        public BevelBorder(int bevelType, java.awt.Color highlight, java.awt.Color shadow) : this(bevelType, highlight.brighter(), highlight, shadow, shadow.brighter()) { }
        public BevelBorder(int bevelType, java.awt.Color highlightOuterColor, java.awt.Color highlightInnerColor, java.awt.Color shadowOuterColor, java.awt.Color shadowInnerColor) : this(bevelType)
        {
            highlightOuter = highlightOuterColor; highlightInner = highlightInnerColor; shadowOuter = shadowOuterColor; shadowInner = shadowInnerColor;
        }
        /// <summary>
        /// BevelBorder does not override paintBorder, so it inherits AbstractBorder's empty body
        /// and draws nothing. Swing's BevelBorder draws raised or lowered bevel lines in the
        /// highlight and shadow colours.
        /// </summary>
        public override java.awt.Insets getBorderInsets(java.awt.Component c, java.awt.Insets insets) { insets.set(2, 2, 2, 2); return insets; }
        public virtual java.awt.Color getHighlightOuterColor() => highlightOuter;
        public virtual java.awt.Color getHighlightInnerColor() => highlightInner;
        public virtual java.awt.Color getShadowInnerColor() => shadowInner;
        public virtual java.awt.Color getShadowOuterColor() => shadowOuter;
        public virtual int getBevelType() => bevelType;
        public override bool isBorderOpaque() => true;
    }

    public partial class SoftBevelBorder : BevelBorder
    {
        public SoftBevelBorder(int bevelType) : base(bevelType) { }
        protected SoftBevelBorder(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(0) { }
        public SoftBevelBorder(int bevelType, java.awt.Color highlight, java.awt.Color shadow) : base(bevelType, highlight, shadow) { }
        public SoftBevelBorder(int bevelType, java.awt.Color highlightOuterColor, java.awt.Color highlightInnerColor, java.awt.Color shadowOuterColor, java.awt.Color shadowInnerColor)
            : base(bevelType, highlightOuterColor, highlightInnerColor, shadowOuterColor, shadowInnerColor) { }
        /// <summary>
        /// SoftBevelBorder inherits the empty paintBorder, so it draws nothing. Swing's
        /// SoftBevelBorder paints its softened bevel inside these 3-pixel insets.
        /// </summary>
        public override java.awt.Insets getBorderInsets(java.awt.Component c, java.awt.Insets insets) { insets.set(3, 3, 3, 3); return insets; }
        public override bool isBorderOpaque() => false;
    }

    public partial class EtchedBorder : AbstractBorder
    {
        public const int RAISED = 0, LOWERED = 1;
        protected int etchType;
        protected java.awt.Color highlight, shadow;
        public EtchedBorder() : this(LOWERED) { }
        public EtchedBorder(int etchType) : this(etchType, null, null) { }
        public EtchedBorder(java.awt.Color highlight, java.awt.Color shadow) : this(LOWERED, highlight, shadow) { }
        public EtchedBorder(int etchType, java.awt.Color highlight, java.awt.Color shadow) { this.etchType = etchType; this.highlight = highlight; this.shadow = shadow; }
        /// <summary>
        /// EtchedBorder has no paintBorder override, so it draws nothing. Swing's EtchedBorder
        /// paints an etched line in the highlight and shadow colours.
        /// </summary>
        public override java.awt.Insets getBorderInsets(java.awt.Component c, java.awt.Insets insets) { insets.set(2, 2, 2, 2); return insets; }
        public override bool isBorderOpaque() => true;
        public virtual int getEtchType() => etchType;
        public virtual java.awt.Color getHighlightColor() => highlight;
        public virtual java.awt.Color getShadowColor() => shadow;
    }

    public partial class CompoundBorder : AbstractBorder
    {
        protected Border outsideBorder, insideBorder;
        public CompoundBorder() { }
        public CompoundBorder(Border outsideBorder, Border insideBorder) { this.outsideBorder = outsideBorder; this.insideBorder = insideBorder; }
        public override bool isBorderOpaque() => (outsideBorder == null || outsideBorder.isBorderOpaque()) && (insideBorder == null || insideBorder.isBorderOpaque());
        public override void paintBorder(java.awt.Component c, java.awt.Graphics g, int x, int y, int width, int height)
        {
            int px = x, py = y, pw = width, ph = height;
            if (outsideBorder != null)
            {
                outsideBorder.paintBorder(c, g, px, py, pw, ph);
                java.awt.Insets nextInsets = outsideBorder.getBorderInsets(c);
                px += nextInsets.left; py += nextInsets.top;
                pw = pw - nextInsets.right - nextInsets.left; ph = ph - nextInsets.bottom - nextInsets.top;
            }
            insideBorder?.paintBorder(c, g, px, py, pw, ph);
        }
        public override java.awt.Insets getBorderInsets(java.awt.Component c, java.awt.Insets insets)
        {
            insets.top = insets.left = insets.right = insets.bottom = 0;
            foreach (Border b in new[] { outsideBorder, insideBorder })
                if (b != null)
                {
                    java.awt.Insets nextInsets = b.getBorderInsets(c);
                    insets.top += nextInsets.top; insets.left += nextInsets.left; insets.right += nextInsets.right; insets.bottom += nextInsets.bottom;
                }
            return insets;
        }
        public virtual Border getOutsideBorder() => outsideBorder;
        public virtual Border getInsideBorder() => insideBorder;
    }

    public partial class TitledBorder : AbstractBorder
    {
        public const int DEFAULT_POSITION = 0, ABOVE_TOP = 1, TOP = 2, BELOW_TOP = 3, ABOVE_BOTTOM = 4, BOTTOM = 5, BELOW_BOTTOM = 6;
        public const int DEFAULT_JUSTIFICATION = 0, LEFT = 1, CENTER = 2, RIGHT = 3, LEADING = 4, TRAILING = 5;
        protected const int EDGE_SPACING = 2, TEXT_SPACING = 2, TEXT_INSET_H = 5;
        protected string title;
        protected Border border;
        protected int titlePosition, titleJustification;
        protected java.awt.Font titleFont;
        protected java.awt.Color titleColor;

        public TitledBorder(string title) : this(null, title, LEADING, DEFAULT_POSITION, null, null) { }
        public TitledBorder(Border border) : this(border, "", LEADING, DEFAULT_POSITION, null, null) { }
        public TitledBorder(Border border, string title) : this(border, title, LEADING, DEFAULT_POSITION, null, null) { }
        public TitledBorder(Border border, string title, int titleJustification, int titlePosition) : this(border, title, titleJustification, titlePosition, null, null) { }
        public TitledBorder(Border border, string title, int titleJustification, int titlePosition, java.awt.Font titleFont) : this(border, title, titleJustification, titlePosition, titleFont, null) { }
        public TitledBorder(Border border, string title, int titleJustification, int titlePosition, java.awt.Font titleFont, java.awt.Color titleColor)
        {
            this.title = title; this.border = border; this.titleFont = titleFont; this.titleColor = titleColor;
            this.titleJustification = titleJustification; this.titlePosition = titlePosition;
        }
        /// <summary>
        /// TitledBorder does not override paintBorder, so neither the title nor the inner border is
        /// drawn. Swing paints both.
        /// </summary>
        public override java.awt.Insets getBorderInsets(java.awt.Component c, java.awt.Insets insets)
        {
            Border b = getBorder();
            java.awt.Insets bi = b != null ? b.getBorderInsets(c) : new java.awt.Insets(0, 0, 0, 0);
            insets.set(bi.top, bi.left, bi.bottom, bi.right);
            string t = getTitle();
            if (t != null && t.Length > 0)
            {
                java.awt.Font font = getFont(c);
                // Title height is estimated as the font size times 1.2, rounded up, rather than
                // measured from the rendered text as Swing does. For example, a 12-point font
                // gives ceil(14.4) = 15, and adding the two spacings of 2 makes 19 pixels on top
                // of the inner border's top inset.
                int height = font != null ? (int)global::System.Math.Ceiling(font.getSize2D() * 1.2f) : 16;
                if (titlePosition == BOTTOM || titlePosition == ABOVE_BOTTOM || titlePosition == BELOW_BOTTOM) insets.bottom += height; else insets.top += height;
            }
            insets.top += EDGE_SPACING + TEXT_SPACING; insets.left += EDGE_SPACING + TEXT_SPACING;
            insets.right += EDGE_SPACING + TEXT_SPACING; insets.bottom += EDGE_SPACING + TEXT_SPACING;
            return insets;
        }
        public override bool isBorderOpaque() => false;
        public virtual string getTitle() => title;
        public virtual Border getBorder() => border ?? UIManager.getBorder("TitledBorder.border");
        public virtual int getTitlePosition() => titlePosition;
        public virtual int getTitleJustification() => titleJustification;
        public virtual java.awt.Font getTitleFont() => titleFont ?? UIManager.getFont("TitledBorder.font");
        public virtual java.awt.Color getTitleColor() => titleColor ?? UIManager.getColor("TitledBorder.titleColor");
        public virtual void setTitle(string title) => this.title = title;
        public virtual void setBorder(Border border) => this.border = border;
        public virtual void setTitlePosition(int titlePosition) => this.titlePosition = titlePosition;
        public virtual void setTitleJustification(int titleJustification) => this.titleJustification = titleJustification;
        public virtual void setTitleFont(java.awt.Font titleFont) => this.titleFont = titleFont;
        public virtual void setTitleColor(java.awt.Color titleColor) => this.titleColor = titleColor;
        protected virtual java.awt.Font getFont(java.awt.Component c) => getTitleFont() ?? c?.getFont() ?? new java.awt.Font("Dialog", java.awt.Font.PLAIN, 12);
    }
}
