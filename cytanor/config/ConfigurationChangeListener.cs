/*
 * Callback contract for receiving notice of a configuration change event.
 */
namespace cytanor.config
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public interface ConfigurationChangeListener
	{
		void configurationChanged(ConfigurationChangeEvent cce);
	}
}
