/*
 * Declares the contract for highlighting regular-expression matches. doHighlight applies a
 * compiled Pattern, and clearHighlights takes no arguments, so it clears whatever an earlier call
 * left behind.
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

namespace cytanor.html.actions.search
{
	public interface ISearchHighlighter
	{
		/// <summary>
		/// Takes a compiled java.util.regex Pattern plus two boolean options that each
		/// implementation interprets. It returns an int whose meaning the implementer defines.
		/// </summary>
		int doHighlight(java.util.regex.Pattern p, bool b1, bool b2);

		void clearHighlights();
	}
}
