/*
 * Provides a popup-menu action for an HTML editor pane that reuses the pane's own "hyperlink"
 * action. The action reports itself enabled only when both ends of the current selection fall
 * inside one and the same anchor element that carries an href. Triggering it forwards the event to
 * whatever action the pane has registered under "hyperlink".
 */
using cytanor.html;
using cytanor.html.css;
using cytanor.html.utils;
using IKVM.Attributes;
using java.awt.@event;
using javax.swing;
using javax.swing.text;
using System.Runtime.CompilerServices;
using System;

namespace cytanor.editor {
    [Serializable]
    public class HyperlinkActionPopup : AbstractAction {
        private const long serialVersionUID = 1428792977186450745L;
        public const string NAME = "popupHyperlinkAction";

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private JEditorPane editor;

        [LineNumberTable(new byte[] {159, 135, 130, 105, 104, 109, 118, 118, 152})]
        public HyperlinkActionPopup(JEditorPane editor)
        {
            this.editor = editor;
            // The accelerator is cleared so the popup entry shows no keyboard shortcut; the label,
            // tooltip and icon come from translation and resource lookups.
            this.putValue("AcceleratorKey", null);
            this.putValue("Name", HtmlEditorUtils.getTranslation("popup.hyperlinkpopup"));
            this.putValue("ShortDescription", HtmlEditorUtils.getTranslation("popup.hyperlinkpopupHelp"));
            this.putValue("SmallIcon", HtmlEditorUtils.getResourceImage("hyperlinkpopupimage.gif"));
        }

        [LineNumberTable(new byte[] {159, 131, 130, 110, 123, 138})]
        private Element findAnchorElement(SolrivikHtmlDocument doc, int offset)
        {
            // Starts at the leaf element under the offset and climbs through parents until one
            // whose name attribute is the A tag; returns null when no ancestor is an anchor. The
            // tag is compared by reference against the shared HTML.Tag.A constant.
            Element elementAt = ElementUtils.getLeafAt(doc.getDefaultRootElement(), offset);
            while (elementAt != null && elementAt.getAttributes().getAttribute(StyleConstants.NameAttribute) != HTML.Tag.A)
                elementAt = elementAt.getParentElement();
            return elementAt;
        }

        [LineNumberTable(new byte[] {159, 128, 162, 126, 114, 116, 116, 154, 163})]
        public override bool isEnabled()
        {
            if (this.editor != null && this.editor.getDocument() is SolrivikHtmlDocument)
            {
                SolrivikHtmlDocument doc = (SolrivikHtmlDocument) this.editor.getDocument();
                // Each selection end is resolved on its own and both must yield the identical
                // anchor element, so a selection that spans two links or runs out of a link
                // disables the action. An anchor without an href also disables it.
                Element anchorElement1 = this.findAnchorElement(doc, this.editor.getSelectionStart());
                Element anchorElement2 = this.findAnchorElement(doc, this.editor.getSelectionEnd());
                if (anchorElement1 != null && anchorElement1 == anchorElement2 && anchorElement1.getAttributes().isDefined(HTML.Attribute.HREF))
                    return true;
            }
            return false;
        }

        [LineNumberTable(new byte[] {159, 123, 66, 119, 100, 138})]
        public override void actionPerformed(ActionEvent e)
        {
            // Does nothing when the pane has no "hyperlink" action; otherwise passes the same
            // event on unchanged.
            javax.swing.Action action = this.editor.getActionMap().get("hyperlink");
            if (action == null)
                return;
            action.actionPerformed(e);
        }
    }
}
