using System;
using cytanor.search.index;
using java.util.function;
using cytanor.search;

namespace cytanor.search.command
{
  /// <summary>
  /// This interface is used to get a filter for a token used, to search.
  /// </summary>
  /// <remarks>ID: the type</remarks>
  public interface FilterTokenMatcher /* <ID> */ : TokenMatcher, SuggestedTag
  {
      /// <summary>
      /// Creates a filter for a Predicate. The filter is used in a second stage.
      /// </summary>
      /// <param name="value">the value of the token</param>
      /// <returns>the filter or null if no filter can be crated for the given value</returns>
      java.util.function.Predicate/* <ID> */ createSearchFilter(string value /*@javax.annotation.Nonnull*/) /*@javax.annotation.Nullable*/;

      /// <summary>
      /// gtes the type
      /// </summary>
      TokenMatcher.Type getType() /*@javax.annotation.Nonnull*/;
  }
}
