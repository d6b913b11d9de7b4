namespace cytanor.report.renderer.rtf.intervals950
{
	/// <summary>Big5 (code page 950) codes 0xA3C0 to 0xA3FE and their characters: control symbols and the euro sign.</summary>
	internal sealed class Big5Interval7 : CharMapping
	{
		internal Big5Interval7()
			: base(0xA3C0, 0xA3FE, EncodingBase.DecodeRange(950, 0xA3C0, 0xA3FE))
		{
		}
	}
}
