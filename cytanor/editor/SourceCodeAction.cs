/*
 * Opens a dialog that shows the HTML source of the text component an action event came from.
 * actionPerformed climbs from the event source to an enclosing BaseEditor or JTextComponent,
 * following popup menus back to the component that opened them. If that finds nothing, it uses the
 * base class lookup. It then builds a SourceCodeDialog owned by the editor's window, passes in the
 * editor, and fills it with the text read while indentation is set to 4.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using cytanor.html;
using cytanor.html.actions;
using java.awt;
using java.awt.@event;
using javax.swing;
using javax.swing.text;

namespace cytanor.editor
{
	/// Shows the source code of this document in a dialog that also allows the modification of the
	/// document for experienced users. Caution: The source contains references to images that
	/// can be shown only if the files exist relatively to the place of the document.
	[Serializable]
	public class SourceCodeAction : SolrivikHtmlAction
	{
		private const long serialVersionUID = 1L;

		[LineNumberTable(new byte[]
		{
			159, 134, 130, 110, 118, 118, 118, 122
		})]
		public SourceCodeAction()
			:
			base("sourcecode")
		{
			// The same translated text serves as both tooltip and label. The shortcut is U
			// combined with the editor kit's shortcut modifier.
			putValue("ShortDescription", HtmlEditorUtils.getTranslation("sourcecode"));
			putValue("Name", HtmlEditorUtils.getTranslation("sourcecode"));
			putValue("SmallIcon", HtmlEditorUtils.getResourceImage("sourcecode.gif"));
			putValue("AcceleratorKey", KeyStroke.getKeyStroke(KeyEvent.VK_U, SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK));
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 130, 104, 108, 136, 99, 108,
			104, 122, 105, 110, 106, 139, 131, 107,
			237, 69, 108, 141, 108, 168, 100, 137,
			100, 110, 162, 100, 105, 106, 106, 138,
			106, 106, 138, 106, 106, 170, 101, 105,
			119, 110, 119, 170
		})]
		public override void actionPerformed(ActionEvent e)
		{
			object source = e.getSource();
			// A source that is not a Component ends the action at once, without using the fallback
			// lookup.
			if (!(source is Component))
			{
				return;
			}
			Component component = (Component)source;
			JTextComponent jTextComponent = null;
			if (component is Container)
			{
				Container container = (Container)component;
				// The climb stops at an editor, at a text component, or at the top of the
				// hierarchy.
				while (container != null && !(container is BaseEditor) && !(container is JTextComponent))
				{
					// A popup menu is not a child of the component that opened it, so the climb
					// continues from its invoker. An invoker that is not a Container ends the
					// climb with null.
					if (container is JPopupMenu)
					{
						Component invoker = ((JPopupMenu)(object)container).getInvoker();
						if (invoker is Container)
						{
							container = (Container)invoker;
							continue;
						}
						container = null;
					}
					else
					{
						// At the root the loop breaks and the container is still non-null, so
						// neither check below matches and the fallback lookup is used.
						if (((Component)container).getParent() == null)
						{
							break;
						}
						container = ((Component)container).getParent();
					}
				}
				if (container != null && container is BaseEditor)
				{
					jTextComponent = ((BaseEditor)(object)container).getEditor();
				}
				if (container != null && container is JTextComponent)
				{
					jTextComponent = (JTextComponent)(object)container;
				}
			}
			if (jTextComponent == null)
			{
				jTextComponent = getEditor(e);
			}
			if (jTextComponent == null)
			{
				// No editor was found, so the look and feel gives its error signal and no dialog
				// opens.
				UIManager.getLookAndFeel().provideErrorFeedback(null);
				return;
			}
			SourceCodeDialog sourceCodeDialog = null;
			Window windowAncestor = SwingUtilities.getWindowAncestor(jTextComponent);
			if (windowAncestor is JFrame)
			{
				JFrame parent = (JFrame)(object)windowAncestor;
				sourceCodeDialog = new SourceCodeDialog(parent);
			}
			if (windowAncestor is JDialog)
			{
				JDialog parent2 = (JDialog)(object)windowAncestor;
				sourceCodeDialog = new SourceCodeDialog(parent2);
			}
			// A JFrame is also a Frame, so this branch replaces the dialog created for a JFrame. A
			// window that is neither kind gets no dialog.
			if (windowAncestor is Frame)
			{
				Frame parent3 = (Frame)(object)windowAncestor;
				sourceCodeDialog = new SourceCodeDialog(parent3);
			}
			if (sourceCodeDialog != null)
			{
				sourceCodeDialog.setEditor(jTextComponent);
				// The indent of 4 is in effect only for the getText call, and it is set back to 0
				// before the dialog is shown.
				jTextComponent.getDocument().putProperty(SolrivikHtmlDocument.PROPERTY_INDENT_SPACE, new java.lang.Integer(4));
				sourceCodeDialog.setSourceCode(jTextComponent.getText());
				jTextComponent.getDocument().putProperty(SolrivikHtmlDocument.PROPERTY_INDENT_SPACE, new java.lang.Integer(0));
				sourceCodeDialog.showDialog();
			}
		}

		[HideFromJava]
		protected SourceCodeAction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
