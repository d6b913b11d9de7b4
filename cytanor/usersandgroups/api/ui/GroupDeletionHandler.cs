/*
 * Deletes a user group of the GroupType it reports, given the group's UserGroupInfo and a map of
 * string parameters to string values.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.usersandgroups.api.groups;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace cytanor.usersandgroups.api.ui
{
  [SourceFile("SourceFile")]
  public interface GroupDeletionHandler
  {
    [Signature("(Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;)V")]
    void performDeletion(UserGroupInfo group, HashMap parameters);

    GroupType getGroupType();
  }
}
