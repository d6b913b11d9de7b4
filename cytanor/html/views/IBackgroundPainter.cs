/*
 * Declares a contract for painting a background colour for a BoxView. An implementation holds a
 * ColorValue, a reference BoxView, an Element, the last painted Rectangle and an init-done flag,
 * and draws through paintBackground.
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

namespace cytanor.html.views
{
	public interface IBackgroundPainter
	{
		void reset();

		cytanor.html.parser.converter.ColorValue getBackgroundValue();

		void setBackgroundValue(cytanor.html.parser.converter.ColorValue cv);

		/// <summary>
		/// Four ints follow the Graphics, and this contract does not fix their meaning. The
		/// trailing BoxView is passed separately from the stored reference view, so the two may
		/// differ.
		/// </summary>
		void paintBackground(java.awt.Graphics g, int i1, int i2, int i3, int i4, BoxView bv);

		BoxView getReferenceView();

		bool isInitDone();

		/// <summary>
		/// Takes no argument, so the interface itself offers no way to lower the flag again.
		/// </summary>
		void setInitDone();

		void setReferenceView(BoxView bv);

		javax.swing.text.Element getElement();

		java.awt.Rectangle getLastPaint();

		/// <summary>
		/// Lets the caller record the most recently painted area, which getLastPaint later returns.
		/// </summary>
		void setLastPaint(java.awt.Rectangle r);

		bool isRelevant();

		bool isBackgroundOpaque();
	}
}
