namespace cytanor.report.renderer.rtf.intervals932
{
	/// <summary>Shift-JIS (code page 932) codes of the characters U+4E00 to U+9FAF: CJK ideographs.</summary>
	internal sealed class SjisRangeFive : CharMapping
	{
		internal SjisRangeFive()
			: base(0x4E00, 0x9FB0, EncodingBase.EncodeRange(932, 0x4E00, 0x9FB0))
		{
		}
	}
}
