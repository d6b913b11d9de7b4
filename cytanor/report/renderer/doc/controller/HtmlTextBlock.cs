/*
 * Lays out an HTML field once and then hands out its rendered height in slices, so one field can
 * be split over several fragments. Construction runs the layout at the given width and keeps the
 * total height, the body markup and a font layout. Callers then alternate ReserveLength and
 * TakeFragment, and each fragment carries the same markup with a growing start offset. GetOrCreate
 * keeps one block on the formatter until its offset reaches the total, then builds a fresh one.
 */
#nullable disable
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.font.layout;
using cytanor.html;
using cytanor.html.css;
using cytanor.html.utils;
using cytanor.report.layout.richhtml;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.@base;
using java.io;
using java.lang;
using javax.swing.text;

namespace cytanor.report.renderer.doc.controller
{
    [SourceFile("SourceFile")]
    public class HtmlTextBlock : Object
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private FieldFormatter formatter;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string html;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private FontLayout fontLayout;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int totalLength;
        /// <summary>
        /// Set by each ReserveLength and not reset by TakeFragment, so taking twice without
        /// reserving again advances by the same amount twice.
        /// </summary>
        private int reservedLength;
        private int offset;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 113, 130, 121, 116, 119 })]
        [DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })]
        internal virtual TextRunCommand TakeFragment()
        {
            // The fragment starts at the current offset, and then the offset moves on by the last
            // reserved length. With a total of 1000, reserving 600 and taking leaves the offset at
            // 600. A later reserve of 600 is cut to 400, and the next take completes the block.
            TextRunCommand fragment = new TextRunCommand(html, fontLayout, offset);
            offset += reservedLength;
            // The flag is computed after the offset moves, so it becomes true only once the last
            // slice has been taken.
            ElementUtil.SetInverseFlag(formatter.GetElement(), IsComplete());
            return fragment;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        [Signature("(Lcom/solrivik/report/bc<*>;Ljava/lang/String;Lcom/solrivik/report/renderer/doc/y;L" + "com/solrivik/report/renderer/base/k;I)Lcom/solrivik/report/renderer/doc/controller/ai" + ";")]
        [LineNumberTable(new byte[] { 159, 121, 162, 104, 108, 109, 136 })]
        [DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })]
        internal static HtmlTextBlock GetOrCreate(ReportRendererBase renderer, string source, IRendererCapabilities capabilities, FieldFormatter formatter, int width) /*throws ReportException*/
        {
            // A missing or fully used block is replaced and stored on the formatter, so later
            // calls continue where the last fragment ended.
            HtmlTextBlock block = formatter.GetController();
            if (block == null || block.IsComplete())
            {
                block = new HtmlTextBlock(renderer, source, capabilities, formatter, width);
                formatter.SetController(block);
            }
            return block;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(109)]
        public virtual int ReserveLength(int requested)
        {
            // Never grants more than what remains: with 300 left, a request of 500 returns 300,
            // and with nothing left it returns 0.
            int reserved = Math.min(totalLength - offset, requested);
            reservedLength = reserved;
            return reserved;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        [Signature("(Lcom/solrivik/report/bc<*>;Ljava/lang/String;Lcom/solrivik/report/renderer/doc/y;L" + "com/solrivik/report/renderer/base/k;I)V")]
        [LineNumberTable(new byte[] { 159, 128, 66, 105, 105, 110, 135, 141, 109, 104, 
        142, 105, 105, 105, 116, 118 })]
        private HtmlTextBlock(ReportRendererBase renderer, string source, IRendererCapabilities capabilities, FieldFormatter formatter, int width) /*throws ReportException*/
        {
            this.formatter = formatter;
            FieldElement field = (FieldElement) formatter.GetElement();
            RichHtmlLayout layout = new RichHtmlLayout();
            layout.RenderField(field, source, width, renderer);
            // The rendered height is the total that reserved lengths are measured against.
            totalLength = layout.GetRenderedHeight();
            SolrivikHtmlDocument document = layout.GetDocument();
            html = ExtractBodyHtml(document, source);
            string fontName = FontFormulas.GetFontName(field);
            int fontStyle = FontFormulas.GetFontStyleFlags(field);
            int fontSize = FontFormulas.GetEffectiveFontSizeTwips(field);
            SessionFontFlyweight font = capabilities.CreateElement(fontName, fontStyle, fontSize, "");
            fontLayout = new FontLayout(font, FontFormulas.GetFontColor(field), fontStyle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 110, 162, 106, 99, 108, 105, 120, 99, 227, 
        60, 231, 71, 100, 195, 104, 137, 146, 104, 103, 107, 105, 109, 104, 
        127, 9, 99, 136 })]
        private static string ExtractBodyHtml(SolrivikHtmlDocument ihd, string str)
        {
            // Looks for the first BODY child of the first root element; if there is none, the
            // source string comes back unchanged and no image inlining happens.
            javax.swing.text.Element root = ihd.getRootElements()[0];
            javax.swing.text.Element body = null;
            for (int index = 0; index < root.getElementCount(); ++index)
            {
                javax.swing.text.Element child = root.getElement(index);
                if (child.getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.BODY)
                {
                    body = child;
                    break;
                }
            }
            if (body == null)
                return str;
            // Images are inlined and the indent is set to 0; with inline mode and an empty line
            // separator, this writes the body markup as a single line.
            new ImageInliner().inlineImages(ihd);
            ihd.putProperty(SolrivikHtmlDocument.PROPERTY_INDENT_SPACE, Integer.valueOf(0));
            try
            {
                StringWriter stringWriter = new StringWriter();
                SolrivikHtmlWriter.setSorted(true);
                SolrivikHtmlWriter solrivikHtmlWriter = new SolrivikHtmlWriter(stringWriter, body);
                solrivikHtmlWriter.setInlineMode(true);
                solrivikHtmlWriter.setLineSeparator("");
                solrivikHtmlWriter.write();
                return stringWriter.toString();
            }
            catch (Exception ex)
            {
                BaseUtils.printStackTrace(ex);
                return str;
            }
        }

        [LineNumberTable(100)]
        private bool IsComplete()
        {
            return offset == totalLength;
        }
    }
}
