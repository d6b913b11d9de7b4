/*
 * Holds the formatting of one spreadsheet cell: the raw font, borders and back color, plus the ids
 * a DrawingPart2 hands out for them. Both constructors ask the drawing for a fill id and a border
 * id at once, and SetFont asks it for a font id, so the drawing must exist before a format is
 * built. IsSameAs compares these ids with a few plain settings. CreateCopy rebuilds a format from
 * the raw values, so the copy's ids are fetched again.
 */
using cytanor.font.layout;
using cytanor.report.renderer.doc;
using java.awt;
using java.lang;

#nullable disable
namespace cytanor.report.renderer.xlsx
{
  public class CellFormat : Object
  {
    private DrawingPart2 drawing;
    private Adornment borders;
    private int backColor;
    private int rowIndex;
    private int options;
    /// <summary>
    /// -1 until SetIndentAndType sets a type; CreateCopy keeps only type 35, and ShouldWrap is true
    /// for type 11.
    /// </summary>
    private int valueType = -1;
    private FontLayout font;
    private Insets insets;
    private int fontIndex;
    private int borderIndex;
    private int fillIndex;
    private int indent = 0;
    private int styleIndex = 0;
    private bool wrapped;
    /// <summary>
    /// SetAlignment keeps this in 0..4; a value outside that range leaves the last value in place.
    /// </summary>
    private int alignment = 1;

    /// <summary>
    /// The constructor fetches the fill and border ids again and SetFont fetches the font id, so
    /// ids set through SetColumnWidth or SetBorderStyle are not copied, and neither are the insets;
    /// valueType is -1 in the copy unless it was 35, in which case indent becomes 0.
    /// </summary>
    public virtual CellFormat CreateCopy()
    {
      CellFormat copy = new CellFormat(this.drawing, this.borders, this.backColor, this.rowIndex, this.options);
      copy.SetFont(this.font);
      copy.SetAlignment(this.alignment);
      copy.SetIndentAndType(this.indent, -1);
      if (this.valueType == 35)
        copy.SetIndentAndType(0, 35);
      copy.SetStyleIndex(this.styleIndex);
      copy.wrapped = this.wrapped;
      return copy;
    }

    public virtual void SetFont(FontLayout font)
    {
      this.font = font;
      if (font == null)
        return;
      // With a null font the font id is left as it was.
      this.fontIndex = this.drawing.GetFontId(font);
    }

    public virtual void SetWrapped(bool wrapped) => this.wrapped = wrapped;

    public virtual void SetAlignment(int alignment)
    {
      if (alignment < 0 || alignment > 4)
        return;
      this.alignment = alignment;
    }

    public virtual int getValueType() => this.valueType;

    public virtual int GetAlignment() => this.alignment;

    public virtual int GetRowIndex() => this.rowIndex;

    public virtual int GetBorderStyle() => this.borderIndex;

    public virtual int GetTextWidth() => this.fontIndex;

    public virtual int GetColumnWidth() => this.fillIndex;

    public virtual int GetIndent() => this.indent;

    public virtual bool ShouldWrap() => this.valueType == 11 || this.wrapped;

    /// <summary>
    /// Two formats match when their font, border and fill ids, indent, alignment, wrap flag and row
    /// index agree; style index, value type and insets are not compared, and null never matches.
    /// </summary>
    public bool IsSameAs(CellFormat other)
    {
      return other != null && this.fontIndex == other.GetTextWidth() && this.borderIndex == other.GetBorderStyle() && this.fillIndex == other.GetColumnWidth() && this.indent == other.GetIndent() && this.alignment == other.GetAlignment() && this.wrapped == other.wrapped && this.rowIndex == other.GetRowIndex();
    }

    public virtual Insets getInsets() => this.insets;

    /// <summary>
    /// Both ids are looked up here, so drawing must not be null.
    /// </summary>
    internal CellFormat(DrawingPart2 drawing, Adornment borders, int backColor, int rowIndex, int options)
    {
      this.drawing = drawing;
      this.borders = borders;
      this.backColor = backColor;
      this.rowIndex = rowIndex;
      this.options = options;
      this.fillIndex = drawing.GetFillId(backColor);
      this.borderIndex = drawing.GetBorderId(borders);
    }

    public virtual Adornment GetBorders() => this.borders;

    internal virtual void SetIndentAndType(int indent, int valueType)
    {
      this.indent = indent;
      this.valueType = valueType;
    }

    public virtual void SetBorderStyle(int index)
    {
      // Negative ids are clamped to 0, whereas SetStyleIndex ignores negative values.
      if (index < 0)
        index = 0;
      this.borderIndex = index;
    }

    public virtual void SetStyleIndex(int index)
    {
      if (index < 0)
        return;
      this.styleIndex = index;
    }

    public virtual void SetColumnWidth(int index)
    {
      if (index < 0)
        index = 0;
      this.fillIndex = index;
    }

    internal CellFormat(DrawingPart2 drawing, int backColor, BoxStyle box, int rowIndex, int options)
    {
      this.drawing = drawing;
      // Borders must be built before GetBorderId below, which reads this.borders; a null box gives
      // null borders.
      this.SetBorders(box);
      this.backColor = backColor;
      this.rowIndex = rowIndex;
      this.options = options;
      this.fillIndex = drawing.GetFillId(backColor);
      this.borderIndex = drawing.GetBorderId(this.borders);
    }

    public virtual void SetPadding(Insets padding)
    {
      this.insets = padding;
      if (padding == null)
        return;
      // Each side is divided by 105 and truncated, then reduced by 2, or by 4 on the left: top 420
      // gives 4 - 2 = 2, left 420 gives 0, and a zero side gives -2.
      this.insets = new Insets((int) (padding.top / 105.0) - 2, (int) (padding.left / 105.0) - 4, (int) (padding.bottom / 105.0) - 2, (int) (padding.right / 105.0) - 2);
    }

    public virtual int GetStyleIndex() => this.styleIndex;

    private void SetBorders(BoxStyle box)
    {
      if (box == null)
      {
        this.borders = null;
      }
      else
      {
        int topStyle = box.getTopStyle();
        int leftStyle = box.getLeftStyle();
        int bottomStyle = box.getBottomStyle();
        int rightStyle = box.getRightStyle();
        // The box supplies one line width and one fore color, repeated for all four sides of the
        // Adornment.
        int lineWidth1 = box.getLineWidth();
        int lineWidth2 = box.getLineWidth();
        int lineWidth3 = box.getLineWidth();
        int lineWidth4 = box.getLineWidth();
        int lineColor1 = box.getForeColor();
        int lineColor2 = box.getForeColor();
        int lineColor3 = box.getForeColor();
        int lineColor4 = box.getForeColor();
        int backColor = box.getBackColor();
        this.borders = new Adornment(topStyle, leftStyle, bottomStyle, rightStyle, lineWidth1, lineWidth2, lineWidth3, lineWidth4, lineColor1, lineColor2, lineColor3, lineColor4, backColor);
      }
    }

    /// <summary>
    /// Cloning goes through CreateCopy and so has the same limits.
    /// </summary>
    public override object clone() => this.CreateCopy();
  }
}
