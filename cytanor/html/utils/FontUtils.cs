/*
 * Finds a font able to render given text, trying a cache of known fonts first and then every
 * installed font. The static constructor seeds the cache with a few candidate families that are
 * actually installed. Each successful search over the installed fonts adds its match to the cache,
 * so later requests for similar text skip the full scan. Both getFontFor overloads follow the same
 * path and return null when no font covers every character.
 */
using IKVM.Attributes;
using java.awt;
using java.lang;
using java.util;
using System;
using System.Runtime.CompilerServices;
using Object = java.lang.Object;

namespace cytanor.html.utils
{
	public class FontUtils : Object
	{
		/// <summary>
		/// Holds size-1 fonts used only for coverage tests; a match is resized with deriveFont
		/// before it is returned.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Ljava/awt/Font;>;")]
		private static ArrayList unicodeFonts;

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 131, 66, 142, 127,
			1, 105, 101, 141, 163,
			108, 100, 108, 103, 108,
			110, 238, 60, 233, 72
		})]
		public static Font getFontFor(string characters, int style, float size)
		{
			// canDisplayUpTo returns -1 only when every character can be shown, so any result
			// below 0 means full coverage.
			if (unicodeFonts.size() > 0)
			{
				Iterator iterator = unicodeFonts.iterator();
				while (iterator.hasNext())
				{
					Font font = (Font)iterator.next();
					if (font.canDisplayUpTo(characters) < 0)
					{
						return font.deriveFont(style, size);
					}
				}
			}
			Font[] allFonts = GraphicsEnvironment.getLocalGraphicsEnvironment().getAllFonts();
			if (allFonts != null)
			{
				// Scans the installed fonts from last to first and caches the first match.
				for (int i = allFonts.Length - 1; i >= 0; i += -1)
				{
					Font font2 = allFonts[i];
					if (font2.canDisplayUpTo(characters) < 0)
					{
						unicodeFonts.add(font2);
						return font2.deriveFont(style, size);
					}
				}
			}
			return null;
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 162, 142, 127,
			1, 108, 101, 141, 163,
			108, 100, 108, 103, 111,
			110, 238, 60, 233, 72
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public static Font getFontFor(char[] characters, int style, float size)
		{
			if (unicodeFonts.size() > 0)
			{
				Iterator iterator = unicodeFonts.iterator();
				while (iterator.hasNext())
				{
					Font font = (Font)iterator.next();
					if (font.canDisplayUpTo(characters, 0, characters.Length) < 0)
					{
						return font.deriveFont(style, size);
					}
				}
			}
			Font[] allFonts = GraphicsEnvironment.getLocalGraphicsEnvironment().getAllFonts();
			if (allFonts != null)
			{
				for (int i = allFonts.Length - 1; i >= 0; i += -1)
				{
					Font font2 = allFonts[i];
					if (font2.canDisplayUpTo(characters, 0, characters.Length) < 0)
					{
						unicodeFonts.add(font2);
						return font2.deriveFont(style, size);
					}
				}
			}
			return null;
		}

		[LineNumberTable(10)]
		public FontUtils()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 139, 66, 203, 110,
			115, 141, 110, 115, 173,
			110, 115, 141, 110, 115,
			141
		})]
		static FontUtils()
		{
			// The Font constructor maps an unavailable family to Dialog, so comparing getFamily
			// against Dialog keeps only installed fonts.
			unicodeFonts = new ArrayList();
			Font font = new Font("DejaVu Sans", Font.PLAIN, 1);
			if (!"Dialog".Equals(font.getFamily()))
			{
				unicodeFonts.add(font);
			}
			font = new Font("Serif.plain", Font.PLAIN, 1);
			if (!"Dialog".Equals(font.getFamily()))
			{
				unicodeFonts.add(font);
			}
			font = new Font("MS Gothic Sans", Font.PLAIN, 1);
			if (!"Dialog".Equals(font.getFamily()))
			{
				unicodeFonts.add(font);
			}
			font = new Font("Arial Unicode MS", Font.PLAIN, 1);
			if (!"Dialog".Equals(font.getFamily()))
			{
				unicodeFonts.add(font);
			}
		}
	}
}
