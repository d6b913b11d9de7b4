using System;
using System.Collections.Generic;
using java.util;

namespace cytanor.plugin.help
{
  /// <summary>
  /// Administrative access to help pages, resources and help search across all locales.
  /// </summary>
  public interface HelpAdminBackdoor
  {
    /// <summary>
    /// Gets a help page for the given key
    /// </summary>
    /// <param name="locale">requested locale</param>
    /// <param name="key">given key</param>
    /// <returns>the help page. Never null.</returns>
    HelpPage getHelpPageForKey(java.util.Locale locale/*@javax.annotation.Nonnull*/, string key/*@javax.annotation.Nonnull*/);

    /// <summary>
    /// Get the final html representation of the help page or null
    /// </summary>
    /// <param name="locale">the requested locale</param>
    /// <param name="key">the key to search for</param>
    /// <param name="noCSS">if true no css integration, just the content only</param>
    string getHelpPageContent(java.util.Locale locale, string key, bool noCSS);

    /// <summary>
    /// Gets a merged resource file based on all language files and non language files added
    /// </summary>
    /// <param name="name">the resource name. Usefull resources with name inethelppages.jschelppage.jar</param>
    /// <returns>the url on a compiled resource</returns>
    java.net.URL getResource(string name);

    /// <summary>
    /// Returns the list of all root help pages.
    /// </summary>
    /// <param name="locale">the given locale</param>
    /// <returns>List with HelpPage entries</returns>
    java.util.List/* <HelpPage> */ getRootHelpPages(java.util.Locale locale);

    /// <summary>
    /// Same as the three-argument overload; whether CSS is included here is not fixed by this
    /// contract.
    /// </summary>
    string getHelpPageContent(java.util.Locale locale, string key);
    /// <summary>
    /// Maps a help URL back to its page key for the given locale.
    /// </summary>
    string getPageKeyForUrl(string url, java.util.Locale locale);
    /// <summary>
    /// The locale must not be null; a null searchText is allowed.
    /// </summary>
    HelpSearchResult search(java.util.Locale locale/*@javax.annotation.Nonnull*/, string searchText/*@javax.annotation.Nullable*/);
    /// <summary>
    /// Registers a help page under the given key.
    /// </summary>
    void addPage(string key, java.net.URL url);
  }
}
