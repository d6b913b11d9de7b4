using java.lang;

namespace cytanor.font.truetype
{
	/// <summary>
	/// A font's character map as TrueTypeFace reads it from one cmap subtable (formats 0, 4, 6 and
	/// 12): SetGlyph(code, glyph) records a mapping, GetGlyph(code) and GetBmpGlyph(ch) give the glyph index, or 65535 for a
	/// code point the font has no glyph for. A table read from format 12 (the constructor's flag)
	/// also holds code points beyond U+FFFF.
	/// </summary>
	public class CmapTable2 : java.lang.Object, cytanor.font.unicode.GlyphMap
	{
		private const char Missing = (char)65535;

		private readonly char[] bmp;

		private readonly System.Collections.Generic.Dictionary<int, char> supplementary;

		public CmapTable2() : this(false)
		{
		}

		public CmapTable2(bool fullRange)
		{
			bmp = new char[65536];
			System.Array.Fill(bmp, Missing);
			if (fullRange)
			{
				supplementary = new System.Collections.Generic.Dictionary<int, char>();
			}
		}

		/// <summary>Maps the code point to the glyph; a later mapping of the same code replaces it.</summary>
		public virtual void SetGlyph(int code, int glyph)
		{
			if (code >= 0 && code < 65536)
			{
				bmp[code] = (char)glyph;
			}
			else if (supplementary != null && code >= 65536)
			{
				supplementary[code] = (char)glyph;
			}
		}

		public virtual char GetGlyph(int code)
		{
			if (code >= 0 && code < 65536)
			{
				return bmp[code];
			}
			char glyph;
			if (supplementary != null && supplementary.TryGetValue(code, out glyph))
			{
				return glyph;
			}
			return Missing;
		}

		public virtual char GetBmpGlyph(char ch)
		{
			return bmp[ch];
		}
	}
}
