/*
 * Entry that holds a key and a value read from the map. setValue writes to the map rather than to
 * this entry's own value field, and hashing and equality use the Object defaults.
 */
using java.lang;
using java.util;

namespace cytanor.shared.utils
{
	internal class WeakEntry : Object, Map.Entry
	{
		internal object key;

		internal object value;

		internal WeakValueMap map;

		internal WeakEntry(WeakValueMap weakValueMap, object key, object value)
		{
			this.map = weakValueMap;
			this.key = key;
			this.value = value;
		}

		public virtual object getKey()
		{
			return key;
		}

		public virtual object getValue()
		{
			return this.value;
		}

		public virtual object setValue(object value)
		{
			return map.put(key, value);
		}

		int Map.Entry.hashCode()
		{
			return Object.instancehelper_hashCode(this);
		}

		bool Map.Entry.equals(object obj)
		{
			return Object.instancehelper_equals(this, obj);
		}
	}
}
