/*
 * Toggles bold in a Solrivik HTML document. With a selection, it reads whether one sampled
 * character near the mark is bold and applies the opposite font weight to the whole selection. In
 * a JTextPane it also flips the font-weight in the input attributes that apply to the next typed
 * text, then updates caret listeners. The two toggles are independent, so they can end in
 * different states.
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
	public class BoldAction : SolrivikHtmlAction
	{
		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 98, 110 })]
		public BoldAction()
			: base("font-bold")
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 133, 98, 105, 142 })]
		public override object getValue(string key)
		{
			if ((object)key == "ShortDescription")
			{
				return SolrivikHtmlAction.getTranslation("bold");
			}
			return base.getValue(key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 130, 98, 105, 119, 104, 104, 115, 104, 111,
			165, 111, 109, 133, 111, 106, 104, 112, 116, 116,
			182, 105, 110, 111, 119, 44, 134, 170
		})]
		public override void actionPerformed(ActionEvent e)
		{
			javax.swing.JEditorPane htmlEditor = getHtmlEditor(e);
			if (htmlEditor != null && ((JTextComponent)htmlEditor).getDocument() is SolrivikHtmlDocument)
			{
				Document document = ((JTextComponent)htmlEditor).getDocument();
				Caret caret = ((JTextComponent)htmlEditor).getCaret();
				// Only a non-empty selection changes document text; an empty one affects only the
				// input attributes below.
				if (caret.getDot() - caret.getMark() != 0)
				{
					int num = caret.getMark();
					if (caret.getDot() < caret.getMark())
					{
						// When the dot is before the mark, the mark is the selection end and its
						// character lies outside the selection. For mark 8 and dot 3, character 7
						// is sampled.
						num += -1;
					}
					Element paragraphElement = ((SolrivikHtmlDocument)document).getParagraphElement(num);
					// The paragraph's last offset is its closing newline, so one more step back
					// samples a visible character.
					if (paragraphElement.getEndOffset() - 1 == num)
					{
						num += -1;
					}
					Element characterElement = ((SolrivikHtmlDocument)document).getCharacterElement(num);
					int num2 = (cytanor.html.css.CSS.isBold(characterElement) ? 1 : 0);
					SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet();
					// The opposite of the sampled state: a bold sample makes the selection normal,
					// and any other sample makes it bold.
					cytanor.html.css.CSS.setFontWeight(simpleAttributeSet, (num2 != 0) ? false : true);
					// Min and max cover the selection in either drag direction; false below merges
					// the weight instead of replacing other attributes.
					int num3 = java.lang.Math.min(caret.getDot(), caret.getMark());
					int num4 = java.lang.Math.max(caret.getDot(), caret.getMark());
					((SolrivikHtmlDocument)document).setCharacterAttributes(num3, num4 - num3, simpleAttributeSet, false);
				}
				if (htmlEditor is JTextPane)
				{
					MutableAttributeSet inputAttributes = ((JTextPane)htmlEditor).getInputAttributes();
					object attribute = ((AttributeSet)inputAttributes).getAttribute((object)cytanor.html.css.CSS.Attribute.FONT_WEIGHT);
					// A missing weight or a non-bold FontWeight turns bold; any other value turns
					// normal.
					cytanor.html.css.CSS.setFontWeight(inputAttributes, (attribute == null || (attribute is FontWeight && !((FontWeight)attribute).isBold())) ? true : false);
					updateCaretListeners(htmlEditor);
				}
			}
		}

		[HideFromJava]
		protected BoldAction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
