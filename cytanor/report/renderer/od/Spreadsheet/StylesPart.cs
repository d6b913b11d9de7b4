/*
 * Builds the styles.xml part of an OpenDocument spreadsheet, rooted at office:document-styles. The
 * constructor registers the namespace declarations as part attributes, and the three setters
 * supply the font faces and two groups of style objects. WriteBody then writes, in order: the
 * stored attributes and version, the font-face declarations, a fixed set of common styles followed
 * by the supplied styles, a page layout built from the writer's page settings, and two master
 * pages. All three collections must be set before WriteBody runs, because it iterates them without
 * a null check.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using java.util;

namespace cytanor.report.renderer.od.Spreadsheet
{
    [SourceFile("SourceFile")]
    internal class StylesPart : OdfPartBase
    {
        /// <summary>
        /// Font-face entries written inside office:font-face-decls. The field is null until
        /// SetFontFaces is called.
        /// </summary>
        [Signature("Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;")]
        private java.util.Collection fontFaces;

        /// <summary>
        /// Styles written inside office:styles after the fixed built-in styles and before
        /// secondaryStyles.
        /// </summary>
        [Signature("Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;")]
        private java.util.Collection primaryStyles;

        /// <summary>
        /// Written right after primaryStyles, still inside office:styles, before the line-end
        /// marker.
        /// </summary>
        [Signature("Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;")]
        private java.util.Collection secondaryStyles;

        [LineNumberTable(new byte[] { 159, 136, 66, 148, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 113, 115 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal StylesPart(OdsWriter writer) : 
                base(writer, "styles.xml", "office:document-styles")
        {
            // These prefix-to-URI pairs are only stored here. WriteBody later copies every stored
            // attribute onto the root element, so any prefix the part uses needs an entry here for
            // the output to be namespace-correct XML.
            this.AddAttribute("xmlns:office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
            this.AddAttribute("xmlns:style", "urn:oasis:names:tc:opendocument:xmlns:style:1.0");
            this.AddAttribute("xmlns:text", "urn:oasis:names:tc:opendocument:xmlns:text:1.0");
            this.AddAttribute("xmlns:table", "urn:oasis:names:tc:opendocument:xmlns:table:1.0");
            this.AddAttribute("xmlns:draw", "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0");
            this.AddAttribute("xmlns:fo", "urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0");
            this.AddAttribute("xmlns:xlink", "http://www.w3.org/1999/xlink");
            this.AddAttribute("xmlns:dc", "http://purl.org/dc/elements/1.1/");
            this.AddAttribute("xmlns:meta", "urn:oasis:names:tc:opendocument:xmlns:meta:1.0");
            this.AddAttribute("xmlns:number", "urn:oasis:names:tc:opendocument:xmlns:datastyle:1.0");
            this.AddAttribute("xmlns:presentation", "urn:oasis:names:tc:opendocument:xmlns:presentation:1.0");
            this.AddAttribute("xmlns:svg", "urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0");
            this.AddAttribute("xmlns:chart", "urn:oasis:names:tc:opendocument:xmlns:chart:1.0");
            this.AddAttribute("xmlns:dr3d", "urn:oasis:names:tc:opendocument:xmlns:dr3d:1.0");
            this.AddAttribute("xmlns:math", "http://www.w3.org/1998/Math/MathML");
            this.AddAttribute("xmlns:form", "urn:oasis:names:tc:opendocument:xmlns:form:1.0");
            this.AddAttribute("xmlns:script", "urn:oasis:names:tc:opendocument:xmlns:script:1.0");
            this.AddAttribute("xmlns:ooo", "http://openoffice.org/2004/office");
            this.AddAttribute("xmlns:ooow", "http://openoffice.org/2004/writer");
            this.AddAttribute("xmlns:oooc", "http://openoffice.org/2004/calc");
            this.AddAttribute("xmlns:dom", "http://www.w3.org/2001/xml-events");
            this.AddAttribute("xmlns:rpt", "http://openoffice.org/2005/report");
            this.AddAttribute("xmlns:of", "urn:oasis:names:tc:opendocument:xmlns:of:1.2");
            this.AddAttribute("xmlns:xhtml", "http://www.w3.org/1999/xhtml");
            this.AddAttribute("xmlns:grddl", "http://www.w3.org/2003/g/data-view#");
        }

        [Signature("(Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;)V")]
        [LineNumberTable(new byte[] { 159, 43, 162, 104 })]
        internal virtual void SetFontFaces(java.util.Collection c)
        {
            // The collection is kept by reference, so any changes the caller makes to it before
            // WriteBody appear in the output.
            this.fontFaces = c;
        }

        [Signature("(Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;)V")]
        [LineNumberTable(new byte[] { 159, 41, 162, 104 })]
        internal virtual void SetPrimaryStyles(java.util.Collection c)
        {
            this.primaryStyles = c;
        }

        [Signature("(Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/l;>;)V")]
        [LineNumberTable(new byte[] { 159, 39, 162, 104 })]
        internal virtual void SetSecondaryStyles(java.util.Collection c)
        {
            this.secondaryStyles = c;
        }

        [Throws(new string[] {
            "cytanor.report.ReportException"
        })]
        [LineNumberTable(new byte[] { })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteBody()
        {
            OdsWriter writer = this.GetWriter();
            Map.Entry entry;
            // Copies each stored attribute, which means the namespace declarations from the
            // constructor, onto the root element. The attributes follow the iteration order of the
            // map that GetAttributes returns. The root element must already be open when WriteBody
            // starts, because these are written as its attributes.
            for (java.util.Iterator iterator = this.GetAttributes().entrySet().iterator(); iterator.hasNext(); writer.WriteAttribute((string)entry.getKey(), (string)entry.getValue()))
            {
                entry = (Map.Entry)iterator.next();
            }
            // The version and the GRDDL transformation also go on the root element, after the
            // namespace declarations.
            writer.WriteAttribute("office:version", "1.2");
            writer.WriteAttribute("grddl:transformation", "http://docs.oasis-open.org/office/1.2/xslt/odf2rdf.xsl");
            writer.StartElement("office:font-face-decls");
            // Each font face writes itself through InvokeWriteOpen. An empty collection leaves an
            // empty office:font-face-decls element, while a null one throws before anything inside
            // it is written.
            java.util.Iterator iterator2 = this.fontFaces.iterator();
            while (iterator2.hasNext())
            {
                IStyleOwner fontFace = (IStyleOwner)iterator2.next();
                fontFace.InvokeWriteOpen();
            }
            writer.EndElement();
            // office:styles holds, in this order: the default cell style, the number and currency
            // formats, the named cell styles, the supplied styles and a line-end marker.
            writer.StartElement("office:styles");
            // The default cell style sets two decimal places, a tab stop distance, and fonts and
            // languages for Western, Asian and complex scripts. Cells use these unless a named
            // style overrides them.
            writer.StartElement("style:default-style");
            writer.WriteAttribute("style:family", "table-cell");
            writer.StartElement("style:table-cell-properties");
            writer.WriteAttribute("style:decimal-places", "2");
            writer.EndElement();
            writer.StartElement("style:paragraph-properties");
            writer.WriteAttribute("style:tab-stop-distance", "1.25cm");
            writer.EndElement();
            writer.StartElement("style:text-properties");
            writer.WriteAttribute("style:font-name", "Arial");
            writer.WriteAttribute("fo:language", "de");
            writer.WriteAttribute("fo:country", "DE");
            writer.WriteAttribute("style:font-name-asian", "Lucida Sans Unicode");
            writer.WriteAttribute("style:language-asian", "zh");
            writer.WriteAttribute("style:country-asian", "CN");
            writer.WriteAttribute("style:font-name-complex", "Tahoma");
            writer.WriteAttribute("style:language-complex", "hi");
            writer.WriteAttribute("style:country-complex", "IN");
            writer.EndElement();
            writer.EndElement();
            // Number style N0 shows at least one integer digit and fixes no decimal count.
            writer.StartElement("number:number-style");
            writer.WriteAttribute("style:name", "N0");
            writer.StartElement("number:number");
            writer.WriteAttribute("number:min-integer-digits", "1");
            writer.EndElement();
            writer.EndElement();
            // N106P0 is the positive form of a currency format: two decimals, digit grouping, then
            // a currency symbol tagged with the de-DE locale. It is not used directly but is
            // reached through the style:map inside N106.
            writer.StartElement("number:currency-style");
            writer.WriteAttribute("style:name", "N106P0");
            writer.WriteAttribute("style:volatile", "true");
            writer.StartElement("number:number");
            writer.WriteAttribute("number:decimal-places", "2");
            writer.WriteAttribute("number:min-integer-digits", "1");
            writer.WriteAttribute("number:grouping", "true");
            writer.EndElement();
            writer.EmptyElement("number:text");
            writer.StartElement("number:currency-symbol");
            writer.WriteAttribute("number:language", "de");
            writer.WriteAttribute("number:country", "DE");
            writer.WriteText("");
            writer.EndElement();
            writer.EndElement();
            // N106 formats negative values: red text, a literal minus, then the same number and
            // symbol layout as N106P0.
            writer.StartElement("number:currency-style");
            writer.WriteAttribute("style:name", "N106");
            writer.StartElement("style:text-properties");
            writer.WriteAttribute("fo:color", "#ff0000");
            writer.EndElement();
            writer.StartElement("number:text");
            writer.WriteText("-");
            writer.EndElement();
            writer.StartElement("number:number");
            writer.WriteAttribute("number:decimal-places", "2");
            writer.WriteAttribute("number:min-integer-digits", "1");
            writer.WriteAttribute("number:grouping", "true");
            writer.EndElement();
            writer.EmptyElement("number:text");
            writer.StartElement("number:currency-symbol");
            writer.WriteAttribute("number:language", "de");
            writer.WriteAttribute("number:country", "DE");
            writer.WriteText("");
            writer.EndElement();
            // The map switches any value of zero or more to N106P0, so only negatives keep N106's
            // red minus form. For example, 12.5 passes value()>=0 and uses N106P0, while -12.5
            // fails it and is shown in red with the leading minus.
            writer.StartElement("style:map");
            writer.WriteAttribute("style:condition", "value()>=0");
            writer.WriteAttribute("style:apply-style-name", "N106P0");
            writer.EndElement();
            writer.EndElement();
            // The named cell styles form an inheritance chain. Result and Heading derive from
            // Default, Result2 derives from Result, and Heading1 derives from Heading. A property
            // set on a parent therefore reaches every style below it unless a child overrides it.
            writer.StartElement("style:style");
            writer.WriteAttribute("style:name", "Default");
            writer.WriteAttribute("style:family", "table-cell");
            writer.StartElement("style:text-properties");
            writer.WriteAttribute("style:font-name-asian", "SimSun");
            writer.EndElement();
            writer.EndElement();
            writer.StartElement("style:style");
            writer.WriteAttribute("style:name", "Result");
            writer.WriteAttribute("style:family", "table-cell");
            writer.WriteAttribute("style:parent-style-name", "Default");
            writer.StartElement("style:text-properties");
            writer.WriteAttribute("fo:font-style", "italic");
            writer.WriteAttribute("style:text-underline-style", "solid");
            writer.WriteAttribute("style:text-underline-width", "auto");
            writer.WriteAttribute("style:text-underline-color", "font-color");
            writer.WriteAttribute("fo:font-weight", "bold");
            writer.EndElement();
            writer.EndElement();
            // Result2 adds nothing to its parent except data style N106, so its cells show
            // Result's italic, bold, underlined text with the signed currency format.
            writer.StartElement("style:style");
            writer.WriteAttribute("style:name", "Result2");
            writer.WriteAttribute("style:family", "table-cell");
            writer.WriteAttribute("style:parent-style-name", "Result");
            writer.WriteAttribute("style:data-style-name", "N106");
            writer.EndElement();
            writer.StartElement("style:style");
            writer.WriteAttribute("style:name", "Heading");
            writer.WriteAttribute("style:family", "table-cell");
            writer.WriteAttribute("style:parent-style-name", "Default");
            writer.StartElement("style:table-cell-properties");
            writer.WriteAttribute("style:text-align-source", "fix");
            writer.WriteAttribute("style:repeat-content", "false");
            writer.EndElement();
            writer.StartElement("style:paragraph-properties");
            writer.WriteAttribute("fo:text-align", "center");
            writer.EndElement();
            writer.StartElement("style:text-properties");
            writer.WriteAttribute("fo:font-size", "16pt");
            writer.WriteAttribute("fo:font-style", "italic");
            writer.WriteAttribute("fo:font-weight", "bold");
            writer.EndElement();
            writer.EndElement();
            // Heading1 inherits Heading's centred, 16pt, italic, bold text and adds only a 90
            // degree rotation.
            writer.StartElement("style:style");
            writer.WriteAttribute("style:name", "Heading1");
            writer.WriteAttribute("style:family", "table-cell");
            writer.WriteAttribute("style:parent-style-name", "Heading");
            writer.StartElement("style:table-cell-properties");
            writer.WriteAttribute("style:rotation-angle", "90");
            writer.EndElement();
            writer.EndElement();
            // The supplied styles follow the built-in ones, primary before secondary, and each
            // writes its own element through WriteElement. A null collection throws here.
            java.util.Iterator iterator3 = this.primaryStyles.iterator();
            while (iterator3.hasNext())
            {
                IStyleOwner primaryStyle = (IStyleOwner)iterator3.next();
                primaryStyle.WriteElement();
            }
            java.util.Iterator iterator4 = this.secondaryStyles.iterator();
            while (iterator4.hasNext())
            {
                IStyleOwner secondaryStyle = (IStyleOwner)iterator4.next();
                secondaryStyle.WriteElement();
            }
            // A triangular line-end marker defined by an SVG path in a 20 by 30 view box. It is
            // the last child of office:styles.
            writer.StartElement("draw:marker");
            writer.WriteAttribute("draw:display-name", "Linienende 1");
            writer.WriteAttribute("draw:name", "Linienende_20_1");
            writer.WriteAttribute("svg:viewBox", "0 0 20 30");
            writer.WriteAttribute("svg:d", "m10 0-10 30h20z");
            writer.EndElement();
            // Closes office:styles, which was opened before the default cell style.
            writer.EndElement();
            writer.StartElement("office:automatic-styles");
            // The page layout takes its width, height and four margins from the writer, each
            // passed through OdFormatter.FormatTwipsWithUnit.
            writer.StartElement("style:page-layout");
            writer.WriteAttribute("style:name", "Mpm1");
            writer.StartElement("style:page-layout-properties");
            writer.WriteAttribute("fo:page-width", OdFormatter.FormatTwipsWithUnit(writer.GetPageWidth()));
            writer.WriteAttribute("fo:page-height", OdFormatter.FormatTwipsWithUnit(writer.GetPageHeight()));
            writer.WriteAttribute("fo:margin-top", OdFormatter.FormatTwipsWithUnit(writer.getMarginTop()));
            writer.WriteAttribute("fo:margin-bottom", OdFormatter.FormatTwipsWithUnit(writer.getMarginBottom()));
            writer.WriteAttribute("fo:margin-left", OdFormatter.FormatTwipsWithUnit(writer.getMarginLeft()));
            writer.WriteAttribute("fo:margin-right", OdFormatter.FormatTwipsWithUnit(writer.getMarginRight()));
            // The orientation attribute is written only for landscape pages; otherwise it is left
            // out.
            if (writer.IsLandscape())
            {
                writer.WriteAttribute("style:print-orientation", "landscape");
            }
            writer.WriteAttribute("style:writing-mode", "lr-tb");
            // These three EndElement calls close, in turn, the layout properties, the page layout
            // and office:automatic-styles.
            writer.EndElement();
            writer.EndElement();
            writer.EndElement();
            writer.StartElement("office:master-styles");
            // The Default master page uses layout Mpm1 and hides its header, its footer and their
            // left-page variants. The hidden header still carries a sheet-name field, and the
            // hidden footer a page-number field.
            writer.StartElement("style:master-page");
            writer.WriteAttribute("style:name", "Default");
            writer.WriteAttribute("style:page-layout-name", "Mpm1");
            writer.StartElement("style:header");
            writer.WriteAttribute("style:display", "false");
            writer.StartElement("text:p");
            writer.StartElement("text:sheet-name");
            writer.WriteText("???");
            writer.EndElement();
            writer.EndElement();
            writer.EndElement();
            writer.StartElement("style:header-left");
            writer.WriteAttribute("style:display", "false");
            writer.EndElement();
            writer.StartElement("style:footer");
            writer.WriteAttribute("style:display", "false");
            writer.StartElement("text:p");
            writer.WriteText("Seite ");
            writer.StartElement("text:page-number");
            writer.WriteText("1");
            writer.EndElement();
            writer.EndElement();
            writer.EndElement();
            writer.StartElement("style:footer-left");
            writer.WriteAttribute("style:display", "false");
            writer.EndElement();
            writer.EndElement();
            // The Report master page keeps its header and footer visible. The header's left region
            // holds the sheet name followed by the title in parentheses, and the footer holds the
            // page number, a slash and the page count. Only the left-page variants are hidden.
            writer.StartElement("style:master-page");
            writer.WriteAttribute("style:name", "Report");
            writer.WriteAttribute("style:page-layout-name", "Mpm2");
            writer.StartElement("style:header");
            writer.StartElement("style:region-left");
            writer.StartElement("text:p");
            writer.StartElement("text:sheet-name");
            writer.WriteText("???");
            writer.EndElement();
            writer.WriteText(" (");
            writer.StartElement("text:title");
            writer.WriteText("???");
            writer.EndElement();
            writer.WriteText(")");
            writer.EndElement();
            writer.EndElement();
            writer.EndElement();
            writer.StartElement("style:header-left");
            writer.WriteAttribute("style:display", "false");
            writer.EndElement();
            writer.StartElement("style:footer");
            writer.StartElement("text:p");
            writer.WriteText("Seite ");
            writer.StartElement("text:page-number");
            writer.WriteText("1");
            writer.EndElement();
            writer.WriteText(" / ");
            writer.StartElement("text:page-count");
            writer.WriteText("99");
            writer.EndElement();
            writer.EndElement();
            writer.EndElement();
            writer.StartElement("style:footer-left");
            writer.WriteAttribute("style:display", "false");
            writer.EndElement();
            writer.EndElement();
        }
    }
}
