using System;

namespace cytanor.search.tokenizers
{
  /// <summary>
  /// This interface allows everything to work with each value of a object that is searchable.
  /// </summary>
  public interface SearchTokenizer
  {
    /// <summary>
    /// Mode values passed to tokens; INDEXING and BOTH share the value 3.
    /// </summary>
    public const int SEARCH = 1;
    public const int BOOSTING = 2;
    public const int INDEXING = 3;

    /// <summary>
    /// Kept for compatibility; equals INDEXING, so both are treated the same.
    /// </summary>
    [Obsolete]
    public const int BOTH = 3;

    /// <remarks>
    /// Runtime switch to include all actions in server, client and both
    /// </remarks>
    /// <param name="value">the object to do the action on</param>
    /// <param name="mode">SEARCH BOOSTING or INDEXING</param>
    java.util.Set/* <String> */ tokens(object value/*@javax.annotation.Nullable*/, int mode) /*@javax.annotation.Nonnull*/;
  }
}
