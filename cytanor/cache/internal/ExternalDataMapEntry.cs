/*
 * Keeps one cache entry whose value can sit in memory, be copied out to an external store, and be
 * read back when needed. The value lives in entryValue, externalData, or both. writeOut and
 * swapOut ask the owning map for an external copy, and swapOut then drops the in-memory value.
 * getValue loads the value back through externalData.load. After construction, every change to
 * these two slots happens under the entry's own monitor, and unlocked reads are checked again once
 * the lock is held. Each entry is also a node in a circular doubly linked list, and expireTime
 * holds an absolute deadline in milliseconds.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using cytanor.cache;
using cytanor.cache.shutdown;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace cytanor.cache.@internal {
	[Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Ljava/lang/Object;Lcom/solrivik/cache/DataMapEntry<TK;TV;>;")]
	[Implements(new string[]{"cytanor.cache.DataMapEntry"})]
	[SourceFile("SourceFile")]
	public class ExternalDataMapEntry : java.lang.Object, Map.Entry, DataMapEntry {
		// Set once by the constructor; hashCode is computed from it alone.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("TK;")]
		private object entryKey;

		// Null when the value has been swapped out or cleared; getValue treats null as "load from
		// externalData".
		[Signature("TV;")]
		private object entryValue;

		// Owning map; it creates external copies and answers getStrategy and needMemory.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		[Signature("Lcom/solrivik/cache/internal/ExternalDataMap<TK;TV;>;")]
		private ExternalDataMap dataMap;

		// Null until writeOut or swapOut creates a copy; setValue resets it to null because the
		// copy no longer matches the new value.
		[Signature("Lcom/solrivik/cache/internal/ExternalData<TK;TV;>;")]
		private ExternalData externalData;

		// Absolute deadline from currentTimeMillis, or long.MaxValue for never; e.g. timeout 30 at
		// time 1000 gives 31000.
		private long expireTime;

		// Both links point at the entry itself while it is in no list; addBefore and unlink test
		// that self-link.
		[Signature("Lcom/solrivik/cache/internal/ExternalDataMapEntry<TK;TV;>;")]
		private ExternalDataMapEntry previous;

		[Signature("Lcom/solrivik/cache/internal/ExternalDataMapEntry<TK;TV;>;")]
		private ExternalDataMapEntry next;

		// Set only while linked by addBefore and cleared by unlink();
		// isInList compares against it.
		[Signature("Lcom/solrivik/cache/internal/ExternalDataMapEntry<TK;TV;>;")]
		private ExternalDataMapEntry listHead;

		// Produces a self-linked entry with no key, value or map, which never expires because
		// timeout 0 maps to long.MaxValue.
		[LineNumberTable(new byte[] { 159, 132, 130, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ExternalDataMapEntry()
			: this(null, null, null, null, 0) {
		}

		[LineNumberTable(265)]
		internal virtual bool isExpired(long now) {
			// An entry counts as expired only strictly after its deadline, so expireTime equal to
			// now is still live.
			if (expireTime != long.MaxValue && expireTime < now) {
				return true;
			}
			return false;
		}

		[LineNumberTable(357)]
		[Signature("(Lcom/solrivik/cache/internal/ExternalDataMapEntry<TK;TV;>;)Z")]
		internal virtual bool isInList(ExternalDataMapEntry edme) {
			// Membership is checked by comparing references with the head given to addBefore, so
			// no walk over the list is needed.
			return listHead == edme;
		}

		[LineNumberTable(new byte[] { 159, 98, 66, 113, 105, 113, 158, 144 })]
		[Throws(new string[] { "java.lang.Exception" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void writeOut() {
			// The unlocked test skips locking when a copy already exists or there is nothing to
			// write. The second test inside the lock stops two threads from both creating a copy.
			if (externalData == null && entryValue != null) {
				ExternalDataMapEntry edme = this;
				Monitor.Enter(edme);
				try {
					if (externalData == null && entryValue != null) {
						// Unlike swapOut, the in-memory value is kept, so the entry ends up
						// holding both.
						externalData = dataMap.internal_getExternalData(entryKey, entryValue);
					}
				}
				finally {
					Monitor.Exit(edme);
				}
			}
		}

		[LineNumberTable(new byte[] { 159, 51, 130, 115, 145, 104, 104, 109, 109, 109 })]
		[Throws(new string[] { "java.lang.IllegalStateException" })]
		[Signature("(Lcom/solrivik/cache/internal/ExternalDataMapEntry<TK;TV;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void addBefore(ExternalDataMapEntry edme) {
			// If either link points elsewhere, the entry is already in a list, and splicing it in
			// again would corrupt both lists.
			if (next != this && previous != this) {
				throw new java.lang.IllegalStateException("Duplicate addBefore");
			}
			listHead = edme;
			next = edme;
			// Inserts the entry just before edme, and edme.previous must be read before it is
			// overwritten. Trace: with a lone head H, A.addBefore(H) gives A.next=H, A.previous=H,
			// H.next=A, H.previous=A.
			previous = edme.previous;
			previous.next = this;
			next.previous = this;
		}

		[LineNumberTable(new byte[] { 159, 94, 98, 105, 132, 104, 100, 105, 104, 108, 159, 1, 144, 100, 132, 104 })]
		[Throws(new string[] { "java.lang.Exception" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual long swapOut() {
			// Swaps the value out and returns the external size reported by ed.getSize(), or 0 when
			// there was nothing to swap.
			if (entryValue == null) {
				return 0L;
			}
			// Works on a single snapshot, so the later identity check can tell whether another
			// thread replaced the copy.
			ExternalData ed = externalData;
			if (ed == null) {
				ExternalDataMapEntry edme = this;
				Monitor.Enter(edme);
				try {
					ed = externalData;
					// entryValue is checked again because setValue or clear(bool) may have cleared
					// state between the unlocked read and the lock.
					if (ed == null && entryValue != null) {
						// The value is checked again under the lock, so a value cleared meanwhile
						// is not written out.
						externalData = ed = dataMap.internal_getExternalData(entryKey, entryValue);
					}
				}
				finally {
					Monitor.Exit(edme);
				}
			}
			// No copy exists, either because the value vanished or because the map returned none,
			// so there is nothing to free.
			if (ed == null) {
				return 0L;
			}
			ExternalDataMapEntry lockTarget = this;
			Monitor.Enter(lockTarget);
			try {
				// If setValue or clear replaced or removed the copy after the snapshot, dropping
				// entryValue could lose the only copy of the value, so nothing is swapped.
				if (externalData != ed) {
					return 0L;
				}
				entryValue = null;
			}
			finally {
				Monitor.Exit(lockTarget);
			}
			return ed.getSize();
		}

		[LineNumberTable(255)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool staysInMemory() {
			// Only entries that never expire qualify, and only when the map's own needMemory() agrees.
			if (expireTime == long.MaxValue && dataMap.needMemory()) {
				return true;
			}
			return false;
		}

		[LineNumberTable(324)]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual CacheStrategy getStrategy() {
			// Passes the call through to the owning map.
			return dataMap.getStrategy();
		}

		[LineNumberTable(new byte[] { 159, 107, 130, 104, 100, 100, 105, 111, 105, 111, 105, 144 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual long getMemorySize() {
			// A snapshot keeps the type checks and the cast on the same object even if the value
			// is swapped out concurrently.
			object value = entryValue;
			if (value == null) {
				return 0L;
			}
			// The estimate checks in this order: a self-reported MemorySize, then byte arrays by
			// length, then strings at two bytes per char (e.g. "abcde" gives 10), then any other
			// object at a flat 10000.
			if (value is MemorySize) {
				return ((MemorySize)value).getSizeInMemory();
			}
			if (value is byte[]) {
				return checked(((byte[])value).Length);
			}
			if (value is string) {
				return java.lang.String.instancehelper_length((string)value) * 2;
			}
			return 10000L;
		}

		[LineNumberTable(332)]
		[Signature("()Lcom/solrivik/cache/internal/ExternalDataMap<TK;TV;>;")]
		internal virtual ExternalDataMap getMap() {
			return dataMap;
		}

		[LineNumberTable(new byte[] { 159, 57, 66, 115, 131, 114, 114, 104, 104, 104 })]
		internal virtual bool unlink() {
			// Returns false for an entry that is in no list, so a second call does nothing.
			if (next == this && previous == this) {
				return false;
			}
			// The neighbours are joined before the entry's own links are reset; doing it the other
			// way round would lose them.
			previous.next = next;
			next.previous = previous;
			next = this;
			previous = this;
			// Once cleared, isInList returns false for every head.
			listHead = null;
			return true;
		}

		[LineNumberTable(274)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isExpired() {
			// Same rule as isExpired(long), using the current clock.
			if (expireTime != long.MaxValue && expireTime < global::java.lang.System.currentTimeMillis()) {
				return true;
			}
			return false;
		}

		[LineNumberTable(381)]
		[Signature("()Lcom/solrivik/cache/internal/ExternalDataMapEntry<TK;TV;>;")]
		internal virtual ExternalDataMapEntry getNext() {
			return next;
		}

		[LineNumberTable(315)]
		public virtual long timeout() {
			// Returns the absolute deadline in milliseconds, not the timeout in seconds that was
			// passed in.
			return expireTime;
		}

		[LineNumberTable(new byte[] { 159, 84, 65, 67, 103, 105, 108, 140, 104, 104, 112 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void clear(bool deleteExternal) {
			// When deleteExternal is true the external copy is deleted as well; either way both value slots end
			// up null, so isEmpty() then reports the entry as empty.
			int deleteResult = (deleteExternal ? 1 : 0);
			MemoryObserver.remove(this);
			ExternalDataMapEntry edme = this;
			Monitor.Enter(edme);
			try {
				// The external copy is deleted only on request; otherwise just the reference is
				// dropped.
				if (externalData != null && deleteResult != 0) {
					externalData.delete();
				}
				externalData = null;
				entryValue = null;
			}
			finally {
				Monitor.Exit(edme);
			}
		}

		[LineNumberTable(105)]
		[Signature("()TK;")]
		public virtual object getKey() {
			return entryKey;
		}

		[LineNumberTable(new byte[] { 159, 125, 162, 109, 100, 145, 100, 159, 7 })]
		[Signature("(TK;Lcom/solrivik/cache/internal/ExternalData<TK;TV;>;Lcom/solrivik/cache/internal/ExternalDataMap<TK;TV;>;I)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExternalDataMapEntry(
			[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
			object key, 
			[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
			ExternalData data, 
			[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
			ExternalDataMap map, 
			int timeout)
			: this(key, null, data, map, timeout) {
			// These checks run after the private constructor has already stored the arguments.
			if (key == null) {
				throw new java.lang.NullPointerException("key is null");
			}
			// The value starts null, so the first getValue loads it from data.
			if (data == null) {
				throw new java.lang.NullPointerException(new StringBuilder().append("data is null for key: ").append(key).toString());
			}
		}

		[LineNumberTable(new byte[] { 159, 129, 130, 109, 100, 159, 7, 100, 159, 7 })]
		[Signature("(TK;TV;Lcom/solrivik/cache/internal/ExternalDataMap<TK;TV;>;I)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExternalDataMapEntry(
			[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
			object key, 
			[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
			object value, 
			[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
			ExternalDataMap map, 
			int timeout)
			: this(key, value, null, map, timeout) {
			// This entry starts with the value in memory and no external copy.
			if (key == null) {
				throw new java.lang.NullPointerException(new StringBuilder().append("key is null for value: ").append(value).toString());
			}
			if (value == null) {
				throw new java.lang.NullPointerException(new StringBuilder().append("value is null for key: ").append(key).toString());
			}
		}

		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		[LineNumberTable(133)]
		[Signature("()TV;")]
		internal virtual object getMemoryValue() {
			// Unlike getValue, this never loads anything; it returns null while the value is
			// swapped out.
			return entryValue;
		}

		[LineNumberTable(new byte[] { 159, 88, 130, 104, 100, 132 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual long getExternalSize() {
			ExternalData ed = externalData;
			if (ed == null) {
				return 0L;
			}
			return ed.getSize();
		}

		[LineNumberTable(247)]
		internal virtual bool isEmpty() {
			// Both slots are null only after clear or on an entry built with null data.
			if (externalData == null && entryValue == null) {
				return true;
			}
			return false;
		}

		[LineNumberTable(new byte[] { 159, 114, 98, 104, 100, 105, 105, 139, 117, 103, 152 })]
		[Signature("()TV;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getValue() {
			// The fast path returns the in-memory value without taking the lock.
			object value = entryValue;
			if (value == null) {
				ExternalDataMapEntry edme = this;
				Monitor.Enter(edme);
				try {
					// Read under the lock because swapOut() may have swapped the value out, or clear(bool)
					// cleared it, since the unlocked read.
					if (externalData == null) {
						return null;
					}
					// The loaded value is kept in entryValue, so later calls take the fast path
					// until the next swapOut.
					value = (entryValue = externalData.load(this));
					MemoryObserver.add(this);
				}
				finally {
					Monitor.Exit(edme);
				}
			}
			return value;
		}

		[LineNumberTable(new byte[] { 159, 68, 98, 114, 131, 103, 106, 131, 113 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isExpired(int newTimeout) {
			// An entry that never expires stays that way, and newTimeout is ignored.
			if (expireTime == long.MaxValue) {
				return false;
			}
			long now = global::java.lang.System.currentTimeMillis();
			// A live entry gets a new deadline newTimeout seconds from now, e.g. 60 at 5000 gives
			// 65000; an entry already past its deadline is reported expired and left unchanged.
			if (expireTime >= now) {
				expireTime = checked(newTimeout * 1000L + now);
				return false;
			}
			return true;
		}

		[LineNumberTable(new byte[] { 159, 72, 162, 101, 146, 149 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void resetExpired(int newTimeout) {
			// A zero or negative timeout means no expiry, the same rule the constructor uses.
			if (newTimeout > 0) {
				expireTime = checked(global::java.lang.System.currentTimeMillis() + newTimeout * 1000L);
			}
			else {
				expireTime = long.MaxValue;
			}
		}

		[LineNumberTable(new byte[] { 159, 102, 66, 100, 159, 12, 104, 104, 105, 104, 112 })]
		[Signature("(TV;)TV;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object setValue(object newValue) {
			// Null is rejected because a null entryValue means "swapped out" everywhere else in
			// the class.
			if (newValue == null) {
				throw new java.lang.NullPointerException(new StringBuilder().append("value is null for key: ").append(entryKey).toString());
			}
			object oldValue = entryValue;
			ExternalDataMapEntry edme = this;
			Monitor.Enter(edme);
			try {
				entryValue = newValue;
				// The old copy is dropped but not deleted here; the returned old value is null if
				// it had been swapped out.
				externalData = null;
				return oldValue;
			}
			finally {
				Monitor.Exit(edme);
			}
		}

		[Modifiers(Modifiers.Private)]
		[LineNumberTable(new byte[] { 159, 120, 66, 233, 6, 168, 168, 232, 117, 104, 104, 104, 105, 102, 146, 150 })]
		[Signature("(TK;TV;Lcom/solrivik/cache/internal/ExternalData<TK;TV;>;Lcom/solrivik/cache/internal/ExternalDataMap<TK;TV;>;I)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ExternalDataMapEntry(object key, object value, ExternalData data, ExternalDataMap map, int timeout) {
			// Self-links mark the entry as belonging to no list.
			previous = this;
			next = this;
			listHead = null;
			entryKey = key;
			entryValue = value;
			externalData = data;
			dataMap = map;
			// The timeout is given in seconds and is converted to milliseconds from now.
			if (timeout > 0) {
				expireTime = timeout * 1000L + global::java.lang.System.currentTimeMillis();
			}
			else {
				expireTime = long.MaxValue;
			}
		}

		[LineNumberTable(389)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode() {
			return java.lang.Object.instancehelper_hashCode(entryKey);
		}

		// Delegates to equals, which this class does not override, so two entries with the same
		// key hash alike but compare equal only when they are the same object.
		bool Map.Entry.equals(object obj) => java.lang.Object.instancehelper_equals(this, obj);
	}
}
