using java.lang;
using java.util;

namespace cytanor.shared.utils
{
	/// <summary>
	/// View over the backing map's entries; iteration unwraps weak references, while size counts
	/// entries whose values may already be collected.
	/// </summary>
	internal class EntrySet : AbstractSet
	{
		internal Set su;

		internal WeakValueMap map;

		internal EntrySet(WeakValueMap weakValueMap, Set set)
		{
			this.map = weakValueMap;
			this.su = set;
		}

		public override Iterator iterator()
		{
			return new WeakValueMap.EntryIterator(this);
		}

		public override int size()
		{
			return this.su.size();
		}

		public override void clear()
		{
			this.su.clear();
		}

		public override bool remove(object o)
		{
			return this.su.remove(o);
		}
	}
}
