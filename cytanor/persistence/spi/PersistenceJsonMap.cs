/*
 * Holds a string map stored as JSON text in one PersistenceEntry. The constructor parses that
 * text, put and remove set the changed flag only when the map really differs, and save writes back
 * only when that flag is set.
 */
using IKVM.Runtime;
using ikvm.@internal;
using cytanor.logging;
using cytanor.lib.json;
using java.lang;
using java.util;

namespace cytanor.persistence.spi
{
	internal class PersistenceJsonMap : Object
	{
		private PersistenceEntry entry;

		private bool changed;

		private HashMap values;

		public virtual void save()
		{
			if (this.changed)
			{
				this.entry.setString(new Json().toJson(this.values));
			}
		}

		internal PersistenceJsonMap(PersistenceEntry pe)
		{
			this.entry = pe;
			HashMap hashMap = null;
			try
			{
				string text = pe.getString();
				if (text != null)
				{
					hashMap = (HashMap)new Json().fromJson(text, ClassLiteral<HashMap>.Value);
				}
			}
			catch (System.Exception x)
			{
				// Errors that map to java.lang.Exception are logged at debug level and the map
				// starts empty; any other error is rethrown.
				Exception ex = ByteCodeHelper.MapException<Exception>(x, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				LogManager.getApplicationLogger().debug(ex);
			}
			// A missing or unreadable entry is marked changed, so the save below writes the empty
			// map at once.
			if (hashMap == null)
			{
				this.changed = true;
				hashMap = new HashMap();
			}
			this.values = hashMap;
			this.save();
		}

		public virtual Set keys()
		{
			return this.values.keySet();
		}

		internal virtual string get(string key)
		{
			return (string)this.values.get(key);
		}

		internal virtual void put(string key, string value)
		{
			string text = (string)this.values.put(key, value);
			this.changed |= !Objects.equals(value, text);
		}

		internal virtual void remove(string key)
		{
			this.changed |= (this.values.remove(key) != null);
		}
	}
}
