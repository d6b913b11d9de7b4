/*
 * Binds a Text element to its section renderer and adds no behaviour of its own; value storage,
 * font layout and reset come from ElementRenderer.
 */
namespace cytanor.report.renderer.@base
{
    using System.Runtime.CompilerServices;
    using IKVM.Attributes;

    /// <summary>
    /// Text renderer.
    /// </summary>
    [Signature("Lcom/solrivik/report/renderer/base/ElementRenderer<Lcom/solrivik/report/Text;>;")]
    [SourceFile("SourceFile")]
    public class TextRenderer : ElementRenderer
    {
        /// <summary>
        /// This constructor is public while the base constructor is internal, so code outside the
        /// assembly can create text renderers.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 137, 66, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextRenderer(SectionRenderer y, Text t)
            : base(y, t) { return; }
    }
}
