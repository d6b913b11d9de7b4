/*
 * Declares a contract for an object that owns a Layout. predictWidth hands it an int, getLayout
 * exposes the Layout, and performPreLayout runs a preparatory step before layout.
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

namespace cytanor.html.views.layouts
{
	public interface ILayouted
	{
		/// <summary>
		/// Receives a single int. Nothing is returned, so any effect is visible only through later
		/// calls such as getLayout.
		/// </summary>
		void predictWidth(int i);

		cytanor.html.views.layouts.Layout getLayout();

		void performPreLayout();
	}
}
