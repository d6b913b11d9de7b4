using System;

namespace cytanor.search.index
{
  /// <summary>
  /// An entry that can be offered in the search proposal list.
  /// </summary>
  public interface SuggestedTag
  {
    /// <summary>
    /// gets the display name
    /// </summary>
    String getDisplayName() /*@javax.annotation.Nonnull*/;

    /// <summary>
    /// returns true if this object should display on top of the proposal list
    /// </summary>
    bool isSuggestedTag();
  }
}
