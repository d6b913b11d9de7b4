namespace cytanor.report.renderer.rtf.intervals950
{
	/// <summary>Big5 (code page 950) codes 0xA140 to 0xA3BF and their characters: symbols and punctuation.</summary>
	internal sealed class Big5Interval1 : CharMapping
	{
		internal Big5Interval1()
			: base(0xA140, 0xA3BF, EncodingBase.DecodeRange(950, 0xA140, 0xA3BF))
		{
		}
	}
}
