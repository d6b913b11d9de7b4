/*
 * Tracks the hyperlink under the mouse in an HTML editor pane and turns pointer movement and
 * clicks on anchor elements into hyperlink events. setSelectedView stores an element that carries
 * an href in anchor; for any other element it fires EXITED and clears the tracked state.
 * mouseMoved compares anchor with curElem to fire ENTERED or EXITED, remember href and choose the
 * cursor. mouseClicked then fires ACTIVATED from that state. In an editable pane, links act only
 * while the shortcut key is held. setEditor must run before setSelectedView or mouseMoved, because
 * both use the stored editor.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

namespace cytanor.html.edit
{
	[Implements(new string[]
	{
		"cytanor.html.edit.ElementEditor",
		"cytanor.html.edit.EditPainter"
	})]
	public class LinkEditor : java.awt.@event.MouseAdapter, ElementEditor, EditPainter
	{
		// Modifier bit tested against each mouse event to detect the shortcut key. It is set once
		// in the static constructor.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static int SHORTCUT_KEY_MASK;

		private javax.swing.JEditorPane editor;

		// Holds the anchor last stored by setSelectedView. curElem is the anchor that mouseMoved
		// last acted on, and any difference between the two marks a link boundary crossing.
		private javax.swing.text.Element anchor;

		private javax.swing.text.Element curElem;

		private string href;

		// Holds the shortcut state seen by the previous mouseMoved, so that pressing or releasing
		// the key over the same link can switch the cursor.
		private bool wasCtrlPressed;

		private java.awt.Cursor newCursor;

		private const string MSO_BLOCKED_LINK_PREFIX = "blocked::";

		[LineNumberTable(34)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LinkEditor()
		{
		}

		// Resolves href into a URL. A string starting with two backslashes becomes a file URL
		// directly, and anything else is resolved against the document base. A malformed URL is
		// logged and leaves url null, but the event is still built, so every call returns an
		// event.
		[LineNumberTable(new byte[]
		{
			159, 97, 130, 131, 103, 110, 151, 104, 201, 127,
			4, 104, 104, 112, byte.MaxValue, 24, 74, 227, 59, 99,
			105, 159, 1, 131, 120, 153, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private SolrivikHtmlEditorKit.ExtendedHyperlinkEvent createHyperlinkEvent(javax.swing.JEditorPane html, SolrivikHtmlDocument hdoc, string href, javax.swing.text.Element element, javax.swing.@event.HyperlinkEvent.EventType evt)
		{
			java.net.URL url = null;
			try
			{
				if (href != null)
				{
					if (href.StartsWith("\\\\", StringComparison.Ordinal))
					{
						url = new java.io.File(href).toURI().toURL();
					}
					else
					{
						java.net.URL @base = hdoc.getBase();
						url = new java.net.URL(@base, href);
						// For a fragment-only href in a file document, if the resolved path does
						// not begin with the base path, the fragment is appended to the base path
						// and resolved again so that it points into the current file.
						if ("file".Equals(url.getProtocol()) && href.StartsWith("#", StringComparison.Ordinal))
						{
							string file = @base.getFile();
							string file2 = url.getFile();
							if (file != null && file2 != null && !file2.StartsWith(file, StringComparison.Ordinal))
							{
								url = new java.net.URL(@base, file + href);
							}
						}
					}
				}
			}
			catch (java.net.MalformedURLException)
			{
				if (cytanor.html.utils.Logger.doesLog(2))
				{
					cytanor.html.utils.Logger.warning("Unable to create link event for invalid URL: " + href);
				}
				url = null;
			}
			// A TITLE attribute replaces the href text carried by the event, while the URL stays
			// the one resolved from href. For example, href "#top" with title "Top" yields the
			// resolved URL and the text "Top".
			if (element != null && element.getAttributes().isDefined(cytanor.html.css.HTML.Attribute.TITLE))
			{
				href = element.getAttributes().getAttribute(cytanor.html.css.HTML.Attribute.TITLE).ToString();
			}
			return new SolrivikHtmlEditorKit.ExtendedHyperlinkEvent(html, evt, url, href, element);
		}

		[LineNumberTable(62)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual cytanor.html.css.HTML.Tag[] getHandledTags()
		{
			return new cytanor.html.css.HTML.Tag[]
			{
				cytanor.html.css.HTML.Tag.A
			};
		}

		[LineNumberTable(70)]
		public virtual java.awt.@event.MouseAdapter getMouseHandler()
		{
			return this;
		}

		// An element with an href becomes the pending anchor for the next mouseMoved. Anything
		// else resets the cursor, fires EXITED for a link still being tracked, and clears anchor
		// and curElem together, so the next mouseMoved sees them equal and does not fire EXITED a
		// second time. Every path returns true.
		[LineNumberTable(new byte[]
		{
			159, 123, 130, 118, 104, 131, 114, 114, 105, 114,
			159, 11, 104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool setSelectedView(cytanor.html.views.BoxView view, java.awt.Rectangle viewOutline, javax.swing.text.Element refElement)
		{
			if (refElement != null && refElement.getAttributes().getAttribute(cytanor.html.css.HTML.Attribute.HREF) != null)
			{
				this.anchor = refElement;
				return true;
			}
			SolrivikHtmlEditorKit solrivikHtmlEditorKit = (SolrivikHtmlEditorKit)this.editor.getEditorKit();
			this.editor.setCursor(solrivikHtmlEditorKit.getDefaultCursor());
			if (this.curElem != null)
			{
				SolrivikHtmlDocument hdoc = (SolrivikHtmlDocument)((javax.swing.text.JTextComponent)this.editor).getDocument();
				this.editor.fireHyperlinkUpdate(this.createHyperlinkEvent(this.editor, hdoc, this.href, this.curElem, javax.swing.@event.HyperlinkEvent.EventType.EXITED));
			}
			this.anchor = null;
			this.curElem = null;
			return true;
		}

		[LineNumberTable(new byte[]
		{
			159, 118, 162, 114, 114, 116, 109, 100, 114, 109,
			137, 104, 191, 16, 120, 106, 115, 143, 110, 141,
			159, 11, 103, 141, 134, 100, 124, 109, 132, 108,
			109, 196, 120, 146, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void mouseMoved(java.awt.@event.MouseEvent e)
		{
			SolrivikHtmlEditorKit solrivikHtmlEditorKit = (SolrivikHtmlEditorKit)this.editor.getEditorKit();
			SolrivikHtmlDocument hdoc = (SolrivikHtmlDocument)((javax.swing.text.JTextComponent)this.editor).getDocument();
			// num is 1 when the shortcut is held, num2 is 1 when the pane is editable, and num3 is
			// 1 when the cursor should be updated at the end.
			int num = (((java.awt.@event.InputEvent)e).getModifiers() & LinkEditor.SHORTCUT_KEY_MASK) != 0 ? 1 : 0;
			int num2 = ((javax.swing.text.JTextComponent)this.editor).isEditable() ? 1 : 0;
			int num3 = 0;
			if (this.anchor != this.curElem)
			{
				this.curElem = this.anchor;
				if (this.anchor == null)
				{
					this.href = null;
					this.editor.fireHyperlinkUpdate(this.createHyperlinkEvent(this.editor, hdoc, this.href, this.curElem, javax.swing.@event.HyperlinkEvent.EventType.EXITED));
				}
				else
				{
					object attribute = this.anchor.getAttributes().getAttribute(cytanor.html.css.HTML.Attribute.HREF);
					if (attribute is cytanor.html.parser.converter.UrlValue)
					{
						this.href = ((cytanor.html.parser.converter.UrlValue)attribute).getUrl();
						this.newCursor = solrivikHtmlEditorKit.getLinkCursor();
					}
					else
					{
						this.href = attribute.ToString();
						this.newCursor = solrivikHtmlEditorKit.getLinkCursor();
					}
					this.editor.fireHyperlinkUpdate(this.createHyperlinkEvent(this.editor, hdoc, this.href, this.curElem, javax.swing.@event.HyperlinkEvent.EventType.ENTERED));
				}
				// In an editable pane, a newly entered link keeps the default cursor unless the
				// shortcut is held.
				if (num == 0 && num2 != 0)
				{
					this.newCursor = solrivikHtmlEditorKit.getDefaultCursor();
				}
				num3 = 1;
			}
			else if (num2 != 0)
			{
				// When the pointer stays on the same element in an editable pane, pressing the
				// shortcut over a link shows the link cursor and releasing it restores the
				// default. For example, wasCtrlPressed false with num 1 gives the link cursor, and
				// the next move with the key up gives the default cursor.
				if (!this.wasCtrlPressed && num != 0 && this.anchor != null && this.href != null)
				{
					this.newCursor = solrivikHtmlEditorKit.getLinkCursor();
					num3 = 1;
				}
				if (this.wasCtrlPressed && num == 0)
				{
					this.newCursor = solrivikHtmlEditorKit.getDefaultCursor();
					num3 = 1;
				}
			}
			if (num3 != 0 && this.editor.getCursor() != this.newCursor)
			{
				this.editor.setCursor(this.newCursor);
			}
			this.wasCtrlPressed = (num != 0);
		}

		[LineNumberTable(new byte[]
		{
			159, 105, 98, 109, 127, 28, 113, 120, 156, 109,
			123, 100, 127, 1, 140, 107, 172, 104, 202
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void mouseClicked(java.awt.@event.MouseEvent e)
		{
			// Uses the pane that sent the event, not the stored editor.
			javax.swing.JEditorPane jEditorPane = (javax.swing.JEditorPane)((java.util.EventObject)e).getSource();
			// Clicks act only when the shortcut is held or the pane is read-only, and only on a
			// link that mouseMoved is tracking.
			if ((((java.awt.@event.InputEvent)e).getModifiers() & LinkEditor.SHORTCUT_KEY_MASK) != 0 || !((javax.swing.text.JTextComponent)jEditorPane).isEditable())
			{
				if (this.curElem != null && this.href != null && this.anchor != null && ((javax.swing.text.JTextComponent)jEditorPane).getDocument() is SolrivikHtmlDocument)
				{
					// The prefix is matched case-insensitively and removed from href itself. For
					// example, "BLOCKED::page.html" becomes "page.html", so later events carry the
					// stripped value.
					if (this.href.ToLower().StartsWith("blocked::", StringComparison.Ordinal))
					{
						this.href = this.href.Substring("blocked::".Length);
					}
					SolrivikHtmlDocument hdoc = (SolrivikHtmlDocument)((javax.swing.text.JTextComponent)jEditorPane).getDocument();
					SolrivikHtmlEditorKit.ExtendedHyperlinkEvent extendedHyperlinkEvent = this.createHyperlinkEvent(jEditorPane, hdoc, this.href, this.curElem, javax.swing.@event.HyperlinkEvent.EventType.ACTIVATED);
					if (extendedHyperlinkEvent != null)
					{
						// Button number 2, or the shortcut in a read-only pane, sets the target to
						// "_newtab". Shift is checked afterwards, so Shift wins and sets "_blank".
						if ((!((javax.swing.text.JTextComponent)jEditorPane).isEditable() && (((java.awt.@event.InputEvent)e).getModifiers() & LinkEditor.SHORTCUT_KEY_MASK) != 0) || e.getButton() == 2)
						{
							extendedHyperlinkEvent.setTarget("_newtab");
						}
						if ((((java.awt.@event.InputEvent)e).getModifiers() & java.awt.@event.InputEvent.SHIFT_MASK) != 0)
						{
							extendedHyperlinkEvent.setTarget("_blank");
						}
						jEditorPane.fireHyperlinkUpdate(extendedHyperlinkEvent);
						((javax.swing.JComponent)jEditorPane).setToolTipText(null);
					}
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 87, 66, 104
		})]
		public virtual void setEditor(javax.swing.JEditorPane editor)
		{
			this.editor = editor;
		}

		[LineNumberTable(228)]
		public virtual EditPainter getPainter()
		{
			return this;
		}

		[LineNumberTable(237)]
		public virtual void paint(java.awt.Graphics g)
		{
		}

		[Signature("()Ljava/util/List<Ljavax/swing/Action;>;")]
		[LineNumberTable(262)]
		public virtual java.util.List getMenuEntries()
		{
			return null;
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 130, 104, 146, 135
		})]
		static LinkEditor()
		{
			// In headless mode the toolkit's shortcut mask is not queried, and a fixed value of 2
			// is used instead.
			if (!java.awt.GraphicsEnvironment.isHeadless())
			{
				LinkEditor.SHORTCUT_KEY_MASK = java.awt.Toolkit.getDefaultToolkit().getMenuShortcutKeyMask();
				return;
			}
			LinkEditor.SHORTCUT_KEY_MASK = 2;
		}
	}
}
