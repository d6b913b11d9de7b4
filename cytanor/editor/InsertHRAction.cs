/*
 * Inserts a horizontal rule into the HTML document at the selection start. Before handing off to
 * the base HTML insert action, it sets the parent tag to the tag of the paragraph's parent element
 * at that position.
 */
#region using

using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using java.awt.@event;
using javax.swing;
using javax.swing.text;
using javax.swing.text.html;

#endregion

namespace cytanor.editor
{
	/// <summary>
	/// Insert a horizontal rule
	/// Handles conflict with Tag.Hr during automatic text insertion
	/// </summary>
	[Serializable()]
	internal class InsertHRAction : HTMLEditorKit.InsertHTMLTextAction
	{
		private const long serialVersionUID = 6134070357165228081L;

		// ------------

		internal InsertHRAction() : base("InsertHR", "<hr>", null, HTML.Tag.HR, null, null)
		{
		}

		public override void actionPerformed(ActionEvent ae)
		{
			var jeditorpane = base.getEditor(ae);
			// With no editor pane for the event, the action does nothing.
			if (jeditorpane != null)
			{
			  var htmldocument = getHTMLDocument(jeditorpane);
			  var j = jeditorpane.getSelectionStart();
			  var paragraphelement = htmldocument.getParagraphElement(j);
				// A paragraph with no parent element gives no tag to insert under, so the insert
				// is skipped.
				if (paragraphelement.getParentElement() != null)
				{
				  // The tag comes from the element's name attribute and must be set before
				  // base.actionPerformed, which uses it.
				  parentTag = (HTML.Tag) paragraphelement.getParentElement().getAttributes().getAttribute(StyleConstants.NameAttribute);
					base.actionPerformed(ae);
				}
			}
		}


		protected InsertHRAction(SerializationInfo info, StreamingContext context)
		: base(info, context)
		{
		}
	}
}
