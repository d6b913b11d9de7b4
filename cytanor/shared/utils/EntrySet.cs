/*
 * Set view over the backing map's entries whose iterator turns each stored weak reference back
 * into its value; size, clear and remove go straight to the backing set.
 */
using java.lang;
using java.util;

namespace cytanor.shared.utils
{
	internal class EntrySet : AbstractSet
	{
		internal Set entries;

		internal WeakValueMap map;

		internal EntrySet(WeakValueMap weakValueMap, Set set)
		{
			this.map = weakValueMap;
			this.entries = set;
		}

		public override Iterator iterator()
		{
			return new WeakValueMap.EntryIterator(this);
		}

		public override int size()
		{
			return this.entries.size();
		}

		public override void clear()
		{
			this.entries.clear();
		}

		public override bool remove(object o)
		{
			return this.entries.remove(o);
		}
	}
}
