/*
 * Describes an action offered on a user account: a key, a label, a test of availability per
 * account, and the action itself, which may throw ClientMessageException.
 */
using System.Runtime.CompilerServices;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.api.ui
{
  [SourceFile("SourceFile")]
  public interface CustomUserAction
  {
    string getActionKey();

    string getActionLabel();

    bool isAvailable(UserAccount userAccount);

    [Throws(new string[] {"cytanor.http.ClientMessageException"})]
    void performUserAction(UserAccount userAccount);
  }
}
