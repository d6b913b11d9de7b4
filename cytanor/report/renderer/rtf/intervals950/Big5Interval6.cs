namespace cytanor.report.renderer.rtf.intervals950
{
	/// <summary>Big5 (code page 950) codes 0xC6A1 to 0xC8FE and their characters: reserved symbol area.</summary>
	internal sealed class Big5Interval6 : CharMapping
	{
		internal Big5Interval6()
			: base(0xC6A1, 0xC8FE, EncodingBase.DecodeRange(950, 0xC6A1, 0xC8FE))
		{
		}
	}
}
