namespace cytanor.cache
{
	/// <summary>
	/// Opens the JDBC connections of a database store map.
	/// </summary>
	public interface ConnectionFactory
	{
		[global::IKVM.Attributes.Throws(new string[] { "java.sql.SQLException" })]
		global::java.sql.Connection create();

		// Identifies the database (its URL), so a cache table is created once per database.
		string getKey();
	}
}
