using System;
using java.util;

namespace cytanor.search
{
    /// <summary>
    /// The SearchDataCache is used to poll data for the search.
    /// </summary>
    /// <remarks>ID: the id type of the search objects, like a GUID or a Integer</remarks>
    public interface SearchDataCache /* <ID> */
    {
      /// <summary>
      /// Add a SearchDataCacheChangeListener
      /// </summary>
      void addChangeListener(SearchDataCacheChangeListener/* <ID> */ listener);

      /// <summary>
      /// Gets the data as map from a search listener
      /// </summary>
      java.util.Map/* <String, Object> */ getCacheEntry(object id) /*@javax.annotation.Nullable*/;

      /// <summary>
      /// The iterator of all searchable objects
      /// </summary>
      java.util.Iterator/* <ID> */ iterator();

      /// <summary>
      /// Removes a SearchDataCacheChangeListener
      /// </summary>
      void removeChangeListener(SearchDataCacheChangeListener/* <ID> */ listener);  
    }
}
