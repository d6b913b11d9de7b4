/*
 * Wraps a SearchCommand together with a dirty flag and an optional IndexSearchEngine reference.
 * markChanged sets the flag; fireIfChanged clears it and calls the subclass hook onPossibleChange,
 * so a run of changes between two fires gives a single callback. The flag starts set, so the first
 * fireIfChanged always reaches the hook. An engine can be attached once, detached by passing null,
 * and then attached again.
 */
using System.Runtime.CompilerServices;
using cytanor.search.command;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.security;
using javax.annotation;

namespace cytanor.search.index
{
  [Signature("<ID:Ljava/lang/Object;>Ljava/lang/Object;")]
  [SourceFile("SourceFile")]
  public abstract class SearchResultListener : Object
  {
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private SearchCommand command;
    [Signature("Lcom/solrivik/search/index/IndexSearchEngine<TID;>;")]
    private IndexSearchEngine searchEngine;
    private bool changed;

    protected internal abstract void onPossibleChange();

    [LineNumberTable(new byte[] {159, 125, 98, 104})]
    internal virtual void markChanged() => this.changed = true;

    [Signature("(Lcom/solrivik/search/index/IndexSearchEngine<TID;>;)V")]
    [LineNumberTable(new byte[] {159, 132, 98, 108, 145, 104})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal virtual void setSearchEngine([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nullable;"})] IndexSearchEngine ise)
    {
      // Passing null is always accepted, which detaches the engine. A non-null engine is refused
      // only while another one is still attached.
      if (this.searchEngine != null && ise != null)
        throw new IllegalStateException("SearchResultListener already registered");
      this.searchEngine = ise;
    }

    [LineNumberTable(62)]
    protected internal virtual SearchCommand getCommand() => this.command;

    [LineNumberTable(new byte[] {159, 135, 98, 233, 57, 232, 72, 136})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public SearchResultListener(SearchCommand command)
    {
      // Starting dirty means the first fireIfChanged after construction runs onPossibleChange even
      // if markChanged was never called.
      this.changed = true;
      this.command = command;
    }

    [Signature("()Lcom/solrivik/search/index/IndexSearchEngine<TID;>;")]
    [LineNumberTable(53)]
    protected internal virtual IndexSearchEngine getSearchEngine() => this.searchEngine;

    [LineNumberTable(new byte[] {159, 123, 66, 105, 104, 137})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal virtual void fireIfChanged()
    {
      if (!this.changed)
        return;
      // The flag is cleared before the hook runs, so a markChanged made during onPossibleChange
      // stays set and fires on the next call.
      this.changed = false;
      this.onPossibleChange();
    }
  }
}
