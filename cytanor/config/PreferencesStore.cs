/*
 * Key/value string store with preferences-style operations: reads that take a fallback default,
 * writes, removal, and backing-store flush, sync, clear and key listing.
 */
namespace cytanor.config
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public interface PreferencesStore
	{
		string get(string key, string defaultValue);

		void put(string key, string value);

		void remove(string key);

		/// <summary>
		/// These last four may fail with BackingStoreException, unlike get, put and remove.
		/// </summary>
		[global::IKVM.Attributes.Throws(new string[] { "java.util.prefs.BackingStoreException" })]
		void flush();

		[global::IKVM.Attributes.Throws(new string[] { "java.util.prefs.BackingStoreException" })]
		void sync();

		[global::IKVM.Attributes.Throws(new string[] { "java.util.prefs.BackingStoreException" })]
		void clear();

		[global::IKVM.Attributes.Throws(new string[] { "java.util.prefs.BackingStoreException" })]
		string[] keys();
	}
}
