namespace cytanor.report.renderer.rtf.intervals932
{
	/// <summary>Shift-JIS (code page 932) codes of the characters U+0391 to U+0451: Greek and Cyrillic.</summary>
	internal sealed class SjisRangeFour : CharMapping
	{
		internal SjisRangeFour()
			: base(0x0391, 0x0452, EncodingBase.EncodeRange(932, 0x0391, 0x0452))
		{
		}
	}
}
