namespace cytanor.config
{
	/// <summary>
	/// The store a configuration keeps its values in (implemented on preferences by ct): read,
	/// write and remove single keys, list the keys, clear, flush and sync.
	/// </summary>
	public interface b
	{
		// Removes the key.
		void a(string key);

		// The stored value of the key, or def when it is not stored.
		string a(string key, string def);

		// Stores the value under the key.
		void b(string key, string value);

		// Removes every key.
		void a();

		// Writes pending changes to the backing store.
		[global::IKVM.Attributes.Throws(new string[] { "java.util.prefs.BackingStoreException" })]
		void b();

		// Reloads from the backing store.
		[global::IKVM.Attributes.Throws(new string[] { "java.util.prefs.BackingStoreException" })]
		void c();

		// The stored keys.
		[global::IKVM.Attributes.Throws(new string[] { "java.util.prefs.BackingStoreException" })]
		string[] d();
	}
}
