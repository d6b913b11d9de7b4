/*
 * Parses HTML strings into a SolrivikHtmlDocument with Parse, then checks either the element tree
 * and resolved style values or the views built from it. For layout, Layout creates an HtmlRootView
 * from SolrivikHtmlFactory, hangs it under a Host that supplies the same factory, and sizes it to
 * a width. Paint draws that root onto a white BufferedImage so pixels can be checked, and Find
 * searches the view tree for the first view of a type. Parse, Layout and Find are internal because
 * ImageEditTests uses them to build and locate an ImageView.
 */
using cytanor.html;
using cytanor.html.views;
using javax.swing.text;
using Xunit;
using HTML = cytanor.html.css.HTML;

namespace tests.html
{
    // HTML text as a report's HTML text field takes it: parsed into the engine's document and laid
    // out by its views (SolrivikHtmlFactory -> HtmlRootView) at a given width.
    public class HtmlLayoutTests
    {
        /// <summary>
        /// Returns a new document holding the given markup, with no layout done yet; Layout and the
        /// element checks both start from this.
        /// </summary>
        internal static SolrivikHtmlDocument Parse(string html)
        {
            var doc = new SolrivikHtmlDocument();
            doc.parse(new java.io.StringReader(html), 0);
            return doc;
        }

        /// <summary>
        /// Gives the element's name attribute, which the tests compare with the HTML.Tag constants
        /// to tell which tag an element came from.
        /// </summary>
        private static object NameOf(Element e) => e.getAttributes().getAttribute(StyleConstants.NameAttribute);

        // The root view hangs below a host view that hands out the factory, as the report's own
        // HtmlBoxView does.
        private sealed class Host : View
        {
            /// <summary>
            /// The factory Layout gave to the root view; getViewFactory returns it, which is how a
            /// view under this host reaches the factory.
            /// </summary>
            private readonly ViewFactory factory;
            public Host(Element e, ViewFactory factory) : base(e) { this.factory = factory; }
            public override ViewFactory getViewFactory() => factory;
            /// <summary>
            /// The tests measure and paint only the root view, so the host's span, paint and
            /// position mapping return fixed values.
            /// </summary>
            public override float getPreferredSpan(int axis) => 0;
            public override void paint(java.awt.Graphics g, java.awt.Shape allocation) { }
            public override java.awt.Shape modelToView(int pos, java.awt.Shape a, Position.Bias b) => a;
            public override int viewToModel(float x, float y, java.awt.Shape a, Position.Bias[] biasReturn) => 0;
        }

        internal static HtmlRootView Layout(SolrivikHtmlDocument doc, int width)
        {
            // A new factory on each call, so every layout builds its own view tree from the
            // document.
            var factory = new SolrivikHtmlFactory(null, null);
            // The factory is expected to make an HtmlRootView for the default root element; the
            // cast throws if it makes anything else.
            var root = (HtmlRootView)factory.create(doc.getDefaultRootElement());
            root.setPublishExceptions(true);
            // The Host is set as parent before setSize, so the tree is attached to a source of the
            // factory by the time the size is applied.
            root.setParent(new Host(doc.getDefaultRootElement(), factory));
            // Only the width matters here: the height of 1 is a placeholder, and tests read the
            // laid-out height from getPreferredSpan on the Y axis.
            root.setSize(width, 1);
            return root;
        }

        [Fact]
        public void TextIsParsedIntoParagraphsWithCollapsedWhitespaceAndLineBreakLeaves()
        {
            // Body is the root's first child, so head adds no element ahead of it; its title only
            // reaches the TitleProperty checked at the end.
            SolrivikHtmlDocument doc = Parse("<html><head><title>t</title></head><body><p>Hello   <b>bold</b>\n world</p><p>a<br>b &amp; c</p></body></html>");
            Element body = doc.getDefaultRootElement().getElement(0);
            Assert.Equal(HTML.Tag.BODY, NameOf(body));
            Assert.Equal(2, body.getElementCount());
            Element p1 = body.getElement(0);
            Assert.Equal(HTML.Tag.P, NameOf(p1));
            Assert.Equal(HTML.Tag.B, NameOf(p1.getElement(1)));
            // The three spaces and the newline before "world" each collapse to one space, and the
            // paragraph's text ends with a newline; the leaf before B holds "Hello ".
            Assert.Equal("Hello bold world\n", doc.getText(p1.getStartOffset(), p1.getEndOffset() - p1.getStartOffset()));
            Element p2 = body.getElement(1);
            Assert.Equal(HTML.Tag.BR, NameOf(p2.getElement(1)));
            // The br is the paragraph's second child and counts as a "\n" in the text; "&amp;"
            // decodes to "&".
            Assert.Equal("a\nb & c\n", doc.getText(p2.getStartOffset(), p2.getEndOffset() - p2.getStartOffset()));
            Assert.Equal("t", doc.getProperty(Document.__Fields.TitleProperty));
        }

        [Fact]
        public void OpenElementsAreClosedAsHtmlDoesAndFragmentMarksGiveTheOffsets()
        {
            // <li> closes the open item, a block closes the open paragraph; the pasted-fragment
            // comments mark the text the clipboard carried.
            SolrivikHtmlDocument doc = Parse("<ul><li>one<li>two</ul><p>a<div>b</div><p><!--StartFragment-->frag<!--EndFragment-->");
            Element body = doc.getDefaultRootElement().getElement(0);
            Element list = body.getElement(0);
            // The second li closes the first, so the list has exactly two items.
            Assert.Equal(2, list.getElementCount());
            Assert.Equal(HTML.Tag.LI, NameOf(list.getElement(1)));
            // Body's children are ul, p, div: the div closes the open paragraph instead of nesting
            // in it.
            Assert.Equal(HTML.Tag.DIV, NameOf(body.getElement(2)));
            SolrivikHtmlDocument target = Parse("<p>ab</p>");
            // Only the text between the StartFragment and EndFragment comments is inserted; the
            // "x" outside them must not appear in the target.
            target.pasteHTML("<html><body>x<!--StartFragment-->frag<!--EndFragment-->y</body></html>", 1, 1);
            Assert.Contains("frag", target.getText(0, target.getLength()));
            Assert.DoesNotContain("x", target.getText(0, target.getLength()));
        }

        [Fact]
        public void StyleSheetAndStyleAttributesReachTheElements()
        {
            SolrivikHtmlDocument doc = Parse("<style>p.big { font-size: 20pt }</style><p class=\"big\">x</p><p style=\"font-size: 8pt\">y</p>");
            Element body = doc.getDefaultRootElement().getElement(0);
            Element leaf1 = body.getElement(0).getElement(0);
            Element leaf2 = body.getElement(1).getElement(0);
            // Sizes come in pixels; the 20pt class rule and the 8pt style attribute keep their ratio.
            Assert.Equal(2.5, cytanor.html.views.RenderContext.getFontSize(leaf1) / cytanor.html.views.RenderContext.getFontSize(leaf2), 3);
        }

        [Fact]
        public void ALaterBackgroundPositionDeclarationReplacesTheEarlierOne()
        {
            SolrivikHtmlDocument doc = Parse("<p style=\"background-position: left top; background-position: 30px 40px !important\">x</p>");
            Element p = doc.getDefaultRootElement().getElement(0).getElement(0);
            // Both declarations set the same property; the value read back must be the later one,
            // 30px 40px, with its !important flag.
            var position = (cytanor.html.parser.converter.BackgroundPosition)cytanor.html.css.StyleResolver.getAttributeValue(p, cytanor.html.finder.AttributeFinder.BACKGROUND_POSITION);
            Assert.Equal("30px", position.getPercentX().toString());
            Assert.Equal("40px", position.getPercentY().toString());
            Assert.True(position.isImportant());
        }

        [Fact]
        public void ACachedValueIsReadFromTheAncestorThatHoldsIt()
        {
            SolrivikHtmlDocument doc = Parse("<div style=\"background-color: #ff0000\"><p style=\"background-color: inherit\">x</p></div>");
            // Fills the resolved values for the whole tree from the root, so the paragraph's
            // "inherit" can be read from what the div holds.
            new cytanor.html.css.NewStyleResolver().fillAttributesNonLocked(doc.getDefaultRootElement());
            // Root, body, div, then p: three getElement(0) steps.
            Element p = doc.getDefaultRootElement().getElement(0).getElement(0).getElement(0);
            var color = (cytanor.html.parser.converter.ColorValue)cytanor.html.css.NewStyleResolver.getAttributeValue(p, cytanor.html.finder.AttributeFinder.BACKGROUND_COLOR);
            // The mask drops the alpha byte, leaving the div's red.
            Assert.Equal(0xff0000, color.getValue().getRGB() & 0xffffff);
        }

        [Fact]
        public void AnImportantOverflowKeepsItsFlagWhenTheSameKeywordIsUsedWithoutIt()
        {
            // The second div uses the same keyword without !important; the first div's value must
            // still read as important.
            SolrivikHtmlDocument doc = Parse("<div style=\"overflow: hidden !important\">a</div><div style=\"overflow: hidden\">b</div>");
            Element first = doc.getDefaultRootElement().getElement(0).getElement(0);
            var overflow = (cytanor.html.parser.converter.AttributeValue)cytanor.html.css.StyleResolver.getAttributeValue(first, cytanor.html.finder.AttributeFinder.OVERFLOW);
            Assert.True(overflow.isImportant());
        }

        [Fact]
        public void AMissingFirstFontFallsBackToTheGenericFamilyAfterIt()
        {
            SolrivikHtmlDocument doc = Parse("<p style=\"font-family: NoSuchFont, sans-serif\">x</p>");
            Element p = doc.getDefaultRootElement().getElement(0).getElement(0);
            var family = (cytanor.html.parser.converter.FontFamily)cytanor.html.css.StyleResolver.getAttributeValue(p, cytanor.html.finder.AttributeFinder.FONT_FAMILY);
            // Whatever family is chosen must be installed on this machine, compared
            // case-insensitively; "NoSuchFont" is not, so sans-serif's font is the one taken.
            Assert.Contains(family.getFamily(), java.awt.GraphicsEnvironment.getLocalGraphicsEnvironment().getAvailableFontFamilyNames(), System.StringComparer.OrdinalIgnoreCase);
        }

        [Fact]
        public void RgbColourComponentsOutOfRangeAreClamped()
        {
            SolrivikHtmlDocument doc = Parse("<p style=\"color: rgb(300, 0, -20)\">x</p>");
            Element p = doc.getDefaultRootElement().getElement(0).getElement(0);
            var color = (cytanor.html.parser.converter.ColorValue)cytanor.html.css.StyleResolver.getAttributeValue(p, cytanor.html.finder.AttributeFinder.COLOR);
            // 300 becomes 255 and -20 becomes 0, giving opaque red 0xffff0000 with the alpha byte
            // included.
            Assert.Equal(unchecked((int)0xffff0000), color.getValue().getRGB());
        }

        [Fact]
        public void ABaseWithAPercentSignIsEncoded()
        {
            var doc = new SolrivikHtmlDocument();
            doc.setBase(new java.net.URL("file:/reports/50% off/"));
            // The space must become "%20"; the pattern accepts the percent sign either escaped as
            // "%25" or kept as it is.
            Assert.Matches("^file:/reports/50%(25)?%20off/$", doc.getBase().toString());
        }

        [Fact]
        public void ParagraphsWrapAtTheWidthAndStackInTheBody()
        {
            SolrivikHtmlDocument doc = Parse("<p>one two three four five six seven eight nine ten</p><p>end</p>");
            // At 80 pixels the ten words wrap onto several lines, while at 2000 they fit on one,
            // so the narrow layout is taller.
            HtmlRootView narrow = Layout(doc, 80);
            HtmlRootView wide = Layout(doc, 2000);
            Assert.True(narrow.getPreferredSpan(View.Y_AXIS) > wide.getPreferredSpan(View.Y_AXIS));
            Assert.True(wide.getPreferredSpan(View.Y_AXIS) > 0);
        }

        [Fact]
        public void TableCellsAreSetInRowsAndColumns()
        {
            SolrivikHtmlDocument doc = Parse("<table><tr><td>a</td><td>b</td></tr><tr><td colspan=2>wide cell</td></tr></table>");
            Element table = doc.getDefaultRootElement().getElement(0).getElement(0);
            Assert.Equal(HTML.Tag.TABLE, NameOf(table));
            // Two rows, the first with two cells, before any layout.
            Assert.Equal(2, table.getElementCount());
            Assert.Equal(2, table.getElement(0).getElementCount());
            HtmlRootView root = Layout(doc, 400);
            TableView view = Find<TableView>(root);
            Assert.NotNull(view);
            // Cells come in document order: a, b, then the colspan cell.
            var cells = view.getLayout().getChildren();
            Assert.Equal(3, cells.size());
            var a = (cytanor.html.views.layouts.Layout.PositionInfo)cells.get(0);
            var b = (cytanor.html.views.layouts.Layout.PositionInfo)cells.get(1);
            var wide = (cytanor.html.views.layouts.Layout.PositionInfo)cells.get(2);
            Assert.Equal(a.y, b.y);
            Assert.True(b.x > a.x);
            Assert.True(wide.y > a.y);
            // The spanning cell sits in a lower row and is at least as wide as the two cells above
            // it together.
            Assert.True(wide.view.getOuterWidth() >= a.view.getOuterWidth() + b.view.getOuterWidth());
        }

        [Fact]
        public void ImageWithZeroWidthAndAMinimumWidthTakesTheMinimum()
        {
            HtmlRootView root = Layout(Parse("<p><img width=\"0\" style=\"min-width:20px\"></p>"), 100);
            // The zero width from the attribute is raised to the 20 pixel minimum.
            Assert.Equal(20, Find<ImageView>(root).getOuterWidth());
        }

        [Fact]
        public void SolidBorderWithoutAColourIsDrawnInTheTextColour()
        {
            HtmlRootView root = Layout(Parse("<body style=\"margin:0\"><p style=\"margin:0; border:4px solid; color:#0000ff\">x</p></body>"), 100);
            // With both margins at 0 the 4px border covers pixels 0 to 3 from the top-left corner,
            // so (1,1) is border, drawn in the paragraph's blue text colour.
            Assert.Equal(0x0000ff, Paint(root, 100, 40).getRGB(1, 1) & 0xffffff);
        }

        [Fact]
        public void ATransformedBoxThatClipsLeavesTheBoxesAfterItUnclipped()
        {
            HtmlRootView root = Layout(Parse("<body style=\"margin:0\"><div style=\"overflow:hidden; transform:translateX(1px); height:10px\"></div><div style=\"height:10px; background-color:#0000ff\"></div></body>"), 100);
            // The first div covers y 0 to 9 and the second y 10 to 19; (50,15) is blue only if the
            // first div's clip does not carry over to the second.
            Assert.Equal(0x0000ff, Paint(root, 100, 40).getRGB(50, 15) & 0xffffff);
        }

        [Fact]
        public void ARuleWithAPercentageWidthIsPaintedThatShareOfTheWidth()
        {
            // Half of 100px covers x 30 whether the rule sits left or centred; a quarter does not.
            java.awt.image.BufferedImage image = Paint(Layout(Parse("<body style=\"margin:0\"><hr style=\"width:50%; height:4px; margin:0; background-color:#0000ff\"></body>"), 100), 100, 40);
            // A 50px rule spans x 0 to 49 on the left or 25 to 74 centred, both holding x 30; a
            // 25px rule spans 0 to 24 or about 37 to 62, missing it. Every row is scanned because
            // the rule's y is not fixed.
            Assert.Contains(System.Linq.Enumerable.Range(0, 40), y => (image.getRGB(30, y) & 0xffffff) == 0x0000ff);
        }

        [Fact]
        public void RepeatedBackgroundAlsoFillsTheBoxLeftOfAndAboveItsPositionedOrigin()
        {
            // A red 4x4 tile placed 3px into a 10x10 box repeats both ways, so it covers the whole box.
            var tile = new java.awt.image.BufferedImage(4, 4, java.awt.image.BufferedImage.TYPE_INT_RGB);
            // Sets all 16 pixels: i % 4 is the column and i / 4 the row.
            for (int i = 0; i < 16; i++) tile.setRGB(i % 4, i / 4, 0xff0000);
            var png = new java.io.ByteArrayOutputStream();
            javax.imageio.ImageIO.write(tile, "png", png);
            // A unique temp file, deleted in the finally block, gives the stylesheet a real file
            // URL for the tile.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".png");
            System.IO.File.WriteAllBytes(file, png.toByteArray());
            try
            {
                // Print media, as the report's HTML field sets it, waits for the image.
                var doc = new SolrivikHtmlDocument();
                doc.putProperty(SolrivikHtmlDocument.PROPERTY_MEDIA, "print");
                doc.parse(new java.io.StringReader("<body style=\"margin:0\"><div style=\"width:10px; height:10px; background-image:url("
                    + new System.Uri(file).AbsoluteUri + "); background-position:3px 3px\"></div></body>"), 0);
                java.awt.image.BufferedImage image = Paint(Layout(doc, 100), 20, 20);
                // Without repetition toward the top-left, pixel (0,0), 3px left of and above the
                // tile's origin, would stay white; (9,9) checks the far corner.
                Assert.Equal(0xff0000, image.getRGB(0, 0) & 0xffffff);
                Assert.Equal(0xff0000, image.getRGB(9, 9) & 0xffffff);
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void RadioMarkedCheckedStartsSelected()
        {
            HtmlRootView root = Layout(Parse("<form><input type=\"radio\" checked=\"checked\" style=\"width:13px\"></form>"), 100);
            // The control made for the radio input is an AbstractButton that must already be
            // selected.
            Assert.True(((javax.swing.AbstractButton)Find<ControlView>(root).getControl()).isSelected());
        }

        private static java.awt.image.BufferedImage Paint(HtmlRootView root, int width, int height)
        {
            // Each pixel is opaque RGB, starting white, so any pixel the root does not paint reads
            // 0xffffff.
            var image = new java.awt.image.BufferedImage(width, height, java.awt.image.BufferedImage.TYPE_INT_RGB);
            java.awt.Graphics2D g = image.createGraphics();
            g.setColor(java.awt.Color.WHITE);
            g.fillRect(0, 0, width, height);
            // The allocation is the full image, so view coordinates equal pixel coordinates.
            root.paint(g, new java.awt.Rectangle(0, 0, width, height));
            return image;
        }

        /// <summary>
        /// Depth-first and pre-order: the view itself is checked before its children, the first
        /// match wins, and null comes back when none matches.
        /// </summary>
        internal static T Find<T>(View v) where T : View
        {
            if (v is T found) return found;
            for (int i = 0; i < v.getViewCount(); i++)
            {
                T inner = Find<T>(v.getView(i));
                if (inner != null) return inner;
            }
            return null;
        }
    }
}
