/*
 * Swing editor action that sets the CSS text-align of the paragraphs under the caret or selection
 * in an HTML editor. The alignment code passed to the constructor picks the translated tooltip and
 * is the default alignment. When the event comes from the editor itself, a numeric action command
 * can override that code. After the attribute change, caret listeners are updated.
 */
using System;
using System.Runtime.Serialization;
using cytanor.html.css;
using cytanor.html.parser.converter;
using IKVM.Attributes;
using java.awt.@event;
using java.lang;
using javax.swing;
using javax.swing.text;
using Object = System.Object;
using NumberFormatException = java.lang.NumberFormatException;

namespace cytanor.html.actions
{
	[Serializable]
	public class AlignmentAction : SolrivikHtmlAction
	{
		private const long serialVersionUID = 1L;

		/// <summary>
		/// Alignment code as mapped in getValue: 0 left, 1 center, 2 right, 3 justify.
		/// </summary>
		private int alignment;

		public AlignmentAction(string nm, int a) : base(nm)
		{
			this.alignment = a;
		}

		public override Object getValue(string key)
		{
			if ((object)key == "ShortDescription")
			{
				// Codes outside 0–3 match no case and fall through to the base value.
				switch (this.alignment)
				{
					case 0:
						return SolrivikHtmlAction.getTranslation("font_align_left");
					case 1:
						return SolrivikHtmlAction.getTranslation("font_align_center");
					case 2:
						return SolrivikHtmlAction.getTranslation("font_align_right");
					case 3:
						return SolrivikHtmlAction.getTranslation("font_align_justify");
				}
			}
			return base.getValue(key);
		}

		public override void actionPerformed(ActionEvent e)
		{
			JEditorPane editor = getHtmlEditor(e);
			if (editor != null)
			{
				int txtAlign = this.alignment;
				// The action command is parsed only for events whose source is the editor. A
				// command of "2" gives right alignment, and a non-numeric command keeps the
				// constructor's code.
				if (e != null && e.getSource() == editor)
				{
					string tmp = e.getActionCommand();
					try
					{
						txtAlign = Integer.parseInt(tmp, 10);
					}
					catch (NumberFormatException)
					{
						// ignore
					}
				}
				SimpleAttributeSet attr = new SimpleAttributeSet();
				// The code is narrowed to a byte, so only small values survive unchanged.
				attr.addAttribute(cytanor.html.css.CSS.Attribute.TEXT_ALIGN, new TextAlign((byte)txtAlign));
				// Passing false merges text-align into each paragraph's existing attributes
				// instead of replacing them.
				base.setParagraphAttributes(editor, attr, false);
				updateCaretListeners(editor);
			}
		}

		[HideFromJava]
		protected AlignmentAction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
