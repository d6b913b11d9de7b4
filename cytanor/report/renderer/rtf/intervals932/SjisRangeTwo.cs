namespace cytanor.report.renderer.rtf.intervals932
{
	/// <summary>Shift-JIS (code page 932) codes of the characters U+2010 to U+266F: punctuation, letterlike signs, arrows, mathematical and technical signs, box drawing, shapes.</summary>
	internal sealed class SjisRangeTwo : CharMapping
	{
		internal SjisRangeTwo()
			: base(0x2010, 0x2670, EncodingBase.EncodeRange(932, 0x2010, 0x2670))
		{
		}
	}
}
