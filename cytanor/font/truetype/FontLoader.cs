/*
 * Resolves a font name and style to a font object: it looks up a source by style with fallbacks,
 * then in a session cache by raw and normalized names, builds the font from that source, and for
 * embedding returns a subset writer shared through the resolver's font cache.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.font.cache;
using cytanor.font.type1;

namespace cytanor.font.truetype
{
	[SourceFile("SourceFile")]
	public class FontLoader : global::java.lang.Object
	{
		[LineNumberTable(new byte[]
		{
			159, 136, 129, 67, 133, 137, 103, 105, 104, 105,
			100, 233, 69, 132, 104, 100, 142, 100, 206, 103,
			105, 114, 124, 101, 110, 141, 171, 101, 177, 132,
			172
		})]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TrueTypeFont LoadFont(string fontName, int style, global::cytanor.font.IFontResource resource, bool embedded, FontResolver resolver)
		{
			int num = embedded ? 1 : 0;
			// Only the low two bits are kept, giving 0 to 3; style 7 becomes 3.
			int num2 = style & 3;
			TrueTypeFontSource source = FontFactory.GetFontByStyle(fontName, num2);
			// Style 1 or 2 falls back to 0 only; style 3 tries 0, then 1, then 2.
			if (source == null && num2 != 0)
			{
				source = FontFactory.GetFontByStyle(fontName, 0);
				if (source == null && num2 == 3)
				{
					source = FontFactory.GetFontByStyle(fontName, 1);
					if (source == null)
					{
						source = FontFactory.GetFontByStyle(fontName, 2);
					}
				}
			}
			if (source == null)
			{
				// Tries the raw name, then the name normalized with the requested style, then
				// normalized with style 0.
				source = SessionFontFactoryCache.GetCachedFont(fontName);
				if (source == null)
				{
					source = SessionFontFactoryCache.GetCachedFont(FontNameNormalizer.NormalizeFontName(fontName, num2));
				}
				if (source == null)
				{
					source = SessionFontFactoryCache.GetCachedFont(FontNameNormalizer.NormalizeFontName(fontName, 0));
				}
			}
			if (source != null)
			{
				TrueTypeFont2 font = source.CreateFont(resource);
				// A writer is returned only when embedding is requested and the created font
				// reports itself embedded.
				if (num != 0 && font.isEmbedded())
				{
					// Without a resolver there is no cache, so each call builds a new writer.
					FontSubsetWriter writer = (resolver == null) ? null : (FontSubsetWriter)resolver.GetFontCache().get(font);
					if (writer == null)
					{
						// Type1 font data gets a Type1 program, and other data gets a TrueType
						// subsetter.
						writer = font.GetFontData().isType1() ? new Type1FontProgram(font, resolver) : new TrueTypeFontSubsetter(font, resolver);
						if (resolver != null)
						{
							resolver.GetFontCache().put(font, writer);
						}
					}
					return writer;
				}
				return new TrueTypeFont(font, resolver);
			}
			// Null when no source was found by style or in the session cache.
			return null;
		}

		[LineNumberTable(0)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal FontLoader()
		{
		}
	}
}
