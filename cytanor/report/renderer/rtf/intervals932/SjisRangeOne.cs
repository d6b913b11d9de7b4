namespace cytanor.report.renderer.rtf.intervals932
{
	/// <summary>Shift-JIS (code page 932) codes of the characters U+00A7 to U+00FF: Latin-1 signs.</summary>
	internal sealed class SjisRangeOne : CharMapping
	{
		internal SjisRangeOne()
			: base(0x00A7, 0x0100, EncodingBase.EncodeRange(932, 0x00A7, 0x0100))
		{
		}
	}
}
