namespace cytanor.report.renderer.rtf.intervals932
{
	/// <summary>Shift-JIS (code page 932) codes of the characters U+FF01 to U+FFEF: fullwidth forms.</summary>
	internal sealed class SjisRangeSix : CharMapping
	{
		internal SjisRangeSix()
			: base(0xFF01, 0xFFF0, EncodingBase.EncodeRange(932, 0xFF01, 0xFFF0))
		{
		}
	}
}
