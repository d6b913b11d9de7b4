namespace cytanor.report.renderer.rtf.intervals950
{
	/// <summary>Big5 (code page 950) codes 0xF9D6 to 0xF9FE and their characters: ETEN extensions.</summary>
	internal sealed class Big5Interval5 : CharMapping
	{
		internal Big5Interval5()
			: base(0xF9D6, 0xF9FE, EncodingBase.DecodeRange(950, 0xF9D6, 0xF9FE))
		{
		}
	}
}
