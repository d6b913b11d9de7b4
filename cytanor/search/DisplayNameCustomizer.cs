using System;
using java.lang;
using cytanor.search.index;

namespace cytanor.search {
  /// <summary>
  /// This interface can be directly used by the plugin developer...
  /// </summary>
  public interface DisplayNameCustomizer  {

    /// <param name="tagProvider">allows the DisplayNameCustomizer to use and eventually resolves ID//NAME values... ...</param>
    /// <param name="data">the data map from the search cache, where it tells what needs to be included for search and/or for displated result lines...</param>
    DisplayNameWithListOfIncludedFields getDisplayNameAndListOfIncludedFieldsFor(SearchTagProvider tagProvider /*@javax.annotation.Nonnull*/, java.util.Map/* <String, Object> */ data /*@javax.annotation.Nonnull*/);
  }
}
