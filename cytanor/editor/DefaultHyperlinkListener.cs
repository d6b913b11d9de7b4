/*
 * Routes an editor's hyperlink events through up to three stages. First comes a handler set on
 * this listener, then a handler shared by every instance through a static field, then built-in
 * behaviour. A handler that returns true consumes the event; false, or a caught Java exception,
 * passes it on. The built-in stage opens an activated link's URL through the editor with a
 * "_blank" target, shows a tooltip with the description and URL on enter, and clears the tooltip
 * on exit.
 */
using System;
namespace cytanor.editor
{
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "javax.swing.event.HyperlinkListener" })]
	public class DefaultHyperlinkListener : global::java.lang.Object, global::javax.swing.@event.HyperlinkListener, global::java.util.EventListener
	{
		// Shared by all listeners, so setDefaultHyperlinkHandler changes it at once for every
		// instance, including ones already created.
		private static global::cytanor.editor.handler.HyperlinkHandler defaultHandler;

		private global::cytanor.editor.handler.HyperlinkHandler customHandler;

		private global::cytanor.editor.BaseEditor editor;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 135, 66, 233, 56, 232, 73, 104 })]
		public DefaultHyperlinkListener(global::cytanor.editor.BaseEditor editor)
		{
			this.customHandler = null;
			this.editor = editor;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 130, 66, 104 })]
		public virtual void setCustomHyperlinkHandler(global::cytanor.editor.handler.HyperlinkHandler customHandler)
		{
			this.customHandler = customHandler;
		}

		// Calls the handler method that matches the event type and returns its answer. A null
		// handler, an unhandled event type, or a caught exception yields false, so the next stage
		// still runs.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			159, 128, 130, 135, 110, 139, 110, 139, 110, 223,
			12, 3, 98, 167
		})]
		private bool checkHandler(global::cytanor.editor.handler.HyperlinkHandler handler, global::javax.swing.@event.HyperlinkEvent ev)
		{
			if (handler == null)
			{
				return false;
			}
			try
			{
				if (ev.getEventType() == global::javax.swing.@event.HyperlinkEvent.EventType.ACTIVATED)
				{
					return handler.processActivated(ev);
				}
				if (ev.getEventType() == global::javax.swing.@event.HyperlinkEvent.EventType.ENTERED)
				{
					return handler.processEntered(ev);
				}
				if (ev.getEventType() == global::javax.swing.@event.HyperlinkEvent.EventType.EXITED)
				{
					return handler.processExited(ev);
				}
			}
			catch (global::System.Exception ex)
			{
				// Exceptions that map to java.lang.Exception are logged and swallowed; any other
				// exception is rethrown unchanged.
				global::java.lang.Exception ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (ex2 == null)
				{
					throw;
				}
				global::java.lang.Exception ex3 = ex2;
				global::cytanor.html.utils.Logger.error(ex3);
			}
			return false;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 133, 162, 103 })]
		public static void setDefaultHyperlinkHandler(global::cytanor.editor.handler.HyperlinkHandler defaultHandler)
		{
			global::cytanor.editor.DefaultHyperlinkListener.defaultHandler = defaultHandler;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			159, 122, 98, 112, 130, 111, 130, 110, 104, 100,
			146, 118, 104, 99, 105, 141, 115, 104, 131, 108,
			115, 115, 110, 114, 141, 101, 143, 105, 141, 101,
			143, 109, 119, 112, 148
		})]
		public virtual void hyperlinkUpdate(global::javax.swing.@event.HyperlinkEvent ev)
		{
			if (this.checkHandler(this.customHandler, ev))
			{
				return;
			}
			if (this.checkHandler(global::cytanor.editor.DefaultHyperlinkListener.defaultHandler, ev))
			{
				return;
			}
			// Reached only when neither handler consumed the event.
			if (ev.getEventType() == global::javax.swing.@event.HyperlinkEvent.EventType.ACTIVATED)
			{
				global::java.net.URL uRL = ev.getURL();
				// An activated event without a URL does nothing.
				if (uRL != null)
				{
					this.editor.showDocument(uRL, "_blank");
					return;
				}
			}
			else if (ev.getEventType() == global::javax.swing.@event.HyperlinkEvent.EventType.ENTERED)
			{
				string text = ev.getDescription();
				string text2 = null;
				if (ev.getURL() != null)
				{
					text2 = ev.getURL().toString();
				}
				// Drops the URL line when it would only repeat the description, or when the editor
				// is set not to show link URLs.
				if ((text != null && global::java.lang.String.instancehelper_equals(text, text2)) || !this.editor.isShowLinkURL())
				{
					text2 = null;
				}
				global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder("<html><body>");
				// These flags mark a non-empty description and URL, so the <br> between them
				// appears only when both lines are present.
				int num = ((text != null && global::java.lang.String.instancehelper_length(text) > 0) ? 1 : 0);
				int num2 = ((text2 != null && global::java.lang.String.instancehelper_length(text2) > 0) ? 1 : 0);
				if (this.editor.isEditable())
				{
					stringBuilder.append(global::cytanor.editor.HtmlEditorUtils.getTranslation("openLinkToolTip"));
					stringBuilder.append("<br>");
				}
				if (num != 0)
				{
					stringBuilder.append(global::cytanor.editor.HtmlConverter.text2html(text, (global::java.awt.Font)null));
				}
				if (num != 0 && num2 != 0)
				{
					stringBuilder.append("<br>");
				}
				if (num2 != 0)
				{
					stringBuilder.append(global::cytanor.editor.HtmlConverter.text2html(text2, (global::java.awt.Font)null));
				}
				stringBuilder.append("</body></html>");
				((global::javax.swing.JComponent)this.editor.getEditor()).setToolTipText(stringBuilder.toString());
				return;
			}
			else if (ev.getEventType() == global::javax.swing.@event.HyperlinkEvent.EventType.EXITED)
			{
				((global::javax.swing.JComponent)this.editor.getEditor()).setToolTipText(null);
			}
		}
	}
}
