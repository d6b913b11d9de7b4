/*
 * Contract for a migration step applied to a Configuration; returns nothing.
 */
namespace cytanor.config
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public interface ConfigurationMigrator
	{
		void migrate(Configuration c);
	}
}
