/*
 * Models a form XObject with a width and height, also kept multiplied by 20 as twips for painting.
 * Paint draws it through an IInteractivePainter and sets the selection from the On/Off state name
 * first. WriteFlags emits the form dictionary with its bounding box, its lazily built resources
 * and the media box bytes when present. Child forms go into the XObject map under their state name
 * and into the children list.
 */
using cytanor.font.layout;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.pdf;
using cytanor.report.renderer.pdf.interactive;
using cytanor.report.renderer.pdf.interactive.painters;
using cytanor.shared.utils;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;

#nullable disable
namespace cytanor.report.renderer.pdf.model
{
  [SourceFile("SourceFile")]
  public class FormXObject : PageObject
  {
    /// <summary>
    /// Twips from the constructor, used as the painting area.
    /// </summary>
    private int widthTwips;
    private int heightTwips;
    private ResourceMap resources;
    private double width;
    private double height;
    private PdfPageRenderer.SavedState owner;
    private string stateName;
    private BoxStyle style;
    [Signature("Ljava/util/List<Lcom/solrivik/report/renderer/pdf/model/s;>;")]
    private List children;
    private IInteractivePainter painter;
    private FontLayout fontLayout;

    [LineNumberTable(123)]
    public virtual PdfPageRenderer.SavedState GetOwner() => this.owner;

    [LineNumberTable(new byte[] {159, 98, 162, 105, 119, 159, 3})]
    public override ResourceMap GetResources()
    {
      // Built on first request as a Direct map written inside this dictionary, with a Font entry
      // taken from the context's shared resources.
      if (this.resources == null)
      {
        this.resources = new ResourceMap(this.GetContext(), PdfObject.ObjectKind.Direct);
        this.resources.SetEntry("Font", this.GetContext().GetResources().CreateOptionalObject(true));
      }
      return this.resources;
    }

    [Signature("()Ljava/util/List<Lcom/solrivik/report/renderer/pdf/model/s;>;")]
    [LineNumberTable(191)]
    public virtual List GetChildren() => this.children;

    [LineNumberTable(new byte[] {159, 103, 98, 122, 110, 111, 110, 141, 125})]
    public virtual void Paint(PdfPageRenderer renderer, PdfFormField field)
    {
      // The painting area is in twips, with its origin at 0,0.
      java.awt.Rectangle area = new java.awt.Rectangle(0, 0, this.widthTwips, this.heightTwips);
      // Only a state name identical to the "On" or "Off" literal changes the painter's selection;
      // any other name keeps its previous selection. SetPainter must have run before Paint.
      if (this.stateName == (object) "On")
        this.painter.SetSelected(true);
      else if (this.stateName == (object) "Off")
        this.painter.SetSelected(false);
      this.painter.Paint(renderer, area, this.style, field, this.fontLayout);
    }

    [LineNumberTable(new byte[] {159, 110, 162, 104})]
    public virtual void SetOwner(PdfPageRenderer.SavedState owner) => this.owner = owner;

    [LineNumberTable(148)]
    public virtual int GetHeightTwips() => this.heightTwips;

    [LineNumberTable(new byte[] {159, 128, 162, 235, 49, 236, 80, 106, 107, 104, 105, 137, 120, 121})]
    public FormXObject(PdfContext context, string str, double d1, double d2, BoxStyle boxStyle, FontLayout layout)
      : base(context, null)
    {
      this.children = new ArrayList();
      this.width = d1;
      this.height = d2;
      this.stateName = str;
      this.style = boxStyle;
      this.fontLayout = layout;
      // Multiplying by 20 and truncating: a width of 12.37 gives 247.4, stored as 247.
      this.widthTwips = (int) (d1 * 20.0);
      this.heightTwips = (int) (d2 * 20.0);
    }

    [LineNumberTable(139)]
    public virtual string GetStateName() => this.stateName;

    [LineNumberTable(new byte[] {159, 124, 162, 108, 108, 104, 105, 104, 105, 111, 105, 111, 105, 105, 105, 108, 173, 105, 109, 127, 15, 99, 142})]
    protected internal override void WriteFlags(MemoryStream ms)
    {
      ms.writeASCII("<</Type/XObject/Subtype/Form/FormType 1\n");
      ms.writeASCII("/BBox[");
      ms.writeIntAsString(0);
      ms.write(32);
      ms.writeIntAsString(0);
      ms.write(32);
      // The BBox starts at the origin and spans width by height, each with two decimals.
      ms.writeDoubleAsString(this.width, 2, true);
      ms.write(32);
      ms.writeDoubleAsString(this.height, 2, true);
      ms.write(32);
      ms.write(93);
      // Calling GetResources here builds the resource map if it was never requested before.
      if (this.GetResources() != null)
      {
        ms.write(PdfSyntax.ResourcesKeyData);
        this.GetResources().WriteFlags(ms);
      }
      // A media box has its collected bytes passed to ContentStreamWriter with the renderer's flag
      // six, the encryption and this object's number; without one, only the dictionary end is
      // written.
      if (this.GetMediaBox() != null)
      {
        MemoryStream mediaBoxStream = this.GetMediaBox().GetStream();
        ContentStreamWriter.WriteStream(ms, mediaBoxStream.toByteArray(), this.GetContext().GetRenderer().IsFlagSixSet(), this.GetContext().GetEncryption(), this.GetObjectNumber());
      }
      else
        ms.write(PdfSyntax.DictEndData);
    }

    [LineNumberTable(new byte[] {159, 116, 98, 117})]
    public override void AddXObject(PdfImage image) => this.GetXObjects().SetEntry(image.getKey(), image);

    [LineNumberTable(new byte[] {159, 114, 130, 115, 110})]
    public virtual void AddChild(FormXObject child)
    {
      // The XObject entry is keyed by the child's state name, and the list keeps children in call
      // order.
      this.GetXObjects().SetEntry(child.GetStateName(), child);
      this.children.add(child);
    }

    [LineNumberTable(new byte[] {159, 100, 162, 104})]
    public virtual void SetPainter(IInteractivePainter painter) => this.painter = painter;
  }
}
