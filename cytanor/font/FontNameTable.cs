namespace cytanor.font
{
	/// <summary>
	/// The font classes by family code (FontMapper.GetFamilyCode: 0 serif, 1 sans-serif,
	/// 2 monospaced), as FontFamily.getFontType and FontClassifier name them.
	/// </summary>
	public static class FontNameTable
	{
		public static readonly string[] FontTypes = { "SERIF", "SANSSERIF", "MONOSPACED" };
	}
}
