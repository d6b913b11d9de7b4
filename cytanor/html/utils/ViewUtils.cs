using java.awt.font;
using java.awt.geom;
using javax.swing.@event;
using javax.swing.text;
using Object = java.lang.Object;

namespace cytanor.html.utils
{
	/// <summary>
	/// Helpers for the views: the range of a document change, the children of a view, how a view
	/// relates to an element, mirrored characters for right-to-left text.
	/// </summary>
	public class ViewUtils : Object
	{
		/// <summary>Where the change starts.</summary>
		public static int getOffset(DocumentEvent e)
		{
			return e.getOffset();
		}

		/// <summary>How many characters the change covers.</summary>
		public static int getLength(DocumentEvent e)
		{
			return e.getLength();
		}

		/// <summary>The child views of view, in order.</summary>
		public static View[] getChildren(View view)
		{
			View[] children = new View[view.getViewCount()];
			for (int i = 0; i < children.Length; i++)
			{
				children[i] = view.getView(i);
			}
			return children;
		}

		/// <summary>
		/// Whether the view shows elem, an element inside it or an element that holds it.
		/// </summary>
		public static bool isRelated(View view, Element elem)
		{
			Element viewElement = view.getElement();
			if (viewElement == null || elem == null)
			{
				return false;
			}
			for (Element e = elem; e != null; e = e.getParentElement())
			{
				if (e == viewElement)
				{
					return true;
				}
			}
			for (Element e = viewElement; e != null; e = e.getParentElement())
			{
				if (e == elem)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The mirror image of a character in right-to-left text ("(" for ")", "&lt;" for "&gt;"...);
		/// the character itself when it has none.
		/// </summary>
		public static char getMirroredCharacter(char c)
		{
			switch (c)
			{
				case '(': return ')';
				case ')': return '(';
				case '<': return '>';
				case '>': return '<';
				case '[': return ']';
				case ']': return '[';
				case '{': return '}';
				case '}': return '{';
				case '\u00AB': return '\u00BB';
				case '\u00BB': return '\u00AB';
				case '\u2039': return '\u203A';
				case '\u203A': return '\u2039';
				case '\u2264': return '\u2265';
				case '\u2265': return '\u2264';
				default: return c;
			}
		}

		/// <summary>
		/// Whether going from one font render context to the other changes font sizes: only a
		/// different scale does; antialiasing or fractional metrics alone do not.
		/// </summary>
		public static bool isFRCChangeRelevantToFontSizes(FontRenderContext oldContext, FontRenderContext newContext)
		{
			AffineTransform a = oldContext.getTransform();
			AffineTransform b = newContext.getTransform();
			return a.getScaleX() != b.getScaleX() || a.getScaleY() != b.getScaleY();
		}
	}
}
