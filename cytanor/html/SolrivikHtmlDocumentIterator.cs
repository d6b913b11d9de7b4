/*
 * Walks the element tree of a SolrivikHtmlDocument in document order and stops at each element
 * whose name attribute is either the requested Swing tag or its counterpart in the
 * cytanor.html.css HTML.Tag set. The constructor resolves both tags and moves to the first match.
 * Each later call to next runs the same search from the current pointer. The offset, attribute and
 * validity accessors all read that shared pointer field, which becomes null once the tree is
 * exhausted.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using cytanor.html.css;
using cytanor.html.utils;
using java.util;
using javax.swing.text;
using javax.swing.text.html;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.html
{
	
	public class SolrivikHtmlDocumentIterator : HTMLDocument.Iterator
	{
		/// <summary>
		/// Counterpart of the requested tag in the cytanor CSS tag set, found by upper-casing its
		/// name; null when no tag was given or no such constant exists.
		/// </summary>
		private cytanor.html.css.HTML.Tag tag;
		private javax.swing.text.html.HTML.Tag secondary;
		/// <summary>
		/// Current match; null once the walk has passed the last element, which makes isValid false
		/// and both offsets 0.
		/// </summary>
		private Element pointer;
		
		
		[LineNumberTable(new byte[]
		                 {
		                 	160, 134, 66, 105, 104, 111,
		                 	132, 191, 20, 3, 98, 104,
		                 	131, 136, 104
		                 })]
		[HideFromJava]
		protected internal SolrivikHtmlDocumentIterator([In] SolrivikHtmlDocument doc, [In] javax.swing.text.html.HTML.Tag tag)
		{
			this.secondary = tag;
			this.pointer = doc.getRootElements()[0];
			if (tag != null)
			{
				try
				{
					// For example, a Swing tag that prints as "p" is looked up as the constant P;
					// any exception from valueOf leaves only the Swing tag to match.
					this.tag = cytanor.html.css.HTML.Tag.valueOf(java.lang.String.instancehelper_toUpperCase(tag.toString(), Locale.US));
				}
				catch (java.lang.Exception)
				{
					this.tag = null;
				}
			}
			else
			{
				this.tag = null;
			}
			// The root element is never tested itself, because search moves off it before
			// comparing.
			search();
		}
		
		
		/// <summary>
		/// Moves pointer to the next element in pre-order and returns the first one whose name
		/// attribute is the same reference as either tag; it leaves pointer null and returns null
		/// when none remains, and does nothing once pointer is already null.
		/// </summary>
		[LineNumberTable(new byte[]
		                 {
		                 	160, 124, 130, 105, 131, 147,
		                 	119, 123, 136, 115, 105
		                 })]
		private Element search()
		{
			if (pointer == null)
			{
				return null;
			}

			pointer = getNextElement(pointer);
			while (pointer != null)
			{
				object name = pointer.getAttributes().getAttribute(StyleConstants.NameAttribute);
				// The null check keeps a missing CSS tag from matching elements that have no name
				// attribute.
				bool equals = (tag != null && name == tag);
				if (equals || name == secondary)
				{
					return pointer;
				}
				pointer = getNextElement(pointer);
			}
			return null;
		}
		
		
		/// <summary>
		/// Pre-order successor: the first child if there is one, otherwise the next sibling of the
		/// nearest ancestor-or-self that is not a last child, or null after the final element. For
		/// a last leaf whose parent is also a last child, the loop climbs two levels before
		/// stepping sideways.
		/// </summary>
		[LineNumberTable(new byte[]
		                 {
		                 	160, 129, 98, 106, 139, 104,
		                 	105, 111, 100, 104, 100, 131,
		                 	139
		                 })]
		private Element getNextElement(Element elem)
		{
			if (elem.getElementCount() > 0)
			{
				return elem.getElement(0);
			}
			Element parent = elem.getParentElement();
			int index = ElementUtils.getChildIndex(parent, elem);
			while (parent != null && index == parent.getElementCount() - 1)
			{
				elem = parent;
				parent = parent.getParentElement();
				if (parent == null)
				{
					return null;
				}
				
				index = ElementUtils.getChildIndex(parent, elem);
			}
			if (parent == null)
			{
				return null;
			}
			return parent.getElement((index + 1));
		}
		
		/// <summary>
		/// Copies the current element's attributes and also adds each cytanor CSS HTML.Attribute
		/// key under the Swing HTML.Attribute key of the same name, so Swing callers can look it
		/// up; returns null when the iterator is exhausted.
		/// </summary>
		[LineNumberTable(new byte[]
		                 {
		                 	63, 118, 66, 105, 195, 109,
		                 	103, 104, 105, 104, 96, 104,
		                 	105, 104, 104, 110, 101, 176,
		                 	99, 104, 103, 104
		                 })]
		[HideFromJava]
		public override AttributeSet getAttributes()
		{
			if (pointer == null)
			{
				return null;
			}
			AttributeSet INSTANCE = pointer.getAttributes();

			SimpleAttributeSet SimpleAttributeSet = new SimpleAttributeSet();
			Enumeration enumeration = INSTANCE.getAttributeNames();
			while (enumeration.hasMoreElements())
			{
				object obj = enumeration.nextElement();
				if (obj is cytanor.html.css.HTML.Attribute)
				{
					javax.swing.text.html.HTML.Attribute attibKey = javax.swing.text.html.HTML.getAttributeKey(obj.ToString());
					if (attibKey != null)
					{
						
						SimpleAttributeSet.addAttribute(attibKey, INSTANCE.getAttribute(obj));
					}
				}
			}
			
			// The original entries are added after the translated ones, so both key forms appear
			// in the result.
			SimpleAttributeSet.addAttributes(INSTANCE);
			return SimpleAttributeSet;
		}
		
		
		[LineNumberTable(122)]
		[HideFromJava]
		public override int getEndOffset()
		{
			if (pointer == null)
			{
				return 0;
			}
			return pointer.getEndOffset();
		}
		
		[LineNumberTable(new byte[]
		                 {
		                 	160, 130, 66, 99, 104, 105,
		                 	130, 105, 131, 147, 119, 123,
		                 	136, 115
		                 })]
		public override int getStartOffset()
		{
			if (pointer == null)
			{
				return 0;
			}
			return pointer.getStartOffset();
		}
		
		
		/// <summary>
		/// Always the Swing tag given to the constructor, even when matches were found through the
		/// CSS counterpart.
		/// </summary>
		[LineNumberTable(138)]
		public override javax.swing.text.html.HTML.Tag getTag()
		{
			return secondary;
		}
		
		
		[LineNumberTable(146)]
		public override bool isValid()
		{
			return pointer != null;
		}
		
		/// <summary>
		/// Moves to the following match; after the last one pointer is null and isValid returns
		/// false.
		/// </summary>
		[LineNumberTable(new byte[]
		                 {
		                 	160, 104, 130, 104
		                 })]
		[HideFromJava]
		public override void next()
		{
			search();
		}
	}
}
