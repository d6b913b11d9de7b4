using System;
using java.lang;
using java.util;

namespace cytanor.search
{
  /// <remarks>ID: the id type like GUID or Integer...</remarks>
  public interface SearchDataCacheChangeListener /* <ID> */
  {
    /// <summary>
    /// The id has the cache's ID type even though it is declared as object.
    /// </summary>
    void entryAdded(object id, java.util.Map/* <String, Object> */ data);

    void entryRemoved(object id, java.util.Map/* <String, Object> */ data);

    /// <summary>
    /// Both the old and the new data maps are passed, so listeners can compare the values or
    /// re-index them.
    /// </summary>
    void entryChanged(object id, java.util.Map/* <String, Object> */ oldData, java.util.Map/* <String, Object> */ newData);
  }
}
