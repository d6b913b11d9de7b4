using System;
using cytanor.usersandgroups.api.user;

namespace cytanor.usersandgroups.api.groups
{
  /// <summary>
  /// Listener for events from UserGroupManager.
  /// </summary>
  public interface UserGroupEventListener
  {
    /// <summary>
    /// A new group was created.
    /// </summary>
    /// <param name="group">the new group</param>
    void groupCreated(UserGroupInfo group);
    /// <summary>
    /// The data of the given group was updated.
    /// </summary>
    /// <param name="group">the group</param>
    void groupDataUpdated(UserGroupInfo group);
    /// <summary>
    /// The given group was deactivated.
    /// </summary>
    /// <param name="group">the group</param>
    void groupDeactivated(UserGroupInfo group);
    /// <summary>
    /// The given group was deleted.
    /// </summary>
    /// <param name="group">the group</param>
    void groupDeleted(UserGroupInfo group);
    /// <summary>
    /// The members of the given group where updated.
    /// </summary>
    /// <param name="group">the group</param>
    void groupMembersUpdated(UserGroupInfo group);
    /// <summary>
    /// The parent group of the given group was changed/added/removed.
    /// </summary>
    /// <param name="group">the group</param>
    void groupParentChanged(UserGroupInfo group);
    /// <summary>
    /// The group was renamed.
    /// Hint: Use {@link UserGroupInfo#getName()} to obtain the new name of the group.
    /// </summary>
    /// <param name="oldName">The old name of the group.</param>
    /// <param name="group">the group</param>
    void groupRenamed(String oldName, UserGroupInfo group);
  }
}
