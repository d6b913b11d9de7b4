/*
 * Declares a callback contract that passes a CSS Selector to the listener through its single
 * method, handleNewCSSEntry.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.font;
using java.awt.image;
using java.awt.image.renderable;
using java.io;
using java.lang;
using java.net;
using java.text;
using java.util;
using java.util.regex;
using javax.accessibility;
using javax.swing;
using javax.swing.@event;
using javax.swing.text;
using javax.swing.text.html;
using javax.swing.text.html.parser;
using javax.swing.text.rtf;
using sun.swing.text.html;

namespace cytanor.html.css
{
	public interface CSSChangeListener
	{
		/// <summary>
		/// The only argument is the Selector. Nothing is returned, so the caller cannot learn from
		/// this call whether the listener used it.
		/// </summary>
		void handleNewCSSEntry(Selector s);
	}
}
