/*
 * Toggles underlining in an HTML editor. With a selection, it samples one character near the
 * selection's anchor and applies the opposite text decoration to the whole selected range. On a
 * JTextPane it also flips the decoration in the input attributes used for newly typed text. It
 * then notifies the caret listeners so they can pick up the changed state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.html.css;
using cytanor.html.parser.converter;
using IKVM.Attributes;
using java.awt.@event;
using javax.swing;
using javax.swing.text;

namespace cytanor.html.actions
{
    [Serializable]
    public class UnderlineAction : SolrivikHtmlAction
    {
        private new const long serialVersionUID = 1L;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 135, 66, 110
        })]
        public UnderlineAction() : base("font-underline")
        {
        }
        /// <summary>
        /// Supplies a localized text under the ShortDescription key; every other key falls through
        /// to the inherited lookup.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 133, 98, 105, 142
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object getValue(string key)
        {
            if (key == "ShortDescription")
            {
                return getTranslation("underline");
            }
            return base.getValue(key);
        }

        [LineNumberTable(new byte[] 
        {
            159, 130, 66, 105, 119, 136, 104, 115,
            104, 111, 133, 111, 109, 133, 111, 106,
            104, 112, 116, 116, 182, 108, 110, 111,
            117, 110, 112, 170
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void actionPerformed(ActionEvent e)
        {
            JEditorPane htmlEditor = getHtmlEditor(e);
            if (htmlEditor != null && htmlEditor.getDocument() is SolrivikHtmlDocument)
            {
                Document document = htmlEditor.getDocument();
                Caret caret = htmlEditor.getCaret();
                // Only a non-empty selection changes the document; when dot equals mark this block
                // is skipped and only the input attributes are toggled.
                if (caret.getDot() - caret.getMark() != 0)
                {
                    // Picks a character inside the selection to decide which way to toggle. When
                    // the selection runs backwards (dot before mark), the mark sits just after the
                    // last selected character, so the offset steps back one. For example, mark 10
                    // and dot 4 give a sampled offset of 9.
                    int num = caret.getMark();
                    if (caret.getDot() < caret.getMark())
                    {
                        num--;
                    }
                    Element paragraphElement = ((SolrivikHtmlDocument)document).getParagraphElement(num);
                    // A sample that lands on the paragraph's final offset moves to the character
                    // before it.
                    if (paragraphElement.getEndOffset() - 1 == num)
                    {
                        num--;
                    }
                    Element characterElement = ((SolrivikHtmlDocument)document).getCharacterElement(num);
                    bool flag = CSS.isUnderline(characterElement);
                    SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet();
                    // Passes 1 when the sampled character is not underlined and 0 when it is, so
                    // the whole selection takes the opposite of that one character's state.
                    CSS.setTextDecoration(simpleAttributeSet, (!flag) ? 1 : 0);
                    int num2 = java.lang.Math.min(caret.getDot(), caret.getMark());
                    int num3 = java.lang.Math.max(caret.getDot(), caret.getMark());
                    ((SolrivikHtmlDocument)document).setCharacterAttributes(num2, num3 - num2, simpleAttributeSet, false);
                }
                if (htmlEditor is JTextPane)
                {
                    MutableAttributeSet inputAttributes = ((JTextPane)htmlEditor).getInputAttributes();
                    object attribute = inputAttributes.getAttribute(CSS.Attribute.TEXT_DECORATION);
                    // Applies the same toggle to typing: no decoration attribute, or one whose
                    // decoration is NONE, yields 1, and any other value yields 0.
                    int decoration = (attribute == null || (attribute is TextDecoration && ((TextDecoration)attribute).getDecoration() == TextDecoration.NONE)) ? 1 : 0;
                    CSS.setTextDecoration(inputAttributes, (decoration != 0) ? 1 : 0);
                    // Listeners are told of a caret update although the caret did not move, since
                    // only attributes changed.
                    updateCaretListeners(htmlEditor);
                }
            }
        }

        [HideFromJava]
        protected UnderlineAction(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
