/*
 * Indents or outdents the selection of a SolrivikHtmlDocument by a fixed step. The selection's
 * start and length go to the document's changeIndent. The tooltip text depends on the direction.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM;
using IKVM.Attributes;
using java.awt.@event;
using java.lang;
using javax.swing;
using javax.swing.text;

namespace cytanor.html.actions
{
	[Serializable]
	public class ParagraphIndentAction : SolrivikHtmlAction
	{
		/// <summary>Moves the paragraph left or right by stepSize.</summary>
		public ParagraphIndentAction(bool typeLeft, int stepSize) : base(typeLeft ? SolrivikHtmlEditorKit.PARAGRAPH_INDENT_LEFT : SolrivikHtmlEditorKit.PARAGRAPH_INDENT_RIGHT)
		{
			// typeLeft also chose the registered action name in the base constructor, so name,
			// tooltip and direction stay consistent.
			this.typeLeft = typeLeft;
			this.stepSize = stepSize;
		}

		[HideFromJava]
		protected ParagraphIndentAction(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		[LineNumberTable(new byte[]
		{
			159, 133, 98, 105, 105, 142, 174
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object getValue(string key)
		{
			// Every key except the tooltip uses the stored action values.
			if (key != "ShortDescription")
			{
				return base.getValue(key);
			}
			// typeLeft selects the outdent label, and its negation is passed as the indent
			// direction below.
			if (this.typeLeft)
			{
				return SolrivikHtmlAction.getTranslation("block_left");
			}
			return SolrivikHtmlAction.getTranslation("block_right");
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 98, 105, 113, 104, 104, 104,
			159, 5
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(ActionEvent e)
		{
			JEditorPane htmlEditor = base.getHtmlEditor(e);
			if (htmlEditor != null)
			{
				Document document = htmlEditor.getDocument();
				// Other document types are ignored without feedback.
				if (document is SolrivikHtmlDocument)
				{
					// Swing keeps start no greater than end, so the length passed on is never
					// negative. An empty selection gives length 0 at the caret.
					int selectionStart = htmlEditor.getSelectionStart();
					int selectionEnd = htmlEditor.getSelectionEnd();
					((SolrivikHtmlDocument)document).changeIndent(this.stepSize, selectionStart, selectionEnd - selectionStart, !this.typeLeft);
				}
			}
		}
		private const long serialVersionUID = 1L;
		private int stepSize;
		private bool typeLeft;
	}
}
