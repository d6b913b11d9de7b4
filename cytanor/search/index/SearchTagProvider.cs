using System;
using cytanor.search;

namespace cytanor.search.index
{
  /// <summary>
  /// Resolves search tags by name for display name and result line building.
  /// </summary>
  public interface SearchTagProvider
  {
    /// <summary>
    /// gets a tag by name
    /// </summary>
    /// <param name="name">the name</param>
    /// <returns>the tag or null</returns>
    SearchTag getTag(string name /*@javax.annotation.Nonnull*/) /*@javax.annotation.Nullable*/;

    /// <summary>
    /// Gets all tags
    /// </summary>
    java.util.Set /* <SearchTag> */ getTags();
  }
}
