/*
 * Toggles italic style in an HTML editor. When there is a selection, one character near the
 * caret's mark is sampled and the opposite style is applied to the whole selection. For a
 * JTextPane, the input attributes are flipped on their own and caret listeners are notified. The
 * short description is a translated label.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.html.css;
using cytanor.html.parser.converter;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt.@event;
using java.util;
using javax.swing;
using javax.swing.text;

namespace cytanor.html.actions
{
	[Serializable]
	public class ItalicAction : SolrivikHtmlAction
	{
		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 98, 110 })]
		public ItalicAction()
			: base("font-italic")
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 133, 98, 105, 142 })]
		public override object getValue(string key)
		{
			// Compares references, so only a key string that is the same interned instance as
			// "ShortDescription" gets the translation.
			if ((object)key == "ShortDescription")
			{
				return SolrivikHtmlAction.getTranslation("italic");
			}
			return base.getValue(key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 130, 98, 105, 119, 136, 104, 115, 104, 111,
			133, 111, 109, 133, 111, 106, 104, 112, 116, 116,
			214, 105, 110, 111, 119, 44, 134, 170
		})]
		public override void actionPerformed(ActionEvent e)
		{
			javax.swing.JEditorPane htmlEditor = getHtmlEditor(e);
			// A missing editor, or a document that is not a SolrivikHtmlDocument, makes the action
			// do nothing.
			if (htmlEditor != null && ((JTextComponent)htmlEditor).getDocument() is SolrivikHtmlDocument)
			{
				Document document = ((JTextComponent)htmlEditor).getDocument();
				Caret caret = ((JTextComponent)htmlEditor).getCaret();
				if (caret.getDot() - caret.getMark() != 0)
				{
					// Example: mark 10 and dot 15 samples offset 10, the first selected character.
					// Dot 4 and mark 10 samples offset 9, the last selected character.
					int num = caret.getMark();
					if (caret.getDot() < caret.getMark())
					{
						// Steps back into the selection when the dot lies before the mark.
						num += -1;
					}
					Element paragraphElement = ((SolrivikHtmlDocument)document).getParagraphElement(num);
					// Skips the paragraph-ending character so an actual text run is sampled.
					if (paragraphElement.getEndOffset() - 1 == num)
					{
						num += -1;
					}
					Element characterElement = ((SolrivikHtmlDocument)document).getCharacterElement(num);
					int num2 = (cytanor.html.css.CSS.isItalic(characterElement) ? 1 : 0);
					SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet();
					// The style chosen from that one character applies uniformly to the range,
					// even if the selection mixes italic and normal runs.
					cytanor.html.css.CSS.setFontStyle(simpleAttributeSet, (num2 != 0) ? false : true);
					// Example: dot 4 and mark 10 give start 4 and length 6.
					int num3 = java.lang.Math.min(caret.getDot(), caret.getMark());
					int num4 = java.lang.Math.max(caret.getDot(), caret.getMark());
					((SolrivikHtmlDocument)document).setCharacterAttributes(num3, num4 - num3, simpleAttributeSet, false);
				}
				if (htmlEditor is JTextPane)
				{
					MutableAttributeSet inputAttributes = ((JTextPane)htmlEditor).getInputAttributes();
					object attribute = ((AttributeSet)inputAttributes).getAttribute((object)cytanor.html.css.CSS.Attribute.FONT_STYLE);
					// A missing style or a non-italic style in the input attributes becomes
					// italic, and italic becomes normal.
					cytanor.html.css.CSS.setFontStyle(inputAttributes, (attribute == null || (attribute is FontStyle && !((FontStyle)attribute).isItalic())) ? true : false);
					// Tells listeners the input style changed even though the caret did not move.
					updateCaretListeners(htmlEditor);
				}
			}
		}

		[HideFromJava]
		protected ItalicAction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
