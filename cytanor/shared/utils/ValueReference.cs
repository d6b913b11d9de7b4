using java.lang.@ref;

namespace cytanor.shared.utils
{
	/// <summary>
	/// Carries its key so a cleared reference pulled from the queue can locate and remove its own
	/// map entry.
	/// </summary>
	internal class ValueReference : WeakReference
	{
		private object key;

		internal ValueReference(object kk, object value, ReferenceQueue bag)
			: base(value, bag)
		{
			key = kk;
		}

		internal object getKey()
		{
			return key;
		}
	}
}
