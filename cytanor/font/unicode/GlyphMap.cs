namespace cytanor.font.unicode
{
	/// <summary>
	/// A font's character map: GetGlyph(codePoint) gives the glyph index, or 65535 when the font has no
	/// glyph for it.
	/// </summary>
	public interface GlyphMap
	{
		char GetGlyph(int codePoint);
	}
}
