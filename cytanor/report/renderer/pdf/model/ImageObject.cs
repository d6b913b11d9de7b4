/*
 * Holds an ordered list of page references and writes them as a count and a kids array. Unless the
 * renderer's flag two is set, a media box converted from twips to points follows. The width and
 * height are copied from the page bounds at construction and feed the media box and SizeDiffers,
 * while SourceWidth and SourceHeight read the bounds on every call.
 */
using cytanor.report.util;
using cytanor.shared.utils;
using IKVM.Attributes;
using java.util;

#nullable disable
namespace cytanor.report.renderer.pdf.model
{
  [SourceFile("SourceFile")]
  public class ImageObject : PdfDictionary
  {
    [Signature("Ljava/util/List<[B>;")]
    private List kids;
    private int width;
    private int height;
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private PdfDocumentWriter.PageBounds bounds;

    [LineNumberTable(new byte[] {159, 117, 130, 116})]
    public virtual void ReplaceKid(int i, PageObject page)
    {
      // Here i is a 0-based list position, while AddKid hands out order indexes from 1, so the
      // page with order index 3 sits at position 2.
      this.kids.set(i, page.GetReference());
    }

    [LineNumberTable(new byte[] {159, 132, 130, 116, 115})]
    public virtual void AddKid(PageObject page)
    {
      // The order index is 1-based: the first page added gets 1, the second gets 2. The reference
      // is copied now, so SetObjectNumber must already have run, since GetReference is null before
      // it.
      page.SetOrderIndex(this.kids.size() + 1);
      this.kids.add(page.GetReference());
    }

    /// <summary>
    /// Constructed as IndirectFoot, which makes the PdfObject constructor hand this object to the
    /// resources' AddSecondaryItem.
    /// </summary>
    [LineNumberTable(new byte[] {159, 135, 162, 239, 52, 237, 77, 104, 109, 109})]
    protected internal ImageObject(PdfContext context, PdfDocumentWriter.PageBounds pageBounds)
      : base(context, PdfObject.ObjectKind.IndirectFoot)
    {
      this.kids = new ArrayList(1);
      this.bounds = pageBounds;
      this.width = pageBounds.getWidth();
      this.height = pageBounds.getHeight();
    }

    [LineNumberTable(75)]
    public virtual int SourceWidth()
    {
      return this.bounds.getWidth();
    }

    [LineNumberTable(83)]
    public virtual int SourceHeight()
    {
      return this.bounds.getHeight();
    }

    /// <summary>
    /// This returns true when the sizes differ.
    /// </summary>
    [LineNumberTable(93)]
    internal virtual bool SizeDiffers(int i1, int i2) => i1 != this.width || i2 != this.height;

    [LineNumberTable(new byte[] {159, 130, 162, 108, 146, 108, 127, 2, 104, 99, 169, 115, 108, 115, 105, 115, 139})]
    protected internal sealed override void WriteBody(MemoryStream ms)
    {
      ms.write(PdfSyntax.PagesCountKeyData);
      ms.writeIntAsString(this.kids.size());
      ms.write(PdfSyntax.KidsStartData);
      Iterator iterator = this.kids.iterator();
      while (iterator.hasNext())
      {
        byte[] reference = (byte[]) iterator.next();
        ms.write(reference);
      }
      ms.write(93);
      // Flag two skips the media box; the kids array is already closed at this point.
      if (this.GetContext().GetRenderer().GetFlagTwo())
        return;
      ms.write(PdfSyntax.MediaBoxStartData);
      ms.writeFloatAsString((float) UnitConverter.TwipsToPoints(this.width));
      ms.write(32);
      ms.writeFloatAsString((float) UnitConverter.TwipsToPoints(this.height));
      ms.write(93);
    }
  }
}
