namespace cytanor.report.renderer.doc
{
	/// <summary>A date or time format description of a field (date settings or time settings).</summary>
	public interface ITimeFormatInfo
	{
		global::java.util.TimeZone getTimeZone();
	}
}
