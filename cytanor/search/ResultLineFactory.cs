using System;
using System.Collections.Generic;
using cytanor.search;
using cytanor.search.index;

namespace cytanor.search
{
    /// <summary>
    /// This interface allows the value of the resultLines to be completed using the resolver during search...
    /// </summary>
    public interface ResultLineFactory
    {
      /// <summary>
      /// form the id information, via the map gathered from the key in the search index...
      /// </summary>
      /// <param name="searchTags">map of SearchTag key+ID infos,like ('Module', 2454) </param>
      /// <param name="displayName">The final display name to be edited. Kind of: Invoice #241 </param>
      /// <param name="includedFields">The list of fields that should be included in the display name creation process</param>
      String createFirstResultLine(java.util.Map/* <String, List<String>> */ searchTags, String displayName, java.util.List/* <String> */ includedFields);

      /// <param name="searchTags">map of SearchTag key+ID infos,like ('Module', 2454) </param>
      /// <param name="data">the data map (data from the search cache like 'productnumber' from the result, created by the search index entry)</param>
      /// <param name="resultLine">the result line (display name modified in the first stage) to be modified content</param>
      /// <param name="tagProvider">the search tag provider</param>
      String createSecondResultLine(java.util.Map/* <String, List<String>> */ searchTags, java.util.Map/* <String, Object> */ data, String resultLine, SearchTagProvider tagProvider /*@javax.annotation.Nullable*/);
    }
}
