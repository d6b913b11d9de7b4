namespace cytanor.font.truetype
{
	/// <summary>
	/// Stand-in code points for characters a font often lacks: TrueTypeFont draws the stand-in's
	/// glyph when the font has none for the character itself. The typographic spaces stand in for
	/// a plain space, the hyphens and the minus sign for a hyphen-minus.
	/// </summary>
	public class CharacterHelper : java.lang.Object
	{
		/// <summary>Whether the character has a stand-in.</summary>
		public static bool HasStandIn(int ch)
		{
			return GetStandIn((char)ch) != 0 && ch < 65536;
		}

		/// <summary>The stand-in code point, or 0 when there is none.</summary>
		public static int GetStandIn(char ch)
		{
			switch (ch)
			{
			case '\u00A0':
			case '\u2000':
			case '\u2001':
			case '\u2002':
			case '\u2003':
			case '\u2004':
			case '\u2005':
			case '\u2006':
			case '\u2007':
			case '\u2008':
			case '\u2009':
			case '\u200A':
			case '\u202F':
			case '\u205F':
				return ' ';
			case '\u00AD':
			case '\u2010':
			case '\u2011':
			case '\u2012':
			case '\u2212':
				return '-';
			default:
				return 0;
			}
		}

		/// <summary>Whether a stand-in is a printable character (not a control character).</summary>
		public static bool IsPrintable(int ch)
		{
			return ch >= 32 && ch != 127;
		}
	}
}
