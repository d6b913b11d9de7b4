/*
 * Pairs a font with the text attribute map it came from. One constructor derives the font from an
 * existing font plus the map. The other builds a new font from a copy of the map without underline
 * and strikethrough, while GetAttributes still returns the full original map.
 */
using System;
using IKVM.Attributes;

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	internal class StyledFont : java.lang.Object
	{
		[LineNumberTable(new byte[]
		{
			159,
			137,
			162,
			105,
			104,
			110
		})]
		internal StyledFont(java.awt.Font f, java.util.Map m) : base()
		{
			_attributeMap = m;
			_font = f.deriveFont(m);
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			98,
			105,
			200,
			104,
			109,
			109,
			109
		})]
		internal StyledFont(java.util.Map m) : base()
		{
			_attributeMap = m;
			// Copying keeps the caller's map, stored as _attributeMap, from losing its underline
			// and strikethrough entries.
			java.util.Map map = new java.util.HashMap(m);
			map.remove(java.awt.font.TextAttribute.UNDERLINE);
			map.remove(java.awt.font.TextAttribute.STRIKETHROUGH);
			_font = new java.awt.Font(map);
		}

		[LineNumberTable(47)]
		internal virtual java.util.Map GetAttributes()
		{
			return _attributeMap;
		}

		[LineNumberTable(42)]
		internal virtual java.awt.Font getFont()
		{
			return _font;
		}

		private java.awt.Font _font;

		private java.util.Map _attributeMap;
	}
}
