/*
 * Writes one opacity value as both the PDF fill alpha (/ca) and the stroke alpha (/CA), so fill
 * and stroke get the same transparency. Being a Direct object, it is written inline and not
 * registered with the shared resources.
 */
using cytanor.shared.utils;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

#nullable disable
namespace cytanor.report.renderer.pdf.model
{
  [SourceFile("SourceFile")]
  public class AlphaState : PdfDictionary
  {
    private float alpha;

    [LineNumberTable(new byte[] {159, 138, 130, 111, 105})]
    public AlphaState(PdfContext context, float f)
      : base(context, PdfObject.ObjectKind.Direct)
    {
      this.alpha = f;
    }

    [LineNumberTable(new byte[] {159, 136, 98, 108, 109, 105, 108, 111})]
    protected internal override void WriteBody(MemoryStream ms)
    {
      ms.writeASCII("/ca ");
      ms.writeFloatAsString(this.alpha);
      ms.write(32);
      ms.writeASCII("/CA ");
      ms.writeFloatAsString(this.alpha);
    }
  }
}
