/*
 * Supplies font metrics for the spreadsheet renderer: fixed answers to the capability questions, a
 * width of zero for every character, and font elements built from layouts in a font cache that
 * each instance creates through FontProvider2.
 */
using cytanor.font.cache;
using cytanor.font.layout;
using cytanor.report.renderer.doc;

#nullable disable
namespace cytanor.report.renderer.xlsx
{
  internal class TextMeasurer : FontMetricsBase
  {
    private FontCache fontCache;

    internal TextMeasurer() => this.fontCache = FontProvider2.GetInstance().CreateFontCache();

    public override bool IsBoldSupported() => false;

    public override int MeasureChar(int character, bool bold) => 0;

    public override bool SupportsTransparency() => true;

    public override bool SupportsClipping() => true;

    public override bool IsRotationSupported() => true;

    public override bool SupportsImages() => true;

    public override bool SupportsUnicode() => false;

    public override bool SupportsRotatedText() => false;

    public override IRendererCapabilities.ElementKind GetElementKind() => IRendererCapabilities.ElementKind.ResetGroupIndentation2;

    public override SessionFontFlyweight CreateElement(string fontName, int style, int size, string text)
    {
      // The name is resolved first, so the cache is searched by the resolved name; style and size
      // are passed through unchanged.
      string resolvedName = TextUtil.ResolveFontName(fontName);
      return SessionFontFlyweight.GetOrCreate(this.fontCache.GetFontLayout(resolvedName, style, size, false));
    }
  }
}
