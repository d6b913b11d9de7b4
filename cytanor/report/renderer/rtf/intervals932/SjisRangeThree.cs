namespace cytanor.report.renderer.rtf.intervals932
{
	/// <summary>Shift-JIS (code page 932) codes of the characters U+3000 to U+30FF: CJK punctuation, hiragana, katakana.</summary>
	internal sealed class SjisRangeThree : CharMapping
	{
		internal SjisRangeThree()
			: base(0x3000, 0x3100, EncodingBase.EncodeRange(932, 0x3000, 0x3100))
		{
		}
	}
}
