namespace cytanor.report.renderer.xlsx
{
	/// <summary>
	/// Font names for the spreadsheet export: the generic Java families (Serif, SansSerif,
	/// Monospaced) become the fonts configured under FONTMAPPING_XLS_*; other names pass through.
	/// </summary>
	internal sealed class TextUtil : global::java.lang.Object
	{
		private static readonly global::java.util.Map fontAliases = new global::java.util.concurrent.ConcurrentHashMap();

		private static global::cytanor.config.ConfigValues fontMappingConfig;

		static TextUtil()
		{
			fontMappingConfig = new FontMappingConfig(
				global::cytanor.config.ConfigKey.FONTMAPPING_XLS_MONOSPACED,
				global::cytanor.config.ConfigKey.FONTMAPPING_XLS_SERIF,
				global::cytanor.config.ConfigKey.FONTMAPPING_XLS_SANSSERIF);
		}

		private TextUtil()
		{
		}

		/// <summary>The configured font for a generic family name, else the name itself.</summary>
		internal static string ResolveFontName(string fontName)
		{
			string alias = (fontName == null) ? null : (string)fontAliases.get(fontName);
			return alias ?? fontName;
		}

		private sealed class FontMappingConfig : global::cytanor.config.ConfigValues
		{
			internal FontMappingConfig(params global::cytanor.config.ConfigKey[] keys)
				: base(keys)
			{
			}

			protected internal override void changed()
			{
				Put("Monospaced", (string)get(global::cytanor.config.ConfigKey.FONTMAPPING_XLS_MONOSPACED));
				Put("Serif", (string)get(global::cytanor.config.ConfigKey.FONTMAPPING_XLS_SERIF));
				Put("SansSerif", (string)get(global::cytanor.config.ConfigKey.FONTMAPPING_XLS_SANSSERIF));
			}

			private static void Put(string family, string font)
			{
				if (font != null)
				{
					fontAliases.put(family, font);
				}
			}
		}
	}
}
