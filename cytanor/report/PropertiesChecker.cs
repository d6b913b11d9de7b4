/*
 * Checks Properties against an object, with or without an Engine, and separately checks HTML page
 * properties.
 */
using java.util;

namespace cytanor.report
{
	public interface PropertiesChecker
	{
		void checkProperties(Engine engine, Properties properties, object obj);

		void checkProperties(Properties properties, object obj);

		void checkHtmlPageProperties(Properties properties);
	}
}
