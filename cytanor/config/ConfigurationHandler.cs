namespace cytanor.config
{
	/// <summary>
	/// The store a configuration keeps its values in (implemented on preferences by PreferencesConfigurationHandler): read,
	/// write and remove single keys, list the keys, clear, flush and sync.
	/// </summary>
	public interface ConfigurationHandler
	{
		// Removes the key.
		void remove(string key);

		// The stored value of the key, or def when it is not stored.
		string get(string key, string def);

		// Stores the value under the key.
		void put(string key, string value);

		// Removes every key.
		void clear();

		// Writes pending changes to the backing store.
		[global::IKVM.Attributes.Throws(new string[] { "java.util.prefs.BackingStoreException" })]
		void flush();

		// Reloads from the backing store.
		[global::IKVM.Attributes.Throws(new string[] { "java.util.prefs.BackingStoreException" })]
		void sync();

		// The stored keys.
		[global::IKVM.Attributes.Throws(new string[] { "java.util.prefs.BackingStoreException" })]
		string[] keys();
	}
}
