using System;

namespace cytanor.shared.search
{
  /// <summary>
  /// The markup wrapped around matched text in result lines.
  /// </summary>
  public interface HtmlHighlightingTags
  {
    /// <summary>
    /// ends the search result desplay with html entity for closing tags...
    /// </summary>
    String getClosingTag();

    /// <summary>
    /// starts the search result display with html entity for opening tags...
    /// </summary>
    String getOpeningTag();
  }
}
