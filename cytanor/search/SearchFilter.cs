namespace cytanor.search
{
  /// <summary>
  /// This interface allows advanced features in the dialog. It allows to filter search entry over its searached value,
  /// from the SearchDataCache. 
  /// </summary>
  /// <remarks>E: the type of the element to be taken as input... usually SearchableEntry</remarks>
  public interface SearchFilter /* <E> */
  {

    /// <summary>
    /// Gets a score of the filtered item.
    /// </summary>
    /// <param name="element">the element to be taken as input</param>
    /// <returns>the score of an element </returns>
    int score(object element);
  }
}
