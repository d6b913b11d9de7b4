namespace cytanor.font.unicode
{
	/// <summary>
	/// A set of Unicode code points the font search looks for: one UnicodeBlock, or a
	/// UnicodeCharBlockGroupList of OS/2 range bits. FontFamily keeps the ranges its font covers,
	/// and FontResolver picks a family whose list contains the range.
	/// </summary>
	public interface IUnicodeRange
	{
	}
}
