/*
 * Declares a contract pairing a string URL with loaded image data returned as a Swing ImageIcon.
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

namespace cytanor.html.utils
{
	public interface EmbeddedImage
	{
		/// <summary>
		/// The getter is named getUrl while the setter is setURL. Implementers and callers must use
		/// these exact casings.
		/// </summary>
		string getUrl();

		/// <summary>
		/// The URL is carried as a plain string, not java.net.URL, so the contract itself implies
		/// no parsing.
		/// </summary>
		void setURL(string str);

		javax.swing.ImageIcon getImageData();
	}
}
