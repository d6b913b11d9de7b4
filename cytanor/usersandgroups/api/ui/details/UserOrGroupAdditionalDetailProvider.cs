/*
 * Supplies extra detail entries for a user account or for a group.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace cytanor.usersandgroups.api.ui.details
{
  [SourceFile("SourceFile")]
  public interface UserOrGroupAdditionalDetailProvider
  {
    /// <summary>
    /// Both methods return raw Lists whose elements, per the signatures, are
    /// UserOrGroupAdditionalDetail.
    /// </summary>
    [Signature("(Lcom/solrivik/usersandgroups/api/user/UserAccount;)Ljava/util/List<Lcom/solrivik/usersandgroups/api/ui/details/UserOrGroupAdditionalDetail;>;")]
    List getAdditionalUserDetails(UserAccount userAccount);

    [Signature("(Lcom/solrivik/usersandgroups/api/groups/UserGroupInfo;)Ljava/util/List<Lcom/solrivik/usersandgroups/api/ui/details/UserOrGroupAdditionalDetail;>;")]
    List getAdditionalGroupDetails(UserGroupInfo group);
  }
}
