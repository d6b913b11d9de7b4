/*
 * Caches font metrics per font name, style and size. When a TrueType font can be loaded, the
 * cached object is a GlyphLayout; otherwise it is a FallbackLayout backed by an AWT font.
 * GetStyledLayout wraps such a base layout in a style-specific or decorated layout, which it keeps
 * in a second cache that is also keyed by decoration. GetTrueTypeLayout can use a resolver's own
 * layout store and font map in place of the instance cache. The constructor probes once for a font
 * named EUDC, and GetEudcLayout returns null unless that probe found one.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.font.layout;
using cytanor.font.truetype;
namespace cytanor.font.cache
{
	[SourceFile("SourceFile")]
	public class FontCache : java.lang.Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private LayoutCache fontLayouts;

		private LayoutCache styledLayouts;

		private bool hasEudcFont;

		[LineNumberTable(new byte[] { 159, 120, 97, 68 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public FontMetrics GetFontLayout(string fontName, int style, int size, bool hint)
		{
			return GetOrCreateFontLayout(fontName, style, size, hint, true);
		}

		[LineNumberTable(new byte[]
		{
			159, 117, 161, 68, 101, 112, 135, 109, 106, 100,
			100, 170, 100, 171, 100, 184, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public FontMetrics GetOrCreateFontLayout(string fontName, int style, int size, bool hint, bool fallbackFlag)
		{
			// Only the bold and italic bits (0..3) take part in lookup and creation; for example,
			// style 6 becomes 2.
			int styleBits = style & 3;
			FontMetrics layout = fontLayouts.Get(fontName, styleBits, size);
			if (layout == null)
			{
				if (FontMapper.GetLocator().IsAvailable())
				{
					TrueTypeFont font = FontManager.LoadFontHandle(fontName, styleBits, null);
					// A missing styled face falls back to the plain face, but the layout is still
					// built and cached under the requested styleBits.
					if (font == null && styleBits != 0)
					{
						font = FontManager.LoadFontHandle(fontName, 0, null);
					}

					if (font != null)
					{
						layout = new GlyphLayout(font, fontName, styleBits, size);
					}
				}

				// Reached when the locator is unavailable or no face could be loaded.
				if (layout == null)
				{
					FallbackLayout.EnsureStaticInit();
					layout = new FallbackLayout(GetAwtFont(fontName, styleBits, size), fontName, size, fallbackFlag);
				}

				// Only a newly built layout is stored; a cache hit returns without calling Put.
				fontLayouts.Put(layout);
			}

			return layout;
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 66, 105, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GlyphLayout GetEudcLayout(int size, int style, FontResolver resolver)
		{
			if (!hasEudcFont)
			{
				return null;
			}

			return GetTrueTypeLayout("EUDC", style, size, resolver);
		}

		[LineNumberTable(new byte[]
		{
			159, 107, 130, 101, 99, 101, 137, 100, 168, 107,
			105, 168, 105, 100, 100, 101, 106, 144, 101, 140,
			101, 101, 204, 101, 127, 2, 163, 109, 106, 164
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GlyphLayout GetTrueTypeLayout(string fontName, int style, int size, FontResolver resolver)
		{
			int styleBits = style & 3;
			LayoutCache layouts = null;
			// With no resolver, or a resolver that returns no store, the instance cache
			// fontLayouts is used.
			if (resolver != null)
			{
				layouts = resolver.GetLayoutStore();
			}

			if (layouts == null)
			{
				layouts = fontLayouts;
			}

			FontMetrics cached = layouts.Get(fontName, styleBits, size);
			// Cached metrics that are not a GlyphLayout, such as a FallbackLayout, are not
			// returned here; the method goes on to try loading a TrueType font.
			if (cached is GlyphLayout)
			{
				return (GlyphLayout)cached;
			}

			// The normalized name keys the resolver's font map, so names that differ only by style
			// words share one loaded font; for example, 'Times New Roman Bold Italic' with style 3
			// and 'Times New Roman' with style 3 both give 'times new roman3'.
			string key = FontNameNormalizer.NormalizeFontName(fontName, styleBits);
			FontSubsetWriter font = null;
			java.util.Map fonts = null;
			if (resolver != null)
			{
				fonts = resolver.GetFontCache();
				font = (FontSubsetWriter)fonts.get(key);
			}

			if (font == null)
			{
				font = FontManager.LoadFont(fontName, styleBits, resolver);
			}

			if (font != null && fonts != null)
			{
				fonts.put(key, font);
			}

			if (font != null)
			{
				// In the resolver's Java output mode a Type 1 font yields null, even though it has
				// already been put into the resolver's font map above.
				if (resolver != null && resolver.UsesJavaOutputMode() && font.GetFontData().GetFontData().isType1())
				{
					return null;
				}

				GlyphLayout layout = new GlyphLayout(font, fontName, styleBits, size);
				layouts.Put(layout);
				return layout;
			}

			return null;
		}

		[LineNumberTable(new byte[]
		{
			159, 91, 130, 115, 103, 101, 139, 110, 101, 154,
			153, 104, 131, 104, 131, 104, 131, 168, 134, 104,
			134, 106, 131, 153, 104, 131, 104, 131, 104, 131,
			232, 71, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontMetrics GetStyledLayout(int layoutType, string fontName, int style, int size, long decoration)
		{
			// The full style value is passed here, unlike the masked styleBits used for the base
			// cache.
			FontMetrics layout = styledLayouts.Get(fontName, style, size, decoration);
			if (layout == null)
			{
				// A layoutType of -1 asks the PDF font mapper to choose the layout family from the
				// name and decoration.
				if (layoutType == -1)
				{
					layoutType = cytanor.report.renderer.pdf.font.PdfFontMapper.GetFontFamilyIndex(fontName, decoration);
				}

				// The base layout always comes from the path with hint false and fallbackFlag
				// true.
				FontMetrics baseLayout = GetOrCreateFontLayout(fontName, style, size, false, true);
				int styleBits = style & 3;
				// Type 1 and the default branch pick a wrapper by styleBits; types 2 and 3 ignore
				// style, and type 3 also takes the decoration.
				switch (layoutType)
				{
					case 1:
						switch (styleBits)
						{
							case 0:
								layout = new PlainBaseLayout(baseLayout);
								break;
							case 1:
								layout = new BoldBaseLayout(baseLayout);
								break;
							case 2:
								layout = new ItalicBaseLayout(baseLayout);
								break;
							case 3:
								layout = new BoldItalicBaseLayout(baseLayout);
								break;
						}

						break;
					case 2:
						layout = new SecondaryLayout(baseLayout);
						break;
					case 3:
						layout = new DecoratedLayout(baseLayout, decoration);
						break;
					default:
						switch (styleBits)
						{
							case 0:
								layout = new PlainSynthLayout(baseLayout);
								break;
							case 1:
								layout = new BoldSynthLayout(baseLayout);
								break;
							case 2:
								layout = new ItalicSynthLayout(baseLayout);
								break;
							case 3:
								layout = new BoldItalicSynthLayout(baseLayout);
								break;
						}

						break;
				}
			}

			// Put runs on cache hits as well, so a found layout is stored again.
			styledLayouts.Put(layout);
			return layout;
		}

		[LineNumberTable(193)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public java.awt.Font GetAwtFont(string fontName, int style, int size)
		{
			return FontMapper.CreateFont(fontName, style, size);
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 98, 233, 54, 140, 140, 232, 71, 111,
			100, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontCache()
		{
			fontLayouts = new LayoutCache();
			styledLayouts = new LayoutCache();
			hasEudcFont = false;
			// Only whether an EUDC font was found is kept; the loaded font itself is discarded.
			FontSubsetWriter eudcFont = FontManager.LoadFontByStyle("EUDC", 0, null, null);
			if (eudcFont != null)
			{
				hasEudcFont = true;
			}
		}
	}
}
