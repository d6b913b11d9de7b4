/*
 * Map whose values are held only through weak references, so a value can be collected while its
 * key stays in the backing map. Each put wraps the value in a ValueReference on one shared queue,
 * and the next put drains that queue. Reads unwrap the reference and return null for a collected
 * value, and the entry view does the same for each entry.
 */
using java.lang;
using java.lang.@ref;
using java.util;
using java.util.function;

namespace cytanor.shared.utils
{
	public class WeakValueMap : AbstractMap
	{
		private ReferenceQueue queue;

		private Map backingMap;

		private Set set;

		/// <summary>
		/// The map must be empty because get, remove and prune cast stored values to references;
		/// otherwise this throws IllegalArgumentException.
		/// </summary>
		public WeakValueMap(Map map)
		{
			queue = new ReferenceQueue();
			backingMap = map;
			if (map.size() > 0)
			{
				throw new IllegalArgumentException("Initial map must be empty");
			}
		}

		/// <summary>
		/// Returns a new WeakEntry holding the value strongly, or null when the key is absent or
		/// its value was collected.
		/// </summary>
		public virtual Map.Entry getEntry(object key)
		{
			ValueReference valueReference = (ValueReference)backingMap.get(key);
			if (valueReference != null)
			{
				object key2 = valueReference.getKey();
				object obj = valueReference.get();
				if (obj != null)
				{
					return new WeakEntry(this, key2, obj);
				}
			}
			return null;
		}

		/// <summary>
		/// A null value is stored as null, not as a reference; the result is the previous value, or
		/// null if it was absent or collected.
		/// </summary>
		public override object put(object key, object value)
		{
			prune();
			object result = backingMap.put(key, value != null ? new ValueReference(key, value, queue) : null);
			return (result == null) ? null : ((Reference)result).get();
		}

		private void prune()
		{
			while (true)
			{
				ValueReference valueReference = (ValueReference)queue.poll();
				if (valueReference == null)
				{
					break;
				}
				object key = valueReference.getKey();
				// Removes only if the stored reference is this one, so a key that was put again
				// keeps its newer value.
				if (valueReference == backingMap.get(key))
				{
					backingMap.remove(key);
				}
			}
		}

		public WeakValueMap(Supplier map)
			: this((Map)map.get())
		{
		}

		/// <summary>
		/// Builds the view on first use and caches it in set.
		/// </summary>
		public override Set entrySet()
		{
			Set set = this.set;
			if (set == null)
			{
				set = this.set = new EntrySet(this, backingMap.entrySet());
			}
			return set;
		}

		public override object get(object key)
		{
			WeakReference weakReference = (WeakReference)backingMap.get(key);
			return (weakReference == null) ? null : weakReference.get();
		}

		public override object remove(object key)
		{
			WeakReference weakReference = (WeakReference)backingMap.remove(key);
			return (weakReference == null) ? null : weakReference.get();
		}

		/// <summary>
		/// Counts keys whose values may already be collected but not yet pruned.
		/// </summary>
		public override int size()
		{
			return backingMap.size();
		}

		internal class EntryIterator : Object, Iterator
		{
			private Iterator entryIterator;

			internal EntrySet owner;

			public virtual Map.Entry nextEntry()
			{
				Map.Entry next = (Map.Entry)this.entryIterator.next();
				return new IteratorEntry(this, next);
			}

			internal EntryIterator(EntrySet entrySet)
			{
				this.owner = entrySet;
				this.entryIterator = owner.entries.iterator();
			}

			public virtual bool hasNext()
			{
				return this.entryIterator.hasNext();
			}

			public virtual void remove()
			{
				this.entryIterator.remove();
			}

			public virtual object next()
			{
				return nextEntry();
			}

			public virtual void forEachRemaining(Consumer consumer)
			{
				Iterator.__DefaultMethods.forEachRemaining(this, consumer);
			}

			internal class IteratorEntry : Object, Map.Entry
			{
				internal Map.Entry entry;

				internal EntryIterator iterator;

				public virtual object getValue()
				{
					WeakReference weakReference = (WeakReference)entry.getValue();
					return (weakReference == null) ? null : weakReference.get();
				}

				internal IteratorEntry(EntryIterator entryIterator, Map.Entry next)
				{
					this.iterator = entryIterator;
					entry = next;
				}

				public virtual object getKey()
				{
					return entry.getKey();
				}

				/// <summary>
				/// Wraps the new value in a reference on the owning map's queue so prune still sees
				/// it, and returns the old unwrapped value.
				/// </summary>
				public virtual object setValue(object value)
				{
					object value2 = getValue();
					entry.setValue(value != null ? new ValueReference(entry.getKey(), value, iterator.owner.map.queue) : null);
					return value2;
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
	}
}
