namespace cytanor.report.renderer.rtf.intervals950
{
	/// <summary>Big5 (code page 950) codes 0xE040 to 0xF9D5 and their characters: less frequently used characters, second part.</summary>
	internal sealed class Big5Interval4 : CharMapping
	{
		internal Big5Interval4()
			: base(0xE040, 0xF9D5, EncodingBase.DecodeRange(950, 0xE040, 0xF9D5))
		{
		}
	}
}
