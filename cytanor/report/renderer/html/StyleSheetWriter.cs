/*
 * Collects the CSS classes an HTML report needs and writes them out as style-sheet text. Nine
 * registries each turn one kind of style object into a class name when asked, and later write the
 * rules they gathered to a MemoryStream; this writer just forwards each call to the matching
 * registry. Group styles are kept apart, as a list of layout nodes whose rules are built here from
 * each node's size and content height. FinishStyles resets the nine registries but leaves the
 * group list alone.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime;
using System.Runtime.CompilerServices;
using cytanor.report.renderer.html;
using java.util;
namespace cytanor.report.renderer.html {
    public class StyleSheetWriter {
        /// <summary>
        /// Stores style information for agroupings.
        /// </summary>
        private List groupStyles;
        private cssstyles.OrderedStyleRegistry blockStyles;
        private cssstyles.DocumentStyleRegistry textStyles;
        private cssstyles.ElementStyleRegistry imageStyles;
        private cssstyles.CssClassTable fontStyles;
        private cssstyles.SizeStyleRegistry colorStyles;
        private cssstyles.IndexedStyleRegistry spacingStyles;
        private cssstyles.SectionStyleRegistry positionStyles;
        private cssstyles.LineStyleRegistry listStyles;
        private cssstyles.LocationStyleSheet borderStyles;
        /// <summary>
        /// Holds the same nine registries as the fields so FinishStyles can reset them in one loop;
        /// a registry added as a field must also be placed here to be reset.
        /// </summary>
        private cssstyles.StyleRegistryBase[] registries;


        /// <summary>
        /// The constructor is private, so instances are obtained through Create.
        /// </summary>
        private StyleSheetWriter() {
            this.blockStyles = new cssstyles.OrderedStyleRegistry();
            this.textStyles = new cssstyles.DocumentStyleRegistry();
            this.imageStyles = new cssstyles.ElementStyleRegistry();
            this.fontStyles = new cssstyles.CssClassTable();
            this.colorStyles = new cssstyles.SizeStyleRegistry();
            this.spacingStyles = new cssstyles.IndexedStyleRegistry();
            this.positionStyles = new cssstyles.SectionStyleRegistry();
            this.listStyles = new cssstyles.LineStyleRegistry();
            this.borderStyles = new cssstyles.LocationStyleSheet();
            this.registries = new cssstyles.StyleRegistryBase[9]{
        this.blockStyles,
        this.textStyles,
        this.imageStyles,
        this.fontStyles,
        this.colorStyles,
        this.spacingStyles,
        this.positionStyles,
        this.listStyles,
        this.borderStyles
      };
        }

        internal static StyleSheetWriter Create() => new StyleSheetWriter();

        internal virtual string GetBlockStyle(cytanor.report.renderer.doc.BoxStyle style)
=> this.blockStyles.GetName(style);

        internal virtual string GetTextStyle(cytanor.report.renderer.doc.Adornment adornment) => this.textStyles.GetName(adornment);

        /// <summary>
        /// The border registry is reached through GetOrCreateClassName and WriteStyleSheet, whereas
        /// the other registries use GetName and WriteStyles.
        /// </summary>
        internal virtual string GetBorderStyle(ItemKey key) => this.borderStyles.GetOrCreateClassName(key);

        internal virtual string GetImageStyle(CellBox box) => this.imageStyles.GetName(box);

        internal virtual void WriteBlockStyles(cytanor.shared.utils.MemoryStream ms) => this.blockStyles.WriteStyles(ms);

        internal virtual string GetFontStyle(cytanor.font.layout.FontLayout layout) => this.fontStyles.GetClassName(layout);

        internal virtual void WriteTextStyles(cytanor.shared.utils.MemoryStream ms) => this.textStyles.WriteStyles(ms);

        internal virtual void WriteBorderStyles(cytanor.shared.utils.MemoryStream ms) => this.borderStyles.WriteStyleSheet(ms);

        internal virtual void WriteImageStyles(cytanor.shared.utils.MemoryStream ms) => this.imageStyles.WriteStyles(ms);

        internal virtual void WriteListStyles(cytanor.shared.utils.MemoryStream ms) => this.listStyles.WriteStyles(ms);

        internal virtual void WriteFontStyles(cytanor.shared.utils.MemoryStream ms) => this.fontStyles.WriteStyles(ms);

        internal virtual void WritePositionStyles(cytanor.shared.utils.MemoryStream ms) => this.positionStyles.WriteStyles(ms);

        internal virtual void WriteSpacingStyles(cytanor.shared.utils.MemoryStream ms) => this.spacingStyles.WriteStyles(ms);

        internal virtual string GetPositionStyle(DimensionKey key) => this.positionStyles.GetName(key);

        internal virtual string GetListStyle(cytanor.report.renderer.html.h.HtmlParagraphProperties item) => this.listStyles.GetName(item);

        internal virtual string GetColorStyle(int red, int green, int blue) => this.colorStyles.GetName(red, green, blue);

        internal virtual void WriteColorStyles(cytanor.shared.utils.MemoryStream ms) => this.colorStyles.WriteStyles(ms);

        /// <summary>
        /// The list is created on first use. Nodes are stored as given, and their rules are built
        /// only when WriteGroupStyles runs.
        /// </summary>
        internal virtual void AddGroupStyle(cytanor.report.renderer.html.tree.LayoutNode node) {
            if (this.groupStyles == null)
                this.groupStyles = new ArrayList();
            HtmlDocumentWriter.Log("addGroupStyle: ", node.GetCssClass());
            this.groupStyles.add(node);
        }

        internal virtual void WriteGroupStyles(cytanor.shared.utils.MemoryStream ms) {
            // A list that was never created means no group was added, so no rules are written.
            int count = this.groupStyles == null ? 0 : this.groupStyles.size();
            for (int index = 0; index < count; ++index) {
                HtmlDocumentWriter.WriteNewLine(ms);
                cytanor.report.renderer.html.tree.LayoutNode node = (cytanor.report.renderer.html.tree.LayoutNode)this.groupStyles.get(index);
                // The selector is a class named after the node's HTML id, not the CSS class that
                // is logged when the node is added.
                ms.writeASCII("." + node.GetHtmlId() + "{");
                HtmlDocumentWriter.WriteNewLine(ms);
                HtmlStyleWriter.WriteHorizontalBox(0, node.getWidth(), node.getHeight(), ms, true);
                // The top property is the node's content height rounded to grid units.
                int top = GridUnits.RoundToGridUnits(node.GetContentHeight());
                HtmlStyleWriter.WriteIntProperty("top", top, true, ms, true);
                // Byte 125 is the ASCII closing brace, which ends the rule opened above.
                ms.write(125);
            }
        }

        /// <summary>
        /// Resets every registry in the array. groupStyles is not cleared, so nodes added earlier
        /// stay in the list and are written again by any later WriteGroupStyles.
        /// </summary>
        public virtual void FinishStyles() {
            foreach (cssstyles.StyleRegistryBase registry in this.registries)
                registry.Reset();
        }
    }

}
