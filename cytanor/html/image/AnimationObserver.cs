/*
 * Extends java.awt.image.ImageObserver with one extra query, doAnimate. Any AnimationObserver can
 * therefore be passed wherever an ImageObserver is expected, for example to Graphics.drawImage.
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

namespace cytanor.html.image
{
	/// <summary>
	/// The Implements attribute records for IKVM that the Java interface extends ImageObserver,
	/// matching the C# base interface.
	/// </summary>
	[Implements(new string[] { "java.awt.image.ImageObserver" })]
	public interface AnimationObserver : java.awt.image.ImageObserver
	{
		bool doAnimate();
	}
}
