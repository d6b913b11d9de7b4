/*
 * Base for search data caches that keeps a list of change listeners, while subclasses supply the
 * entries through getCacheEntry and iterator. The listener array is never changed in place:
 * addChangeListener and removeChangeListener each copy it into a list, edit the copy and store a
 * new array, both under the instance lock. An array obtained from getListeners therefore keeps its
 * contents when listeners are added or removed later.
 */
using java.util;
using java.lang;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util.function;

namespace cytanor.search
{
    [SourceFile("SourceFile")]
    [Signature("<ID:Ljava/lang/Object;>Ljava/lang/Object;Lcom/solrivik/search/SearchDataCache<TID;>;")]
    public abstract class AbstractSearchDataCache : Object, SearchDataCache
    {
        [Signature("[Lcom/solrivik/search/SearchDataCacheChangeListener<TID;>;")]
        private SearchDataCacheChangeListener[] listeners;

        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public abstract Map getCacheEntry(object obj);

        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public abstract Iterator iterator();

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 138, 98, 137
        })]
        public AbstractSearchDataCache()
        {
            // Starts as an empty array rather than null, so getListeners can be walked before any
            // listener is registered.
            this.listeners = new SearchDataCacheChangeListener[0];
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        [Signature("(Lcom/solrivik/search/SearchDataCacheChangeListener<TID;>;)V")]
        [LineNumberTable(new byte[] {
            159, 136, 130, 119, 105, 125
        })]
        public virtual void addChangeListener([DynamicAnnotation(new object[] {
            (byte)64, "Ljavax/annotation/Nonnull;"
        })] SearchDataCacheChangeListener listener)
        {
            ArrayList arrayList = new ArrayList(Arrays.asList(this.listeners));
            // No duplicate check is made, so a listener added twice appears twice in the array.
            arrayList.add(listener);
            this.listeners = (SearchDataCacheChangeListener[])arrayList.toArray(new SearchDataCacheChangeListener[arrayList.size()]);
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        [Signature("(Lcom/solrivik/search/SearchDataCacheChangeListener<TID;>;)V")]
        [LineNumberTable(new byte[] {
            159, 133, 66, 119, 105, 125
        })]
        public virtual void removeChangeListener(SearchDataCacheChangeListener listener)
        {
            ArrayList arrayList = new ArrayList(Arrays.asList(this.listeners));
            // ArrayList.remove(Object) drops only the first equal entry, so one call undoes one
            // add; an unregistered listener leaves the contents unchanged, though a new array is
            // still stored.
            arrayList.remove(listener);
            this.listeners = (SearchDataCacheChangeListener[])arrayList.toArray(new SearchDataCacheChangeListener[arrayList.size()]);
        }

        [Signature("()[Lcom/solrivik/search/SearchDataCacheChangeListener<TID;>;")]
        [LineNumberTable(46)]
        protected internal virtual SearchDataCacheChangeListener[] getListeners()
        {
            // Returns the stored array itself, not a copy.
            return this.listeners;
        }
    }
}
