/*
 * Maps between auth group names and user GUIDs in both directions: the member IDs of a named auth
 * group, and the auth group names for one user.
 */
using System.Runtime.CompilerServices;
using cytanor.id;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace cytanor.usersandgroups.api.user
{
  [SourceFile("SourceFile")]
  public interface AuthGroupMembersProvider
  {
    [Signature("(Ljava/lang/String;)Ljava/util/Set<Lcom/solrivik/id/GUID;>;")]
    Set getAuthGroupMemberIDs(string authGroup);

    [Signature("(Lcom/solrivik/id/GUID;)Ljava/util/Set<Ljava/lang/String;>;")]
    Set getAuthGroupsForUser(GUID userId);
  }
}
