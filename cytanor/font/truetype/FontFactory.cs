/*
 * Keeps one process-wide map from normalized font-name keys to loaded TrueType font sources,
 * filled by RegisterFonts and read through GetFont. init must run first: it creates the map,
 * GetFontByStyle returns null until then, and RegisterFonts and AddAlias write into the map
 * directly. Registration stores each source under every non-empty name it reports, plus its family
 * name and, when present, its localized family name, and records each key against the file path in
 * FontAliasTable. Lookup normalizes the requested name together with a style and falls back to
 * other styles when the exact one is missing.
 */
namespace cytanor.font.truetype
{
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    public class FontFactory : global::java.lang.Object
    {
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/Map<Ljava/lang/String;Lcom/solrivik/font/truetype/TrueTypeFontSource;>;")]
        private static global::java.util.Map fonts;
        
        [global::IKVM.Attributes.LineNumberTableAttribute(122)]
        public static bool IsInitialized()
        {
            return fonts != null;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 109, 66, 100, 109, 144, 163, 104, 109, 144, 
                163, 105})]
        internal static global::cytanor.font.truetype.TrueTypeFontSource GetFontByStyle(string name, int style)
        {
            if ((object)name == null)
            {
                if (global::cytanor.logging.LogManager.getApplicationLogger().isDebug())
                {
                    global::cytanor.logging.LogManager.getApplicationLogger().debug("font name not defined");
                }
                return null;
            }
            if (!IsInitialized())
            {
                if (global::cytanor.logging.LogManager.getApplicationLogger().isDebug())
                {
                    global::cytanor.logging.LogManager.getApplicationLogger().debug("font factories list is not initiated");
                }
                return null;
            }
            // The key must be built with the same normalizer and style as at registration, or it
            // will not match any stored entry.
            string key = global::cytanor.font.cache.FontNameNormalizer.NormalizeFontName(name, style);
            return (global::cytanor.font.truetype.TrueTypeFontSource)fonts.@get(key);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 134, 65, 67, 135, 104, 100, 105, 159, 12, 
                136, 109, 108, 106, 127, 12, 134, 105, 191, 12, 
                134, 110, 119, 166, 105, 255, 6, 77, 127, 0, 
                111, 105, 242, 42, 236, 89, 108, 106, 108, 134, 
                120, 105, 114, 106, 120, 105, 146, 137, 108, 136, 
                100, 232, 8, 255, 6, 126, 227, 61, 99, 127, 
                2, 137})]
        public static int RegisterFonts(string path, int index, bool register)
        {
            global::cytanor.logging.Logger logger = global::cytanor.logging.LogManager.getApplicationLogger();
            try
            {
                global::cytanor.font.truetype.TrueTypeFontSource[] sources = global::cytanor.font.truetype.TrueTypeFontReader.Load(path);
                if (sources == null)
                {
                    if (logger.isDebug())
                    {
                        logger.debug(new global::java.lang.StringBuilder().append("can't read the font from '").append(path).append("'").toString());
                    }
                    // Nothing was loaded, so the counter comes back unchanged.
                    return index;
                }
                for (int sourceIndex = 0; sourceIndex < sources.Length; sourceIndex++)
                {
                    global::cytanor.font.truetype.TrueTypeFontSource source = sources[sourceIndex];
                    string[] names = source.GetTableNames();
                    if (names == null || names.Length == 0)
                    {
                        logger.info(new global::java.lang.StringBuilder().append("font names not found in file '").append(path).append("'").toString());
                    }
                    else
                    {
                        if (logger.isDebug())
                        {
                            logger.debug(new global::java.lang.StringBuilder().append("installed font [").append(index).append("]:").toString());
                        }
                        // The counter rises before the names are checked, so a source whose names
                        // are all null or empty still raises index.
                        index++;
                        for (int nameIndex = 0; (nameIndex < names.Length); nameIndex++)
                        {
                            if ((object)names[nameIndex] == null || global::java.lang.String.instancehelper_length(names[nameIndex]) == 0)
                            {
                                continue;
                            }
                            if (logger.isDebug())
                            {
                                logger.debug(new global::java.lang.StringBuilder().append("font name: ").append(names[nameIndex]).toString());
                            }
                            // When ContainsName is false for this name, the name is keyed under
                            // style 0; otherwise it is keyed under the source's own style.
                            int nameStyle = (!source.ContainsName(names[nameIndex]) ? 0 : source.getStyle());
                            string key = global::cytanor.font.cache.FontNameNormalizer.NormalizeFontName(names[nameIndex], nameStyle);
                            global::cytanor.font.cache.FontAliasTable.AddAlias(key, path);
                            // put replaces any existing entry, so when two sources produce the
                            // same key, the one registered last wins.
                            fonts.put(key, source);
                        }
                        global::cytanor.font.FontFamily family = source.GetFontFamily();
                        if ((object)family.getName() == null)
                        {
                            logger.warn("font family name not found");
                        }
                        else
                        {
                            // The family name is always keyed with the source's style, unlike the
                            // table names above.
                            string familyKey = global::cytanor.font.cache.FontNameNormalizer.NormalizeFontName(family.getName(), source.getStyle());
                            global::cytanor.font.cache.FontAliasTable.AddAlias(familyKey, path);
                            fonts.put(familyKey, source);
                            if (family.hasLocalizedName())
                            {
                                // The localized form comes from family.toString() and is stored as
                                // one more key for the same source and path.
                                string localizedKey = global::cytanor.font.cache.FontNameNormalizer.NormalizeFontName(family.toString(), source.getStyle());
                                global::cytanor.font.cache.FontAliasTable.AddAlias(localizedKey, path);
                                fonts.put(localizedKey, source);
                            }
                            family.setFontPath(path);
                            if (source.IsEmbedded())
                            {
                                family.setSymbolicFlag();
                            }
                            // Only when register is true does the family reach FontFamilyCache;
                            // the name map and alias table are filled either way.
                            if (register)
                            {
                                global::cytanor.font.cache.FontFamilyCache.Register(family);
                            }
                        }
                    }
                }
            }
            catch (global::System.Exception ex)
            {
                // Exceptions that map to java.lang.Exception are logged and swallowed, and entries
                // already put in the map stay there; anything else is rethrown unchanged.
                global::java.lang.Exception error = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                if (error == null)
                {
                    throw;
                }
                logger.error(new global::java.lang.StringBuilder().append("Error by creating font factories from path: ").append(path).toString());
                logger.error(error);
            }
            return index;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 114, 98, 114, 110})]
        public static void AddAlias(string name, string alias)
        {
            // Neither argument is normalized, so alias is stored exactly as given and
            // GetFontByStyle only finds it when it equals a normalized key. If name is not a key,
            // get returns null and that null is stored under alias. init must have run.
            global::cytanor.font.truetype.TrueTypeFontSource source = (global::cytanor.font.truetype.TrueTypeFontSource)fonts.@get(name);
            fonts.put(alias, source);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 104, 130, 107})]
        public static void init()
        {
            // Replaces the map, dropping every font registered before.
            fonts = new global::java.util.HashMap();
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 101, 130, 101, 105, 103, 105, 104, 105, 100, 
                201})]
        public static global::cytanor.font.truetype.TrueTypeFontSource GetFont(string name, int style)
        {
            int baseStyle = (style & 3);
            global::cytanor.font.truetype.TrueTypeFontSource source = GetFontByStyle(name, baseStyle);
            if ((source == null) && baseStyle != 0)
            {
                source = GetFontByStyle(name, 0);
                if ((source == null) && baseStyle == 3)
                {
                    source = GetFontByStyle(name, 1);
                    if (source == null)
                    {
                        source = GetFontByStyle(name, 2);
                    }
                }
            }
            return source;
        }
    }
}
