using java.util;

namespace cytanor.lib.list
{
	/// <summary>
	/// A map from strings to int values, the reverse of IntStringMap. get gives -1 for a key
	/// that has no value (callers test for -1 or for a positive count).
	/// </summary>
	public sealed class StringIntMap : java.lang.Object
	{
		private readonly HashMap map = new HashMap();

		/// <summary>Stores the value and returns the one stored before, or -1.</summary>
		public int put(string key, int value)
		{
			java.lang.Integer previous = (java.lang.Integer)map.put(key, java.lang.Integer.valueOf(value));
			return previous == null ? -1 : previous.intValue();
		}

		/// <summary>The value stored under the key, or -1 when there is none.</summary>
		public int get(string key)
		{
			java.lang.Integer value = (java.lang.Integer)map.get(key);
			return value == null ? -1 : value.intValue();
		}

		public bool containsKey(string key)
		{
			return map.containsKey(key);
		}

		public int size()
		{
			return map.size();
		}
	}
}
