/*
 * Declares the contract for a pluggable editor tied to a set of HTML tags. It reports the tags it
 * handles and supplies menu actions, a painter and a mouse handler, and it is bound to a
 * JEditorPane through setEditor.
 */
using System;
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

namespace cytanor.html.edit
{
	public interface ElementEditor
	{
		/// <summary>
		/// The Signature attribute keeps the Java generic type List&lt;Action&gt; for IKVM, because
		/// the C# return type is the raw java.util.List.
		/// </summary>
		[Signature("()Ljava/util/List<Ljavax/swing/Action;>;")]
		java.util.List getMenuEntries();

		cytanor.html.css.HTML.Tag[] getHandledTags();

		EditPainter getPainter();

		/// <summary>
		/// No other method here receives a pane, so this is the only point where the interface
		/// hands one over.
		/// </summary>
		void setEditor(javax.swing.JEditorPane jep);

		bool setSelectedView(cytanor.html.views.BoxView bv, java.awt.Rectangle r, javax.swing.text.Element e);

		java.awt.@event.MouseAdapter getMouseHandler();
	}
}
