/*
 * Selects fonts for PostScript output: logical and unknown Java font names map to the standard
 * Times, Helvetica and Courier faces, and at PostScript level 3 or higher, TrueType fonts can be
 * registered for embedding. Each registered font gets one entry in six parallel lists, and that
 * entry is found again through its key, which is the family name plus a style suffix. getFont and
 * WriteTextDecorations register fonts as text is laid out and written. WriteDocumentResources then
 * lists the registered fonts in the header. WriteFontResources reloads each registered font with
 * this object as its IFontResource. Load and GetEntries carry the resource text and glyph indexes
 * between the two.
 */
using java.lang;
using java.awt;
using cytanor.report.layout;
using cytanor.font;
using cytanor.report;
using cytanor.shared.utils;
using cytanor.config;
using cytanor.font.truetype;
using cytanor.font.layout;
using java.util;

namespace cytanor.report.renderer.postscript
{
	/// <summary>
	/// PostScript-Helperklasse für Fonts. Logische Java-Fonts werden auf PS-Standard-Fonts abgebildet,
	/// TrueType-Fonts können als Font-Ressource eingebettet werden.
	/// </summary>
	internal class PostScriptFontResources : Object, IFontResource
	{
		/// <summary>
		/// Cache for setFont and getFontMetrics: metrics are only recomputed when a different font
		/// is set.
		/// </summary>
		[System.NonSerialized]
		private Font currentFont;

		[System.NonSerialized]
		private java.awt.FontMetrics currentFontMetrics;

		/// <summary>
		/// Indexed by style 0 to 3, with bit 1 for bold and bit 2 for italic, to build the
		/// registration key; for example "Arial" with style 3 gives "Arial Bold Italic". A style
		/// outside 0 to 3 throws.
		/// </summary>
		internal static string[] styleSuffixes = new string[] { "", " Bold", " Italic", " Bold Italic" };

		private static ConfigValue serifMapping = new ConfigValue(ConfigKey.FONTMAPPING_PS_SERIF);

		private static ConfigValue sansSerifMapping = new ConfigValue(ConfigKey.FONTMAPPING_PS_SANSSERIF);

		private static ConfigValue monospacedMapping = new ConfigValue(ConfigKey.FONTMAPPING_PS_MONOSPACED);

		/// <summary>
		/// Entry i of fontNames, fontStyles, fontKeys, glyphIndexLists, glyphNameLists and
		/// syntheticStyleFlags describes the same font. RegisterEmbeddedFont appends to all six
		/// together. Below level 3 the lists stay null.
		/// </summary>
		private ArrayList fontNames;

		private ArrayList fontStyles;

		private ArrayList fontKeys;

		/// <summary>
		/// Every glyph list starts with glyph 0 paired with the name "0000", so RegisterFontIndex
		/// gives the first new glyph position 1.
		/// </summary>
		private ArrayList glyphIndexLists;

		private ArrayList glyphNameLists;

		private ArrayList syntheticStyleFlags;

		private FontResolver fontResolver;

		/// <summary>
		/// Holds the resource text of the font currently being written. WriteFontResources resets
		/// it per font, and Load sets it.
		/// </summary>
		private string fontResource;

		/// <summary>
		/// Glyph indexes of the font currently being loaded in WriteFontResources, returned by
		/// GetEntries.
		/// </summary>
		private object[] entries;

		private int psLevel;

		/// <summary>
		/// Diese Methode erkennt anhand des Font-Namens und des Stils welcher PS-Standart Font benutzt werden soll.
		/// </summary>
		/// <param name="str"> Name des Font.
		/// </param>
		/// <param name="i"> CSS-Style: 0 = normal, 1 = bold, 2 =italic, 3 = both
		/// </param>
		/// <returns> Dem PS-Font entsprechender String. Für unbekannte Fonts wird Helvetica zurückgegeben.
		/// </returns>
		private static string GetStandardFontName(string str, int i)
		{
			string obj = str;
			// "Symbol" is checked case-insensitively before family resolution and keeps its own
			// PostScript font.
			if (String.instancehelper_equalsIgnoreCase(obj, "Symbol"))
			{
				return "fSymbol";
			}
			string family = FontMapper.ResolveFamily(obj);
			int num;
			// Code 1 falls into the default branch of GetBaseFontName, so it selects Times.
			// Sans-serif, dialog and any other family get 2, which selects Helvetica, and
			// monospaced gets 3, which selects Courier.
			if (family == "SERIF")
			{
				num = 1;
			}
			else if (family == "SANSSERIF")
			{
				num = 2;
			}
			else if (String.instancehelper_equalsIgnoreCase(String.instancehelper_toLowerCase(family), "dialog"))
			{
				num = 2;
			}
			else if (family == "MONOSPACED")
			{
				num = 3;
			}
			else
			{
				num = 2;
			}
			return PostScriptFontResources.GetBaseFontName(num, i);
		}

		private static string GetBaseFontName(int i1, int i2)
		{
			// Family code 2 gives Helvetica, 3 gives Courier and any other value gives Times.
			// Style 1 is bold, 2 is oblique or italic, 3 is both, and anything else is regular.
			// For example, (3, 2) gives "fCourier-Oblique".
			switch (i1)
			{
				case 2:
				{
					switch (i2)
					{
						case 1:
						{
							return "fHelvetica-Bold";
						}

						case 2:
						{
							return "fHelvetica-Oblique";
						}

						case 3:
						{
							return "fHelvetica-BoldOblique";
						}

						default:
						{
							return "fHelvetica";
						}
					}
				}

				case 3:
				{
					switch (i2)
					{
						case 1:
						{
							return "fCourier-Bold";
						}

						case 2:
						{
							return "fCourier-Oblique";
						}

						case 3:
						{
							return "fCourier-BoldOblique";
						}

						default:
						{
							return "fCourier";
						}
					}
				}

				default:
				{
					switch (i2)
					{
						case 1:
						{
							return "fTimes-Bold";
						}

						case 2:
						{
							return "fTimes-Italic";
						}

						case 3:
						{
							return "fTimes-BoldItalic";
						}

						default:
						{
							return "fTimes-Roman";
						}
					}
				}
			}
		}

		/// <summary>
		/// Schreibt die Font-Auswahl in den PostScript-Code.
		/// </summary>
		/// <param name="ms">
		///            In diesen Stream wird der PostScript-Code geschrieben.
		///          </param>
		/// <returns> Gibt immer 0 zurück </returns>
		internal static int WriteFontDefinition(MemoryStream ms, string str, int i)
		{
			// For example, ("fHelvetica", 120) writes "/fHelvetica FF 120 F ".
			ms.writeString("/" + str + " FF ");
			ms.writeString(i + " F ");
			return 0;
		}

		/// <summary>
		/// Diese Methode bildet die logischen Java-Font-Namen auf die konfigurierten PS-Font-Namen ab.
		/// </summary>
		/// <param name="str"> Name des Font.
		/// </param>
		/// <returns> Dem PS-Font entsprechender String.
		/// </returns>
		internal static string ResolveFontAlias(string str)
		{
			// The comparison runs on the upper-cased name, so "serif" and "Serif" both map to the
			// configured name. Any other name is returned unchanged, in its original case.
			string obj = String.instancehelper_toUpperCase(str);
			if (!String.instancehelper_equals(obj, "MONOSPACED"))
			{
				if (!String.instancehelper_equals(obj, "SANSSERIF"))
				{
					if (String.instancehelper_equals(obj, "SERIF"))
					{
						return (string)PostScriptFontResources.serifMapping.get();
					}
					return str;
				}
				return (string)PostScriptFontResources.sansSerifMapping.get();
			}
			return (string)PostScriptFontResources.monospacedMapping.get();
		}

		internal virtual Font getFont(string fontnameJava, int javaStyle, int size)
		{
			int num;
			if (String.instancehelper_equalsIgnoreCase(fontnameJava, "SERIF"))
			{
				num = 1;
			}
			else if (String.instancehelper_equalsIgnoreCase(fontnameJava, "SANSSERIF"))
			{
				num = 2;
			}
			else if (String.instancehelper_equalsIgnoreCase(fontnameJava, "dialog"))
			{
				num = 2;
			}
			else if (String.instancehelper_equalsIgnoreCase(fontnameJava, "MONOSPACED"))
			{
				num = 3;
			}
			else
			{
				// When the font is embedded (4) the style stays part of the key; otherwise the
				// standard base font of that style is chosen, as the text output selects it.
				int num2 = RegisterEmbeddedFont(fontnameJava, javaStyle);
				if (num2 != 4)
				{
					num = num2;
				}
				else
				{
					num = num2;
				}
			}
			// RegisterEmbeddedFont only returns 4 after it has found or added the key, so the Java
			// font itself is returned. Otherwise the standard PostScript face for the code and
			// style is requested from FontManager.
			if (num == 4)
			{
				string item = fontnameJava + PostScriptFontResources.styleSuffixes[javaStyle];
				int num3 = fontKeys.indexOf(item);
				if (num3 != -1)
				{
					string name = fontnameJava;
					return FontManager.getFont(name, javaStyle, size);
				}
			}
			return FontManager.getFont(PostScriptFontResources.GetBaseFontName(num, javaStyle), javaStyle, size);
		}

		private java.awt.FontMetrics getFontMetrics(Font _f)
		{
			// Metrics for a font other than the current one come from the font that getFont maps
			// it to, so measurement matches the face used in the output.
			if (!_f.equals(currentFont))
			{
				return FontManager.getFontMetrics(getFont(_f.getName(), _f.getStyle(), _f.getSize()));
			}
			return currentFontMetrics;
		}

		/// <summary>
		/// Entfernt Leerzeichen und runde Klammern aus dem String.
		/// </summary>
		/// <param name="str"> Eingabe-String
		/// </param>
		/// <returns> String ohne Leerzeichen und Klammern
		/// </returns>
		internal static string StripFontNameSpaces(string str)
		{
			StringBuilder stringBuilder = new StringBuilder(str);
			StringBuilder stringBuilder2 = new StringBuilder();
			int num = 0;
			while (num < stringBuilder.length())
			{
				int obj = stringBuilder.charAt(num);
				// Drops '(' (40), ' ' (32) and ')' (41), because parentheses delimit strings and
				// spaces separate tokens in PostScript. For example, "Arial Bold (TT)" becomes
				// "ArialBoldTT".
				if (obj != 40)
				{
					int obj2 = stringBuilder.charAt(num);
					if (obj2 != 32)
					{
						int obj3 = stringBuilder.charAt(num);
						if (obj3 != 41)
						{
							stringBuilder2.append(stringBuilder.charAt(num));
						}
					}
				}
				num++;
			}
			return String.newhelper(stringBuilder2);
		}

		/// <summary>
		/// Registriert einen einbettbaren Font für den PS-Export.
		/// </summary>
		/// <returns> 4 wenn der Font eingebettet wird, sonst 2 </returns>
		private int RegisterEmbeddedFont(string str, int i)
		{
			// Below level 3 nothing is registered and the standard font code 2 is returned.
			if (psLevel < 3)
			{
				return 2;
			}
			if (fontNames == null)
			{
				fontNames = new ArrayList();
				fontStyles = new ArrayList();
				fontKeys = new ArrayList();
				glyphIndexLists = new ArrayList();
				glyphNameLists = new ArrayList();
				syntheticStyleFlags = new ArrayList();
			}
			string key = str + PostScriptFontResources.styleSuffixes[i];
			// A key that is already registered returns 4 without reloading, so each family and
			// style appears once.
			if (fontKeys.contains(key))
			{
				return 4;
			}
			try
			{
				// With no resource passed, the call only checks that the font can be loaded and
				// embedded; if not, the caller falls back to a standard font.
				FontSubsetWriter fontWriter = FontManager.LoadFontByStyle(str, i, null, fontResolver);
				if (fontWriter == null || !fontWriter.isEmbedded())
				{
					if (BaseUtils.isWarning())
					{
						BaseUtils.warning("Following font not available for PS export: " + str);
					}
					return 2;
				}
				Integer style = Integer.valueOf(i);
				fontNames.add(fontWriter.GetFontName());
				// Set when the loaded face is plain (style 0) but the requested style has the
				// italic bit (2).
				bool synthetic = fontWriter.GetFontData().getStyle() == 0 && (i & 2) != 0;
				syntheticStyleFlags.add(java.lang.Boolean.valueOf(synthetic));
				fontStyles.add(style);
				fontKeys.add(key);
				ArrayList indexes = new ArrayList();
				indexes.add(Integer.valueOf(0));
				glyphIndexLists.add(indexes);
				ArrayList names = new ArrayList();
				names.add("0000");
				glyphNameLists.add(names);
			}
			catch (Exception e)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(e);
				}
				// Any failure while loading makes the caller use a standard font instead.
				return 2;
			}
			return 4;
		}

		internal PostScriptFontResources(int i)
		{
			fontResolver = new FontResolver(new LayoutCache(), new Hashtable(), null, FontResolver.OutputMode.PsMode);
			fontResource = "";
			psLevel = 1;
			// The lists are created only for level 3 or higher, matching the early return in
			// RegisterEmbeddedFont.
			psLevel = i;
			if (i >= 3)
			{
				fontNames = new ArrayList();
				fontStyles = new ArrayList();
				fontKeys = new ArrayList();
				glyphIndexLists = new ArrayList();
				glyphNameLists = new ArrayList();
				syntheticStyleFlags = new ArrayList();
			}
		}

		internal virtual void setFont(Font f)
		{
			if (!f.equals(currentFont))
			{
				// Metrics are computed before currentFont is replaced, because getFontMetrics
				// compares against currentFont and would otherwise return the old cached metrics.
				currentFontMetrics = getFontMetrics(f);
				currentFont = f;
			}
		}

		internal virtual Font getFont()
		{
			if (currentFont == null)
			{
				// With no font set, plain Arial at size 150 becomes the current font, with its
				// metrics computed first as in setFont.
				Font font = new Font("Arial", 0, 150);
				currentFontMetrics = getFontMetrics(font);
				currentFont = font;
			}
			return currentFont;
		}

		/// <summary>
		/// Erstellt den PostScript-Code für die Font-Auswahl sowie Unterstreichung und Durchstreichung.
		/// </summary>
		/// <param name="q">
		///            Ein Element, das eine Text Zeile darstellt.
		///          </param>
		/// <param name="i">
		///            Der PostScript Mode.
		///          </param>
		internal virtual void WriteTextDecorations(LayoutElement q, int i, MemoryStream ms)
		{
			int r = 0;
			FontLayout m;
			// GetOffset works as a type selector here: 1 is a TextRun, 3 is a BulletChunk, and any
			// other value throws with that value as the message.
			switch (q.GetOffset())
			{
				case 1:
				{
					m = ((TextRun)q).GetFont();
					break;
				}
				case 3:
				{
					m = ((BulletChunk)q).GetFont();
					break;
				}
				default:
				{
					throw new IllegalArgumentException("" + q.GetOffset());
				}
			}
			global::cytanor.font.layout.FontMetrics o = m.GetMetrics().GetTarget();
			string text = o.getName();
			// Only the bold and italic bits select the face; the higher bits (0xC) are tested
			// later for decoration.
			int num = m.GetStyle() & 3;
			int num2 = o.GetSize();
			if (psLevel >= 3)
			{
				// Registration happens here so that the key can be looked up right after. When it
				// succeeds, the stripped key (for example "ArialBold") is written as the font name
				// and r records that the font is embedded.
				string text2 = PostScriptFontResources.ResolveFontAlias(text);
				RegisterEmbeddedFont(text2, num);
				string text3 = text2 + PostScriptFontResources.styleSuffixes[num];
				int num3 = fontKeys.indexOf(text3);
				if (num3 != -1)
				{
					string str = (string)fontNames.get(num3);
					string str2 = PostScriptFontResources.StripFontNameSpaces(str);
					string str3 = PostScriptFontResources.StripFontNameSpaces(text3);
					PostScriptFontResources.WriteFontDefinition(ms, str3, num2);
					r = 1;
				}
			}
			if (r == 0)
			{
				string text4 = PostScriptFontResources.GetStandardFontName(text, num);
				PostScriptFontResources.WriteFontDefinition(ms, text4, num2);
			}
			int num4 = num2;
			// No lines are drawn for FontModeWrapper metrics, or in mode 4 when style bits 0xC are
			// set.
			if (!(o is FontModeWrapper))
			{
				if (i != 4 || (m.GetStyle() & 0xC) <= 0)
				{
					if (m.isUnderline())
					{
						// Each line first resets the dash pattern. Standard fonts use ul and sk,
						// while embedded fonts pass a thickness from integer division: size 120
						// gives "12 ul3" and "40 sk3".
						ms.writeString(" [ ] 0 d ");
						if (r == 0)
						{
							ms.writeString(" ul ");
						}
						else
						{
							int num5 = num4 / 10;
							ms.writeString(" " + num5 + " ul3 ");
						}
					}
					if (m.IsStrikethrough())
					{
						ms.writeString(" [ ] 0 d ");
						if (r == 0)
						{
							ms.writeString(" sk ");
						}
						else
						{
							int num6 = num4 / 3;
							ms.writeString(" " + num6 + " sk3 ");
						}
					}
				}
			}
		}

		internal virtual void WriteFontResources(MemoryStream ms)
		{
			if (psLevel >= 3 && fontNames != null && !fontNames.isEmpty())
			{
				for (int i = 0; i < fontNames.size(); i++)
				{
					string text = (string)fontNames.get(i);
					// The resource text is cleared before each font, so a font whose load yields
					// no text is not written.
					fontResource = "";
					try
					{
						ArrayList arrayList = (ArrayList)glyphIndexLists.get(i);
						int num = arrayList.size();
						if (num != 0)
						{
							// The font's glyph indexes are copied into entries before the font is
							// loaded with this object as its resource, so GetEntries returns them
							// during the load.
							entries = new object[num];
							for (int j = 0; j < num; j++)
							{
								entries[j] = arrayList.get(j);
							}
							int num2 = ((Integer)fontStyles.get(i)).intValue();
							FontManager.LoadFontByStyle(text, num2, this, fontResolver);
						}
					}
					catch (Exception obj)
					{
					}
					if (String.instancehelper_length(String.instancehelper_trim(fontResource)) != 0)
					{
						string text2 = (string)fontKeys.get(i);
						StringBuilder stringBuilder = new StringBuilder();
						int num3 = 0;
						int num4 = 0;
						int num5 = String.instancehelper_length(PostScriptFontResources.StripFontNameSpaces(text));
						// When the internal font name differs from the key, each occurrence of the
						// stripped name in the resource text is replaced by the stripped key. The
						// font is then defined under the name that WriteTextDecorations selects.
						// For example, "ArialMT" with the key "Arial Bold" turns "/ArialMT" into
						// "/ArialBold".
						if (!String.instancehelper_equals(text, text2))
						{
							string text3 = PostScriptFontResources.StripFontNameSpaces(text);
							text2 = PostScriptFontResources.StripFontNameSpaces(text2);
							while (true)
							{
								// num4 starts at 0 so the loop is entered. Each match copies the
								// text up to it, appends the key and moves num3 past the old name.
								// When no match is left, the rest is copied and the -1 ends the
								// loop.
								int obj2 = num4;
								if (obj2 == -1)
								{
									break;
								}
								num4 = String.instancehelper_indexOf(fontResource, text3, num3);
								if (num4 != -1)
								{
									stringBuilder.append(String.instancehelper_substring(fontResource, num3, num4));
									stringBuilder.append(text2);
									num3 = num4 + num5;
								}
								else
								{
									stringBuilder.append(String.instancehelper_substring(fontResource, num3));
								}
							}
							fontResource = stringBuilder.toString();
						}
						// Wraps the text in DSC resource comments under the same stripped key that
						// WriteDocumentResources lists.
						ms.writeString("%%BeginResource: font " + PostScriptFontResources.StripFontNameSpaces(text2) + "\n");
						ms.writeString(fontResource + "\n");
						ms.writeString("%%EndResource\n");
					}
				}
			}
		}

		public virtual object[] GetEntries()
		{
			// Part of IFontResource, and only meaningful while WriteFontResources is loading a
			// font.
			return entries;
		}

		public virtual void Load(string str)
		{
			fontResource = str;
		}

		/// <param name="ms">
		///            Die Outputstream wo die Font-Resource-Descriptions rein kommen.
		///          </param>
		internal virtual void WriteDocumentResources(MemoryStream ms)
		{
			if (psLevel >= 3 && fontNames != null && !fontNames.isEmpty())
			{
				// Lists the stripped key of every font registered so far, so fonts must be
				// registered before this header is written. The loop bound comes from fontNames,
				// while the keys come from the parallel fontKeys.
				ms.writeString("%%DocumentSuppliedResources:\n");
				for (int i = 0; i < fontNames.size(); i++)
				{
					string str = (string)fontKeys.get(i);
					string str2 = PostScriptFontResources.StripFontNameSpaces(str);
					ms.writeString("%%+ font " + str2 + "\n");
				}
			}
		}

		internal static string RegisterFontIndex(int i, ArrayList al1, ArrayList al2)
		{
			Integer val = new Integer(i);
			// A glyph index that is already known returns its stored name, so each glyph is named
			// once.
			int num = al1.indexOf(val);
			if (num != -1)
			{
				return (string)al2.get(num);
			}
			al1.add(val);
			int num2 = al2.size();
			// A new name comes from the list position, split into a high and a low byte. For
			// example, position 300 gives bytes 1 and 44, which are passed to AppendHexByte.
			int num3 = num2 / 256;
			int num4 = num2 % 256;
			StringBuilder stringBuilder = new StringBuilder();
			PostScriptWriter2.AppendHexByte(stringBuilder, num3);
			PostScriptWriter2.AppendHexByte(stringBuilder, num4);
			string text = stringBuilder.toString();
			al2.add(text);
			return text;
		}

		protected internal virtual ArrayList GetFontNames()
		{
			// These getters return null below level 3, because the lists are never created there.
			return fontNames;
		}

		protected internal virtual ArrayList GetFontKeys()
		{
			return fontKeys;
		}

		protected internal virtual ArrayList GetSyntheticBoldFlags()
		{
			return syntheticStyleFlags;
		}

		protected internal virtual ArrayList GetGlyphIndexLists()
		{
			return glyphIndexLists;
		}

		protected internal virtual ArrayList GetGlyphNameLists()
		{
			return glyphNameLists;
		}
	}
}
