namespace cytanor.report.renderer.rtf.intervals950
{
	/// <summary>Big5 (code page 950) codes 0xC940 to 0xDFFE and their characters: less frequently used characters, first part.</summary>
	internal sealed class Big5Interval3 : CharMapping
	{
		internal Big5Interval3()
			: base(0xC940, 0xDFFE, EncodingBase.DecodeRange(950, 0xC940, 0xDFFE))
		{
		}
	}
}
