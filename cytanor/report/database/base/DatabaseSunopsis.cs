namespace cytanor.report.database.@base
{
	/// <summary>
	/// SQL dialect for the Sunopsis drivers (product names starting with "sunopsis", and the
	/// Oracle XML driver that grew out of them). They follow standard SQL, so every behaviour,
	/// identifier quoting included, comes from <see cref="cytanor.report.Database"/>.
	/// </summary>
	[System.Serializable]
	public class DatabaseSunopsis : cytanor.report.Database
	{
	}
}
