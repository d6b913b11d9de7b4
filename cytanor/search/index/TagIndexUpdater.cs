/*
 * Receives add, remove and change events for cache entries and applies each one to every per-tag
 * index in the supplied map, while holding the supplied lock. After the lock is released, each
 * event dispatches a NotifyConsumer to all registered SearchResultListeners. Each listener then
 * runs fireIfChanged, which invokes its callback only if its own dirty flag is set. The dispatcher
 * is created lazily on the first addListener, and the notify and remove paths do nothing until
 * then.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.logging;
using cytanor.search;
using cytanor.thread;
using java.io;
using java.lang;
using java.util;
using java.util.concurrent.locks;
using java.util.function;
using java.util.stream;
using javax.annotation;

namespace cytanor.search.index
{
  [Signature("<ID:Ljava/lang/Object;>Ljava/lang/Object;Lcom/solrivik/search/SearchDataCacheChangeListener<TID;>;")]
  [SourceFile("SourceFile")]
  internal class TagIndexUpdater : Object, SearchDataCacheChangeListener
  {
    /// <summary>
    /// Maps each SearchTag to its index; the tag's getTag() string is the key looked up in each
    /// cache entry map.
    /// </summary>
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    [Signature("Ljava/util/Map<Lcom/solrivik/search/SearchTag;Lcom/solrivik/search/index/TagIndex<TID;>;>;")]
    private Map tagIndexes;
    /// <summary>
    /// Supplied by the caller, so these updates exclude any other code that takes the same lock
    /// around the indexes.
    /// </summary>
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private Lock indexLock;
    [Signature("Lcom/solrivik/thread/EventDispatcher<Lcom/solrivik/search/index/SearchResultListener<TID;>;>;")]
    private EventDispatcher dispatcher;

    [LineNumberTable(new byte[] {159, 135, 98, 105, 104, 104})]
    [Signature("(Ljava/util/Map<Lcom/solrivik/search/SearchTag;Lcom/solrivik/search/index/TagIndex<TID;>;>;Ljava/util/concurrent/locks/Lock;)V")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal TagIndexUpdater(Map tagIndexes, Lock indexLock)
    {
      this.tagIndexes = tagIndexes;
      this.indexLock = indexLock;
    }

    [LineNumberTable(new byte[] {159, 111, 98, 105, 105, 105, 141, 144, 109, 103})]
    [Signature("(Lcom/solrivik/search/index/SearchResultListener<TID;>;)V")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal virtual void addListener(SearchResultListener srl)
    {
      // The dispatcher is created on the first registration. The second check under the monitor
      // means two threads racing here create only one dispatcher.
      if (this.dispatcher == null)
      {
        lock (this)
        {
          if (this.dispatcher == null)
            this.dispatcher = new EventDispatcher(false);
        }
      }
      this.dispatcher.registerListener(srl);
      // This notifies every listener, not only the new one. A freshly built listener starts dirty,
      // so it receives its first onPossibleChange here.
      this.notifyListeners();
    }

    [LineNumberTable(new byte[] {159, 107, 130, 105, 130, 111})]
    [Signature("(Lcom/solrivik/search/index/SearchResultListener<TID;>;)V")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal virtual void removeListener(SearchResultListener srl)
    {
      // If no listener was ever added there is no dispatcher, so removal is a no-op.
      if (this.dispatcher == null)
        return;
      this.dispatcher.unregisterListener(srl);
    }

    [LineNumberTable(new byte[] {159, 115, 66, 105, 248, 72})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void notifyListeners()
    {
      if (this.dispatcher == null)
        return;
      this.dispatcher.dispatchEvent(new TagIndexUpdater.NotifyConsumer());
    }

    [LineNumberTable(new byte[] {159, 115, 162, 190, 3, 98, 140})]
    [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void notifyListener(SearchResultListener srl)
    {
      // Catching here means an exception thrown by one listener's callback is logged instead of
      // escaping the dispatch.
      try
      {
        srl.fireIfChanged();
      }
      catch (System.Exception ex)
      {
        java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
        // MapException returns null for throwables that do not map to java.lang.Exception, such as
        // Errors, and those are rethrown instead of logged.
        if (exception == null)
          throw;
        else
          cytanor.logging.LogManager.getApplicationLogger().error(exception);
      }
    }

    [LineNumberTable(new byte[] {159, 133, 162, 140, 127, 7, 114, 105, 109, 131, 115, 136, 108, 36, 99, 99, 103})]
    [Signature("(TID;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void entryAdded(object cacheId, Map entry)
    {
      // Every index is updated inside one lock hold, so code that takes the same lock sees either
      // none or all of this entry's tag updates.
      this.indexLock.@lock();
      try
      {
        Iterator iterator = this.tagIndexes.entrySet().iterator();
        while (iterator.hasNext())
        {
          Map.Entry entry1 = (Map.Entry) iterator.next();
          string tag = ((SearchTag) entry1.getKey()).getTag();
          object obj = entry.@get(tag);
          // The containsKey check lets a tag that is present with a null value be indexed as null.
          // For example, {"color": null} calls addValue(id, null), while an entry with no "color"
          // key skips that index.
          if (obj != null || entry.containsKey(tag))
            ((TagIndex) entry1.getValue()).addValue(cacheId, obj);
        }
      }
      finally
      {
        this.indexLock.unlock();
      }
      // Listeners are notified only after unlock, so their callbacks never run while this thread
      // holds the index lock.
      this.notifyListeners();
    }

    [LineNumberTable(new byte[] {159, 127, 66, 140, 127, 7, 114, 105, 109, 131, 115, 136, 108, 36, 99, 99, 103})]
    [Signature("(TID;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void entryRemoved(object cacheId, Map oldEntry)
    {
      this.indexLock.@lock();
      try
      {
        Iterator iterator = this.tagIndexes.entrySet().iterator();
        while (iterator.hasNext())
        {
          Map.Entry entry = (Map.Entry) iterator.next();
          string tag = ((SearchTag) entry.getKey()).getTag();
          object obj = oldEntry.@get(tag);
          // As in entryAdded, a key mapped to null still counts as present and calls
          // removeValue(id, null).
          if (obj != null || oldEntry.containsKey(tag))
            ((TagIndex) entry.getValue()).removeValue(cacheId, obj);
        }
      }
      finally
      {
        this.indexLock.unlock();
      }
      this.notifyListeners();
    }

    [LineNumberTable(new byte[] {159, 122, 98, 140, 127, 10, 114, 109, 106, 106, 110, 110, 140, 110, 140, 140, 136, 108, 36, 99, 99, 103})]
    [Signature("(TID;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void entryChanged(object cacheId, Map oldEntry, Map newEntry)
    {
      this.indexLock.@lock();
      try
      {
        Iterator iterator = this.tagIndexes.entrySet().iterator();
        while (iterator.hasNext())
        {
          Map.Entry entry = (Map.Entry) iterator.next();
          string tag = ((SearchTag) entry.getKey()).getTag();
          TagIndex tagIndex = (TagIndex) entry.getValue();
          object obj1 = oldEntry.@get(tag);
          object obj2 = newEntry.@get(tag);
          // Presence is judged per map by value or key. Old absent and new present means add; old
          // present and new absent means remove; present in both means update, even when the
          // values are equal; absent in both means nothing. For example, old {"a":1} and new {}
          // calls removeValue(id, 1).
          if (obj1 == null && !oldEntry.containsKey(tag))
          {
            if (obj2 != null || newEntry.containsKey(tag))
              tagIndex.addValue(cacheId, obj2);
          }
          else if (obj2 == null && !newEntry.containsKey(tag))
            tagIndex.removeValue(cacheId, obj1);
          else
            tagIndex.updateValue(cacheId, obj1, obj2);
        }
      }
      finally
      {
        this.indexLock.unlock();
      }
      this.notifyListeners();
    }

    [SpecialName]
    private sealed class NotifyConsumer : Consumer
    {
      internal NotifyConsumer()
      {
      }

      public void accept(object f) => TagIndexUpdater.notifyListener((SearchResultListener) f);

      [SpecialName]
      public Consumer andThen(Consumer f) => Consumer.__DefaultMethods.andThen(this, f);
    }
  }
}
