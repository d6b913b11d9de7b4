/*
 * Writes the shared part of a PDF annotation dictionary: a /Rect from four coordinates, an
 * optional /AP dictionary built from the appearance states added through AddAppearance, the
 * current /AS state and the /F flags. WriteDictionaryBody lets the same output go out through the
 * IPdfWritable interface. Bounds set with SetBounds are kept apart from the coordinates written in
 * /Rect.
 */
using cytanor.report.renderer.pdf.interactive;
using cytanor.shared.utils;
using java.awt.geom;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;

#nullable disable
namespace cytanor.report.renderer.pdf.model
{
  [SourceFile("SourceFile")]
  [Implements(new string[] {"cytanor.report.renderer.pdf.model.b"})]
  public abstract class Annotation : PdfDictionary, IPdfWritable
  {
    // Corners in the order /Rect expects (left, bottom, right, top), each written with three
    // decimals.
    private double left;
    private double bottom;
    private double right;
    private double top;
    [Signature("Ljava/util/List<Lcom/solrivik/report/renderer/pdf/interactive/a;>;")]
    private List appearances;
    private string appearanceState;
    private int flags;
    private Rectangle2D bounds;

    [LineNumberTable(93)]
    public virtual AppearanceStates GetAppearance() => this.appearances != null && this.appearances.size() != 0 ? (AppearanceStates) this.appearances.@get(0) : null;

    [LineNumberTable(132)]
    public virtual Rectangle2D GetBounds() => this.bounds;

    [LineNumberTable(new byte[] {159, 129, 66, 108, 111, 105, 111, 105, 111, 105, 111, 140, 124, 108, 127, 2, 136, 104, 108, 136, 131, 105, 108, 105, 255, 7, 69, 105, 108, 143})]
    protected internal override void WriteBody(MemoryStream ms)
    {
      ms.writeASCII("/Type/Annot/Rect[");
      ms.writeDoubleAsString(this.left, 3, true);
      ms.write(32);
      ms.writeDoubleAsString(this.bottom, 3, true);
      ms.write(32);
      ms.writeDoubleAsString(this.right, 3, true);
      ms.write(32);
      ms.writeDoubleAsString(this.top, 3, true);
      ms.writeASCII("]\n");
      if (this.appearances != null && this.appearances.size() != 0)
      {
        ms.writeASCII("/AP<<");
        Iterator iterator = this.appearances.iterator();
        while (iterator.hasNext())
        {
          // Appearances are written in the order they were added.
          AppearanceStates appearance = (AppearanceStates) iterator.next();
          appearance.WriteTo(ms);
          string str = appearance.GetOnState();
          // One appearance without an on-state clears the state for good, so this write and every
          // later one omit /AS.
          if (str == null && this.appearanceState != null)
            this.appearanceState = null;
        }
        ms.write(10);
        ms.writeASCII(">>");
        if (this.appearanceState != null)
          ms.writeASCII(new StringBuilder().append("/AS/").append(this.appearanceState).toString());
      }
      if (this.flags == 0)
        return;
      ms.writeASCII("/F ");
      ms.writeIntAsString(this.flags);
    }

    [LineNumberTable(new byte[] {159, 134, 66, 235, 50, 108, 232, 78, 106, 107, 107, 107})]
    protected internal Annotation(PdfContext context, PdfObject.ObjectKind kind, double d1, double d2, double d3, double d4)
      : base(context, kind)
    {
      // Defaults are state Off and flags 4, the PDF Print bit, so a new annotation prints unless
      // SetFlags changes it; SetFlags(0) drops /F.
      this.appearanceState = "Off";
      this.flags = 4;
      this.left = d1;
      this.bottom = d2;
      this.right = d3;
      this.top = d4;
    }

    [LineNumberTable(new byte[] {159, 114, 98, 105, 140, 110})]
    public virtual void AddAppearance(AppearanceStates appearance)
    {
      // The list is created on first use, so an annotation with no appearances writes no /AP at
      // all.
      if (this.appearances == null)
        this.appearances = new ArrayList();
      this.appearances.add(appearance);
    }

    [LineNumberTable(new byte[] {159, 111, 66, 106})]
    public virtual void WriteDictionaryBody(MemoryStream ms) => this.WriteBody(ms);

    [LineNumberTable(new byte[] {159, 107, 66, 136})]
    public virtual void SetBounds(Rectangle2D rd) => this.bounds = rd;

    [LineNumberTable(new byte[] {159, 105, 98, 104})]
    public virtual void SetFlags(int i) => this.flags = i;
  }
}
