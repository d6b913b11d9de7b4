/*
 * Writes an RTF font table into a shared stream and hands out font numbers. The constructor loads
 * three configured font substitutes, picks a code page from the file.encoding property and writes
 * five default fonts as numbers 0 to 4. RegisterFont appends each new resolved name as the next
 * font group. CreateLayoutFont fetches layout metrics, registers the font and records its number
 * so GetFontId can map the metrics back to it.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using IKVM.Runtime;

using cytanor.report.renderer.rtf;
using cytanor.lib.util;

namespace cytanor.report.renderer.rtf
{
    [SourceFile("SourceFile")]
    internal class FontTableWriter : java.lang.Object
    {

        /// <summary>
        /// Written by WriteDefaultFonts after the default-font keyword and before the first font
        /// group.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[] FontTableStartToken;

        /// <summary>
        /// These three settings fill MappedFontNames positions 0, 1 and 2 in this order on each
        /// constructor call.
        /// </summary>
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static global::cytanor.config.ConfigValue SerifMapping;

        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static global::cytanor.config.ConfigValue SansSerifMapping;

        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static global::cytanor.config.ConfigValue MonospacedMapping;

        /// <summary>
        /// Holds the substitutes for the first three entries of FontNameTable.FontTypes. The array is
        /// static, so every new instance overwrites it from configuration.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static string[] MappedFontNames;

        /// <summary>
        /// Compared with an uppercased name, so entries must be uppercase.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static string[] UnicodeFontNames;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[][] PitchTokens;

        /// <summary>
        /// Entries have no leading backslash; WriteDefaultFonts writes byte 92 before each one.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[][] FamilyTokens;

        /// <summary>
        /// Parallel by position with DefaultFontFamilies, DefaultFontPitches and
        /// DefaultFontCharsets, 14 entries each; WriteDefaultFonts reads only positions 0 to 4.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static string[] DefaultFontNames;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] DefaultFontFamilies;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] DefaultFontPitches;

        /// <summary>
        /// EncodingCharsets and CharsetSuffixes have nine entries each, lining up by position with
        /// CodePages.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] EncodingCharsets;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static string[] CharsetSuffixes;

        /// <summary>
        /// Selected by position from DefaultFontCharsets and RegisterFont's charsetIndex; index 10
        /// is the \fcharset136 token that RegisterFont uses for names containing symbol characters.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static byte[][] CharsetTokens;

        /// <summary>
        /// DetectEncoding compares the file.encoding property exactly against these, and the
        /// matching position becomes encodingIndex.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static string[] CodePages;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] DefaultFontCharsets;

        private global::cytanor.shared.utils.MemoryStream output;

        /// <summary>
        /// Names in font-number order: the five defaults first, so names RegisterFont adds start at
        /// 5.
        /// </summary>
        [Signature("Ljava/util/ArrayList<Ljava/lang/String;>;")]
        private global::java.util.ArrayList fontNames;

        /// <summary>
        /// Maps metrics objects returned by CreateLayoutFont to their font numbers.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private global::java.util.HashMap fontIds;

        private int defaultFontIndex;

        /// <summary>
        /// Static, so every instance shares the value set by the latest DetectEncoding call.
        /// </summary>
        private static string fileEncoding;

        /// <summary>
        /// -1 until DetectEncoding runs, then a position in CodePages.
        /// </summary>
        private int encodingIndex;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void InitializeStatics()
        {
        }

        /// <summary>
        /// The name passes through ResolveFontName first, so a generic family name and its
        /// configured substitute share one number. Lookup is an exact, case-sensitive list search,
        /// and a name already present returns its number without writing anything.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 72, 162, 136, 110, 168, 104, 101, 105, 134,
            195, 109, 110, 113, 109, 101, 243, 82, 110, 105,
            135, 109, 113, 107, 108, 106, 106, 100, 105, 109,
            117, 233, 55, 236, 76, 119, 99, 178, 177
        })]
        internal virtual int RegisterFont(string fontName, int charset)
        {
            string name = FontTableWriter.ResolveFontName(fontName);
            int index = fontNames.indexOf(name);
            if (index == -1)
            {
                // If the registry has no charset, names containing a symbol character get 10 and
                // all others 0; index 0 writes no charset keyword.
                int charsetIndex = FontCharsetRegistry.FindCharset(name);
                if (charsetIndex == -1)
                {
                    if (RtfTokens.ContainsSymbolCharacter(name))
                    {
                        charsetIndex = 10;
                    }
                    else
                    {
                        charsetIndex = 0;
                    }
                }
                // The number is taken before the add, so the first new font after the five
                // defaults gets 5 and its group starts with 5.
                index = fontNames.size();
                fontNames.add(name);
                output.write(RtfTokens.FontGroupStartToken);
                output.writeIntAsString(index);
                if (charsetIndex > 0)
                {
                    output.write(FontTableWriter.CharsetTokens[charsetIndex]);
                }
                output.write(32);
                // Under charset 10, each character is encoded with the charset-136 encoder and its
                // hex digits are written two at a time as \' escapes, so a code of 0xA4A1 gives
                // \'a4\'a1.
                if (charsetIndex == 10)
                {
                    java.lang.StringBuilder hex = new java.lang.StringBuilder();
                    EncodingBase encoder = EncodingBase.ForCharset(136);
                    for (int c = 0; c < java.lang.String.instancehelper_length(name); c++)
                    {
                        int code = encoder.Encode(java.lang.String.instancehelper_charAt(name, c));
                        string digits = java.lang.Integer.toHexString(code);
                        int length = java.lang.String.instancehelper_length(digits);
                        for (int d = 0; d < length - 1; d += 2)
                        {
                            hex.append("\\'");
                            hex.append(java.lang.String.instancehelper_substring(digits, d, d + 2));
                        }
                    }
                    output.write(BaseUtils.getBytes(hex.toString()));
                }
                else
                {
                    output.write(BaseUtils.getBytes(name));
                }
                output.write(RtfTokens.FontTableEndToken);
            }
            return index;
        }

        /// <summary>
        /// Runs only while encodingIndex is -1. A property equal to a CodePages entry, such as
        /// Cp1251, leaves encodingIndex at that position, here 2. No match, such as UTF-8, or any
        /// exception logs an info message and falls back to Cp1252 at index 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 99, 98, 106, 162, 112, 104, 111, 121, 3,
            241, 69, 127, 6, 162, 35, 130, 107, 107, 104
        })]
        private void DetectEncoding()
        {
            if (encodingIndex != -1)
            {
                return;
            }
            try
            {
                FontTableWriter.fileEncoding = SecurityUtils.getSystemProperty("file.encoding");
                encodingIndex = 0;
                for (; encodingIndex < FontTableWriter.CodePages.Length; encodingIndex++)
                {
                    if (java.lang.String.instancehelper_equals(FontTableWriter.CodePages[encodingIndex], FontTableWriter.fileEncoding))
                    {
                        break;
                    }
                }
                // The loop breaks at the first match, so an index below the length means one was
                // found.
                if (encodingIndex < FontTableWriter.CodePages.Length)
                {
                    return;
                }
            }
            catch (global::System.Exception)
            {
            }
            BaseUtils.info("File encoding not found: default code page 1252 will be used");
            FontTableWriter.fileEncoding = "Cp1252";
            this.encodingIndex = 0;
        }

        /// <summary>
        /// Writes the default-font keyword with defaultFontIndex, opens the table, then writes
        /// groups 0 to 4 with family, charset and pitch keywords and the name, adding each name to
        /// fontNames. It must run before any RegisterFont call so these names hold positions 0 to
        /// 4. Font 0 gets froman, \fcharset0 and \fpqr2; font 4 gets froman, \fcharset128 and
        /// \fpqr0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 93, 130, 113, 114, 145, 106, 113, 109, 110,
            121, 121, 121, 110, 120, 145, 244, 53, 234, 77
        })]
        private void WriteDefaultFonts()
        {
            output.write(RtfTokens.DefaultFontToken);
            output.writeIntAsString(defaultFontIndex);
            output.write(FontTableWriter.FontTableStartToken);
            for (int i = 0; i < 5; i++)
            {
                output.write(RtfTokens.FontGroupStartToken);
                output.writeIntAsString(i);
                output.write(92);
                output.write(FontTableWriter.FamilyTokens[FontTableWriter.DefaultFontFamilies[i]]);
                output.write(FontTableWriter.CharsetTokens[FontTableWriter.DefaultFontCharsets[i]]);
                output.write(FontTableWriter.PitchTokens[FontTableWriter.DefaultFontPitches[i]]);
                output.write(32);
                output.write(BaseUtils.getBytes(FontTableWriter.DefaultFontNames[i]));
                output.write(RtfTokens.FontTableEndToken);
                fontNames.add(FontTableWriter.DefaultFontNames[i]);
            }
        }

        /// <summary>
        /// Uppercases the name first, so the listed name matches in any letter case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 81, 162, 104, 108, 112, 3, 231, 69
        })]
        private bool IsUnicodeFont(string str)
        {
            string text = java.lang.String.instancehelper_toUpperCase(str);
            for (int i = 0; i < FontTableWriter.UnicodeFontNames.Length; i++)
            {
                if (java.lang.String.instancehelper_equals(FontTableWriter.UnicodeFontNames[i], text))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A name that, after uppercasing, equals FontNameTable.FontTypes[i] is replaced by
        /// MappedFontNames[i], and the first match wins. Names with no match come back unchanged,
        /// keeping their original case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 76, 98, 104, 108, 112, 106, 227, 61, 231,
            70
        })]
        internal static string ResolveFontName(string text)
        {
            string text2 = java.lang.String.instancehelper_toUpperCase(text);
            for (int i = 0; i < global::cytanor.font.FontNameTable.FontTypes.Length; i++)
            {
                if (java.lang.String.instancehelper_equals(global::cytanor.font.FontNameTable.FontTypes[i], text2))
                {
                    text = FontTableWriter.MappedFontNames[i];
                    break;
                }
            }
            return text;
        }

        /// <summary>
        /// encodingIndex must be -1 before DetectEncoding so its guard lets it run, and fontNames
        /// must exist before WriteDefaultFonts adds to it. Building an instance writes the table's
        /// opening to the stream at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 103, 98, 233, 159, 133, 119, 119, 247, 160,
            102, 104, 200, 200, 232, 75, 136, 108, 104, 140,
            135, 105
        })]
        internal FontTableWriter(global::cytanor.shared.utils.MemoryStream ms)
        {
            FontTableWriter.MappedFontNames[0] = (string)FontTableWriter.SerifMapping.get();
            FontTableWriter.MappedFontNames[1] = (string)FontTableWriter.SansSerifMapping.get();
            FontTableWriter.MappedFontNames[2] = (string)FontTableWriter.MonospacedMapping.get();
            encodingIndex = -1;
            output = ms;
            fontNames = new global::java.util.ArrayList();
            defaultFontIndex = 0;
            fontIds = new global::java.util.HashMap();
            DetectEncoding();
            WriteDefaultFonts();
        }

        /// <summary>
        /// Only the low two bits of n are passed as the style, so 6 becomes 2; n2 passes through
        /// unchanged. The resolved name is used for the cache lookup, the leading check and
        /// registration, and the metrics object is recorded with its font number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 86, 130, 101, 99, 104, 149, 114, 169, 107,
            149
        })]
        public virtual global::cytanor.font.layout.FontMetrics CreateLayoutFont(string text, int n, int n2, string text2)
        {
            int n3 = n & 3;
            int n4 = 0;
            string text3 = FontTableWriter.ResolveFontName(text);
            global::cytanor.font.layout.FontMetrics font = global::cytanor.font.cache.FontProvider2.GetInstance().CreateFontCache().GetFontLayout(text3, n3, n2, false);
            // Fonts found by IsUnicodeFont whose metrics report a leading of 0 get 17.
            if (IsUnicodeFont(text3) && font.getLeading() == 0)
            {
                font.SetLeading(17);
            }
            int num = RegisterFont(text3, n4);
            fontIds.put(font, new java.lang.Integer(num));
            return font;
        }

        /// <summary>
        /// Null or unrecorded metrics give 0, the default font number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 54, 162, 99, 100, 115, 100, 168
        })]
        internal virtual int GetFontId(global::cytanor.font.layout.FontMetrics font)
        {
            int result = 0;
            if (font != null)
            {
                java.lang.Integer integer = (java.lang.Integer)fontIds.get(font);
                if (integer != null)
                {
                    result = integer.intValue();
                }
            }
            return result;
        }

        /// <summary>
        /// After the constructor this is always a CodePages position from 0 to 8.
        /// </summary>
        [LineNumberTable(370)]
        internal virtual int GetEncodingIndex()
        {
            return encodingIndex;
        }

        [LineNumberTable(new byte[]
        {
            159, 138, 162, 144, 117, 117, 181, 236, 81, 244,
            76, 127, 20, 110, 110, 110, 110, 110, 110, 110,
            142, 236, 70, 255, 99, 76, 255, 43, 72, 255,
            43, 70, 255, 20, 71, 159, 54, 143, 155, 155,
            155, 155, 157, 204, 255, 54, 72
        })]
        static FontTableWriter()
        {
            FontTableWriter.FontTableStartToken = BaseUtils.getBytes("{\\fonttbl");
            global::cytanor.config.ConfigValue.__clinit__();
            FontTableWriter.SerifMapping = new global::cytanor.config.ConfigValue(global::cytanor.config.ConfigKey.FONTMAPPING_RTF_SERIF);
            global::cytanor.config.ConfigValue.__clinit__();
            FontTableWriter.SansSerifMapping = new global::cytanor.config.ConfigValue(global::cytanor.config.ConfigKey.FONTMAPPING_RTF_SANSSERIF);
            global::cytanor.config.ConfigValue.__clinit__();
            FontTableWriter.MonospacedMapping = new global::cytanor.config.ConfigValue(global::cytanor.config.ConfigKey.FONTMAPPING_RTF_MONOSPACED);
            FontTableWriter.MappedFontNames = new string[3];
            FontTableWriter.UnicodeFontNames = new string[]
            {
                "ARIAL UNICODE MS"
            };
            FontTableWriter.PitchTokens = new byte[][]
            {
                BaseUtils.getBytes("\\fpqr0"),
                BaseUtils.getBytes("\\fpqr1"),
                BaseUtils.getBytes("\\fpqr2")
            };
            FontTableWriter.FamilyTokens = new byte[][]
            {
                BaseUtils.getBytes("ftech"),
                BaseUtils.getBytes("froman"),
                BaseUtils.getBytes("fswiss"),
                BaseUtils.getBytes("fmodern"),
                BaseUtils.getBytes("fscript"),
                BaseUtils.getBytes("fdecor"),
                BaseUtils.getBytes("fbidi"),
                BaseUtils.getBytes("fnil")
            };
            FontTableWriter.DefaultFontNames = new string[]
            {
                "Times New Roman",
                "Arial",
                "Courier New",
                "Symbol",
                "MS Mincho",
                "MS Sans Serif",
                "Pica",
                "Palatino",
                "Zapf",
                "Cursive",
                "Miriam",
                "Tahoma",
                "Century",
                ""
            };
            // Each value selects a FamilyTokens entry; position 8's value 5 gives fdecor.
            FontTableWriter.DefaultFontFamilies = new int[]
            {
                1,
                2,
                3,
                0,
                1,
                2,
                3,
                1,
                5,
                4,
                6,
                2,
                1,
                1
            };
            FontTableWriter.DefaultFontPitches = new int[]
            {
                2,
                2,
                1,
                2,
                0,
                2,
                1,
                2,
                2,
                2,
                1,
                2,
                2,
                2
            };
            FontTableWriter.EncodingCharsets = new int[]
            {
                0,
                0,
                0,
                0,
                0,
                11,
                10,
                0,
                4
            };
            FontTableWriter.CharsetSuffixes = new string[]
            {
                "",
                " CE",
                " Cyr",
                " Greek",
                " Tur",
                " Hebrew",
                " Arabic",
                " Baltic",
                ""
            };
            FontTableWriter.CharsetTokens = new byte[][]
            {
                BaseUtils.getBytes("\\fcharset0"),
                BaseUtils.getBytes("\\fcharset238"),
                BaseUtils.getBytes("\\fcharset204"),
                BaseUtils.getBytes("\\fcharset161"),
                BaseUtils.getBytes("\\fcharset162"),
                BaseUtils.getBytes("\\fcharset177"),
                BaseUtils.getBytes("\\fcharset178"),
                BaseUtils.getBytes("\\fcharset186"),
                BaseUtils.getBytes("\\fcharset128"),
                BaseUtils.getBytes("\\fcharset134"),
                BaseUtils.getBytes("\\fcharset136")
            };
            FontTableWriter.CodePages = new string[]
            {
                "Cp1252",
                "Cp1250",
                "Cp1251",
                "Cp1253",
                "Cp1254",
                "Cp1255",
                "Cp1256",
                "Cp1257",
                "Cp932"
            };
            // Each value selects a CharsetTokens entry: 8 gives \fcharset128, 6 gives \fcharset178
            // and 5 gives \fcharset177.
            FontTableWriter.DefaultFontCharsets = new int[]
            {
                0,
                0,
                0,
                0,
                8,
                0,
                0,
                0,
                0,
                0,
                6,
                5,
                0,
                0
            };
        }
    }
}
