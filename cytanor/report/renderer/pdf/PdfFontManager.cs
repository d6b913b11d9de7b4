/*
 * Picks and caches the PDF font resource used to draw a piece of text. It tries an embedded
 * TrueType font first, then a configured or resolved replacement font chosen from the text's
 * Unicode blocks, and finally a standard font. Every resource handed out is added to a shared
 * list, which gives it an "F<n>" key, and is registered in the page's "Font" resource map.
 * Embedded-font lookups, including misses, are cached by normalized name. LayoutText sits on top
 * of this and reuses the previous layout when it still matches.
 */
using System;
using cytanor.font;
using cytanor.font.cache;
using cytanor.font.layout;
using cytanor.font.truetype;
using cytanor.font.unicode;
using cytanor.logging;
using cytanor.report;
using cytanor.report.i18n;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.pdf.font;
using cytanor.report.renderer.pdf.model;
using cytanor.report.renderer.pdf.model.font;
using java.util;

namespace cytanor.report.renderer.pdf
{
    /// <summary>
    /// Root object for special fonts in PDF files.
    /// </summary>
    public class PdfFontManager : global::java.lang.Object
    {
        /// <summary>
        /// Renderer access for option flags and resources; it must be set before the constructor
        /// calls LoadReplacementFonts.
        /// </summary>
        private readonly PdfContext context;
        /// <summary>
        /// Every resource handed out, in the order it was added; a font's position here gives its
        /// "F&lt;n&gt;" key.
        /// </summary>
        private readonly List fonts;
        /// <summary>
        /// Last prefix issued by NextSubsetPrefix, or null before the first call.
        /// </summary>
        private string subsetPrefix;
        [NonSerialized]
        private long encoding;
        /// <summary>
        /// Normalized font name to EmbeddedType0Font; a key mapped to null records a font already
        /// known to be unavailable.
        /// </summary>
        private Map embeddedFonts;
        private FontResolver fontResolver;
        /// <summary>
        /// Result of the previous LayoutText call, kept so a repeated request can return it
        /// directly.
        /// </summary>
        private FontMetrics lastLayout;
        /// <summary>
        /// Three coverage maps, indexed 0, 1 and 2 like FontNameTable.FontTypes, each mapping a
        /// Unicode block to the first configured family listed for it.
        /// </summary>
        private FontCoverageMap[] replacementFonts;
        private readonly bool embedReplacementFonts;

        /// <summary>
        /// Builds replacementFonts from the renderer's serif, sans-serif and monospaced font lists,
        /// in that index order, so that FindReplacementFont can look up a block without going to
        /// the resolver.
        /// </summary>
        private void LoadReplacementFonts()
        {
            List[] fontNames = new List[3];
            fontNames[0] = context.GetRenderer().GetSerifFontList();
            fontNames[1] = context.GetRenderer().GetSansSerifFontList();
            fontNames[2] = context.GetRenderer().GetMonospacedFontList();
            for (int n = 0; n < fontNames.Length; n++)
            {
                // Every slot gets a map, even when its list is missing, so later lookups only see
                // empty maps.
                replacementFonts[n] = new FontCoverageMap();
                if (fontNames[n] == null)
                {
                    fontNames[n] = new ArrayList();
                }
            }
            for (int type = 0; type < fontNames.Length; type++)
            {
                Iterator names = fontNames[type].iterator();
                while (names.hasNext())
                {
                    string name = (string)names.next();
                    FontFamily family = FindConfiguredFontFamily(name);
                    if (family != null)
                    {
                        string fontType = family.getFontType();
                        // This is a reference comparison, so the warning is skipped only when both
                        // strings are the same instance.
                        if (!ReferenceEquals(fontType, FontNameTable.FontTypes[type]))
                        {
                            Logger configLogger = LogManager.getConfigLogger();
                            if (configLogger.isWarning())
                            {
                                configLogger.warn("Font type " + fontType + " of font " + name + " does not match type " + FontNameTable.FontTypes[type]);
                            }
                        }
                        List unicodeCharBlocks = family.getUnicodeCharBlocks();
                        Iterator blocks = unicodeCharBlocks.iterator();
                        while (blocks.hasNext())
                        {
                            UnicodeBlock block = (UnicodeBlock)blocks.next();
                            // The first family in list order that covers a block keeps it; later
                            // families never overwrite it.
                            if (replacementFonts[type].GetFamily(block) == null)
                            {
                                replacementFonts[type].AddFamily(block, family);
                            }
                        }
                    }
                    else
                    {
                        Logger configLogger2 = LogManager.getConfigLogger();
                        if (configLogger2.isError())
                        {
                            configLogger2.error("Font configuration: Replacing embedded font " + name + " not found");
                        }
                    }
                }
            }
        }

        /// <summary>Generates unique font identifications for font subsets.</summary>
        /// <returns>unique font name, i.e AAAAAA, AAAAAB, AAAAAC, etc. </returns>
        private string NextSubsetPrefix()
        {
            // Counts like an odd base-26 number with carry from the right, for example AAAAAZ
            // becomes AAAABA.
            if (subsetPrefix == null)
            {
                subsetPrefix = "AAAAAA";
            }
            else
            {
                char[] chars = subsetPrefix.ToCharArray();
                for (int n = chars.Length - 1; n >= 0; n--)
                {
                    if (chars[n] < 'Z')
                    {
                        chars[n]++;
                        break;
                    }
                    chars[n] = 'A';
                }
                subsetPrefix = new string(chars);
            }

            return subsetPrefix;
        }

        /// <summary>
        /// Determines the encoding for a text in a font and remembers it.
        /// </summary>
        /// <param name="text">the requested text.</param>
        /// <param name="fontName">the name of the font.</param>
        /// <returns>the encoding</returns>
        private long UpdateEncoding(string text, string fontName)
        {
            // The value is stored as well as returned because CreateStandardFont reads the field
            // after calling this method.
            encoding = PdfFontMapper.GetEncodingFlags(text, fontName);
            return encoding;
        }

        /// <summary>
        /// Looks through already created resources for one with the same type, style, and a
        /// GetByteLength equal to the requested encoding. Type 1 must also match the base name,
        /// type 3 must match the family index derived from the name, and type 5 matches on the
        /// shared checks alone. Any other type throws.
        /// </summary>
        private PdfFontResource FindExistingFont(int fontType, int style, long fontEncoding, string name)
        {
            Iterator iterator = fonts.iterator();
            while (iterator.hasNext())
            {
                PdfFontResource font = (PdfFontResource)iterator.next();
                if (font.getType() == fontType && font.getStyle() == style && font.GetByteLength() == fontEncoding)
                {
                    switch (fontType)
                    {
                        case 1:
                            if (string.Equals(name, ((Type1Font)font).GetBaseName2()))
                            {
                                return font;
                            }
                            break;
                        case 5:
                            return font;
                        case 3:
                        {
                            int index = PdfFontMapper.GetFontFamilyIndex(name, fontEncoding);
                            if (((Type1Font2)font).GetFontIndex() == index)
                            {
                                return font;
                            }
                            break;
                        }
                        default:
                            throw new java.lang.IllegalArgumentException("This method cannot be used for fonttype " + fontType);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Picks a family for a Unicode block in one of the three replacement types and returns its
        /// embedded font. The configured coverage map wins; if it has nothing, the resolver is
        /// asked with the code point. For the specific block values tested here it retries with
        /// NonPlane0. A negative code point is passed through unchanged.
        /// </summary>
        private EmbeddedType0Font FindReplacementFont(int type, UnicodeBlock block, int style, PageObject page, int codePoint)
        {
            FontFamily fontFamily = null;
            if (replacementFonts[type] != null)
            {
                fontFamily = replacementFonts[type].GetFamily(block);
            }
            if (fontFamily == null)
            {
                fontFamily = fontResolver.FindFontFamily(block, FontNameTable.FontTypes[type], style, codePoint);
                if (fontFamily == null && block != null && (block.GetBit() == 59 || block.GetBitAndSubRange() == 327739))
                {
                    fontFamily = fontResolver.FindFontFamily(UnicodeBlock.NonPlane0, FontNameTable.FontTypes[type], style, codePoint);
                }
                if (fontFamily == null)
                {
                    return null;
                }
            }
            // The chosen family only provides a name; GetEmbeddedFont creates or reuses the actual
            // resource, which registers it on the page on a cache hit.
            string name = fontFamily.getName();
            return GetEmbeddedFont(name, style, page);
        }

        /// <summary>
        /// Adding a font twice is ignored, so its key stays stable; a new font gets the list size
        /// after adding, so the first is "F1", the second "F2".
        /// </summary>
        private void AddFont(PdfFontResource font)
        {
            if (!fonts.contains(font))
            {
                fonts.add(font);
                string text = "F" + fonts.size();
                font.SetKey(text);
            }
        }

        /// <summary>
        /// Registers the font in the font resources of the given page.
        /// </summary>
        /// <param name="font">the font.</param>
        /// <param name="page">the page the font is used on, can be null.</param>
        public virtual void RegisterFontResource(PdfFontResource font, PageObject page)
        {
            // A null page lets callers create a font resource without tying it to a page.
            if (page != null)
            {
                ResourceMap resources = (ResourceMap)page.GetResources().GetEntry("Font");
                resources.SetEntry(font.getKey(), font);
            }
        }

        /// <summary>
        /// Resolves the resource for one run of text and registers it. An embedded font is tried
        /// first. If none exists and either GetFlagOne or replacement embedding is set, a font is
        /// chosen from the text's Unicode blocks. With GetFlagOne set, failing that step throws
        /// instead of falling back. Otherwise a standard font is created or reused.
        /// </summary>
        public virtual PdfFontResource GetFontResource(string fontName, int style, int size, string text, PageObject page)
        {
            PdfFontResource font = GetEmbeddedFont(fontName, style, page);
            bool flag = context.GetRenderer().GetFlagOne();
            if (font == null)
            {
                if (flag || embedReplacementFonts)
                {
                    EmbeddedType0Font replacement = FindEmbeddedFontForText(fontName, style, text, page);
                    if (replacement != null)
                    {
                        AddFont(replacement);
                        RegisterFontResource(replacement, page);
                        return replacement;
                    }
                    if (flag)
                    {
                        throw ExceptionFactory.CreateStateException(ReportErrorCode.fsm, new object[] { fontName });
                    }
                }
                font = CreateStandardFont(fontName, style, size, text, page);
            }
            // A font returned by the embedded lookup or by CreateStandardFont is always passed
            // through AddFont and RegisterFontResource, so it has a key before it is used.
            font.CanHandle(text);
            AddFont(font);
            RegisterFontResource(font, page);
            return font;
        }

        /// <summary>
        /// Returns the embedded font for a name and style, creating and caching it when the
        /// resolver has a TrueType file. Returns null when none exists, and caches that result too.
        /// </summary>
        private EmbeddedType0Font GetEmbeddedFont(string fontName, int style, PageObject page)
        {
            string result = FontNameNormalizer.NormalizeFontName(fontName, style);
            EmbeddedType0Font cached = (EmbeddedType0Font)embeddedFonts.get(result);
            if (cached != null)
            {
                RegisterFontResource(cached, page);
                return cached;
            }
            // A key present with a null value is a cached miss, so the resolver is not asked
            // again.
            if (embeddedFonts.containsKey(result))
            {
                return null;
            }
            cytanor.font.truetype.TrueTypeFont trueTypeFont = fontResolver.GetFont(fontName, style);
            if (trueTypeFont == null)
            {
                embeddedFonts.put(result, null);
                // A miss for a style also records misses for the styles it contains. Style 3 marks
                // 1, 2 and 0 as unavailable, and 1 or 2 mark 0, because style & ~fontStyle shows
                // that no weaker request could find a file either.
                switch (style)
                {
                    case 3:
                        embeddedFonts.put(FontNameNormalizer.NormalizeFontName(fontName, 1), null);
                        embeddedFonts.put(FontNameNormalizer.NormalizeFontName(fontName, 2), null);
                        embeddedFonts.put(FontNameNormalizer.NormalizeFontName(fontName, 0), null);
                        break;
                    case 1:
                    case 2:
                        embeddedFonts.put(FontNameNormalizer.NormalizeFontName(fontName, 0), null);
                        break;
                }
                return null;
            }

            int fontStyle = trueTypeFont.GetFontData().getStyle();
            // The style bits the file does not supply itself; for example, requesting style 3 from
            // a file with style 1 leaves 2.
            int missingStyle = style & ~fontStyle;
            // If another cached entry already wraps this same TrueType file, a variant of it is
            // built rather than a second embedded font with its own subset prefix.
            Iterator values = embeddedFonts.values().iterator();
            while (values.hasNext())
            {
                EmbeddedType0Font other = (EmbeddedType0Font)values.next();
                // Get value for another style
                if (other != null && other.GetTrueTypeFont() == trueTypeFont)
                {
                    EmbeddedType0Font variant = (EmbeddedType0Font)other.CreateVariant(fontName, missingStyle);

                    // Set font value in cache
                    embeddedFonts.put(result, variant);
                    return variant;
                }
            }

            EmbeddedType0Font.InitializeStatics();
            // Each new embedded font takes the next subset prefix, so distinct fonts in one
            // document get distinct prefixes.
            EmbeddedType0Font created = new EmbeddedType0Font(context, style, NextSubsetPrefix(), fontName, (FontSubsetWriter)trueTypeFont, fontResolver);
            // The missing bits are flagged only when the file's style differs from the request,
            // leaving the font to supply those bits itself.
            if (style != fontStyle)
            {
                created.SetFlag(missingStyle);
            }

            // Set font value in cache
            embeddedFonts.put(result, created);
            return created;
        }

        /// <summary>
        /// Picks a replacement embedded font by Unicode coverage of the text. The most frequent
        /// block is tried first with the text's first code point. Then each other block is tried
        /// without a code point, and finally the main block again without one. The result is null
        /// when all of these fail.
        /// </summary>
        private EmbeddedType0Font FindEmbeddedFontForText(string fontName, int style, string text, PageObject page)
        {
            List blocks = UnicodeCharBlockGroupList.getUnicodeCharBlocksWithDuplicates(text);
            UnicodeBlock mainBlock = null;
            int maxCount = 0;
            int[] counts = UnicodeBlock.NewCounters();
            Iterator iterator = blocks.iterator();
            while (iterator.hasNext())
            {
                UnicodeBlock block = (UnicodeBlock)iterator.next();
                // Blocks are counted with duplicates; the comparison is strict, so on a tie the
                // block that first reached the highest count stays the main block.
                int count = ++counts[block.ordinal()];
                if (count > maxCount)
                {
                    mainBlock = block;
                    maxCount = count;
                }
            }
            int codePoint;
            // Text that yields no blocks, such as an empty string, falls back to BasicLatin with
            // code point 32, which also keeps codePointAt from being called on empty text.
            if (mainBlock == null)
            {
                mainBlock = UnicodeBlock.BasicLatin;
                codePoint = 32;
            }
            else
            {
                codePoint = global::java.lang.String.instancehelper_codePointAt(text, 0);
            }
            // The requested font name selects which of the three replacement types (0, 1 or 2) is
            // searched.
            int type = FontMapper.GetFamilyCode(fontName);
            EmbeddedType0Font font = FindReplacementFont(type, mainBlock, style, page, codePoint);
            if (font == null && blocks.size() > 1)
            {
                Iterator others = blocks.iterator();
                while (others.hasNext())
                {
                    UnicodeBlock block = (UnicodeBlock)others.next();
                    if (block == mainBlock)
                    {
                        continue;
                    }
                    font = FindReplacementFont(type, block, style, page, -1);
                    if (font != null)
                    {
                        break;
                    }
                }
            }
            if (font == null)
            {
                font = FindReplacementFont(type, mainBlock, style, page, -1);
            }
            return font;
        }

        private PdfFontResource CreateType1Font(string baseName, string encodingName, long fontEncoding, int style, string fontName)
        {
            return new Type1Font(context, fontEncoding, style, baseName, encodingName, fontName);
        }

        /// <summary>
        /// Reuses an earlier resource that has this name as an alias and the same lowest two style
        /// bits, when its encoding and coverage fit the text. Otherwise it picks a font type and
        /// either finds an existing resource of that type or builds a new one. New resources are
        /// returned unregistered; GetFontResource adds and registers them.
        /// </summary>
        private PdfFontResource CreateStandardFont(string fontName, int style, int size, string text, PageObject page)
        {
            int count = fonts.size();
            for (int n = 0; n < count; n++)
            {
                PdfFontResource font = (PdfFontResource)fonts.get(n);
                if (font.HasAlias(fontName, false) && (font.getStyle() & 3) == (style & 3))
                {
                    // ZapfDingbats is reused without checking the encoding, matching its fixed
                    // null encoding name and -1 encoding in case 1.
                    if ("ZapfDingbats".Equals(fontName))
                    {
                        return font;
                    }
                    if (UpdateEncoding(text, fontName) == font.GetByteLength() && font.CanHandle(text))
                    {
                        return font;
                    }
                }
            }
            // Recomputed here because the loop may not have run or may have stopped on
            // ZapfDingbats without setting the encoding field.
            UpdateEncoding(text, fontName);
            int fontType;
            // Without IsFlagSevenSet and for names that are not a logical family, type 7 is always
            // used; Symbol is forced to type 1, and any other name gets its type from the encoding
            // flags.
            if (context.GetRenderer().IsFlagSevenSet() || PdfFontMapper.ContainsLogicalFamily(fontName))
            {
                if ("Symbol".Equals(fontName))
                {
                    fontType = 1;
                }
                else
                {
                    fontType = PdfFontMapper.MapStyleCode(encoding);
                }
            }
            else
            {
                fontType = 7;
            }
            switch (fontType)
            {
                case 1:
                {
                    string baseName = PdfFontMapper.GetStandardFontName(fontName, style, encoding);
                    string encodingName = "WinAnsiEncoding";
                    if ("ZapfDingbats".Equals(fontName))
                    {
                        encodingName = null;
                        // Overwriting the field also changes what later readers of encoding see
                        // until the next UpdateEncoding call.
                        encoding = -1L;
                    }
                    PdfFontResource font = FindExistingFont(fontType, style, encoding, baseName);
                    if (font == null)
                    {
                        return CreateType1Font(baseName, encodingName, encoding, style, fontName);
                    }
                    // An existing resource reused under a new name gets that name as an alias, so
                    // the first loop can find it directly next time.
                    font.AddAlias(fontName);
                    return font;
                }
                case 7:
                {
                    cytanor.report.renderer.pdf.model.font.TrueTypeFont.InitStatics();
                    // Type 7 resources are always built new here and are never looked up with
                    // FindExistingFont.
                    return new cytanor.report.renderer.pdf.model.font.TrueTypeFont(context, encoding, style, fontName, size, context.GetResources());
                }
                case 4:
                    throw new java.lang.RuntimeException("invalid font type: FONTTYPE_TT_LONG");
                case 5:
                {
                    PdfFontResource font = FindExistingFont(fontType, style, encoding, null);
                    if (font == null)
                    {
                        return new SystemType0Font(context, encoding, style, fontName);
                    }
                    font.AddAlias(fontName);
                    return font;
                }
                case 3:
                {
                    PdfFontResource font = FindExistingFont(fontType, style, encoding, fontName);
                    if (font == null)
                    {
                        Type1Font2.InitializeStatics();
                        return new Type1Font2(context, encoding, style, fontName, size);
                    }
                    font.AddAlias(fontName);
                    return font;
                }
                default:
                    throw new java.lang.UnsupportedOperationException("Unknown type '" + fontType + "' found by font " + fontName);
            }
        }

        /// <summary>
        /// Splits the stripped name into a family name and a one-digit style taken from its last
        /// character, then finds that family in FontManager's list. For example, "xyz2" looks for
        /// family "xyz" with style 2. If the family exists but not in that style, its getNext chain
        /// is searched, and the base family is returned when no variant matches. parseInt throws
        /// when the last character is not a number.
        /// </summary>
        private FontFamily FindConfiguredFontFamily(string name)
        {
            string normalized = FontNameNormalizer.StripStyleKeywords(name, 0);
            int length = normalized.Length;
            string familyName = normalized.Substring(0, length - 1);
            int style = java.lang.Integer.parseInt(normalized.Substring(length - 1));
            List families = FontManager.GetFontFamilies();
            for (int n = 0; n < families.size(); n++)
            {
                FontFamily family = (FontFamily)families.get(n);
                // The split name is compared against the lowercased family name, so a match
                // depends on the stripped name being lowercase.
                if (familyName.Equals(global::java.lang.String.instancehelper_toLowerCase(family.getName())))
                {
                    if (family.getStyle() != style)
                    {
                        FontFamily variant = family;
                        while ((variant = variant.getNext()) != null)
                        {
                            if (variant.getStyle() == style)
                            {
                                return variant;
                            }
                        }
                    }
                    return family;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets up the empty caches and a PDF-mode resolver before anything reads them;
        /// replacementFonts must exist before LoadReplacementFonts fills its slots.
        /// </summary>
        public PdfFontManager(PdfContext context)
        {
            encoding = -1L;
            embeddedFonts = new HashMap();
            fontResolver = new FontResolver(new LayoutCache(), new Hashtable(), null, FontResolver.OutputMode.PdfMode);
            replacementFonts = new FontCoverageMap[3];
            this.context = context;
            fonts = new ArrayList(10);
            // Replacement maps are loaded only when this renderer option is on; otherwise every
            // slot stays null and FindReplacementFont goes straight to the resolver.
            embedReplacementFonts = context.GetRenderer().GetReplaceNotEmbeddedFonts();
            if (embedReplacementFonts)
            {
                LoadReplacementFonts();
            }
        }

        /// <summary>
        /// Returns the layout for text, reusing the previous layout when it is a GlyphLayout
        /// matching name, style and size; in that case no font lookup or page registration happens.
        /// </summary>
        public virtual FontMetrics LayoutText(string fontName, int style, int size, string text, PageObject page)
        {
            if (lastLayout is GlyphLayout && lastLayout.Matches(fontName, style, size))
            {
                return lastLayout;
            }
            PdfFontResource font = GetFontResource(fontName, style, size, text, page);
            // When replacement or GetFlagOne is active, the resource may be a different font than
            // requested, so the layout is built under the resource's own base name.
            if (embedReplacementFonts || context.GetRenderer().GetFlagOne())
            {
                fontName = font.GetBaseName();
            }
            FontMetrics layout = font.CreateLayout(fontName, size);
            lastLayout = layout;
            return layout;
        }

        /// <summary>
        /// The returned renderer shares this manager's font resolver and its layout cache.
        /// </summary>
        internal virtual RotatedTextRenderer CreateDocumentHandle(bool b)
        {
            return new RotatedTextRenderer(b, fontResolver);
        }
    }
}
