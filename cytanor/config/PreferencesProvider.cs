/*
 * Maps an integer scope to its root Java Preferences node and reports whether that scope is
 * readable or writeable.
 */
namespace cytanor.config
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public interface PreferencesProvider
	{
		bool isReadable(int i);

		bool isWriteable(int i);

		[global::IKVM.Attributes.Throws(new string[] { "java.lang.SecurityException" })]
		global::java.util.prefs.Preferences getRootForScope(int i);
	}
}
