using System;
using System.Collections.Generic;

namespace cytanor.search
{
  /// <summary>
  /// Comparable so that results can be sorted; the ID type is erased to object in getId.
  /// </summary>
  public interface SearchResultEntry /* <ID> */ : java.lang.Comparable
  {
    /// <summary>
    /// gets the unique identifier of the search item
    /// </summary>
    /// <returns>the id type like GUID or Integer as Id info</returns>
    object getId();


    /// <summary>
    /// gets the first result line... (mostly including the display name)
    /// </summary>
    String getFirstResultLine();


    /// <summary>
    ///  gets the second result line... (mostly the expression that has been found in the search, by matching some values in a searched object).. 
    ///  ....if there is a matching expression (like "magicword:") it will also be taken into account in the second result line...
    /// </summary>
    String getSecondResultLine();

    /// <summary>
    /// return the fields that have been found during the search and fill this set with search infos from the SearchDataCache or result line factory...
    /// </summary>
    java.util.Set/* <String> */ getMatchedFields();


    /// <summary>
    /// Sets the Display Name from the provider...
    /// </summary>
    /// <param name="displayName">The object can contain a string or a stringlist. The SearchDataCache needs to take care to provide something valuable from its resolvers...</param>
    void setDisplayName(System.IComparable displayName /*@javax.annotation.Nullable*/);

    /// <summary>
    /// Sets a List including all field that should be included to create the digpay name based on content
    /// of the SearchDataCache map. 
    /// </summary>
    void setFieldsInculdeInDisplayName(java.util.List/* <String> */ fields);

    /// <summary>
    /// Sets the most important field which is included in the SearchDataCache map for the second line. This 
    /// is used to create second Result line.
    /// </summary>
    void setFieldKeyForSecondResultLine(String fieldKey);

    /// <summary>
    /// Sets the factory to create the result lines.
    /// </summary>
    void setResultLinesFactory(ResultLineFactory factory);

    /// <summary>
    /// Sets the cache entry needed to format the result lines. Usefull for custom
    /// created search result entries.
    /// </summary>
    void setCacheEntry(java.util.Map/* <String, Object> */ cacheEntry);
  }
}
