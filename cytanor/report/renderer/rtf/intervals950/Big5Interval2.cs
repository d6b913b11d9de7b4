namespace cytanor.report.renderer.rtf.intervals950
{
	/// <summary>Big5 (code page 950) codes 0xA440 to 0xC67E and their characters: frequently used characters.</summary>
	internal sealed class Big5Interval2 : CharMapping
	{
		internal Big5Interval2()
			: base(0xA440, 0xC67E, EncodingBase.DecodeRange(950, 0xA440, 0xC67E))
		{
		}
	}
}
