using System;
namespace cytanor.editor
{
	[global::System.Serializable]
	public class HyperlinkAction : global::cytanor.html.actions.SolrivikHtmlAction
	{
		private const long serialVersionUID = 1L;

		/// <summary>
		/// Placed in both result slots when the dialog asks for removal; actionPerformed compares
		/// against this same constant by reference.
		/// </summary>
		private const string REMOVE_LINK = "remove";

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private static java.util.regex.Pattern EMAIL_PATTERN;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 130, 162, 110, 124 })]
		public HyperlinkAction() : base("hyperlink")
		{
			this.putValue("AcceleratorKey", global::javax.swing.KeyStroke.getKeyStroke(global::java.awt.@event.KeyEvent.VK_H, global::cytanor.html.SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK + global::java.awt.@event.InputEvent.SHIFT_MASK));
		}

		/// <summary>
		/// Climbs from the leaf at offset through its ancestors until one whose name attribute is
		/// the A tag, compared by reference. Returns null when no ancestor is a link.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 124, 98, 110, 123, 138 })]
		private global::javax.swing.text.Element findAnchorElement(global::cytanor.html.SolrivikHtmlDocument doc, int offset)
		{
			global::javax.swing.text.Element leafAt = global::cytanor.html.utils.ElementUtils.getLeafAt(((global::javax.swing.text.DefaultStyledDocument)doc).getDefaultRootElement(), offset);
			for (; leafAt != null && leafAt.getAttributes().getAttribute(global::javax.swing.text.StyleConstants.NameAttribute) != global::cytanor.html.css.HTML.Tag.A; leafAt = leafAt.getParentElement())
			{
			}
			return leafAt;
		}

		/// <summary>
		/// Gives "" for an anchor without href, which callers can tell apart from the null used for
		/// no anchor at all.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 121, 130, 114, 100, 138 })]
		private string getLink(global::javax.swing.text.Element anchor)
		{
			object attribute = anchor.getAttributes().getAttribute((object)global::cytanor.html.css.HTML.Attribute.HREF);
			if (attribute != null)
			{
				return global::java.lang.Object.instancehelper_toString(attribute);
			}
			return "";
		}

		/// <summary>
		/// True only when both positions share one paragraph element and the upper content boundary
		/// at pos1 lies beyond the lower one at pos2. Otherwise actionPerformed treats the range as
		/// spanning blocks.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 74, 66, 105, 105, 101, 131 })]
		private bool isInSameBlock(int pos1, int pos2, global::cytanor.html.SolrivikHtmlDocument doc)
		{
			global::javax.swing.text.Element paragraphElement = doc.getParagraphElement(pos1);
			global::javax.swing.text.Element paragraphElement2 = doc.getParagraphElement(pos2);
			if (paragraphElement != paragraphElement2)
			{
				return false;
			}
			return doc.getUpperContentBoundary(pos1, paragraphElement) > doc.getLowerContentBoundary(pos2, paragraphElement);
		}

		/// <summary>
		/// Result 1 copies the entered URL and display text. Result 2 puts REMOVE_LINK in both
		/// slots. Any other result leaves both slots null, which actionPerformed takes as cancel.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 70, 66, 136, 105, 105, 133, 106, 138, 133,
			105, 137
		})]
		private string[] requestAdresseAndName(global::javax.swing.JEditorPane text, string addresse, string name)
		{
			string[] array = new string[2];
			global::cytanor.editor.HyperlinkInputDialog hyperlinkInputDialog = new global::cytanor.editor.HyperlinkInputDialog(addresse, name);
			int num = hyperlinkInputDialog.showDialog(text);
			if (num == 1)
			{
				array[0] = hyperlinkInputDialog.getUrl();
				array[1] = hyperlinkInputDialog.getDisplaytext();
			}
			if (num == 2)
			{
				array[0] = REMOVE_LINK;
				array[1] = REMOVE_LINK;
			}
			return array;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 127, 66, 105, 142 })]
		public override object getValue(string key)
		{
			if (key == "ShortDescription")
			{
				return global::cytanor.editor.HtmlEditorUtils.getTranslation("hyperlink");
			}
			return base.getValue(key);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			159, 118, 162, 105, 100, 108, 130, 110, 130, 109,
			141, 104, 116, 116, 152, 104, 104, 114, 100, 100,
			132, 100, 145, 146, 106, 170, 102, 110, 118, 131,
			106, 99, 109, 110, 118, 131, 106, 195, 112, 101,
			111, 116, 101, 103, 248, 70, 227, 60, 99, 105,
			136, 131, 164, 168, 149, 116, 105, 255, 4, 72,
			230, 57, 99, 106, 127, 17, 159, 1, 136, 131,
			168, 110, 103, 103, 100, 101, 130, 106, 100, 100,
			166, 100, 110, 106, 236, 69, 110, 170, 119, 125,
			134, 124, 125, 132, 106, 136, 104, 114, 101, 144,
			101, 147, 116, 104, 100, 137, 117, 104, 116, 109,
			111, 124, 106, 127, 7, 138, 163, 121, 143, 112,
			148, 255, 12, 72, 227, 59, 99, 105, 136, 140
		})]
		public override void actionPerformed(global::java.awt.@event.ActionEvent ev)
		{
			global::javax.swing.JEditorPane htmlEditor = this.getHtmlEditor(ev);
			if (htmlEditor == null)
			{
				global::javax.swing.UIManager.getLookAndFeel().provideErrorFeedback(null);
				return;
			}
			if (!(htmlEditor.getDocument() is global::cytanor.html.SolrivikHtmlDocument))
			{
				return;
			}
			global::cytanor.html.SolrivikHtmlDocument doc = (global::cytanor.html.SolrivikHtmlDocument)htmlEditor.getDocument();
			object property = doc.getProperty(global::cytanor.html.SolrivikHtmlDocument.PROPERTY_DEFAULT_STYLE_CLASS);
			global::javax.swing.text.Caret caret = htmlEditor.getCaret();
			int num = global::java.lang.Math.min(caret.getDot(), caret.getMark());
			int num2 = global::java.lang.Math.max(caret.getDot(), caret.getMark());
			// Looks up the link at the last selected character, or at the caret when nothing is
			// selected. A selection over 10..15 checks offset 14; a caret at 10 checks 10.
			global::javax.swing.text.Element anchorElement = this.findAnchorElement(doc, (num2 <= num) ? num : (num2 - 1));
			string text = "";
			string text2 = "";
			// Null means no link was found, so an address is proposed from the text below. An
			// existing href is offered as it is.
			string text3 = (anchorElement == null) ? null : this.getLink(anchorElement);
			// num3 marks a range spanning blocks, num4 a chosen removal and num5 a cut-off
			// trailing newline; i set to 1 ends the dialog loop.
			int num3 = 0;
			int num4 = 0;
			int num5 = 0;
			int i = 1;
			if (this.isInSameBlock(num, num2, doc))
			{
				try
				{
					// A bare caret inside a link selects the whole link, extended over
					// neighbouring anchors with an identical href so that a link split into runs
					// is edited as one. Example: runs over 5..7 and 7..9 with the caret at 8 start
					// from 7..9; the lookup at 6 then finds 5..7 and moves the start to 5.
					if (num2 - num == 0 && anchorElement != null)
					{
						num = anchorElement.getStartOffset();
						num2 = anchorElement.getEndOffset();
						while (num > 0)
						{
							global::javax.swing.text.Element anchorElement2 = this.findAnchorElement(doc, num - 1);
							if (anchorElement2 == null)
							{
								break;
							}
							if (!global::java.lang.String.instancehelper_equals(text3, this.getLink(anchorElement2)))
							{
								break;
							}
							num = anchorElement2.getStartOffset();
						}
						while (num2 < doc.getLength() - 1)
						{
							global::javax.swing.text.Element anchorElement3 = this.findAnchorElement(doc, num2 + 1);
							if (anchorElement3 == null)
							{
								break;
							}
							if (!global::java.lang.String.instancehelper_equals(text3, this.getLink(anchorElement3)))
							{
								break;
							}
							num2 = anchorElement3.getEndOffset();
						}
					}
					// text keeps the original covered text for the final comparison; text2 becomes
					// the proposed display text.
					text2 = doc.getText(num, num2 - num);
					text = text2;
					// Keeps a trailing newline out of the link. "hello\n" over 20..26 becomes
					// "hello" over 20..25, and num5 makes the write step strip the link from the
					// newline.
					if (global::java.lang.String.instancehelper_endsWith(text, "\n"))
					{
						text = global::java.lang.String.instancehelper_substring(text, 0, global::java.lang.String.instancehelper_length(text) - 1);
						text2 = text;
						num2 += -1;
						num5 = 1;
					}
				}
				catch (global::javax.swing.text.BadLocationException ex)
				{
					global::javax.swing.text.BadLocationException ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::javax.swing.text.BadLocationException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping);
					if (ex2 == null)
					{
						throw;
					}
					global::javax.swing.text.BadLocationException ex3 = ex2;
					if (global::cytanor.html.utils.Logger.doesLog(1))
					{
						global::cytanor.html.utils.Logger.error(ex3);
					}
				}
			}
			else
			{
				// Across blocks nothing is read, so text stays empty.
				num3 = 1;
			}
			do
			{
				if (text3 == null)
				{
					if (text2 != null && global::java.lang.String.instancehelper_length(text2) > 0)
					{
						try
						{
							global::java.net.URL url = new global::java.net.URL(global::java.lang.String.instancehelper_trim(text2));
							url.toURI();
							text3 = url.toString();
						}
						catch (global::System.Exception ex4)
						{
							global::java.lang.Exception ex5 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex4, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
							if (ex5 == null)
							{
								throw;
							}
							string text4 = global::java.lang.String.instancehelper_trim(text2);
							if (global::java.lang.String.instancehelper_length(text4) > 0 && global::cytanor.editor.HyperlinkAction.EMAIL_PATTERN.matcher(global::java.lang.CharSequence.Cast(text4)).matches())
							{
								text3 = "mailto:" + text4;
							}
							else
							{
								text3 = "http://";
							}
						}
					}
					else
					{
						text3 = "http://";
					}
				}
				string[] array = this.requestAdresseAndName(htmlEditor, text3, text2);
				text2 = array[1];
				text3 = array[0];
				i = 1;
				// A cancelled dialog leaves both slots null, and the action ends without changing
				// the document.
				if (text2 == null)
				{
					return;
				}
				if (text2 == (object)REMOVE_LINK)
				{
					num4 = 1;
					break;
				}
				// Parent for error messages: climbs to the nearest JScrollPane ancestor, or to the
				// topmost component, then takes one more step up when a parent exists.
				global::java.awt.Component component = htmlEditor;
				while (component != null && !(component is global::javax.swing.JScrollPane) && component.getParent() != null)
				{
					component = component.getParent();
				}
				if (component != null && component.getParent() != null)
				{
					component = component.getParent();
				}
				// A blank display text is rejected unless the range spans blocks and an existing
				// link was found. Only one message shows per pass, and clearing i reopens the
				// dialog with the entered values.
				if ((num3 == 0 || anchorElement == null) && global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(text2)) == 0)
				{
					global::javax.swing.JOptionPane.showMessageDialog(component, global::cytanor.editor.HtmlEditorUtils.getTranslation("HyperlinkInputDialog.error.emptyName"), global::cytanor.editor.HtmlEditorUtils.getTranslation("HyperlinkInputDialog.error.emptyName.title"), 0);
					i = 0;
				}
				else if (text3 == null || global::java.lang.String.instancehelper_length(text3) == 0 || global::java.lang.String.instancehelper_equals(text3, "http://"))
				{
					global::javax.swing.JOptionPane.showMessageDialog(component, global::cytanor.editor.HtmlEditorUtils.getTranslation("HyperlinkInputDialog.error.emptyAdress"), global::cytanor.editor.HtmlEditorUtils.getTranslation("HyperlinkInputDialog.error.emptyAdress.title"), 0);
					i = 0;
				}
				// Encoding runs on every pass, so a reopened dialog is prefilled with the already
				// encoded address.
				text3 = global::cytanor.html.utils.URLUtils.safeEncode(text3);
			}
			while (i == 0);
			try
			{
				global::javax.swing.text.SimpleAttributeSet simpleAttributeSet = new global::javax.swing.text.SimpleAttributeSet();
				simpleAttributeSet.addAttribute(global::javax.swing.text.StyleConstants.NameAttribute, global::cytanor.html.css.HTML.Tag.A);
				// num2 now points at the cut-off newline, so only that one character loses the
				// link.
				if (num5 != 0)
				{
					doc.removeElement(simpleAttributeSet, num2, num2 + 1, true);
				}
				if (num4 != 0)
				{
					doc.removeElement(simpleAttributeSet, num, num2, true);
				}
				else
				{
					simpleAttributeSet.addAttribute(global::cytanor.html.css.HTML.Attribute.HREF, new global::cytanor.html.parser.converter.UrlValue(text3));
					global::cytanor.html.parser.converter.ClassValue classValue = new global::cytanor.html.parser.converter.ClassValue();
					// The link's classes are the document's default style class plus each class of
					// the enclosing paragraph that matches
					// ClassIDGenerator.WEBENGINE_PREFIX_PATTERN. A CLASS attribute is set only
					// when at least one class was collected.
					if (property != null)
					{
						classValue.addClass(property);
					}
					global::javax.swing.text.Element element = global::cytanor.html.utils.ElementUtils.findSharedParagraph(num, num2 - num, ((global::javax.swing.text.DefaultStyledDocument)doc).getDefaultRootElement());
					if (element != null)
					{
						object attribute = element.getAttributes().getAttribute((object)global::cytanor.html.css.HTML.Attribute.CLASS);
						if (attribute is global::cytanor.html.parser.converter.ClassValue)
						{
							global::java.util.Iterator iterator = ((global::cytanor.html.parser.converter.ClassValue)attribute).getClassNames().iterator();
							while (iterator.hasNext())
							{
								object obj = iterator.next();
								string text5 = global::java.lang.Object.instancehelper_toString(obj);
								if (global::cytanor.html.css.ClassIDGenerator.WEBENGINE_PREFIX_PATTERN.matcher(global::java.lang.CharSequence.Cast(text5)).matches())
								{
									classValue.addClass(text5);
								}
							}
						}
					}
					if (classValue.getClassNames() != null && classValue.getClassNames().size() > 0)
					{
						simpleAttributeSet.addAttribute(global::cytanor.html.css.HTML.Attribute.CLASS, classValue);
					}
					// The range is rewritten with the display text when it spans blocks or the
					// text was changed. Otherwise the existing characters only receive the link
					// attributes.
					if (num3 != 0 || !global::java.lang.String.instancehelper_equals(text, text2))
					{
						doc.replace(num, num2 - num, text2, simpleAttributeSet);
					}
					else
					{
						doc.setCharacterAttributes(num, num2 - num, simpleAttributeSet, false, true);
					}
				}
			}
			catch (global::System.Exception ex7)
			{
				// A Java exception while writing is logged and signalled through the look and
				// feel; steps already applied to the document stay in place.
				global::java.lang.Exception ex8 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex7, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (ex8 == null)
				{
					throw;
				}
				global::java.lang.Exception ex9 = ex8;
				if (global::cytanor.html.utils.Logger.doesLog(1))
				{
					global::cytanor.html.utils.Logger.error(ex9);
				}
				global::javax.swing.UIManager.getLookAndFeel().provideErrorFeedback(null);
			}
		}

		[global::IKVM.Attributes.HideFromJavaAttribute]
		protected HyperlinkAction(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(48)]
		static HyperlinkAction()
		{
			global::cytanor.editor.HyperlinkAction.EMAIL_PATTERN = global::java.util.regex.Pattern.compile("\\S{1,}@\\S{1,}\\.\\S{1,}");
		}
	}
}
