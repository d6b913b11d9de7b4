/*
 * Holds the outcome of a search: the list of result entries and a flag marking the result as
 * partial, both set once by the constructor and read through getters.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace cytanor.search
{
    [SourceFile("SourceFile")]
    [Signature("<ID:Ljava/lang/Object;>Ljava/lang/Object;")]
    public class SearchResult : Object
    {
        [Signature("Ljava/util/List<Lcom/solrivik/search/SearchResultEntry<TID;>;>;")]
        private List entries;
        private bool partialResult;

        [Signature("()Ljava/util/List<Lcom/solrivik/search/SearchResultEntry<TID;>;>;")]
        [LineNumberTable(35)]
        public virtual List getEntries()
        {
            return this.entries;
        }

        [Signature("(Ljava/util/List<Lcom/solrivik/search/SearchResultEntry<TID;>;>;Z)V")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 137, 129, 67, 105, 104, 104
        })]
        public SearchResult(List entries, bool isPartialResult)
        {
            // The list is stored as passed, not copied, so later changes made by the caller show
            // up in getEntries.
            this.entries = entries;
            this.partialResult = isPartialResult;
        }

        [LineNumberTable(44)]
        public virtual bool isPartialResult()
        {
            return this.partialResult;
        }
    }
}
