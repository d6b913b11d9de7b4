using System;
using cytanor.search.veto;
using cytanor.usersandgroups.api.user;

namespace cytanor.usersandgroups.api
{
  /// <summary>
  /// This class is used to create new UserManagers
  /// </summary>
  public interface UserManagerFactory
  {
    /// <summary>
    /// Creates a manager 
    /// </summary>
    /// <param name="blockedForPluginUninstall">true if the uninstallation of a plugin is prohibited</param>
    /// <param name="searchVeto">reference for search veto support</param>
    UserManager createManager(bool blockedForPluginUninstall, cytanor.search.veto.SearchIndexVeto searchVeto /*@javax.annotation.Nullable*/);
  }
}
