/*
 * Declares a contract for handling a pasted file against a text Document, together with a string
 * constant exposed as PASTE_HANDLER_KEY.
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

namespace cytanor.html.handler
{
	public interface PasteFileHandler
	{
		/// <summary>
		/// HideFromJava keeps this nested class out of the Java view. It is how IKVM surfaces the
		/// interface's constant field to C# code, since a C# interface here carries only methods.
		/// </summary>
		[HideFromJava]
		public static class __Fields
		{
			public const string PASTE_HANDLER_KEY = "PasteFileHandler";
		}

		/// <summary>
		/// Receives the pasted File and the target Document. The bool result is left for each
		/// implementation to define.
		/// </summary>
		bool handlePaste(java.io.File f, javax.swing.text.Document d);
	}
}
