/*
 * Weak reference to a map value that also keeps its key for later removal.
 */
using java.lang.@ref;

namespace cytanor.shared.utils
{
	internal class ValueReference : WeakReference
	{
		private object key;

		internal ValueReference(object key, object value, ReferenceQueue queue)
			: base(value, queue)
		{
			this.key = key;
		}

		internal object getKey()
		{
			return key;
		}
	}
}
