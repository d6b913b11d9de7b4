/*
 * Receives user account lifecycle events: creation, updates with both the old and the new account,
 * deactivation and reactivation. Deletion gets two calls, userAccountBeforeDeleted and
 * userAccountDeleted.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.api.user
{
  [SourceFile("SourceFile")]
  public interface UserEventListener
  {
    void userAccountBeforeDeleted(UserAccount userAccount);

    void userAccountCreated(UserAccount userAccount);

    void userAccountDeactivated(UserAccount userAccount);

    void userAccountDeleted(UserAccount userAccount);

    void userAccountReactivated(UserAccount userAccount);

    void userAccountUpdated(UserAccount oldAccount, UserAccount newAccount);
  }
}
