namespace cytanor.font
{
	/// <summary>
	/// The metrics PdfFontDescriptor writes into a /FontDescriptor: ascent and descent, the
	/// bounding box, the style flags, and the font's units per em (all in font units).
	/// </summary>
	public interface IFont2
	{
		int getAscent();

		int getDescent();

		int GetMaxWidth();

		int GetStyleFlags();

		int GetMinX();

		int GetMinY();

		int GetMaxX();

		int GetMaxY();

		int GetUnitsPerEm();
	}
}
