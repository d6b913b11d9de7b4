/*
 * Nested helper types of the HTML document: a property table that mirrors some keys onto document
 * fields and normalizes "stream" values before storing them, a debug string for content leaves, an
 * undoable edit that swaps the style resolver's styles, and two small interfaces.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.html.css;
using cytanor.html.utils;
using IKVM.Attributes;
using java.net;
using java.util;
using javax.swing.text;
using javax.swing.text.html;
using javax.swing.undo;

namespace cytanor.html
{
	public partial class SolrivikHtmlDocument : HTMLDocument, CssDocument, Document
	{
		public interface TimeoutProvider
		{
			int getTimeout(URL url);
		}

		[Serializable]
		internal class DocumentPropertyTable : Hashtable
		{
			/// <summary>
			/// Owning document whose configuration and defaultStyleName fields put updates.
			/// </summary>
			internal SolrivikHtmlDocument document;

			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
			public override object put(object key, object value)
			{
				// Keys are compared by reference, so only the same key instance triggers these
				// side effects; the value is still stored below either way.
				if (key == SolrivikHtmlDocument.PROPERTY_CONFIGURATION && value != null && value is SolrivikHtmlConfiguration)
				{
					document.configuration = (SolrivikHtmlConfiguration)value;
				}
				if (key == SolrivikHtmlDocument.PROPERTY_DEFAULT_STYLE_CLASS)
				{
					// Stored lowercased and interned; putting null clears the default style name.
					document.defaultStyleName = ((value == null) ? null : java.lang.String.instancehelper_intern(java.lang.String.instancehelper_toLowerCase(java.lang.Object.instancehelper_toString(value))));
				}
				if (key == "stream" && value != null)
				{
					if (value is URL)
					{
						// Rebuilding from the encoded text with the original URL as context keeps
						// the original's stream handler; if that fails, the plain encoded URL is
						// used instead.
						URL uRL = URLUtils.safeEncode((URL)value);
						try
						{
							value = new URL((URL)value, uRL.toString());
						}
						catch (MalformedURLException)
						{
							if (Logger.doesLog(4))
							{
								Logger.debug("persisiting the stream handler failed, falling back to default");
							}
							value = uRL;
						}
					}
					if (value is string)
					{
						value = URLUtils.safeEncode((string)value);
					}
				}
				// The table keeps the normalized value, not the one passed in.
				return base.put(key, value);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal DocumentPropertyTable(SolrivikHtmlDocument document, int capacity)
				: base(capacity)
			{
				this.document = document;
			}

			[HideFromJava]
			protected DocumentPropertyTable(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		public partial class ContentElement : LeafElement, ElementClonable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string toString()
			{
				int startOffset = getStartOffset();
				int endOffset = getEndOffset();
				string text = "ContentElement";
				// Non-content tags show their element name, and content elements with a "CR"
				// attribute show "CR Marker".
				if (getAttribute(StyleConstants.NameAttribute) != cytanor.html.css.HTML.Tag.CONTENT)
				{
					text = getName();
				}
				else if (getAttribute("CR") != null)
				{
					text = "CR Marker";
				}
				try
				{
					string text2 = ((AbstractDocument)document).getText(startOffset, endOffset - startOffset);
					// Text is capped at 100 characters, so a 150-character run prints its first
					// 100 followed by "...".
					return text + "(" + startOffset + ":" + endOffset + "):" + ((text2.Length <= 100) ? text2 : (text2.Substring(0, 100) + "...")) + "\n";
				}
				catch (BadLocationException)
				{
				}
				// Reached when the offsets are out of range, so only the label and offsets are
				// printed.
				return text + "(" + startOffset + ":" + endOffset + ")\n";
			}

			[HideFromJava]
			protected ContentElement(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		[Serializable]
		public class StyleSheetClearEdit : AbstractUndoableEdit
		{
			/// <summary>
			/// Holds whichever styles are not current; each undo or redo swaps it with the
			/// resolver's styles, so undo followed by redo restores the state.
			/// </summary>
			private Styles oldStyleSheet;

			internal SolrivikHtmlDocument document;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public StyleSheetClearEdit(SolrivikHtmlDocument document, Styles oldStyleSheet)
			{
				this.document = document;
				this.oldStyleSheet = oldStyleSheet;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void undo()
			{
				base.undo();
				Styles styles = document.styleResolver.getStyles();
				document.styleResolver.setStyles(oldStyleSheet);
				oldStyleSheet = styles;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void redo()
			{
				base.redo();
				Styles styles = document.styleResolver.getStyles();
				document.styleResolver.setStyles(oldStyleSheet);
				oldStyleSheet = styles;
			}

			[HideFromJava]
			protected StyleSheetClearEdit(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		internal interface ElementClonable
		{
			Element clone(Element e);
		}
	}
}
