/*
 * Declares a source of search entries. Given SearchUtils, it returns a list of SearchEntry, and it
 * takes a Searcher and activation objects through setters.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;

namespace cytanor.lib.search
{
    [SourceFile("SourceFile")]
    public interface Searchable
    {
        void setActivateObjects(params object[] objs);

        [Signature("(Lcom/solrivik/lib/search/SearchUtils;)Ljava/util/List<Lcom/solrivik/lib/search/SearchEntry;>;")]
        List getSearchEntries(SearchUtils su);

        void setSearcher(Searcher s);
    }
}
